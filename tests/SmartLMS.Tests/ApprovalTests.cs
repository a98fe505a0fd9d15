/*
 * Drives the phone app through leave and regularization approvals end to end while reading and
 * changing the server state directly through S. Each test first has emp1 apply through ApplyLeave
 * or ApplyReg, which leave the phone on the dashboard. Switch then signs out, signs in as the
 * recommender or HOD and opens that user's approval page. Tests aimed at the HOD step skip the
 * recommender's screen by calling ActLeave or ActReg with employee 1002 acting at the "REC" stage.
 * Outcomes are checked on screen and in S.Leaves and S.Regs, which each test expects to hold only
 * the request it made.
 */
using System;
using System.IO;
using Phone;
using Xunit;

namespace SmartLMS.Tests
{
    public class ApprovalTests : AppTest
    {
        /// <summary>
        /// Every test goes through this one shared state object, both for its assertions and for
        /// moving requests on without the UI.
        /// </summary>
        static LmsServer.State S => LmsServer.Host.State;
        /// <summary>emp1's nearest working day from d, stepping by step days.</summary>
        static DateTime Work(DateTime d, int step) { while (S.IsOff(S.Emp(1001), d)) d = d.AddDays(step); return d; }
        /// <summary>
        /// Today or the first later working day. A leave starting on a week-off or holiday is
        /// refused with an alert, so applying on this day needs no alert handling.
        /// </summary>
        static DateTime LeaveDay => Work(DateTime.Today, 1);
        /// <summary>
        /// Yesterday or the nearest earlier working day, so the regularization is always for a past
        /// working day.
        /// </summary>
        static DateTime RegDay => Work(DateTime.Today.AddDays(-1), -1);

        /// <summary>emp1 applies a one-day CL through Leave Application; the phone is left on the dashboard.</summary>
        static Screen ApplyLeave(DateTime day)
        {
            var phone = Dashboard("emp1", "Emp1@123");
            Tap(phone, "Leave Application");
            // The date pickers are addressed by their position after the "Full Day" day-part
            // picker: n+1 is the From date and n+3 is the To date, the same layout Fill in
            // LeaveTests uses.
            int n = Number(phone, "Full Day");
            phone.Do($"date {n + 1} {day:yyyy-MM-dd}");
            phone.Do($"date {n + 3} {day:yyyy-MM-dd}");
            // Item 1 of the leave type picker is "CL:Casual Leave", so the leave is a one-day CL.
            phone.Do($"pick {Number(phone, "Select leave type")} 1");
            phone.Do($"type {Number(phone, "Enter Reason")} family visit");
            Assert.Contains("Your Leave Has Been Applied Successfully", Tap(phone, "Apply Leave"));
            // OK closes the success alert and back returns to the dashboard. Switch starts by
            // tapping Sign Out, which it finds there.
            phone.Do("OK");
            phone.Do("back");
            return phone;
        }

        /// <summary>emp1 regularizes the in time of a day through Regularization Application; the phone is left on the dashboard.</summary>
        static Screen ApplyReg(DateTime day)
        {
            var phone = Dashboard("emp1", "Emp1@123");
            Tap(phone, "Regularization Application");
            Tap(phone, "Select From Date");
            phone.Do($"{day:yyyy-MM-dd}");
            Tap(phone, "Select To Date");
            phone.Do($"{day:yyyy-MM-dd}");
            // Picks item 1 of the time-type picker, the one listing "1 IN Time", so only the in
            // time is regularized. That is why the HOD row later shows OprType INTIME.
            phone.Do($"pick {Number(phone, "1 IN Time")} 1");
            Tap(phone, "Select In Time");
            phone.Do("09:00");
            // The reason entry has no placeholder, so it is found by its empty text.
            phone.Do($"type {Number(phone, "entry \"\"")} forgot card");
            Assert.Contains("Applied Successfully", Tap(phone, "button \"Regularize\""));
            phone.Do("OK");
            phone.Do("back");
            return phone;
        }

        /// <summary>Signs out from the dashboard, signs in as another user and opens a dashboard item.</summary>
        static Screen Switch(Screen phone, string login, string password, string item)
        {
            Tap(phone, "Sign Out");
            // Fields 1 and 2 of the sign-in page take the login and password, and control 3 is the
            // sign-in button. It is tapped twice, and only the screen after the second tap must be
            // the dashboard.
            phone.Do("type 1 " + login);
            phone.Do("type 2 " + password);
            phone.Do("tap 3");
            Assert.Contains("[DashboardPage]", phone.Do("tap 3"));
            Tap(phone, item);
            return phone;
        }

        /// <summary>
        /// Taps row 0 of a list that must show exactly one row and returns that row's text. This
        /// selects the request that the following Approve or Reject acts on.
        /// </summary>
        static string Row(Screen phone) => phone.Do($"row {Number(phone, "list, 1 rows")} 0");

        [Fact]
        public void Recommender_passes_a_leave_on_to_the_HOD()
        {
            var day = LeaveDay;
            var phone = Switch(ApplyLeave(day), "rec1", "Rec1@123", "Leave Approval (Recommend)");
            Assert.Contains($"Approve Asha Patil Leave from ({day:dd-MM-yyyy}) To ({day:dd-MM-yyyy})", Row(phone));
            var s = phone.Do("Approve");
            Assert.Contains("Leave Approval processed", s);
            Assert.Contains("No items left to Approve", s);
            // Recommending does not settle the leave: it stays Pending and moves to the HOD stage.
            var l = Assert.Single(S.Leaves);
            Assert.Equal(("HOD", "Pending"), (l.Stage, l.Status));
        }

        [Fact]
        public void HOD_sanctions_a_recommended_leave_and_the_employee_sees_it_sanctioned()
        {
            var phone = ApplyLeave(LeaveDay);
            // Records employee 1002's sanction at the REC stage straight into the state, so the
            // leave shows in the HOD's list without a recommender session.
            S.ActLeave(S.Leaves[0], S.Emp(1002), "REC", "Sanction", null);
            Switch(phone, "hod1", "Hod1@123", "Team Leave Approval");
            Assert.Contains("Approve Asha Patil Leave from", Row(phone));
            var s = phone.Do("Approve");
            Assert.Contains("Leave Sanctioned", s);
            Assert.Contains("No leaves to be approved !!!", s);
            phone.Do("OK");
            phone.Do("back");
            Switch(phone, "emp1", "Emp1@123", "Leave Application");
            Assert.Contains("Sanctioned", Tap(phone, "View Applied Leaves"));
            Tap(phone, "button \"X\"");
            // Before the sanction the CL balance row reads 0 8 0 0 8 (LeaveTests). The sanctioned
            // day moves into the third column and the last column drops from 8 to 7, so the last
            // column equals the first two minus the middle two: 0+8-1-0=7.
            Assert.Matches(@"CL\s+0\s+8\s+1\s+0\s+7", Tap(phone, "View Leaves for Financial Year"));
        }

        [Fact]
        public void Recommender_passes_a_regularization_on_to_the_HOD()
        {
            var day = RegDay;
            var phone = Switch(ApplyReg(day), "rec1", "Rec1@123", "Regularization Approval (Recommend)");
            Assert.Contains($"Approve Asha Patil Regularized data for ({day:dd-MM-yyyy})", Row(phone));
            var s = phone.Do("Approve");
            Assert.Contains("Regularization recommended and sent to HOD", s);
            Assert.Contains("No items left to Approve", s);
            var r = Assert.Single(S.Regs);
            Assert.Equal(("HOD", "Pending"), (r.Stage, r.Status));
        }

        [Fact]
        public void HOD_sanctions_a_recommended_regularization()
        {
            var day = RegDay;
            var phone = ApplyReg(day);
            S.ActReg(S.Regs[0], S.Emp(1002), "REC", "Sanction", null);
            Switch(phone, "hod1", "Hod1@123", "Team Regularization Approval");
            // OprType INTIME comes from the "1 IN Time" choice made in ApplyReg.
            Assert.Contains($"Approve Asha Patil, From  : {day:dd-MM-yyyy}, OprType : INTIME", Row(phone));
            var s = phone.Do("Approve");
            Assert.Contains("Regularization Sanctioned", s);
            Assert.Contains("No items left to Approve", s);
            Assert.Equal("Sanctioned", S.Regs[0].Status);
        }

        [Theory]
        [InlineData("rec1", "Rec1@123", "Leave Approval (Recommend)", false)]
        [InlineData("hod1", "Hod1@123", "Team Leave Approval", false)]
        [InlineData("rec1", "Rec1@123", "Regularization Approval (Recommend)", true)]
        [InlineData("hod1", "Hod1@123", "Team Regularization Approval", true)]
        public void Reject_asks_for_a_reason_then_rejects_the_tapped_request_with_it(string login, string password, string item, bool reg)
        {
            // In the HOD cases the request is first sanctioned at the REC stage, because the HOD's
            // list only shows requests past the recommender.
            var phone = reg ? ApplyReg(RegDay) : ApplyLeave(LeaveDay);
            if (login == "hod1" && reg) S.ActReg(S.Regs[0], S.Emp(1002), "REC", "Sanction", null);
            if (login == "hod1" && !reg) S.ActLeave(S.Leaves[0], S.Emp(1002), "REC", "Sanction", null);
            Switch(phone, login, password, item);
            Row(phone);
            phone.Do("Reject");
            // A first Reject with no reason only brings up a prompt, and the request must stay
            // Pending.
            Assert.Contains("Please enter Reason for rejection", Tap(phone, "button \"Reject\""));
            phone.Do("OK");
            Assert.Equal("Pending", reg ? S.Regs[0].Status : S.Leaves[0].Status);
            // The reason entry is the one whose description contains `] entry "`.
            phone.Do($"type {Number(phone, "] entry \"")} team short");
            var s = Tap(phone, "button \"Reject\"");
            Assert.Contains("Reject Update", s);
            // The recommender pages and the HOD regularization page say "No items left", while the
            // HOD leave page says "No leaves to be approved".
            Assert.Matches("No (items left|leaves to be approved)", s);
            Assert.Equal("Rejected", reg ? S.Regs[0].Status : S.Leaves[0].Status);
            // The rejection is written to outbox.txt in the device folder, naming the rejecting
            // user from S.Find along with the typed reason.
            Assert.Contains($"Rejected by {S.Find(login).Name}: team short", File.ReadAllText(Path.Combine(Device, "outbox.txt")));
        }

        [Theory]
        [InlineData("Leave Approval (Recommend)", false)]
        [InlineData("Regularization Approval (Recommend)", true)]
        public void Recommender_approve_or_reject_that_gets_no_reply_leaves_the_page_usable(string item, bool reg)
        {
            var phone = Switch(reg ? ApplyReg(RegDay) : ApplyLeave(LeaveDay), "rec1", "Rec1@123", item);
            Row(phone);
            // From here on requests get no reply. Neither Approve nor Reject may leave the page in
            // its busy state.
            ServerDown();
            Assert.DoesNotContain("(busy)", phone.Do("Approve"));
            Row(phone);
            phone.Do("Reject");
            phone.Do($"type {Number(phone, "] entry \"")} team short");
            var s = Tap(phone, "button \"Reject\"");
            Assert.DoesNotContain("(busy)", s);
            Assert.Contains("team short", s); // the reason stays for another try
        }

        [Fact]
        public void Approving_a_leave_pulled_back_meanwhile_shows_the_server_reason()
        {
            var phone = Switch(ApplyLeave(LeaveDay), "rec1", "Rec1@123", "Leave Approval (Recommend)");
            S.Leaves.Clear(); // emp1 pulls it back meanwhile
            Row(phone);
            var s = phone.Do("Approve");
            // The server's refusal text is shown, and the list reloads empty because the leave is
            // gone from the state.
            Assert.Contains("Leave entry is not awaiting your approval", s);
            Assert.Contains("No items left to Approve", s);
        }

        [Theory]
        [InlineData("rec1", "Rec1@123", "Leave Approval (Recommend)", "E1001,E1004")]
        [InlineData("hod1", "Hod1@123", "Team Leave Approval", "E1001,E1002,E1004")]
        public void Consolidated_leave_view_shows_the_month_per_reportee_and_reloads_on_another_month(string login, string password, string item, string codes)
        {
            var day = LeaveDay;
            var phone = Switch(ApplyLeave(day), login, password, item);
            // Tab 1 is the consolidated view, which opens on the current month.
            var s = phone.Do("tab 1");
            Assert.Contains($"Consolidated Leaves for : {DateTime.Today:MMM yyyy}", s);
            int date = Number(phone, "] date ");
            s = phone.Do($"date {date} {day:yyyy-MM-dd}");
            Assert.Contains($"Consolidated Leaves for : {day:MMM yyyy}", s);
            // One row per reportee: rec1 sees E1001 and E1004, and hod1 also sees E1002. The row
            // count must equal the number of codes given.
            Assert.Contains($"list, {codes.Split(',').Length} rows", s);
            foreach (var code in codes.Split(',')) Assert.Contains(code, s);
            // "CL*" marks the CL leave that was just applied.
            Assert.Contains("CL*", s);
            // A date three years back has no data. The alert appears and the previous rows are
            // cleared, not left on screen.
            s = phone.Do($"date {date} {day.AddYears(-3):yyyy-MM-dd}");
            Assert.Contains("--- alert: Message ---\nNo Data found", s);
            Assert.DoesNotContain("E1001", s);
        }

        [Fact]
        public void Consolidated_regularization_view_shows_the_month_per_reportee_and_reloads_on_another_month()
        {
            var day = RegDay;
            var phone = Switch(ApplyReg(day), "hod1", "Hod1@123", "Team Regularization Approval");
            phone.Do("tab 1");
            int date = Number(phone, "] date ");
            var s = phone.Do($"date {date} {day:yyyy-MM-dd}");
            Assert.Contains($"Consolidated Regularization View : {day:MMM yyyy}", s);
            // emp1's regularization shows as a single row with the IN time type and P.
            Assert.Matches(@"list, 1 rows\s+row 0:\s+E1001\s+Asha Patil\s+IN\s+P", s);
            // The month before the regularization holds nothing, so the view must empty itself.
            s = phone.Do($"date {date} {day.AddMonths(-1):yyyy-MM-dd}");
            Assert.Contains("--- alert: Message ---\nNo Data found", s);
            Assert.DoesNotContain("E1001", s);
        }
    }
}
