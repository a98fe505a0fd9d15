using System;
using System.Globalization;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartLMS.Tests
{
    /// <summary>
    /// Each test starts the app through the phone stand-in on a new, empty phone.
    /// </summary>
    public abstract class AppTest
    {
        protected AppTest()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-IN");
            Environment.SetEnvironmentVariable("SMARTLMS_DEVICE_DIR", Directory.CreateTempSubdirectory("smartlms-phone-").FullName);
            Environment.SetEnvironmentVariable("SMARTLMS_NETWORK", null);
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", null);
        }
    }
}
