/*
 * Covers app start and the sign-in lifecycle on the simulated phone. The cases are the offline and
 * outdated-version gates, the sign-in form's checks, reuse or clearing of a stored session, the
 * two sign-out paths and the mobile-registration OTP flow. Tests change the server state or
 * environment before Screen.Start to steer what start-up sees. They then read Preferences to check
 * which keys the app kept or cleared.
 */
using System;
using System.IO;
using System.Linq;
using Phone;
using SmartLMS.Pages;
using Xamarin.Essentials;
using Xunit;

namespace SmartLMS.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void Offline_phone_shows_no_internet()
        {
            // This variable makes the simulated phone report no network when it starts.
            Environment.SetEnvironmentVariable("SMARTLMS_NETWORK", "none");
            Assert.Contains("No internet Connectivity!!!", Screen.Start().Text);
        }

        [Fact]
        public void Outdated_app_asks_for_the_update_and_OK_opens_the_store()
        {
            // Setting the latest Android version to 18 makes the start-up check find the app
            // outdated.
            LmsServer.Host.State.Seed.LatestVersionAndroid = "18";
            var phone = Screen.Start();
            Assert.Contains("A new version (18)", phone.Text);
            // The store link may be in the returned text or among the URLs in Screen.Opened, and
            // joining both lets one assertion match either place.
            Assert.Contains("market://details?id=", phone.Do("OK") + string.Join(" ", Screen.Opened));
            Assert.DoesNotContain("[LoginPage]", phone.Text);
        }

        [Fact]
        public void Outdated_app_closed_stays_off_the_sign_in()
        {
            LmsServer.Host.State.Seed.LatestVersionAndroid = "18";
            var phone = Screen.Start();
            Assert.Contains("Update the app to latest version from Play Store", phone.Do("Close App"));
            Assert.DoesNotContain("[LoginPage]", phone.Text);
        }

        [Fact]
        public void Sign_in_checks_the_fields_and_the_password_then_opens_the_dashboard()
        {
            var phone = Screen.Start();
            // Controls 1 and 2 are the user id and password and 3 is the sign-in button. Empty
            // fields are refused before any credentials are checked.
            Assert.Contains("Please fill in User Id / Password", phone.Do("tap 3"));
            phone.Do("type 1 emp1");
            phone.Do("type 2 wrong");
            Assert.Contains("Invalid Credentials", phone.Do("tap 3"));
            phone.Do("type 2 Emp1@123");
            var home = phone.Do("tap 3");
            Assert.Contains("[DashboardContentPage]", home);
            Assert.Contains("Asha Patil", home);
            Assert.Contains("Engineer ( emp1 )", home);
            // The sign-in page has left the stack: back does not return to it.
            Assert.DoesNotContain("[LoginPage]", phone.Do("back"));
        }

        [Fact]
        public void Stored_session_opens_the_dashboard_at_start()
        {
            // Signing in stores the session, so a fresh Start reuses it and lands on the dashboard
            // without the sign-in page.
            SignIn("emp1", "Emp1@123");
            var phone = Screen.Start();
            Assert.Contains("[DashboardPage]", phone.Text);
            Assert.Contains("Hi Asha Patil", phone.Text);
        }

        [Fact]
        public void Refused_stored_session_is_cleared_and_sign_in_shows()
        {
            SignIn("emp1", "Emp1@123");
            // Changing the password on the server makes the stored session fail at the next start.
            // The app clears empid but keeps LoginId.
            LmsServer.Host.State.Emps.First(e => e.LoginId == "emp1").Password = "Changed@1";
            var phone = Screen.Start();
            Assert.Contains("[LoginPage]", phone.Text);
            Assert.Equal("", Preferences.Get("empid", ""));
            Assert.Equal("emp1", Preferences.Get("LoginId", ""));
        }

        [Fact]
        public void Sign_out_from_the_dashboard_keeps_the_login_id()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            // Comparing the error count before and after proves sign-out raised no error.
            int errors = Screen.Errors.Count;
            Assert.Contains("[LoginPage]", Tap(phone, "Sign Out"));
            Assert.Equal(errors, Screen.Errors.Count);
            Assert.Equal("emp1", Preferences.Get("LoginId", ""));
            Assert.Equal("", Preferences.Get("empid", ""));
            // With empid cleared, the next start shows the sign-in page.
            Assert.Contains("[LoginPage]", Screen.Start().Text);
        }

        [Fact]
        public void Sign_out_from_settings_clears_everything()
        {
            var phone = SignIn("emp1", "Emp1@123");
            Assert.Contains("[SettingsPage]", Tap(phone, "Settings"));
            Assert.Contains("[LoginPage]", Tap(phone, "Sign Out"));
            // Signing out from settings also clears LoginId, and back does not return to settings.
            Assert.Equal("", Preferences.Get("LoginId", ""));
            Assert.DoesNotContain("[SettingsPage]", phone.Do("back"));
        }

        [Fact]
        public void Mobile_registration_mails_an_OTP_verifies_it_and_resets_the_password()
        {
            var phone = Screen.Start();
            // The registration page is pushed on the UI thread and the sign-in page is removed, so
            // registration is the only page on the stack.
            phone.OnMain(async () =>
            {
                var login = phone.CurrentPage;
                await login.Navigation.PushAsync(new RegisterMobile());
                login.Navigation.RemovePage(login);
            });
            Assert.Contains("[RegisterMobile]", phone.Text);
            // An empty email field is refused with a prompt.
            Assert.Contains("Please enter your company email address", Tap(phone, "Verify Me"));
            phone.Do("OK");
            phone.Do("type 1 asha.patil@smartlms.local");
            Assert.Contains("Verify OTP", Tap(phone, "Verify Me"));
            // The app keeps the OTP in Preferences, and the test checks that the mailed message
            // contains that value.
            string otp = Preferences.Get("OTP", "");
            Assert.Contains(otp, File.ReadAllText(Path.Combine(Device, "outbox.txt")));
            // A wrong OTP is refused before the correct one is entered.
            phone.Do("type " + Number(phone, "Enter OTP") + " 00000");
            Assert.Contains("Please check your OTP, its incorrect", Tap(phone, "Verify OTP"));
            phone.Do("type " + Number(phone, "Enter OTP") + " " + otp);
            Assert.Contains("You are validated !!!", Tap(phone, "Verify OTP"));
            phone.Do("Change Password");
            phone.Do("type " + Number(phone, "Enter New Password") + " Asha@2027");
            phone.Do("type " + Number(phone, "Repeat New Password") + " Asha@2027");
            Tap(phone, "Change Password");
            // After the reset, ok returns to the sign-in page with LoginId still set, and the new
            // password then signs in.
            Assert.Contains("[LoginPage]", phone.Do("ok"));
            Assert.Equal("emp1", Preferences.Get("LoginId", ""));
            phone.Do("type 1 emp1");
            phone.Do("type 2 Asha@2027");
            Assert.Contains("[DashboardContentPage]", phone.Do("tap 3"));
        }
    }
}
