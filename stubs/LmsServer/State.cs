// Stand-in for the company's LMS web API: the data it keeps (loaded from the seed file, then
// changed in memory as the app is used) and the rules it computes its replies by.
using System.Globalization;
using Newtonsoft.Json;

namespace LmsServer
{
    public class Emp
    {
        public int EmpId, UserId, Location, ShiftId;
        public int? Recommender, Hod;
        public string EmpCode, LoginId, Password, Email, Name, Designation, UserType, JoinDate, Unit;
        public string[] Menus = new string[0];
    }
    public class LeaveType { public int Id; public string Code, Name; public double Opening, AnnQuota; public bool NoBalance, CompOff; }
    public class Holiday { public string Date, Name, Type; }
    public class Shift { public int Id; public string Code, Start, End; }
    public class Fence { public string Name, Lat, Lng; }
    public class SeedPunch { public int EmpId, Back; public string On, In, Out; }
    public class Seed
    {
        public string LatestVersionAndroid, LatestVersionIOS, TopMonth = "April";
        public string[] WeeklyOff = { "Sunday" }, LeaveReasons = new string[0];
        public int[] HolidayYears = { 0, 1 };
        public Dictionary<string, string> Smtp = new(), Params = new();
        public List<Emp> Employees = new();
        public List<LeaveType> LeaveTypes = new();
        public List<Holiday> Holidays = new();
        public List<Shift> Shifts = new();
        public List<Fence> GeoFences = new();
        public List<SeedPunch> Punches = new();
    }

    public class Punch { public int EmpId; public DateTime Date; public TimeSpan Time; public string Dir, Source; }
    public class HolidayDay { public DateTime Date; public string Name, Type; }
    public class GeoTag { public string UserId, LocationName, Latitude, Longitude, Status, CreatedDate; }
    public class LeaveEntry
    {
        public int Id, EmpId, Half1, Half2;
        public LeaveType Type;
        public DateTime From, To, AppDate;
        public DateTime? RecDate, HodDate;
        public double Days;
        public string Reason, Status = "Pending", Stage, RejRec, RejHod, InTime, OutTime, MailTo;
        public bool CancelRequest, Notified;
    }
    public class RegRecord
    {
        public int Id, EmpId, ShiftId;
        public string Op, InTime, OutTime, Reason, Status = "Pending", Stage, RejRec, RejHod, MailTo;
        public DateTime From, To, Created;
        public DateTime? WeekOff;
        public bool Notified;
    }

    public class State
    {
        public static readonly CultureInfo IN = new CultureInfo("en-IN"), Inv = CultureInfo.InvariantCulture;
        public Seed Seed;
        public List<Emp> Emps;
        public List<HolidayDay> Holidays = new();
        public List<Punch> Punches = new();
        public List<LeaveEntry> Leaves = new();
        public List<RegRecord> Regs = new();
        public List<GeoTag> GeoTags = new();
        public List<(int EmpId, DateTime CoDate, double Days)> CoAvailed = new();
        public Dictionary<string, string> Otps = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Verified = new(StringComparer.OrdinalIgnoreCase);
        public int TopMonth;
        int nextId = 1;
        public int NextId() => nextId++;

        public static string SeedPath => Environment.GetEnvironmentVariable("SMARTLMS_SEED") is string s && s != "" ? s : Path.Combine(AppContext.BaseDirectory, "seed.json");
        public static string OutboxPath => Environment.GetEnvironmentVariable("SMARTLMS_OUTBOX") is string s && s != "" ? s : Path.GetFullPath("outbox.txt");

        public static State Load()
        {
            var st = new State { Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(SeedPath)) };
            st.Emps = st.Seed.Employees;
            st.TopMonth = DateTime.ParseExact(st.Seed.TopMonth, "MMMM", Inv).Month;
            int year = DateTime.Today.Year;
            foreach (var h in st.Seed.Holidays)
                if (h.Date.Length == 5)
                    foreach (int o in st.Seed.HolidayYears) st.Holidays.Add(new HolidayDay { Date = DateTime.ParseExact((year + o) + "-" + h.Date, "yyyy-MM-dd", Inv), Name = h.Name, Type = h.Type });
                else st.Holidays.Add(new HolidayDay { Date = DateTime.ParseExact(h.Date, "yyyy-MM-dd", Inv), Name = h.Name, Type = h.Type });
            foreach (var p in st.Seed.Punches)
            {
                var e = st.Emp(p.EmpId);
                DateTime d = DateTime.Today;
                for (int n = 0; n < p.Back;) { d = d.AddDays(-1); if (st.IsOff(e, d) == (p.On == "off")) n++; }
                if (p.In != null) st.Punches.Add(new Punch { EmpId = p.EmpId, Date = d, Time = TimeSpan.Parse(p.In, Inv), Dir = "I", Source = "seed" });
                if (p.Out != null) st.Punches.Add(new Punch { EmpId = p.EmpId, Date = d, Time = TimeSpan.Parse(p.Out, Inv), Dir = "O", Source = "seed" });
            }
            return st;
        }

        // ---- lookups and formats ----
        public Emp Emp(int id) => Emps.FirstOrDefault(e => e.EmpId == id);
        /// <summary>An id the app sends: EMPID first, else USERID, else login id.</summary>
        public Emp Find(string id)
        {
            id = (id ?? "").Trim();
            return int.TryParse(id, out int n) && n > 0 ? Emps.FirstOrDefault(e => e.EmpId == n) ?? Emps.FirstOrDefault(e => e.UserId == n)
                : Emps.FirstOrDefault(e => string.Equals(e.LoginId, id, StringComparison.OrdinalIgnoreCase));
        }
        public List<Emp> Reportees(Emp m) => m == null ? new() : Emps.Where(e => e.Recommender == m.EmpId || e.Hod == m.EmpId).ToList();
        public LeaveType Type(string id) => Seed.LeaveTypes.FirstOrDefault(t => t.Id.ToString() == (id ?? "").Trim() || t.Code == id);
        public Shift ShiftById(int id) => Seed.Shifts.FirstOrDefault(s => s.Id == id);

        public static DateTime? ParseDate(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            s = s.Trim();
            if (DateTime.TryParse(s, IN, DateTimeStyles.AllowWhiteSpaces, out var d) || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            if (DateTime.TryParseExact(s.Replace("Sept", "Sep"), new[] { "d MMM yyyy", "d-MMM-yyyy", "MMM yyyy", "d MMMM yyyy", "MMMM yyyy" }, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            return null;
        }
        public static TimeSpan? ParseTime(string s) => TimeSpan.TryParse((s ?? "").Trim(), Inv, out var t) ? t : null;
        public static string Iso(DateTime d) => d.ToString("yyyy-MM-dd'T'HH:mm:ss", Inv);
        public static string Iso(DateTime? d) => d == null ? null : Iso(d.Value);
        public static string Text(DateTime d) => d.ToString("d MMM yyyy", Inv);
        public static string Hm(TimeSpan? t) => t == null ? null : $"{(int)t.Value.TotalHours:00}:{t.Value.Minutes:00}";
        public static string Num(double v) => v.ToString("0.##", Inv);
        /// <summary>Text typed in the app travels inside JSON strings that the app strips of quotes and backslashes.</summary>
        public static string Clean(string s) => s?.Replace("\"", "'").Replace("\\", "/").Trim();

        public int FyOf(DateTime d) => d.Month >= TopMonth ? d.Year : d.Year - 1;
        public DateTime FyStart(int fy) => new DateTime(fy, TopMonth, 1);

        // ---- calendar ----
        public HolidayDay HolidayOn(DateTime d) => Holidays.FirstOrDefault(h => h.Date == d.Date && h.Type != "Optional");
        RegRecord SanctionedReg(Emp e, DateTime d, params string[] ops) =>
            Regs.LastOrDefault(r => r.EmpId == e.EmpId && r.Status == "Sanctioned" && ops.Contains(r.Op) && d.Date >= r.From && d.Date <= r.To);
        public bool IsWeekOff(Emp e, DateTime d)
        {
            if (Regs.Any(r => r.EmpId == e.EmpId && r.Status == "Sanctioned" && r.Op == "WEEKOFF" && r.From == d.Date)) return true;
            if (Regs.Any(r => r.EmpId == e.EmpId && r.Status == "Sanctioned" && r.Op == "WEEKOFF" && r.WeekOff == d.Date)) return false;
            return Seed.WeeklyOff.Contains(d.DayOfWeek.ToString());
        }
        public bool IsOff(Emp e, DateTime d) => IsWeekOff(e, d) || HolidayOn(d) != null;
        public Shift ShiftOn(Emp e, DateTime d) => ShiftById(SanctionedReg(e, d, "SHIFT")?.ShiftId ?? e.ShiftId) ?? Seed.Shifts.First();
        public LeaveEntry LeaveOn(Emp e, DateTime d, bool sanctionedOnly = true) =>
            Leaves.FirstOrDefault(l => l.EmpId == e.EmpId && (l.Status == "Sanctioned" || !sanctionedOnly && l.Status == "Pending") && d.Date >= l.From && d.Date <= l.To);

        /// <summary>In and out time of a day: the first check-in and last check-out punch, replaced by a sanctioned regularization.</summary>
        public (TimeSpan? In, TimeSpan? Out) InOut(Emp e, DateTime d)
        {
            var p = Punches.Where(x => x.EmpId == e.EmpId && x.Date == d.Date).ToList();
            TimeSpan? i = p.Where(x => x.Dir == "I").Select(x => (TimeSpan?)x.Time).Min(), o = p.Where(x => x.Dir == "O").Select(x => (TimeSpan?)x.Time).Max();
            var r = SanctionedReg(e, d, "INTIME", "INOUTTIME");
            if (r != null) i = ParseTime(r.InTime) ?? i;
            r = SanctionedReg(e, d, "OUTTIME", "INOUTTIME");
            if (r != null) o = ParseTime(r.OutTime) ?? o;
            return (i, o);
        }

        public SmartMISDAL.jsonobjects.objGetTimeCardreturn Day(Emp e, DateTime d)
        {
            d = d.Date;
            var s = ShiftOn(e, d);
            TimeSpan start = TimeSpan.Parse(s.Start, Inv), end = TimeSpan.Parse(s.End, Inv);
            var (i, o) = InOut(e, d);
            var row = new SmartMISDAL.jsonobjects.objGetTimeCardreturn { Date = Iso(d), TDate = Iso(d), Empid = e.EmpId.ToString(), LocId = e.Location.ToString(), Shiftcode = s.Code, Intime = Hm(i), Outtime = Hm(o) };
            var l = LeaveOn(e, d);
            var h = HolidayOn(d);
            bool off = h != null || IsWeekOff(e, d);
            if (!off && i > start) row.Late = Hm(i - start);
            if (!off && o < end) row.Early = Hm(end - o);
            if (i != null && o != null && o > i)
            {
                row.WorkHrs = Hm(o - i);
                var core = (o < end ? o.Value : end) - (i > start ? i.Value : start);
                row.CoreHrs = Hm(core > TimeSpan.Zero ? core : TimeSpan.Zero);
                // On a weekly off or holiday all the time worked is overtime.
                var ot = off ? o - i : o - i - (end - start);
                if (ot > TimeSpan.Zero) { row.Overtime = Hm(ot); row.OTStatus = "OT"; }
            }
            if (l != null)
            {
                row.AttStatus = l.Type.Code;
                row.Status = l.Type.Name + (d == l.From && l.Half1 != 0 || d == l.To && l.Half2 != 0 ? " (half day)" : "");
            }
            else if (h != null) { row.AttStatus = "HL"; row.Status = h.Name; }
            else if (off) { row.AttStatus = "WO"; row.Status = "Week Off"; }
            else if (i != null && o != null) { row.AttStatus = "P"; row.Status = "Present"; }
            else if (i != null || o != null) { row.AttStatus = "MP"; row.Status = "Missed Punch"; }
            else if (d <= DateTime.Today) { row.AttStatus = "A"; row.Status = "Absent"; }
            return row;
        }

        /// <summary>Days earned by working on a weekly off or holiday: 1 for 6 hours or more, 0.5 for 3 hours or more.</summary>
        public List<(DateTime Date, double Days, double Availed)> CompOffs(Emp e) =>
            Punches.Where(p => p.EmpId == e.EmpId).Select(p => p.Date).Distinct().OrderBy(d => d)
                .Where(d => IsOff(e, d) && d <= DateTime.Today)
                .Select(d => { var (i, o) = InOut(e, d); var h = i != null && o != null ? (o - i).Value.TotalHours : 0; return (d, h >= 6 ? 1 : h >= 3 ? 0.5 : 0, CoAvailed.Where(c => c.EmpId == e.EmpId && c.CoDate == d).Sum(c => c.Days)); })
                .Where(c => c.Item2 > 0).ToList();

        // ---- leave ----
        public IEnumerable<LeaveEntry> LeavesIn(Emp e, LeaveType t, int fy) => Leaves.Where(l => l.EmpId == e.EmpId && l.Type == t && FyOf(l.From) == fy);
        public (double Opening, double Quota, double Used, double Pending, double Closing) Balance(Emp e, LeaveType t, int fy)
        {
            double quota = t.CompOff ? CompOffs(e).Where(c => FyOf(c.Date) == fy).Sum(c => c.Days) : t.AnnQuota;
            double used = LeavesIn(e, t, fy).Where(l => l.Status == "Sanctioned").Sum(l => l.Days);
            double pending = LeavesIn(e, t, fy).Where(l => l.Status == "Pending").Sum(l => l.Days);
            return (t.Opening, quota, used, pending, t.Opening + quota - used);
        }
        public bool MusterExists(Emp e, int fy) => e != null && fy <= FyOf(DateTime.Today) && fy >= FyOf(DateTime.Today) - 1;

        /// <summary>Week-offs and holidays between two dates; -1 when the first, -2 when the last is one.</summary>
        public int WohlCount(Emp e, DateTime from, DateTime to)
        {
            if (IsOff(e, from)) return -1;
            if (IsOff(e, to)) return -2;
            int n = 0;
            for (var d = from.Date; d <= to.Date; d = d.AddDays(1)) if (IsOff(e, d)) n++;
            return n;
        }

        /// <summary>The leave rules: "True-..." or "False-reason" (no other '-' in the text).</summary>
        public string LeaveRules(Emp e, LeaveType t, DateTime? from, DateTime? to, double days)
        {
            if (e == null) return "False-Employee not found";
            if (t == null) return "False-Please select a valid leave type";
            if (from == null || to == null) return "False-Invalid leave dates";
            if (from > to) return "False-From date is after To date";
            if (days <= 0) return "False-No working days in the selected period";
            var clash = Leaves.FirstOrDefault(l => l.EmpId == e.EmpId && l.Status != "Rejected" && l.From <= to && l.To >= from);
            if (clash != null) return $"False-{clash.Type.Code} already applied from {Text(clash.From)} to {Text(clash.To)}";
            if (t.Code == "OH" && (from != to || !Holidays.Any(h => h.Date == from && h.Type == "Optional")))
                return "False-Optional holiday can be taken only on an optional holiday";
            if (!t.NoBalance)
            {
                var b = Balance(e, t, FyOf(from.Value));
                double avail = b.Closing - b.Pending;
                if (days > avail) return $"False-Insufficient {t.Code} balance. Available {Num(Math.Max(avail, 0))} days";
            }
            return "True-Leave can be applied";
        }

        /// <summary>Who acts next on a request: the recommender, then the HOD.</summary>
        public string FirstStage(Emp e) => e.Recommender != null ? "REC" : e.Hod != null ? "HOD" : "";
        public Emp Approver(Emp e, string stage) => stage == "REC" ? Emp(e.Recommender ?? 0) : stage == "HOD" ? Emp(e.Hod ?? 0) : null;
        public string MailOf(Emp e, string stage) => (Approver(e, stage) ?? e).Email;
        public IEnumerable<LeaveEntry> LeaveQueue(Emp m, string stage) =>
            Leaves.Where(l => l.Stage == stage && l.Status == (l.CancelRequest ? "Sanctioned" : "Pending") && m != null && Approver(Emp(l.EmpId), stage)?.EmpId == m.EmpId).OrderBy(l => l.From);
        public IEnumerable<RegRecord> RegQueue(Emp m, string stage) =>
            Regs.Where(r => r.Stage == stage && r.Status == "Pending" && m != null && Approver(Emp(r.EmpId), stage)?.EmpId == m.EmpId).OrderBy(r => r.From);
        public const string LeaveNotAwaiting = "Leave entry is not awaiting your approval", RegNotAwaiting = "Regularization is not awaiting your approval";

        public void Mail(string to, string subject, string body)
        {
            string msg = $"----- {Iso(DateTime.Now)}\nFrom: {Seed.Smtp.GetValueOrDefault("From")}\nTo: {to}\nSubject: {subject}\n\n{body}\n\n";
            File.AppendAllText(OutboxPath, msg);
        }
        public string Describe(LeaveEntry l) { var e = Emp(l.EmpId); return $"{e.Name} ({e.EmpCode}): {l.Type.Code} {l.Type.Name} from {Text(l.From)} to {Text(l.To)}, {Num(l.Days)} day(s). Reason: {l.Reason}"; }
        public string Describe(RegRecord r)
        {
            var e = Emp(r.EmpId);
            return $"{e.Name} ({e.EmpCode}): {r.Op} from {Text(r.From)} to {Text(r.To)}" + (r.InTime != null ? $", in {r.InTime}" : "") + (r.OutTime != null ? $", out {r.OutTime}" : "")
                + (r.WeekOff != null ? $", weekly off {Text(r.WeekOff.Value)}" : "") + (r.Op == "SHIFT" ? $", shift {ShiftById(r.ShiftId)?.Code}" : "") + $". Reason: {r.Reason}";
        }

        /// <summary>One approval step on a leave: the recommender passes it on to the HOD, the HOD decides.</summary>
        public string ActLeave(LeaveEntry l, Emp by, string stage, string command, string reason)
        {
            var e = l == null ? null : Emp(l.EmpId);
            if (l == null || l.Stage != stage || l.Status != (l.CancelRequest ? "Sanctioned" : "Pending") || Approver(e, stage)?.EmpId != by?.EmpId)
                return LeaveNotAwaiting;
            bool ok = command == "Sanction";
            if (stage == "REC") { l.RecDate = DateTime.Now; if (!ok) l.RejRec = Clean(reason); }
            else { l.HodDate = DateTime.Now; if (!ok) l.RejHod = Clean(reason); }
            string what;
            if (l.CancelRequest)
            {
                if (ok) Leaves.Remove(l); else { l.CancelRequest = false; l.Stage = ""; }
                what = ok ? "Leave cancellation approved" : "Leave cancellation rejected";
            }
            else if (ok && stage == "REC" && e.Hod != null)
            {
                l.Stage = "HOD";
                Mail(MailOf(e, "HOD"), "Leave for approval", Describe(l) + ". Recommended by " + by.Name);
                return "Leave recommended and sent to HOD";
            }
            else
            {
                l.Status = ok ? "Sanctioned" : "Rejected"; l.Stage = "";
                what = "Leave " + l.Status;
            }
            Mail(e.Email, what, Describe(l) + (ok ? "" : ". Rejected by " + by.Name + ": " + Clean(reason)));
            return what;
        }

        public string ActReg(RegRecord r, Emp by, string stage, string command, string reason)
        {
            var e = r == null ? null : Emp(r.EmpId);
            if (r == null || r.Stage != stage || r.Status != "Pending" || Approver(e, stage)?.EmpId != by?.EmpId)
                return RegNotAwaiting;
            bool ok = command == "Sanction";
            if (stage == "REC" && !ok) r.RejRec = Clean(reason);
            if (stage == "HOD" && !ok) r.RejHod = Clean(reason);
            if (ok && stage == "REC" && e.Hod != null)
            {
                r.Stage = "HOD";
                Mail(MailOf(e, "HOD"), "Regularization for approval", Describe(r) + ". Recommended by " + by.Name);
                return "Regularization recommended and sent to HOD";
            }
            r.Status = ok ? "Sanctioned" : "Rejected"; r.Stage = "";
            Mail(e.Email, "Regularization " + r.Status, Describe(r) + (ok ? "" : ". Rejected by " + by.Name + ": " + Clean(reason)));
            return "Regularization " + r.Status;
        }
    }
}
