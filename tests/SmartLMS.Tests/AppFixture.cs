using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartLMS.Tests
{
    /// <summary>
    /// Each test starts the app through the phone stand-in on a new, empty phone, against the LMS
    /// server stand-in (back at its seed) on 127.0.0.1 and a new MIS database.
    /// </summary>
    public abstract class AppTest
    {
        static Microsoft.AspNetCore.Builder.WebApplication host = LmsServer.Host.Start(0);
        static readonly string server = host.Urls.First();
        static bool down;
        protected readonly string Device;

        protected AppTest()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-IN");
            if (down) { host = LmsServer.Host.Start(new Uri(server).Port); down = false; }
            LmsServer.Host.Reset();
            Device = Directory.CreateTempSubdirectory("smartlms-phone-").FullName;
            Environment.SetEnvironmentVariable("SMARTLMS_API_ADDRESS", server + "/");
            Environment.SetEnvironmentVariable("SMARTLMS_DEVICE_DIR", Device);
            Environment.SetEnvironmentVariable("SMARTLMS_OUTBOX", Path.Combine(Device, "outbox.txt"));
            Environment.SetEnvironmentVariable("SMARTMIS_PROVIDER", "MisDatabase.MisProviderFactory, MisDatabase");
            Environment.SetEnvironmentVariable("SMARTMIS_CONNECTION", "Data Source=" + Path.Combine(Device, "mis.db"));
            Environment.SetEnvironmentVariable("SMARTLMS_NETWORK", null);
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", null);
        }

        /// <summary>Starts the app on a new, empty phone and signs in through the sign-in page: the
        /// dashboard shell shows.</summary>
        protected static Screen SignIn(string loginId, string password)
        {
            Environment.SetEnvironmentVariable("SMARTLMS_DEVICE_DIR", Directory.CreateTempSubdirectory("smartlms-phone-").FullName);
            var phone = Screen.Start();
            phone.Do("type 1 " + loginId);
            phone.Do("type 2 " + password);
            Assert.Contains("[DashboardContentPage]", phone.Do("tap 3"));
            return phone;
        }

        /// <summary>Signs in and opens DashboardPage through the shell's Leave tab.</summary>
        protected static Screen Dashboard(string loginId, string password)
        {
            var phone = SignIn(loginId, password);
            Assert.Contains("[DashboardPage]", phone.Do("tap 3"));
            return phone;
        }

        /// <summary>The number the screen gives the first interactive view whose line contains the text.</summary>
        protected static int Number(Screen phone, string text)
        {
            var lines = phone.Text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (!lines[i].Contains(text)) continue;
                for (int j = i; j >= 0; j--)
                    if (lines[j].TrimStart().StartsWith("[") && int.TryParse(lines[j].TrimStart().Substring(1).Split(']')[0], out int n))
                        return n;
            }
            throw new Xunit.Sdk.XunitException("no view with \"" + text + "\" on\n" + phone.Text);
        }

        /// <summary>Stops the LMS server, as a network failure would: the app's calls fail until the next test.</summary>
        protected static void ServerDown()
        {
            host.StopAsync().GetAwaiter().GetResult();
            down = true;
        }

        /// <summary>Taps the view that shows the text.</summary>
        protected static string Tap(Screen phone, string text) => phone.Do("tap " + Number(phone, text));
    }
}
