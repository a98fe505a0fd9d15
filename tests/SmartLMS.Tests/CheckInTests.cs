/*
 * Exercises geofenced and manual geotag check-in and check-out from the dashboard. The phone's
 * position comes from the SMARTLMS_GPS environment variable, and tests that do not set it expect
 * fetching the location to fail. Punches counts what the server recorded so a test can show a
 * failed attempt added nothing, and TodayOnTimeCard reads today's time card row to confirm that a
 * punch did land.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Phone;
using Xamarin.Essentials;
using Xunit;

namespace SmartLMS.Tests
{
    public class CheckInTests : AppTest
    {
        /// <summary>
        /// Coordinates that fall inside the "Head Office" fence; a check-in from here reports that
        /// name.
        /// </summary>
        const string HeadOffice = "18.5206,73.8569";
        /// <summary>
        /// A time card time appears on its own line as four spaces followed by HH:mm.
        /// </summary>
        static readonly Regex Time = new Regex(@"^    \d\d:\d\d$", RegexOptions.Multiline);

        /// <summary>
        /// Counts server punches and geotags together, read under the state's lock, so one number
        /// covers both kinds of check-in.
        /// </summary>
        static int Punches() { var s = LmsServer.Host.State; lock (s) return s.Punches.Count + s.GeoTags.Count; }

        /// <summary>Today's row of the time card, opened from the dashboard.</summary>
        static string TodayOnTimeCard(Screen phone)
        {
            string card = Tap(phone, "Time Card");
            Assert.Contains("[TimeCardPage]", card);
            // Today's row starts at today's date written as yyyy-MM-ddT00:00:00. If today is
            // missing, IndexOf returns -1 and Substring throws, failing the test.
            string row = card.Substring(card.IndexOf(DateTime.Today.ToString("yyyy-MM-dd'T'00:00:00")));
            // The row runs up to the next "row " marker, so times from other days are not counted.
            return row.Split("row ")[0];
        }

        [Fact]
        public void Geofenced_check_in_and_check_out_inside_a_fence_show_on_the_time_card()
        {
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", HeadOffice);
            var phone = Dashboard("emp1", "Emp1@123");
            Assert.Contains("Completed Successfully at Head Office", Tap(phone, "Check In"));
            phone.Do("OK");
            Assert.Contains("Check Out Confirmation", Tap(phone, "Check Out"));
            phone.Do("OK");
            // In and out time (and the late or early time on a working day), no missed punch.
            string today = TodayOnTimeCard(phone);
            // At least two times (in and out) must appear in today's row, and the row must not be
            // marked as a missed punch.
            Assert.True(Time.Matches(today).Count >= 2 && !today.Contains("Missed Punch"), today);
        }

        [Fact]
        public void Manual_geotag_check_in_picks_a_place_near_the_phone_and_closes()
        {
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", HeadOffice);
            var phone = Dashboard("emp1", "Emp1@123");
            var list = Tap(phone, "Manual Check In");
            Assert.Contains("Select Valid Name for Check In", list);
            // Only places near the phone are listed; Plant Two is near the position used in the
            // last test, not near Head Office.
            Assert.DoesNotContain("Plant Two", list);
            // Row 1 of the place list is Canteen Block, Pune; tapping it asks for confirmation and
            // the first OK submits the punch.
            Assert.Contains("You have selected : Canteen Block, Pune", phone.Do("row " + Number(phone, "list,") + " 1"));
            Assert.Contains("Completed Successfully", phone.Do("OK"));
            Assert.Contains("[DashboardPage]", phone.Do("OK"));
            Assert.Matches(Time, TodayOnTimeCard(phone));
        }

        [Fact]
        public void Manual_geotag_whose_punch_is_refused_says_so()
        {
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", HeadOffice);
            var phone = Dashboard("emp1", "Emp1@123");
            Tap(phone, "Manual Check In");
            var s = LmsServer.Host.State;
            // Changing emp1's login id under the lock after the list has loaded makes the server
            // refuse the punch the phone sends next.
            lock (s) s.Emps.First(e => e.LoginId == "emp1").LoginId = "asha"; // the punch goes by login id
            phone.Do("row " + Number(phone, "list,") + " 1");
            Assert.Contains("Something went wrong while Check In", phone.Do("OK"));
        }

        [Fact]
        public void Geofenced_check_in_without_a_position_or_outside_every_fence_records_nothing()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            int before = Punches();
            // With no position set, fetching the location fails and the error alert appears.
            Assert.Contains("\nError in fetching location\n", Tap(phone, "Check In"));
            phone.Do("OK");
            // A position outside every fence: the check-out is refused and, like the failed
            // check-in, records nothing.
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", "19.0760,72.8777");
            Assert.Contains("You are outside every geofence", Tap(phone, "Check Out"));
            Assert.Equal(before, Punches());
        }

        [Fact]
        public void Check_in_without_geofence_rights_is_not_configured()
        {
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", HeadOffice);
            // Rights taken away after the dashboard showed the tile (emp2's: no GEOFENCE): the tap checks them itself.
            var phone = Dashboard("emp1", "Emp1@123");
            // The geofence right is cleared after the tile is already showing, so only a check
            // made at tap time can block the check-in.
            Preferences.Set("MENUGEOFENCE", false);
            int before = Punches();
            Assert.Contains("System Not Configured for Check In", Tap(phone, "Check In"));
            Assert.Equal(before, Punches());
        }

        [Fact]
        public void Manual_geotag_without_a_position_shows_the_error_and_refresh_reloads()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            Assert.Contains("Some Error occured while fetching location.", Tap(phone, "Manual Check Out"));
            // After the location error the place list stays empty.
            Assert.DoesNotContain("row 0", phone.Do("OK"));
            // A position near Plant Two; Refresh fetches the location again and reloads the list.
            Environment.SetEnvironmentVariable("SMARTLMS_GPS", "18.5590,73.7868");
            var list = Tap(phone, "Refresh");
            Assert.Contains("Select Valid Name for Check Out", list);
            Assert.Contains("Plant Two, Pune", list);
        }
    }
}
