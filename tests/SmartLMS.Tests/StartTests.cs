using System;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void Offline_phone_shows_no_internet()
        {
            Environment.SetEnvironmentVariable("SMARTLMS_NETWORK", "none");
            Assert.Contains("No internet Connectivity!!!", Screen.Start().Text);
        }
    }
}
