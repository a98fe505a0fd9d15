/*
 * Flat record joining one employee's details with one leave application: personal fields, the Pre*
 * and Per* address groups, integer ids, shift and week-off settings, attendance flags, and the
 * leave's dates, status and rejection reasons. Dates are split between string properties kept as
 * raw text and DateTime properties. Ids are ints except three nullable ones. No logic runs here,
 * so every value is exactly what the filler assigned.
 */
using System;

namespace SmartMISDAL.jsonobjects
{
    public class objGetEmpLeaveData
    {
        /// <summary>
        /// userid is a string while Empid is an int, so matching them against
        /// objGetEmployeeReturn.empid, a string, needs a conversion.
        /// </summary>
        public string userid { get; set; }
        public int Empid { get; set; }
        public string EmpCode { get; set; }
        public string Prefix { get; set; }
        public string FName { get; set; }
        public string MName { get; set; }
        public string LName { get; set; }
        /// <summary>
        /// EmpName and Name are separate properties, and neither is built from FName, MName and
        /// LName here, so each must be set on its own.
        /// </summary>
        public string EmpName { get; set; }
        public string Name { get; set; }
        public string FatherName { get; set; }
        public string Card { get; set; }
        /// <summary>
        /// JoinDate and BirthDate are strings, so their format is whatever the source supplied;
        /// unlike Employee.JoinDate they are never parsed.
        /// </summary>
        public string JoinDate { get; set; }
        public string BirthDate { get; set; }
        /// <summary>
        /// confirmdate, LeftDate, TrainDate and BondDate are non-nullable DateTime: unset they hold
        /// DateTime.MinValue, and Newtonsoft.Json cannot deserialize a JSON null into them.
        /// </summary>
        public DateTime confirmdate { get; set; }
        public DateTime LeftDate { get; set; }
        public string LeftRem { get; set; }
        public string Gender { get; set; }
        public string Sex { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// The Pre* and Per* groups each hold two address lines plus city, pin, state and telephone
        /// as separate strings.
        /// </summary>
        public string PreAdd1 { get; set; }
        public string PreAdd2 { get; set; }
        public string PreCity { get; set; }
        public string PrePin { get; set; }
        public string PreState { get; set; }
        public string PreTel { get; set; }
        public string Mobile { get; set; }
        public string PerAdd1 { get; set; }
        public string PerAdd2 { get; set; }
        public string PerCity { get; set; }
        public string PerPin { get; set; }
        public string PerState { get; set; }
        public string PerTel { get; set; }
        public string blood { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string Passport { get; set; }
        public DateTime TrainDate { get; set; }
        public DateTime BondDate { get; set; }
        public string EdQual1 { get; set; }
        public string EdQual2 { get; set; }
        public string EdQual3 { get; set; }
        public string EdQual4 { get; set; }
        public string PrEmp1 { get; set; }
        public string PrEmp2 { get; set; }
        public string PrEmp3 { get; set; }
        public string PrEmp4 { get; set; }
        public string PrEmp5 { get; set; }
        public string PrEmp6 { get; set; }
        public string PrEmpRem { get; set; }
        /// <summary>
        /// Locid, Compid, Deptid, Catid, Gradeid and LevGrpid are plain ints, so a missing value
        /// reads as 0 rather than null.
        /// </summary>
        public int Locid { get; set; }
        public int Compid { get; set; }
        public int Deptid { get; set; }
        public string department { get; set; }
        public string Employee { get; set; }
        public int Catid { get; set; }
        public int Gradeid { get; set; }
        public int LevGrpid { get; set; }
        public string Desgcode { get; set; }
        /// <summary>
        /// ReptTo, HODid and Shiftid are nullable, so absent values stay null through JSON round
        /// trips instead of becoming 0.
        /// </summary>
        public int? ReptTo { get; set; }
        public int? HODid { get; set; }
        public string ShiftType { get; set; }
        public int? Shiftid { get; set; }
        public string Shifts { get; set; }
        public int RotId { get; set; }
        public string StartDate { get; set; }
        public string Shifts1 { get; set; }
        public string WeekOff1 { get; set; }
        /// <summary>
        /// Each WeekOff string is followed by five Boolean flags numbered 1 to 5 (Weeks1_*,
        /// Weeks2_*, HFWeeks*), all false by default.
        /// </summary>
        public Boolean Weeks1_1 { get; set; }
        public Boolean Weeks1_2 { get; set; }
        public Boolean Weeks1_3 { get; set; }
        public Boolean Weeks1_4 { get; set; }
        public Boolean Weeks1_5 { get; set; }
        public string WeekOff2 { get; set; }
        public Boolean Weeks2_1 { get; set; }
        public Boolean Weeks2_2 { get; set; }
        public Boolean Weeks2_3 { get; set; }
        public Boolean Weeks2_4 { get; set; }
        public Boolean Weeks2_5 { get; set; }
        public string HFWeekOff { get; set; }
        public Boolean HFWeeks1 { get; set; }
        public Boolean HFWeeks2 { get; set; }
        public Boolean HFWeeks3 { get; set; }
        public Boolean HFWeeks4 { get; set; }
        public Boolean HFWeeks5 { get; set; }
        public Boolean LateFlag { get; set; }
        public Boolean EarlyFlag { get; set; }
        public Boolean OvertimeFlag { get; set; }
        public Boolean Adjust_OT { get; set; }
        public Boolean SinglePunch { get; set; }
        public Boolean CompOff { get; set; }
        public Boolean Allpre { get; set; }
        public string LeaveName { get; set; }
        public int Leaveid { get; set; }
        public string LeaveEntryId { get; set; }
        public string LeaveCode { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// days is held independently of FromDate and ToDate; nothing here computes it from them.
        /// </summary>
        public int days { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }
        public string AppDate { get; set; }
        /// <summary>
        /// The three rejection reasons are separate from each other and from Status, so one record
        /// can carry several at once.
        /// </summary>
        public string RejRecommendReason { get; set; }
        public string RejHODReason { get; set; }
        public string RejAdminReason { get; set; }
        public string CancelRequest { get; set; }
        public string ActionBy { get; set; }
        public string ActionDate { get; set; }

    }
}
