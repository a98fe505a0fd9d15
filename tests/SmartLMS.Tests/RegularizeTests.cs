/*
 * Drives the regularization form on the simulated phone and checks both the screen text and the
 * records left in the server state. Open reaches the page from the dashboard tile, while other
 * tests use the shell's Regularize tab. Fill, Time and Submit answer the date dialogs, set the
 * times and send the request. AddReg puts records of known status straight into the shared state,
 * so the list, pullback and delete tests start from fixed data. Each test then asserts on the
 * returned screen text and on S.Regs.
 */
using System;
using System.IO;
using LmsServer;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class RegularizeTests : AppTest
    {
        /// <summary>
        /// Two days back is always in the past, so the future-date checks never fire for it, and
        /// most applications use this day.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(-2);
        /// <summary>
        /// Read from Host.State on every access, so each use sees the current server state.
        /// </summary>
        static State S => Host.State;

        /// <summary>The date as the page writes it on its date buttons ("5 Mar 2024").</summary>
        static string Shown(DateTime d) => d.Day + " " + d.ToString("MMM") + " " + d.Year;

        /// <summary>
        /// Fails the test at once if the tile did not open the form, so callers can assume they
        /// start on it.
        /// </summary>
        static Screen Open(string login, string password)
        {
            var phone = Dashboard(login, password);
            Assert.Contains("[RegularizePage]", Tap(phone, "Regularization Application"));
            return phone;
        }

        /// <summary>Answers the From and To date buttons' dialogs and picks a time type.</summary>
        static void Fill(Screen phone, DateTime from, DateTime to, int type)
        {
            // Each tap opens a date dialog and the next Do answers it with an ISO date. Control 4
            // is the time-type picker, and type is the number the page lists, for example 3 for
            // INOUT Time and 5 for Shift.
            phone.Do("tap 2"); phone.Do(from.ToString("yyyy-MM-dd"));
            phone.Do("tap 3"); phone.Do(to.ToString("yyyy-MM-dd"));
            phone.Do("pick 4 " + type);
        }

        static void Time(Screen phone, string button, string time) { Tap(phone, button); phone.Do(time); }
        static string Submit(Screen phone, string reason = null)
        {
            // The reason box is found by its empty-entry label, not a fixed number. Passing no
            // reason leaves it blank, so the form's reason check can fire.
            if (reason != null) phone.Do("type " + Number(phone, "entry \"\"") + " " + reason);
            return Tap(phone, "button \"Regularize\"");
        }

        static RegRecord AddReg(string status, int daysBack)
        {
            var d = DateTime.Today.AddDays(-daysBack);
            // Each seeded record is a one-day INTIME request for employee 1001. Only a Pending
            // record gets the REC stage, and every other status leaves the stage empty.
            var r = new RegRecord { Id = S.NextId(), EmpId = 1001, Op = "INTIME", From = d, To = d, InTime = "09:10", Reason = "test", Status = status, Stage = status == "Pending" ? "REC" : "", Created = DateTime.Now };
            S.Regs.Add(r);
            return r;
        }

        [Fact]
        public void Open_offers_the_time_types_the_shifts_and_the_records()
        {
            AddReg("Pending", 3);
            var phone = Open("emp1", "Emp1@123");
            Assert.Contains("View Regularized Records", phone.Text);
            // emp1 is offered all five time types.
            Assert.Contains("1 IN Time; 2 OUT Time; 3 INOUT Time; 4 Weekly OFF; 5 Shift", phone.Text);
            // Picking type 5 reveals the shift picker, listing each shift with its hours.
            Assert.Contains("1 GEN (09:00 to 17:30); 2 FIRST (06:00 to 14:00); 3 SECOND (14:00 to 22:00)", phone.Do("pick 4 5"));
        }

        [Fact]
        public void Location_23_gets_no_weekly_off_or_shift()
        {
            // emp2 is the location-23 case named in the test. It has no seeded records, so the
            // empty-list message shows, and only the first three time types are offered.
            var text = Tap(SignIn("emp2", "Emp2@123"), "  Regularize");
            Assert.Contains("No Regularized Records To View", text);
            Assert.Contains("3 INOUT Time", text);
            Assert.DoesNotContain("Weekly OFF", text);
        }

        [Fact]
        public void Apply_from_the_shell_tab_says_applied_lists_the_record_and_mails_the_recommender()
        {
            var phone = SignIn("emp1", "Emp1@123");
            Tap(phone, "  Regularize");
            Fill(phone, Day, Day, 3);
            Time(phone, "Select In Time", "09:15");
            Time(phone, "Select Out Time", "17:45");
            var text = Submit(phone, "Forgot to punch");
            Assert.Contains("Applied Successfully", text);
            // The new request appears as the single list row with a PullBack button, because it is
            // still pending.
            Assert.Contains("list, 1 rows", text);
            Assert.Contains(Day.ToString("dd-MMM-yyyy"), text);
            Assert.Contains("button \"PullBack\"", text);
            var r = Assert.Single(S.Regs);
            // Type 3 is stored as INOUTTIME, with both times and the reason exactly as entered.
            Assert.Equal(("INOUTTIME", Day, "09:15", "17:45", "Forgot to punch"), (r.Op, r.From, r.InTime, r.OutTime, r.Reason));
            // Outgoing mail is captured in the outbox file in the device folder, and the
            // application mail goes to the recommender.
            Assert.Contains("To: rohan.kulkarni@smartlms.local\nSubject: Regularization application", File.ReadAllText(Path.Combine(Device, "outbox.txt")));
        }

        [Fact]
        public void Form_checks_stop_the_request_with_their_messages()
        {
            var phone = Open("emp1", "Emp1@123");
            // Each check submits, dismisses the alert with OK and returns the alert text. The
            // checks run in the order the form validates, and each step fixes the previous fault.
            string Check() { var t = Submit(phone); phone.Do("OK"); return t; }
            Assert.Contains("Please Select From Date", Check());
            // The To date can't be picked until a From date is set.
            Assert.Contains("Please select 'From Date' first", phone.Do("tap 3"));
            phone.Do("OK");
            Fill(phone, DateTime.Today.AddDays(1), DateTime.Today.AddDays(1), 0);
            Assert.Contains("Cannot set future date in From Date", Check());
            Fill(phone, Day, DateTime.Today.AddDays(1), 0);
            Assert.Contains("Cannot set future date in To Date", Check());
            Fill(phone, Day, Day, 0);
            // Moves From one day past To, so only the ordering rule is broken.
            phone.Do("tap 2"); phone.Do(Day.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("Cannot set From Date greater than To Date", Check());
            Fill(phone, Day, Day, 0);
            // Type 0 leaves no time type chosen.
            Assert.Contains("Please Select Intime/Outtime", Check());
            // Type 2 (OUT Time) requires an out time.
            phone.Do("pick 4 2");
            Assert.Contains("Please Select OutTime", Check());
            Time(phone, "Select Out Time", "18:00");
            Assert.Contains("Please Enter Reason", Check());
            // Switching to Shift with no shift picked triggers the shift check.
            phone.Do("pick 4 5");
            Assert.Contains("Please Select Shift", Check());
            // None of the refused submissions reached the server.
            Assert.Empty(S.Regs);
        }

        [Fact]
        public void Server_refusals_are_shown_and_the_form_is_kept()
        {
            var phone = Open("emp1", "Emp1@123");
            Fill(phone, Day, Day, 3);
            // An in time later than the out time passes the form's checks but is refused by the
            // server. The date button still shows the chosen day, which proves the form was not
            // reset.
            Time(phone, "Select In Time", "18:00");
            Time(phone, "Select Out Time", "09:00");
            var text = Submit(phone, "Late shift");
            Assert.Contains("Out time must be after in time", text);
            Assert.Contains("button \"" + Shown(Day) + "\"", text);
            Assert.Empty(S.Regs);
        }

        [Fact]
        public void Weekly_off_swaps_a_day_for_the_current_off_and_shift_sends_the_picked_shift()
        {
            // The current weekly off is the latest Sunday, or today if today is Sunday. The next
            // loop walks back from the day before it until S.IsOff reports a working day for 1001,
            // which becomes the day to swap.
            var off = DateTime.Today;
            while (off.DayOfWeek != DayOfWeek.Sunday) off = off.AddDays(-1);
            var change = off.AddDays(-1);
            while (S.IsOff(S.Find("1001"), change)) change = change.AddDays(-1);
            var phone = Open("emp1", "Emp1@123");
            // Type 4 takes the day to swap as From and the current off as To, and the page
            // relabels its date buttons to match.
            Fill(phone, change, off, 4);
            Assert.Contains("Change Date", phone.Text);
            Assert.Contains("Current WeekOff", phone.Text);
            Assert.Contains("Applied Successfully", Submit(phone, "Work on a working day"));
            // Dismisses the success alert before the second application.
            phone.Do("OK");
            Fill(phone, Day, Day, 5);
            // The shift picker is found by its placeholder, and choosing index 2 is stored as
            // ShiftId 2.
            phone.Do("pick " + Number(phone, "-- Select Shift --") + " 2");
            Assert.Contains("Applied Successfully", Submit(phone, "Shift swap"));
            Assert.Contains(S.Regs, r => r.Op == "WEEKOFF" && r.From == change && r.WeekOff == off);
            Assert.Contains(S.Regs, r => r.Op == "SHIFT" && r.ShiftId == 2 && r.From == Day);
        }

        [Fact]
        public void Records_show_pullback_delete_or_sanctioned_and_pullback_removes_the_pending_one()
        {
            // Three statuses give one of each button: PullBack for pending, a disabled Sanctioned
            // for sanctioned, and Delete for rejected.
            var pending = AddReg("Pending", 3);
            AddReg("Sanctioned", 4);
            AddReg("Rejected", 5);
            var phone = Open("emp1", "Emp1@123");
            var text = phone.Do("tap 1");
            Assert.Contains("list, 3 rows", text);
            Assert.Contains("button \"PullBack\"", text);
            Assert.Contains("button \"Sanctioned\" (disabled)", text);
            Assert.Contains("button \"Delete\"", text);
            // The confirmation names the record's date and its operation.
            Assert.Contains("Do you want to pullback this Punch (" + pending.From.ToString("dd-MMM-yyyy") + " - INTIME)?", Tap(phone, "button \"PullBack\""));
            Assert.Contains("Removed Successfully for " + pending.From.ToString("dd-MMM-yyyy"), phone.Do("Yes"));
            // OK after removal reloads the list, which now has 2 rows.
            Assert.Contains("list, 2 rows", phone.Do("OK"));
            Assert.DoesNotContain(S.Regs, r => r.Id == pending.Id);
        }

        [Fact]
        public void Delete_from_the_shell_tab_asks_first_removes_only_on_yes_and_the_list_reopens()
        {
            AddReg("Rejected", 3);
            var phone = SignIn("emp1", "Emp1@123");
            Tap(phone, "  Regularize");
            phone.Do("tap 1");
            Assert.Contains("Do you want to delete the Rejected Punch", Tap(phone, "button \"Delete\""));
            // Answering No keeps the record.
            phone.Do("No");
            Assert.Single(S.Regs);
            // X closes the list and tap 1 reopens it, which shows the record is still there.
            Tap(phone, "button \"X\"");
            Assert.Contains("list, 1 rows", phone.Do("tap 1"));
            Tap(phone, "button \"Delete\"");
            Assert.Contains("Removed Successfully", phone.Do("Yes"));
            // After OK, the page must not be left in its busy state.
            Assert.DoesNotContain("(busy)", phone.Do("OK"));
            Assert.Empty(S.Regs);
        }
    }
}
