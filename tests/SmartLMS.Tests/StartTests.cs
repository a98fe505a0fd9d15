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

        [Fact]
        public void Sign_in_checks_the_fields_and_the_password_then_opens_the_dashboard()
        {
            var phone = Screen.Start();
            Assert.Contains("Please fill in User Id / Password", phone.Do("tap 3"));
            phone.Do("type 1 emp1");
            phone.Do("type 2 wrong");
            Assert.Contains("Invalid Credentials", phone.Do("tap 3"));
            phone.Do("type 2 Emp1@123");
            var home = phone.Do("tap 3");
            Assert.Contains("[DashboardContentPage]", home);
            Assert.Contains("Asha Patil", home);
            Assert.Contains("Engineer ( emp1 )", home);
        }
    }
}
