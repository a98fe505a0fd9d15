/*
 * Covers what a signed-in user sees first: the shell tabs, the dashboard menu and tiles that
 * depend on the user's rights, the change-password form and the holiday list. rec1, hod1, emp1 and
 * emp2 are used because each has different rights. Navigation is checked by the page markers each
 * screen shows, with back returning to the dashboard between taps.
 */
using System;
using System.Linq;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class DashboardTests : AppTest
    {
        [Fact]
        public void Shell_tabs_show_home_timecard_and_regularize_and_push_leave_and_settings()
        {
            // SignIn lands on the shell's home content, where the Home tab text differs from the
            // TimeCard and Regularize tabs.
            var phone = SignIn("hod1", "Hod1@123");
            Assert.Contains("Leaves to approve", phone.Text);
            Assert.Contains("Your TimeCard", Tap(phone, "TimeCard"));
            Assert.Contains("Select Time Type", Tap(phone, "Regularize"));
            Assert.Contains("Holidays left in", Tap(phone, "Home"));
            Assert.Contains("[SettingsPage]", Tap(phone, "Settings"));
            // Settings is pushed on top of the shell, so back returns to the shell content page,
            // not to the dashboard page.
            Assert.Contains("[DashboardContentPage]", phone.Do("back"));
            Assert.Contains("Hi Meera Joshi", Tap(phone, "Leave"));
        }

        [Fact]
        public void Dashboard_menu_follows_the_rights_and_each_item_opens_its_page()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            // emp1 has no approval rights, so neither approval item is listed, while Check In is.
            Assert.DoesNotContain("Leave Approval (Recommend)", phone.Text);
            Assert.DoesNotContain("Team Leave Approval", phone.Text);
            Assert.Contains("Check In", phone.Text);

            phone = Dashboard("hod1", "Hod1@123");
            Assert.DoesNotContain("Leave Approval (Recommend)", phone.Text);
            // Each item must open its own page, and back must return to the dashboard so the next
            // item can be tapped from there.
            foreach (var (item, page) in new[] {
                ("Leave Application", "[LeaveApplyPage]"), ("Team Leave Approval", "[TeamLeaveApproval]"),
                ("Regularization Application", "[RegularizePage]"), ("Team Regularization Approval", "[TeamRegApproval]"),
                ("Time Card", "[TimeCardPage]"), ("Change Password", "[ChangePasswordPage]") })
            {
                Assert.Contains(page, Tap(phone, item));
                Assert.Contains("[DashboardPage]", phone.Do("back"));
            }

            // emp2 lacks the geofence right, so neither check-in item is offered.
            phone = Dashboard("emp2", "Emp2@123");
            Assert.DoesNotContain("Check In", phone.Text);
            Assert.DoesNotContain("Geotag Attendance", phone.Text);
        }

        [Fact]
        public void Dashboard_tiles_route_by_rights()
        {
            var phone = Dashboard("rec1", "Rec1@123");
            // A recommender's tiles lead to the recommend pages, while an employee's
            // pending-approval tiles lead to the application pages.
            Assert.Contains("[RecommendLeaveApproval]", Tap(phone, "Leaves to recommend"));
            phone.Do("back");
            Assert.Contains("[RecommendRegApproval]", Tap(phone, "Regularizations to recommend"));

            phone = Dashboard("emp1", "Emp1@123");
            Assert.Contains("[LeaveApplyPage]", Tap(phone, "Leaves pending approval"));
            phone.Do("back");
            Assert.Contains("[RegularizePage]", Tap(phone, "Regularizations pending approval"));
            phone.Do("back");
            Assert.Contains("[HolidayList]", Tap(phone, "Holidays left in"));
            phone.Do("back");
            Assert.Contains("[TimeCardPage]", Tap(phone, "Days present in"));
        }

        [Fact]
        public void Change_password_checks_the_fields_then_the_server_and_the_new_password_signs_in()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            Tap(phone, "Change Password");
            // Checks run in a fixed order. A blank old password is caught first, then new equal to
            // old, then a new/confirm mismatch, and only after those the server's check of the old
            // password.
            Assert.Contains("Please enter your Old Password", Tap(phone, "ChangePassword"));
            phone.Do("type 1 Emp1@123");
            phone.Do("type 2 Emp1@123");
            phone.Do("type 3 Emp1@123");
            // All three fields hold the old password, so the same-as-old rule fires before any
            // mismatch check.
            Assert.Contains("New Password cannot be same as Old Password", Tap(phone, "ChangePassword"));
            phone.Do("type 2 Asha@2027");
            // New is now Asha@2027 but the confirmation is still Emp1@123, so the two do not
            // match.
            Assert.Contains("New Password Does not match", Tap(phone, "ChangePassword"));
            phone.Do("type 1 Wrong@1");
            phone.Do("type 3 Asha@2027");
            // This passes every local check, and only the server can tell that the old password is
            // wrong.
            Assert.Contains("Old password is incorrect", Tap(phone, "ChangePassword"));
            phone.Do("type 1 Emp1@123");
            var done = Tap(phone, "ChangePassword");
            // The change must finish without leaving the connecting indicator on screen, and the
            // server must now hold the new password.
            Assert.DoesNotContain("Connecting & Authenticating", done);
            Assert.Equal("Asha@2027", LmsServer.Host.State.Emps.First(e => e.LoginId == "emp1").Password);

            phone.Do("back");
            Tap(phone, "Sign Out");
            // A fresh app start proves the new password works for a full sign-in.
            phone = Screen.Start();
            phone.Do("type 1 emp1");
            phone.Do("type 2 Asha@2027");
            Assert.Contains("[DashboardContentPage]", phone.Do("tap 3"));
        }

        [Fact]
        public void Holiday_list_preselects_the_last_year_and_picking_a_year_shows_its_holidays()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            int year = DateTime.Today.Year;
            var list = Tap(phone, "Holidays left in");
            // The picker opens on its last year, next year, so next year's 26 January holiday is
            // listed.
            Assert.Contains("Viewing Holiday List for " + (year + 1), list);
            Assert.Contains("26-Jan-" + (year + 1), list);
            // Item 0 is the current year. Picking it replaces next year's holidays rather than
            // adding to them.
            list = phone.Do("pick " + Number(phone, "picker") + " 0");
            Assert.Contains("Viewing Holiday List for " + year, list);
            Assert.Contains("26-Jan-" + year, list);
            Assert.DoesNotContain("26-Jan-" + (year + 1), list);
            // Without the server neither the holidays nor the years load, and the page stays usable.
            ServerDown();
            Assert.DoesNotContain("(busy)", phone.Do("pick " + Number(phone, "picker") + " 1"));
            phone.Do("back");
            Assert.DoesNotContain("(busy)", Tap(phone, "Holidays left in"));
        }
    }
}
