/*
 * Tests the time card page. Without a picked range it shows the first of the month to today, a
 * picked range is fetched, and the find-employee list lets a head of department or recommender
 * view a reportee's card. Punches added to the server state carry a distinct check-in time, so the
 * text shows whose card is on screen. Picked dates are kept in Preferences, and one test clears
 * them to check the fetch still uses the on-screen pickers.
 */
using System;
using LmsServer;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class TimeCardTests : AppTest
    {
        /// <summary>
        /// The first of the current month is the default From date.
        /// </summary>
        static readonly DateTime First = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        /// <summary>A check-in today at the given time, so a card shows whose it is.</summary>
        static void PunchToday(int empId, string time) =>
            Host.State.Punches.Add(new Punch { EmpId = empId, Date = DateTime.Today, Time = TimeSpan.Parse(time), Dir = "I", Source = "test" });

        /// <summary>
        /// List rows show each date in ISO form with a midnight time, which lets tests check the
        /// range boundaries.
        /// </summary>
        static string Row(DateTime d) => d.ToString("yyyy-MM-dd'T'00:00:00");

        [Fact]
        public void Open_from_the_dashboard_shows_your_timecard_from_the_first_of_the_month_to_today()
        {
            PunchToday(1001, "05:51");
            var text = Tap(Dashboard("emp1", "Emp1@123"), "Time Card");
            Assert.Contains("[TimeCardPage]", text);
            Assert.Contains("Your TimeCard", text);
            // Controls [1] and [2] are the date pickers. A card has one row per day, so the row
            // count equals today's day number, for example 15 rows on the 15th.
            Assert.Contains($"[1] date {First:yyyy-MM-dd}", text);
            Assert.Contains($"[2] date {DateTime.Today:yyyy-MM-dd}", text);
            Assert.Contains($"list, {DateTime.Today.Day} rows", text);
            Assert.Contains("05:51", text);
            // The find-employee button is absent for this employee.
            Assert.DoesNotContain("icons8_findemp_50.png", text);
        }

        [Fact]
        public void Fetch_from_the_shell_tab_shows_the_picked_range()
        {
            var phone = SignIn("emp1", "Emp1@123");
            Tap(phone, "  TimeCard");
            var from = First.AddMonths(-1);
            // The pickers span ten days inclusive, giving 10 rows, and the eleventh day is left
            // out.
            phone.Do($"date 1 {from:yyyy-MM-dd}");
            phone.Do($"date 2 {from.AddDays(9):yyyy-MM-dd}");
            var text = Tap(phone, "icons8_go_50.png");
            Assert.Contains("list, 10 rows", text);
            Assert.Contains(Row(from), text);
            Assert.DoesNotContain(Row(from.AddDays(10)), text);
        }

        [Fact]
        public void Fetch_with_untouched_pickers_shows_the_range_on_screen()
        {
            var phone = SignIn("emp1", "Emp1@123");
            Tap(phone, "  TimeCard");
            // With the stored dates removed, the fetch falls back to the pickers, which still show
            // the default range.
            Xamarin.Essentials.Preferences.Remove("_FromDate");
            Xamarin.Essentials.Preferences.Remove("_ToDate");
            Assert.Contains($"list, {DateTime.Today.Day} rows", Tap(phone, "icons8_go_50.png"));
        }

        [Fact]
        public void Find_employee_lists_the_reportees_and_shows_the_tapped_ones_card()
        {
            PunchToday(1001, "05:51");
            PunchToday(1003, "05:37");
            var phone = SignIn("hod1", "Hod1@123");
            // hod1's own card shows employee 1003's punch at 05:37.
            Assert.Contains("05:37", Tap(phone, "  TimeCard"));
            var list = Tap(phone, "icons8_findemp_50.png");
            Assert.Contains("Asha Patil (E1001)", list);
            Assert.Contains("Rohan Kulkarni (E1002)", list);
            Assert.Contains("Vikram Shinde (E1004)", list);
            // Tapping row 0 opens the first reportee's card, which shows 1001's punch and not the
            // head's. The reportee list also closes.
            var text = phone.Do($"row {Number(phone, "View Timecard for Employees under you")} 0");
            Assert.Contains("Viewing Timecard for Asha Patil (E1001)", text);
            Assert.Contains("05:51", text);
            Assert.DoesNotContain("05:37", text);
            Assert.DoesNotContain("View Timecard for Employees under you", text);
            // Fetch stays on her card.
            Assert.Contains("05:51", Tap(phone, "icons8_go_50.png"));
        }

        [Fact]
        public void A_picked_range_stays_for_the_tapped_employees_card()
        {
            var phone = SignIn("hod1", "Hod1@123");
            Tap(phone, "  TimeCard");
            var from = First.AddMonths(-1);
            phone.Do($"date 1 {from:yyyy-MM-dd}");
            phone.Do($"date 2 {from.AddDays(9):yyyy-MM-dd}");
            Tap(phone, "icons8_findemp_50.png");
            var text = phone.Do($"row {Number(phone, "View Timecard for Employees under you")} 0");
            Assert.Contains("Viewing Timecard for Asha Patil (E1001)", text);
            // A range picked before the list was opened carries over to the reportee's card.
            Assert.Contains($"[1] date {from:yyyy-MM-dd}", text);
            Assert.Contains("list, 10 rows", text);
            Assert.Contains(Row(from), text);
        }

        [Fact]
        public void Recommender_gets_only_own_reportees_and_a_new_card_opens_on_your_own()
        {
            PunchToday(1002, "05:29");
            var phone = Dashboard("rec1", "Rec1@123");
            Tap(phone, "Time Card");
            var list = Tap(phone, "icons8_findemp_50.png");
            Assert.Contains("Vikram Shinde (E1004)", list);
            // Only the recommender's own reportees are listed, and an employee outside them does
            // not appear.
            Assert.DoesNotContain("Meera Joshi", list);
            var text = phone.Do($"row {Number(phone, "View Timecard for Employees under you")} 1");
            Assert.Contains("Viewing Timecard for Vikram Shinde (E1004)", text);
            // The reportee's card does not show the recommender's own punch.
            Assert.DoesNotContain("05:29", text);
            phone.Do("back");
            // Opening the time card again from the dashboard starts on your own card.
            text = Tap(phone, "Time Card");
            Assert.Contains("Your TimeCard", text);
            Assert.Contains("05:29", text);
        }
    }
}
