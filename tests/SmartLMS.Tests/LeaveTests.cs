/*
 * Checks the Leave Application page for emp1: what it shows on opening, how it counts days for a
 * range and day parts, which sections each leave type shows, the checks made before and by the
 * server, and the balances and applied-leave views. Work and Next pick dates from emp1's own off
 * days so the tests hold on any calendar. Fill sets the dates before the type because a date
 * change clears the type, and its result is the screen the day total appears on. Results are
 * checked on screen, in S.Leaves and in the outbox mail.
 */
using System;
using System.IO;
using System.Linq;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class LeaveTests : AppTest
    {
        static LmsServer.State S => LmsServer.Host.State;
        static bool Off(DateTime d) => S.IsOff(S.Emp(1001), d);
        /// <summary>
        /// Moves forward from d to the first day that is not off for emp1.
        /// </summary>
        static DateTime Work(DateTime d) { while (Off(d)) d = d.AddDays(1); return d; }
        /// <summary>
        /// The first date strictly after today falling on the given weekday, so applied leaves are
        /// always in the future.
        /// </summary>
        static DateTime Next(DayOfWeek day) { var d = DateTime.Today.AddDays(1); while (d.DayOfWeek != day) d = d.AddDays(1); return d; }
        /// <summary>
        /// The financial year that today belongs to, as the server computes it.
        /// </summary>
        static int Fy => S.FyOf(DateTime.Today);

        /// <summary>Signs in as emp1 and opens Leave Application from the dashboard.</summary>
        static Screen Open()
        {
            var phone = Dashboard("emp1", "Emp1@123");
            Assert.Contains("[LeaveApplyPage]", Tap(phone, "Leave Application"));
            return phone;
        }

        /// <summary>Sets the dates and the day parts given (1 first half, 2 second half), then the leave type.</summary>
        static string Fill(Screen phone, DateTime from, DateTime to, string type, int? fromPart = null, int? toPart = null)
        {
            // n is the From day-part picker. n+1 is the From date, n+2 the To day part and n+3 the
            // To date. Day part 1 is First Half and 2 is Second Half, and null leaves Full Day.
            int n = Number(phone, "Full Day");
            if (fromPart != null) phone.Do($"pick {n} {fromPart}");
            phone.Do($"date {n + 1} {from:yyyy-MM-dd}");
            if (toPart != null) phone.Do($"pick {n + 2} {toPart}");
            phone.Do($"date {n + 3} {to:yyyy-MM-dd}");
            // The type is picked last because a date change clears it.
            return phone.Do($"pick {Number(phone, "Select leave type")} {type}");
        }

        static string Apply(Screen phone, string reason)
        {
            // A null reason leaves the field untouched, for tests of the missing-reason check and
            // of optional holidays.
            if (reason != null) phone.Do($"type {Number(phone, "Enter Reason")} {reason}");
            return Tap(phone, "Apply Leave");
        }

        [Fact]
        public void Open_shows_names_year_optional_holidays_day_parts_and_types()
        {
            var s = Open().Text;
            Assert.Contains("Employee : Asha Patil", s);
            Assert.Contains("Rohan Kulkarni", s);
            Assert.Contains("Meera Joshi", s);
            Assert.Contains("View Leaves for Financial Year " + Fy, s);
            // The year picker offers the previous and the current financial year.
            Assert.Contains($"items: 0 {Fy - 1}; 1 {Fy}", s);
            Assert.Contains("New Year Day", s);
            Assert.Contains("items: 0 Full Day; 1 First Half; 2 Second Half", s);
            Assert.Contains("0 Select leave type; 1 CL:Casual Leave; 2 SL:Sick Leave; 3 PL:Privilege Leave; 4 OD:Outdoor Duty; 5 OH:Optional Holiday; 6 CO:Compensatory Off", s);
            // emp1 has no applied leaves yet, so this button is absent.
            Assert.DoesNotContain("View Applied Leaves", s);
        }

        [Fact]
        public void Range_gives_the_days_less_week_offs_and_holidays_and_the_type_its_sections()
        {
            var phone = Open();
            DateTime from = Work(Next(DayOfWeek.Monday)), to = Work(from.AddDays(7));
            // Counts the range's days that are not off for emp1. Starting on the Second Half and
            // ending on the First Half removes half a day at each end, so for example 6 working
            // days give a total of 5.
            int days = Enumerable.Range(0, (to - from).Days + 1).Count(i => !Off(from.AddDays(i)));
            var s = Fill(phone, from, to, "CL:Casual Leave", 2, 1);
            Assert.Contains("Total no.of days : " + (days - 1) + "\n", s);
            Assert.DoesNotContain("Select In Time", s);
            // Outdoor Duty adds the in time section.
            Assert.Contains("Select In Time", phone.Do($"pick {Number(phone, "Select leave type")} OD:Outdoor Duty"));
            s = phone.Do($"pick {Number(phone, "Select leave type")} OH:Optional Holiday");
            // An optional holiday needs no reason and no times.
            Assert.DoesNotContain("Enter Reason", s);
            Assert.DoesNotContain("Select In Time", s);
            // After switching from OH to OD, the optional-holiday picker stays on screen but is
            // disabled.
            Assert.Matches(@"items: 0 Select;[^\n]*\(disabled\)", phone.Do($"pick {Number(phone, "Select leave type")} OD:Outdoor Duty"));
            Assert.Contains("Enter Reason", phone.Do($"pick {Number(phone, "Select leave type")} CL:Casual Leave"));
        }

        [Fact]
        public void Apply_saves_the_leave_mails_the_recommender_and_resets_the_form()
        {
            var phone = Open();
            DateTime from = Work(Next(DayOfWeek.Monday)), to = Work(from.AddDays(1));
            Fill(phone, from, to, "CL:Casual Leave", 2, 1);
            Assert.Contains("Your Leave Has Been Applied Successfully", Apply(phone, "Family function"));
            var s = phone.Do("OK");
            // After the OK, the form resets: the type goes back to its placeholder, the dates to
            // today and the reason to empty.
            Assert.Contains("0 Select leave type |", s);
            Assert.Contains($"date {DateTime.Today:yyyy-MM-dd}", s);
            Assert.Contains("entry \"Enter Reason\": \n", s);
            var leave = Assert.Single(S.Leaves);
            // Second Half on the first day plus First Half on the last working day come to 0.5+0.5
            // = 1.0 day, even if off days lie between.
            Assert.Equal((from, to, "CL", 1.0, "Pending"), (leave.From, leave.To, leave.Type.Code, leave.Days, leave.Status));
            var mail = File.ReadAllText(Path.Combine(Device, "outbox.txt"));
            // The mail goes to the recommender and carries the reason.
            Assert.Contains("To: rohan.kulkarni@smartlms.local", mail);
            Assert.Contains("Reason: Family function", mail);
            // The next range counts from full days again.
            var day = Work(to.AddDays(1));
            // After the reset the day parts are Full Day again, so two working days count as 2,
            // not 1.
            Assert.Contains("Total no.of days : 2\n", Fill(phone, day, Work(day.AddDays(1)), "SL:Sick Leave"));
        }

        [Fact]
        public void Balances_show_for_the_financial_year_and_close()
        {
            var phone = Open();
            var s = Tap(phone, "View Leaves for Financial Year");
            Assert.Contains("Leaves for Financial Year " + Fy, s);
            Assert.Contains("list, 5 rows", s);
            // In each balance row the last column equals the first two minus the middle two: CL
            // 0+8-0-0 = 8 and PL 5+15-0-0 = 20.
            Assert.Matches(@"CL\s+0\s+8\s+0\s+0\s+8", s);
            Assert.Matches(@"PL\s+5\s+15\s+0\s+0\s+20", s);
            // The X button closes the balances view.
            Assert.DoesNotContain("Opening", phone.Do($"tap {Number(phone, "button \"X\"")}"));
        }

        [Fact]
        public void Applied_leaves_list_pulls_back_a_pending_leave()
        {
            var phone = Open();
            DateTime day = Work(Next(DayOfWeek.Monday));
            Fill(phone, day, day, "CL:Casual Leave");
            Apply(phone, "Family function");
            phone.Do("OK");
            phone.Do("back");
            Tap(phone, "Leave Application");
            var s = Tap(phone, "View Applied Leaves");
            Assert.Contains("Your Applied Leaves", s);
            Assert.Contains("list, 1 rows", s);
            Assert.Contains($"{day:dd-MMM-yyyy}", s);
            Assert.Contains("Pending", s);
            // Pullback asks for confirmation first, and Yes removes the leave from the server
            // state.
            Assert.Contains("Do you want to pullback the applied the leave", Tap(phone, "button \"PullBack\""));
            Assert.Contains($"Leave pulled back for {day:dd-MMM-yyyy} - {day:dd-MMM-yyyy}", phone.Do("Yes"));
            Assert.Empty(S.Leaves);
        }

        [Fact]
        public void Year_picker_reloads_for_the_chosen_year()
        {
            var phone = Open();
            // Item 0 of the year picker is the previous financial year, and the balances reload
            // for it.
            phone.Do($"pick {Number(phone, $"items: 0 {Fy - 1}")} 0");
            Assert.Contains("Leaves for Financial Year " + (Fy - 1), Tap(phone, "View Leaves for Financial Year"));
        }

        [Fact]
        public void Week_off_or_holiday_at_either_end_gives_its_alert()
        {
            var phone = Open();
            // These tests expect Sunday to be a week-off for emp1, so a range starting on it is
            // refused. The end date sunday+7 is also a Sunday, so the second range is refused at
            // its To date.
            var sunday = Next(DayOfWeek.Sunday);
            var s = Fill(phone, sunday, Work(sunday.AddDays(1)), "CL:Casual Leave");
            Assert.Contains("Selected [From Date] falls on WeekOff/Holiday", s);
            Assert.DoesNotContain("Total no.of days", s);
            phone.Do("OK");
            s = Fill(phone, Work(sunday.AddDays(1)), sunday.AddDays(7), "CL:Casual Leave");
            Assert.Contains("Selected [To Date] falls on WeekOff/Holiday", s);
            Assert.DoesNotContain("Total no.of days", s);
        }

        [Fact]
        public void Apply_asks_for_a_type_when_a_date_change_cleared_it()
        {
            var phone = Open();
            DateTime from = Work(Next(DayOfWeek.Monday)), to = Work(from.AddDays(1));
            Fill(phone, from, to, "CL:Casual Leave");
            // Moving the From date clears the chosen type, and applying then asks for a type
            // instead of saving.
            Assert.Contains("0 Select leave type |", phone.Do($"date {Number(phone, "Full Day") + 1} {to:yyyy-MM-dd}"));
            Assert.Contains("Please Select a Leave Type", Apply(phone, "Family function"));
            phone.Do("OK");
            // A new To date clears the type too, and the total follows the new range.
            Fill(phone, from, to, "CL:Casual Leave");
            // Moving the To date back to the From date also clears the type, and the total shrinks
            // to one day.
            Assert.Contains("0 Select leave type |", phone.Do($"date {Number(phone, "Full Day") + 3} {from:yyyy-MM-dd}"));
            Assert.Contains("Total no.of days : 1\n", phone.Do($"pick {Number(phone, "Select leave type")} CL:Casual Leave"));
            Assert.Empty(S.Leaves);
        }

        [Fact]
        public void Reason_is_needed_except_for_an_optional_holiday()
        {
            var phone = Open();
            // An optional holiday in the current financial year that is a working day for emp1, so
            // the range is not refused as a week-off.
            var oh = S.Holidays.First(h => h.Type == "Optional" && S.FyOf(h.Date) == Fy && !Off(h.Date));
            Fill(phone, oh.Date, oh.Date, "CL:Casual Leave");
            // The same day taken as CL still needs a reason.
            Assert.Contains("Please Enter a Reason Before Applying Leave", Apply(phone, null));
            phone.Do("OK");
            phone.Do($"pick {Number(phone, "Select leave type")} OH:Optional Holiday");
            // The holiday is picked by its item text, made of the date in dd-MMM-yyyy format
            // followed by the name.
            phone.Do($"pick {Number(phone, "items: 0 Select;")} {oh.Date:dd-MMM-yyyy} {oh.Name}");
            Assert.Contains("Your Leave Has Been Applied Successfully", Apply(phone, null));
            var leave = Assert.Single(S.Leaves);
            Assert.Equal((oh.Date, "OH"), (leave.From, leave.Type.Code));
        }

        [Fact]
        public void Outdoor_duty_sends_its_in_and_out_times()
        {
            var phone = Open();
            DateTime day = Work(Next(DayOfWeek.Monday));
            Fill(phone, day, day, "OD:Outdoor Duty");
            Tap(phone, "Select In Time");
            phone.Do("09:30");
            Tap(phone, "Select Out Time");
            // The out time button shows the time just chosen.
            Assert.Contains("button \"18:15\"", phone.Do("18:15"));
            Assert.Contains("Your Leave Has Been Applied Successfully", Apply(phone, "Site visit"));
            var leave = Assert.Single(S.Leaves);
            Assert.Equal(("OD", "09:30", "18:15"), (leave.Type.Code, leave.InTime, leave.OutTime));
        }

        [Fact]
        public void Refused_rule_shows_the_servers_reason()
        {
            var phone = Open();
            DateTime from = Work(Next(DayOfWeek.Monday));
            // About three weeks of working days exceed the CL balance of 8, and the server's
            // refusal text is shown.
            Fill(phone, from, Work(from.AddDays(14)), "CL:Casual Leave");
            Assert.Contains("Insufficient CL balance. Available 8 days", Apply(phone, "Family function"));
            phone.Do("OK");
            // A leave type the server no longer allows.
            S.Seed.LeaveTypes.RemoveAll(t => t.Code == "CL");
            Assert.Contains("Selected Leave Is Not Allowed", Tap(phone, "Apply Leave"));
            Assert.Empty(S.Leaves);
        }
    }
}
