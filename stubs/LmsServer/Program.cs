// Stand-in for the company's LMS web API: serves on 127.0.0.1 every path under api/ that the
// app's Helper/AppComLogic.cs calls, in the reply shapes its parsing expects (see
// api-contract.md of the project). Every reply is computed from the request and the state
// (State.cs), which starts from the seed file and changes as the app is used.
// Settings (environment variables):
//   SMARTLMS_SERVER_PORT  port of the server started by Main (default 5080)
//   SMARTLMS_SEED         seed data file (default: seed.json beside this assembly)
//   SMARTLMS_OUTBOX       file the mail the real server sends is appended to (default: outbox.txt in the working folder)
// For tests: Host.Start(port) starts it in-process (port 0: any free port, see app.Urls) and
// returns the running WebApplication (StopAsync/DisposeAsync to stop); Host.Reset() puts the
// state back to the seed.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SmartMISDAL;
using SmartMISDAL.jsonobjects;

namespace LmsServer
{
    /// <summary>
    /// Maps every POST and GET under /api/ to a handler that reads or changes the shared State
    /// while holding the single Gate lock, so requests are served one at a time against the same
    /// data. Each POST body is parsed as JSON into the handler's request type. A missing or
    /// malformed body becomes a default-constructed object rather than an error. A handler returns
    /// the reply text, which is sent as JSON, or null, which becomes a 400 Bad Request. Start calls
    /// Reset to load S from the seed before it maps the routes and starts the host, so handlers
    /// never run with an unloaded state.
    /// </summary>
    public static class Host
    {
        static readonly object Gate = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] Menus = { "LEAVEAPPLICATION", "RECLEAVEAPPROVAL", "HODLEAVEAPPROVAL", "REGULARIZATIONAPPLICATION", "RECREGULARIZATIONAPPROVAL", "HODREGULARIZATIONAPPROVAL", "GEOFENCE", "GEOTAG" };
        static State S;

        /// <summary>The server's data; lock on it when reading or changing it while the server runs.</summary>
        public static State State => S;

        /// <summary>Puts the state back to what the seed file holds.</summary>
        public static void Reset() { var s = State.Load(); lock (Gate) S = s; }

        /// <summary>Starts the server on 127.0.0.1:port with the state fresh from the seed.</summary>
        public static WebApplication Start(int port)
        {
            Reset();
            var b = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            b.Logging.ClearProviders();
            b.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = b.Build();
            Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        public static void Main()
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("SMARTLMS_SERVER_PORT"), out int p) ? p : 5080;
            var app = Start(port);
            Console.WriteLine($"LMS server stand-in on {string.Join(", ", app.Urls)}; seed {State.SeedPath}; outbox {State.OutboxPath}");
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        // Reply shapes: Str = a JSON string inside a JSON string, J = plain JSON, JJ = JSON text inside a JSON string.
        static string Str(string text) => JsonConvert.SerializeObject(JsonConvert.SerializeObject(text));
        static string J(object o) => JsonConvert.SerializeObject(o);
        static string JJ(object o) => JsonConvert.SerializeObject(JsonConvert.SerializeObject(o));

        static IResult Reply(string body) => body == null ? Results.BadRequest() : Results.Text(body, "application/json; charset=utf-8");
        static void Post<T>(WebApplication app, string path, Func<T, string> f) where T : new() =>
            app.MapPost("/api/" + path, async (HttpRequest r) =>
            {
                string body = await new StreamReader(r.Body).ReadToEndAsync();
                T t;
                try { t = JsonConvert.DeserializeObject<T>(body) ?? new T(); } catch (JsonException) { t = new T(); }
                lock (Gate) return Reply(f(t));
            });
        static void Get(WebApplication app, string path, Func<string, string> f) =>
            app.MapGet("/api/" + path, (HttpContext c) => { lock (Gate) return Reply(f(c.Request.RouteValues["id"]?.ToString())); });

        static int Int(string s) => int.TryParse((s ?? "").Trim(), out int n) ? n : 0;
        static double Dbl(string s) => double.TryParse((s ?? "").Trim(), NumberStyles.Float, Inv, out double d) ? d : 0;
        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        static Emp ByLogin(string id) => S.Emps.FirstOrDefault(e => Same(e.LoginId, id));
        static Emp ByEmail(string mail) => S.Emps.FirstOrDefault(e => Same(e.Email, mail));

        static objGetEmployeeReturn EmpRow(Emp e) => new objGetEmployeeReturn { empid = e.EmpId.ToString(), empdisplay = $"{e.Name} ({e.EmpCode})", Empcode = e.EmpCode, Name = e.Name, Empname = e.Name, UserType = e.UserType, UnitName = e.Unit };
        static objGetEmployeeReturn LeaveRow(LeaveEntry l)
        {
            var e = S.Emp(l.EmpId);
            return new objGetEmployeeReturn
            {
                LeaveEntryId = l.Id.ToString(), empid = e.EmpId.ToString(), Empcode = e.EmpCode, Name = e.Name, Empname = e.Name, UnitName = e.Unit,
                LeaveId = l.Type.Id.ToString(), LeaveCode = l.Type.Code, Appdate = State.Iso(l.AppDate), FromDate = State.Iso(l.From), ToDate = State.Iso(l.To),
                Days = State.Num(l.Days), Reason = l.CancelRequest ? "Cancellation: " + l.Reason : l.Reason, Status = l.Status, CancelRequest = l.CancelRequest ? "True" : "False",
                HalfDay1 = l.Half1.ToString(), HalfDay2 = l.Half2.ToString(), sInTime = l.InTime, sOutTime = l.OutTime,
                RejRecommendReason = l.RejRec, RejHODReason = l.RejHod, ActionDate_Rec = State.Iso(l.RecDate), ActionDate_HOD = State.Iso(l.HodDate)
            };
        }
        static objGetEmployeeReturn RegRow(RegRecord r)
        {
            var e = S.Emp(r.EmpId);
            var sh = r.Op == "SHIFT" ? S.ShiftById(r.ShiftId) : null;
            return new objGetEmployeeReturn
            {
                RecordId = r.Id.ToString(), empid = e.EmpId.ToString(), Empcode = e.EmpCode, Name = e.Name, Empname = e.Name, UnitName = e.Unit,
                FromDate = State.Iso(r.From), ToDate = State.Iso(r.To), WeekOffDate = State.Iso(r.WeekOff), OprType = r.Op, Status = r.Status,
                Intime = r.InTime ?? sh?.Start, Outtime = r.OutTime ?? sh?.End, iShiftId = r.ShiftId, Reason = r.Reason, CreatedDate = State.Iso(r.Created),
                RejRecommendReason = r.RejRec, RejHODReason = r.RejHod
            };
        }
        static void SetDay(objConsolidatedLeaveView row, int day, string v) => typeof(objConsolidatedLeaveView).GetProperty("__invalid_name__" + day.ToString("00")).SetValue(row, v);
        // A month the server cannot read matches no data (year 1: no muster, no regularizations).
        static DateTime MonthOf(string s) { var d = State.ParseDate(s) ?? DateTime.MinValue; return new DateTime(d.Year, d.Month, 1); }

        static void Map(WebApplication app)
        {
            // ---- sign-in, version, password, registration ----
            Post<UserManagement>(app, "ValidateLogin", u =>
            {
                var e = ByLogin(u.LoginId);
                if (e == null || e.Password != u.PWord) return J(new JObject { ["error"] = "Invalid login id or password", ["VALID"] = false });
                var o = new JObject
                {
                    ["LOGINID"] = e.LoginId, ["EMPID"] = e.EmpId.ToString(), ["JOINDATE"] = e.JoinDate, ["USERTYPE"] = e.UserType, ["DESIGNATION"] = e.Designation,
                    ["USERID"] = e.UserId.ToString(), ["EMPNAME"] = e.Name, ["EMPLOYEEMENULIST"] = string.Join(",", e.Menus),
                    ["SMPTPSERVER"] = S.Seed.Smtp.GetValueOrDefault("Server"), ["FROMEMAIL"] = S.Seed.Smtp.GetValueOrDefault("From"),
                    ["USERNAME"] = S.Seed.Smtp.GetValueOrDefault("User"), ["PWD"] = S.Seed.Smtp.GetValueOrDefault("Pwd")
                };
                foreach (var m in Menus) o["MENU" + m] = e.Menus.Contains(m);
                o["VALID"] = true;
                return J(o);
            });
            Post<UserManagement>(app, "CheckLatestAppVersionOnServer", u =>
            {
                string sent = u.VersionCodeForAndroid ?? u.VersionCodeForIOS, latest = u.VersionCodeForAndroid != null ? S.Seed.LatestVersionAndroid : S.Seed.LatestVersionIOS;
                if (sent == null) return Str("No version code was sent");
                return Str(Int(sent) >= Int(latest) ? "SUCCESS" : $"A new version ({latest}) of SmartLMS is available, you have version {sent}. Please update the app.");
            });
            Post<UserManagement>(app, "ChangePassword", u =>
            {
                var e = ByLogin(u.LoginId);
                if (e == null || u.Empcode != null && u.Empcode != e.EmpId.ToString()) return Str("Error: user not found");
                if (e.Password != u.PWord) return Str("Old password is incorrect");
                if (string.IsNullOrEmpty(u.NewPword)) return Str("Please enter a new password");
                if (u.NewPword == u.PWord) return Str("New password cannot be same as old password");
                e.Password = u.NewPword;
                return Str("Password changed successfully");
            });
            Post<UserManagement>(app, "RegisterMobileSendEmail", u =>
            {
                var e = ByEmail(u.Email);
                if (e == null) return Str("Error: this email address is not registered");
                if (string.IsNullOrWhiteSpace(u.sOTP)) return Str("Error: no OTP was sent");
                S.Otps[e.Email] = u.sOTP.Trim();
                S.Verified.Remove(e.Email);
                S.Mail(e.Email, "SmartLMS mobile registration OTP", $"Dear {e.Name}, your OTP for SmartLMS mobile registration is {u.sOTP.Trim()}. Your login id is {e.LoginId}.");
                return Str(e.LoginId + "|Success");
            });
            Post<UserManagement>(app, "RegisterMobileVerifyOTP", u =>
            {
                var e = ByEmail(u.Email);
                if (e == null || !S.Otps.TryGetValue(e.Email, out string otp) || !Same(otp, u.OTP)) return Str("Error: the OTP does not match");
                S.Otps.Remove(e.Email);
                S.Verified.Add(e.Email);
                return Str("Success: OTP verified");
            });
            Post<UserManagement>(app, "ResetPassword", u =>
            {
                var e = ByEmail(u.Email);
                if (e == null) return Str("Error: this email address is not registered");
                if (!S.Verified.Contains(e.Email)) return Str("Error: the OTP for this email address is not verified");
                if (string.IsNullOrEmpty(u.NewPword)) return Str("Error: please enter a new password");
                e.Password = u.NewPword;
                S.Verified.Remove(e.Email);
                return Str("Password reset done, please login with your new password");
            });

            // ---- dashboard, holidays, time card, employees ----
            Post<objGetEmployeeReturn>(app, "Dashboard_WidgetData", o =>
            {
                var e = S.Emp(Int(o.empid));
                var r = new objGetEmployeeReturn { empid = o.empid, UserType = o.UserType, InfoHLCount = "-1", InfoTCCount = "-1", InfoPLCount = "-1", InfoRegCount = "-1" };
                if (e == null) return J(r);
                var today = DateTime.Today;
                r.InfoHLCount = S.Holidays.Count(h => h.Type != "Optional" && h.Date >= today && h.Date.Year == today.Year).ToString();
                r.InfoHLDescription = "Holidays left in " + today.Year; r.InfoHLLinkLabel = "Holiday List";
                r.InfoTCCount = Enumerable.Range(1, today.Day).Count(d => S.Day(e, new DateTime(today.Year, today.Month, d)).AttStatus == "P").ToString();
                r.InfoTCDescription = "Days present in " + today.ToString("MMMM", Inv); r.InfoTCLinkLabel = "Time Card";
                string type = o.UserType ?? e.UserType;
                if (type == "RECOMMEND" || type == "HOD")
                {
                    string stage = type == "HOD" ? "HOD" : "REC";
                    r.InfoPLCount = S.LeaveQueue(e, stage).Count().ToString(); r.InfoPLDescription = type == "HOD" ? "Leaves to approve" : "Leaves to recommend";
                    r.InfoRegCount = S.RegQueue(e, stage).Count().ToString(); r.InfoRegDescription = type == "HOD" ? "Regularizations to approve" : "Regularizations to recommend";
                }
                else
                {
                    r.InfoPLCount = S.Leaves.Count(l => l.EmpId == e.EmpId && l.Status == "Pending").ToString(); r.InfoPLDescription = "Leaves pending approval";
                    r.InfoRegCount = S.Regs.Count(x => x.EmpId == e.EmpId && x.Status == "Pending").ToString(); r.InfoRegDescription = "Regularizations pending approval";
                }
                r.InfoPLLinkLabel = "Leave"; r.InfoRegLinkLabel = "Regularization";
                return J(r);
            });
            Post<objGetTimeCard>(app, "GetHolidayYears", o => J(S.Holidays.Select(h => h.Date.Year).Distinct().OrderBy(y => y).Select(y => y.ToString())));
            Post<objGetTimeCard>(app, "GetHolidayList", o => J(S.Holidays.Where(h => h.Date.Year == Int(o.year)).OrderBy(h => h.Date).Select((h, i) => new objHolidayList
            { SrNo = (i + 1).ToString(), HolidayDate = h.Date.ToString("dd-MMM-yyyy", Inv), Day = h.Date.DayOfWeek.ToString(), Holiday = h.Name, HolidayType = h.Type })));
            Post<objGetEmployeeReturn>(app, "GetHolidayNote", o =>
            {
                var oh = S.Seed.LeaveTypes.FirstOrDefault(t => t.Code == "OH");
                return Str($"Weekly off: {string.Join(", ", S.Seed.WeeklyOff)}." + (oh == null ? "" : $" Holidays of type Optional can be taken as {oh.Code} leave, up to {State.Num(oh.AnnQuota)} in a financial year."));
            });
            Post<objGetTimeCard>(app, "GetTimeCard", o =>
            {
                var e = S.Emp(Int(o.empid));
                if (e == null) return "[]";
                var rows = new List<objGetTimeCardreturn>();
                for (var d = o.startOfMonth.Date; d <= o.endOfMonth.Date && rows.Count < 400; d = d.AddDays(1)) rows.Add(S.Day(e, d));
                return J(rows);
            });
            Get(app, "GetAllEmployees", id => J(S.Emps.Select(EmpRow)));
            Get(app, "GetEmployeesADMIN/{id}", id => J(S.Emps.Where(e => e.UserId.ToString() != id).Select(EmpRow)));
            Get(app, "GetEmpUnderHOD/{id}", id => J(S.Emps.Where(e => e.Hod?.ToString() == id).Select(EmpRow)));
            Get(app, "GetEmpUnderRec/{id}", id => J(S.Emps.Where(e => e.Recommender?.ToString() == id).Select(EmpRow)));

            // ---- leave ----
            Post<objGetBindLeaveCode>(app, "GetLeaveHodandRecommendName", o =>
            {
                var e = S.Find(o.Loginid);
                return e == null ? "[]" : J(new[] { new objGetBindLeaveCode { Loginid = e.LoginId, Empid = e.EmpId.ToString(), Userid = e.UserId.ToString(),
                    Hodname = S.Emp(e.Hod ?? 0)?.Name, Recommendname = S.Emp(e.Recommender ?? 0)?.Name } });
            });
            Get(app, "SelectTopmonthfromparam", id => Str(S.Seed.TopMonth));
            Post<objGetBindLeaveCode>(app, "GetLeaveEmployees", o =>
            {
                var e = S.Find(o.Userid);
                var list = e == null ? new List<Emp>() : new[] { e }.Concat(S.Reportees(e)).ToList();
                return J(list.Select(x => new { userid = x.UserId.ToString(), Empid = x.EmpId, EmpCode = x.EmpCode, EmpName = x.Name, Name = x.Name, EMail = x.Email }));
            });
            Post<objGetBindLeaveCode>(app, "GetLeaveReasons", o => J(S.Seed.LeaveReasons));
            Post<objGetBindLeaveCode>(app, "GetBindLeaveCode", o =>
            {
                var e = S.Emp(Int(o.Empid)) ?? S.Find(o.Userid);
                return e == null ? "[]" : J(S.Seed.LeaveTypes.Select(t => new { Empid = e.EmpId, Leaveid = t.Id, LeaveCode = t.Code, LeaveName = t.Code + ":" + t.Name }));
            });
            Post<objGetBindLeaveCode>(app, "GetEmpExistinMuster", o =>
            {
                var e = S.Emp(Int(o.Empid));
                return !S.MusterExists(e, Int(o.Fyear)) ? "[]" : J(S.Seed.LeaveTypes.Select(t => new { Empid = e.EmpId, Leaveid = t.Id, LeaveCode = t.Code, LeaveName = t.Code + ":" + t.Name }));
            });
            Post<objGetEmployeeReturn>(app, "GetEmpYearLeaveList", o =>
            {
                var e = S.Emp(Int(o.empid));
                int fy = Int(o.Fyear);
                if (!S.MusterExists(e, fy)) return "[]";
                return J(S.Seed.LeaveTypes.Where(t => !t.NoBalance).Select(t =>
                {
                    var b = S.Balance(e, t, fy);
                    return new objGetEmployeeReturn { empid = e.EmpId.ToString(), Fyear = fy.ToString(), LeaveYear = fy.ToString(), LeaveId = t.Id.ToString(), LeaveCode = t.Code, Opening = State.Num(b.Opening),
                        CarryForward = State.Num(b.Opening), AnnQuota = State.Num(b.Quota), Consumption = State.Num(b.Used), Encash = "0", Closing = State.Num(b.Closing) };
                }));
            });
            Post<objGetEmployeeReturn>(app, "GetEmpCooffList", o =>
            {
                var e = S.Emp(Int(o.empid));
                return e == null ? "[]" : J(S.CompOffs(e).Select(c => new objGetEmployeeReturn { empid = e.EmpId.ToString(), CoDate = State.Iso(c.Date), Days = State.Num(c.Days), AvailDays = State.Num(c.Availed) }));
            });
            Post<objGetEmployeeReturn>(app, "GetLeaveEntry", o =>
            {
                var e = S.Emp(Int(o.empid));
                int fy = Int(o.Fyear);
                return e == null ? "[]" : J(S.Leaves.Where(l => l.EmpId == e.EmpId && (fy == 0 || S.FyOf(l.From) == fy)).OrderByDescending(l => l.From).Select(LeaveRow));
            });
            Post<objGetBindLeaveCode>(app, "GetOptionalHoliday", o =>
            {
                var e = S.Emp(Int(o.Empid)) ?? S.Find(o.Loginid);
                int fy = S.FyOf(DateTime.Today);
                return J(S.Holidays.Where(h => h.Type == "Optional" && S.FyOf(h.Date) == fy && !S.Leaves.Any(l => e != null && l.EmpId == e.EmpId && l.Status != "Rejected" && l.From <= h.Date && l.To >= h.Date))
                    .OrderBy(h => h.Date).Select(h => new objOptionalHoliday { DateText = h.Date.ToString("dd-MMM-yyyy", Inv) + " " + h.Name, Date = State.Iso(h.Date) }));
            });
            Post<objGetEmployeeReturn>(app, "WOHL_Count", o =>
            {
                DateTime? from = State.ParseDate(o.leavedatefrom), to = State.ParseDate(o.leavedateto);
                if (from == null || to == null) return null;
                return Str(S.WohlCount(S.Emp(Int(o.empid)) ?? new Emp(), from.Value, to.Value).ToString());
            });
            Post<objGetEmployeeReturn>(app, "applyleaverequest1", o => J(S.Type(o.ddleavetypeslecteditemval) != null));
            Post<objGetEmployeeReturn>(app, "LeaveRulesCheck", o =>
                Str(S.LeaveRules(S.Emp(Int(o.empid)), S.Type(o.LeaveId), State.ParseDate(o.sFromDate), State.ParseDate(o.sTodate), Dbl(o.Days))));
            Post<objGetEmployeeReturn>(app, "LeaveEntry_IULeaveEntry", o =>
            {
                var e = S.Emp(Int(o.empid));
                var t = S.Type(o.LeaveId);
                DateTime? from = State.ParseDate(o.sFromDate), to = State.ParseDate(o.sTodate);
                string check = S.LeaveRules(e, t, from, to, Dbl(o.Caldays));
                if (check.StartsWith("False")) return Str(check);
                string stage = S.FirstStage(e);
                var l = new LeaveEntry
                {
                    Id = S.NextId(), EmpId = e.EmpId, Type = t, From = from.Value.Date, To = to.Value.Date, AppDate = DateTime.Today, Days = Dbl(o.Caldays), Half1 = Int(o.HalfDay1), Half2 = Int(o.HalfDay2),
                    Reason = string.IsNullOrWhiteSpace(o.Reason) ? t.Name : State.Clean(o.Reason), Stage = stage, MailTo = S.MailOf(e, stage),
                    InTime = string.IsNullOrWhiteSpace(o.sInTime) ? null : o.sInTime.Trim(), OutTime = string.IsNullOrWhiteSpace(o.sOutTime) ? null : o.sOutTime.Trim()
                };
                S.Leaves.Add(l);
                return Str("True-" + l.MailTo);
            });
            Post<objGetEmployeeReturn>(app, "LeaveEntry_SendMailOnSuccess", o =>
            {
                foreach (var l in S.Leaves.Where(l => !l.Notified && Same(l.MailTo, o.MailTo)))
                {
                    S.Mail(l.MailTo, "Leave application", S.Describe(l));
                    l.Notified = true;
                }
                return Str("[]");
            });
            Post<objGetEmployeeReturn>(app, "LeaveEntry_COFFAvail", o =>
            {
                var e = S.Emp(Int(o.empid));
                var co = State.ParseDate(o.Scodate);
                double days = Dbl(o.Caldays);
                var c = e == null || co == null ? default : S.CompOffs(e).FirstOrDefault(x => x.Date == co.Value.Date);
                if (c.Days <= 0 || days <= 0 || days > c.Days - c.Availed) return Str("False-No comp off balance for " + (co == null ? "the date" : State.Text(co.Value)));
                S.CoAvailed.Add((e.EmpId, c.Date, days));
                return Str($"True-Comp off of {State.Text(c.Date)} availed for {State.Num(days)} day(s)");
            });
            Post<objGetEmployeeReturn>(app, "LeaveEntry_CancelLeaveRequest", o =>
            {
                var l = S.Leaves.FirstOrDefault(x => x.Id.ToString() == o.LeaveEntryId);
                var owner = S.Emp(Int(o.empid));
                if (l == null || owner != null && owner.EmpId != l.EmpId) return Str("Leave entry not found");
                var e = S.Emp(l.EmpId);
                if (l.Status == "Pending")
                {
                    S.Leaves.Remove(l);
                    if (l.Stage != "") S.Mail(S.MailOf(e, l.Stage), "Leave pulled back", S.Describe(l));
                    return Str("Leave pulled back");
                }
                if (l.Status == "Rejected") { S.Leaves.Remove(l); return Str("Leave deleted"); }
                if (l.CancelRequest) return Str("Leave cancellation already requested");
                string stage = e.Hod != null ? "HOD" : e.Recommender != null ? "REC" : "";
                if (stage == "") { S.Leaves.Remove(l); return Str("Leave cancelled"); }
                l.CancelRequest = true; l.Stage = stage;
                S.Mail(S.MailOf(e, stage), "Leave cancellation request", S.Describe(l));
                return Str("Leave cancellation requested");
            });

            // ---- approvals and consolidated views ----
            // The approver's lists and views take its EMPID (empid), nothing else.
            Post<objGetEmployeeReturn>(app, "LeaveApprovalREC_GetRA1PendingLeaveApproval", o => JJ(S.LeaveQueue(S.Emp(Int(o.empid)), "REC").Select(LeaveRow)));
            Post<objGetEmployeeReturn>(app, "LeaveApprovalRec_ApproveReject", o =>
            {
                var l = S.Leaves.FirstOrDefault(x => x.Id.ToString() == o.LeaveEntryId);
                string text = S.ActLeave(l, S.Find(o.UserId), "REC", o.Command, o.Reason);
                bool ok = text != State.LeaveNotAwaiting;
                return JJ(new objGetEmployeeReturn { LeaveEntryId = o.LeaveEntryId, empid = o.empid, Status = l?.Status, IsLeaveProceessSuccesful = ok ? "True" : "False", ErrorReason = ok ? null : text });
            });
            Post<objGetEmployeeReturn>(app, "HODLeaveApproval_GetLeaveHOD", o => J(S.LeaveQueue(S.Emp(Int(o.empid)), "HOD").Select(LeaveRow)));
            Post<objGetEmployeeReturn>(app, "HODApproveRejectLeave", o =>
                Str(S.ActLeave(S.Leaves.FirstOrDefault(x => x.Id.ToString() == o.LeaveEntryId), S.Find(o.UserId), "HOD", o.Command, o.RejHODReason)));
            Post<objGetEmployeeReturn>(app, "GetEmpUnderHOD_Recommend_ConsolidatedLeaveView", o =>
            {
                var first = MonthOf(o.FromDate);
                // Drawn from the leave muster: reportees without one for that financial year have no row.
                return JJ(S.Reportees(S.Emp(Int(o.empid))).Where(e => S.MusterExists(e, S.FyOf(first))).OrderBy(e => e.EmpCode).Select((e, i) =>
                {
                    var row = new objConsolidatedLeaveView { ID = i + 1, EMPID = e.EmpId, CODE = e.EmpCode, EMPCODE = e.EmpCode, NAME = e.Name, Employee_Name = e.Name };
                    for (var d = first; d.Month == first.Month; d = d.AddDays(1))
                    {
                        var l = S.LeaveOn(e, d, false);
                        SetDay(row, d.Day, l != null ? l.Type.Code + (l.Status == "Sanctioned" ? "" : "*") : S.HolidayOn(d) != null ? "HL" : S.IsWeekOff(e, d) ? "WO" : null);
                    }
                    return row;
                }));
            });
            Post<objGetEmployeeReturn>(app, "GetEmpUnderHOD_ConsolidatedRegularizationView", o =>
            {
                var first = MonthOf(o.FromDate);
                var last = first.AddMonths(1).AddDays(-1);
                var names = new Dictionary<string, string> { ["INTIME"] = "IN", ["OUTTIME"] = "OUT", ["INOUTTIME"] = "INOUT", ["WEEKOFF"] = "WO", ["SHIFT"] = "SHIFT" };
                var rows = new List<objConsolidatedLeaveView>();
                foreach (var e in S.Reportees(S.Emp(Int(o.empid))).OrderBy(e => e.EmpCode))
                    foreach (var g in S.Regs.Where(r => r.EmpId == e.EmpId && r.From <= last && r.To >= first).GroupBy(r => r.Op))
                    {
                        var row = new objConsolidatedLeaveView { ID = rows.Count + 1, EMPID = e.EmpId, CODE = e.EmpCode, EMPCODE = e.EmpCode, NAME = e.Name, Employee_Name = e.Name, TYPE = names.GetValueOrDefault(g.Key, g.Key) };
                        foreach (var r in g)
                            for (var d = r.From < first ? first : r.From; d <= r.To && d <= last; d = d.AddDays(1)) SetDay(row, d.Day, r.Status.Substring(0, 1));
                        rows.Add(row);
                    }
                return JJ(rows);
            });
            Post<objGetEmployeeReturn>(app, "RegApprovalREC_GetPendingRecREGApproval", o => JJ(S.RegQueue(S.Emp(Int(o.empid)), "REC").Select(RegRow)));
            Post<objGetEmployeeReturn>(app, "RegApprovalREC_ApproveReject", o =>
                J(S.ActReg(S.Regs.FirstOrDefault(x => x.Id.ToString() == o.RecordId), S.Find(o.UserId), "REC", o.Command, o.Reason)));
            Post<objGetEmployeeReturn>(app, "Reg_GetHodRegApprovalList", o => JJ(S.RegQueue(S.Emp(Int(o.empid)), "HOD").Select(RegRow)));
            Post<objGetEmployeeReturn>(app, "Reg_HODApproveRejectRegularization", o =>
                Str(S.ActReg(S.Regs.FirstOrDefault(x => x.Id.ToString() == o.RecordId), S.Find(o.UserId), "HOD", o.Command, o.RejHODReason)));

            // ---- regularization ----
            Get(app, "GetMasterDataRegularize/{id}", id => J(S.Seed.Shifts.Select(s => new objRegMasterShift { Shiftid = s.Id.ToString(), ShiftWithTime = $"{s.Code} ({s.Start} to {s.End})" })));
            Get(app, "CheckForLocationTwentyThreeByEmpId/{id}", id => Str(S.Find(id)?.Location == 23 ? "True" : "False"));
            Post<objGetEmployeeReturn>(app, "Reg_IUManualSanctionEntry", o => Str(ApplyReg(o)));
            Post<objGetEmployeeReturn>(app, "Reg_GetManualSanctionEntry", o =>
            {
                var e = S.Emp(Int(o.empid));
                return JJ(S.Regs.Where(r => e != null && r.EmpId == e.EmpId).OrderByDescending(r => r.From).Select(RegRow));
            });
            Post<objGetEmployeeReturn>(app, "Reg_InformByMail", o =>
            {
                var e = S.Emp(Int(o.empid));
                int n = 0;
                if (e != null && Same(o.ProceedFlag, "True"))
                    foreach (var r in S.Regs.Where(r => r.EmpId == e.EmpId && !r.Notified && Same(r.MailTo, o.MailTo)))
                    {
                        S.Mail(r.MailTo, "Regularization application", S.Describe(r));
                        r.Notified = true; n++;
                    }
                return Str(n > 0 ? $"Mail sent to {o.MailTo?.Trim().ToLowerInvariant()}" : "No mail to send");
            });
            Post<objGetEmployeeReturn>(app, "Regularize_CancelManualSanctionRequest", o =>
            {
                var r = S.Regs.FirstOrDefault(x => x.Id.ToString() == o.RecordId);
                if (r == null) return Str("Regularization not found");
                if (r.Status == "Sanctioned") return Str("A sanctioned regularization cannot be removed");
                S.Regs.Remove(r);
                if (r.Status == "Pending" && r.Stage != "") S.Mail(S.MailOf(S.Emp(r.EmpId), r.Stage), "Regularization pulled back", S.Describe(r));
                return Str("Removed");
            });

            // ---- check-in / geotag ----
            Get(app, "GetGeoFenceParameters", id => J(S.Seed.GeoFences.Select(f => new objGeoParamsReturn { Name = f.Name, Lat = f.Lat, Lng = f.Lng })));
            Get(app, "GetParams", id => J(new[] { new objParamsReturn { AutoFence = S.Seed.Params.GetValueOrDefault("AutoFence"),
                FenceCheckIn = S.Seed.Params.GetValueOrDefault("FenceCheckIn"), RegularCheckIn = S.Seed.Params.GetValueOrDefault("RegularCheckIn") } }));
            Get(app, "GetDateTime", id => Str(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv)));
            Post<objGetEmployeeReturn>(app, "SetGeoTagRecord", o =>
            {
                if (S.Find(o.UserId) == null) return null;
                S.GeoTags.Add(new GeoTag { UserId = o.UserId, LocationName = State.Clean(o.LocationName), Latitude = o.Latitude, Longitude = o.Longitude, Status = o.Status, CreatedDate = o.CreatedDate });
                return Str("Geotag recorded");
            });
            Post<objGetEmployeeReturn>(app, "GF_IUDataDownload", o =>
            {
                var e = S.Find(o.UserId);
                var d = State.ParseDate(o.Date);
                var t = State.ParseTime(o.time);
                if (e == null || d == null || t == null) return null;
                S.Punches.Add(new Punch { EmpId = e.EmpId, Date = d.Value.Date, Time = t.Value, Dir = o.Status == "O" ? "O" : "I", Source = "fence " + o.FenceId });
                return Str("Punch recorded");
            });
        }

        /// <summary>A regularization request: "True-message-mail to" or "False-reason".</summary>
        static string ApplyReg(objGetEmployeeReturn o)
        {
            var e = S.Emp(Int(o.empid));
            if (e == null) return "False-Employee not found";
            DateTime? from = State.ParseDate(o.sFromDate), to = State.ParseDate(o.sTodate);
            if (from == null || to == null) return "False-Invalid dates";
            string op = (o.sOperation ?? "").Trim().ToUpperInvariant();
            TimeSpan? tin = State.ParseTime(o.sInTime), tout = State.ParseTime(o.sOutTime);
            if (!new[] { "INTIME", "OUTTIME", "INOUTTIME", "WEEKOFF", "SHIFT" }.Contains(op)) return "False-Invalid regularization type";
            if ((op == "WEEKOFF" || op == "SHIFT") && e.Location == 23) return "False-Weekly off and shift changes are not allowed at your location";
            if (from > DateTime.Today || to > DateTime.Today) return "False-Future dates cannot be regularized";
            if (op != "WEEKOFF" && from > to) return "False-From date is after To date";
            if ((op == "INTIME" || op == "INOUTTIME") && tin == null) return "False-Please select the in time";
            if ((op == "OUTTIME" || op == "INOUTTIME") && tout == null) return "False-Please select the out time";
            if (op == "INOUTTIME" && tout <= tin) return "False-Out time must be after in time";
            if (op == "SHIFT" && S.ShiftById(o.iShiftId) == null) return "False-Please select a shift";
            DateTime? weekOff = null;
            if (op == "WEEKOFF")
            {
                if (!S.IsWeekOff(e, to.Value)) return $"False-{State.Text(to.Value)} is not your weekly off";
                if (S.IsOff(e, from.Value)) return $"False-{State.Text(from.Value)} is already an off day";
                weekOff = to.Value.Date; to = from;
            }
            string[] group = op == "WEEKOFF" || op == "SHIFT" ? new[] { op } : new[] { "INTIME", "OUTTIME", "INOUTTIME" };
            var clash = S.Regs.FirstOrDefault(r => r.EmpId == e.EmpId && r.Status != "Rejected" && group.Contains(r.Op) && r.From <= to && r.To >= from);
            if (clash != null) return $"False-A regularization for {State.Text(clash.From)} is already applied";
            string stage = S.FirstStage(e);
            var rec = new RegRecord
            {
                Id = S.NextId(), EmpId = e.EmpId, Op = op, From = from.Value.Date, To = to.Value.Date, WeekOff = weekOff, Created = DateTime.Now, Stage = stage, MailTo = S.MailOf(e, stage),
                InTime = op == "INTIME" || op == "INOUTTIME" ? State.Hm(tin) : null, OutTime = op == "OUTTIME" || op == "INOUTTIME" ? State.Hm(tout) : null, ShiftId = op == "SHIFT" ? o.iShiftId : 0,
                Reason = State.Clean(o.sReason ?? o.Reason)
            };
            S.Regs.Add(rec);
            return $"True-Regularization applied for {State.Text(rec.From)}" + (rec.To != rec.From ? $" to {State.Text(rec.To)}" : "") + "-" + rec.MailTo;
        }
    }
}
