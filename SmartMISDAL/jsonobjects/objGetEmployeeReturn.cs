/*
 * Declares two flat transfer classes. objConsolidatedLeaveView holds identifying columns plus 31
 * string columns whose JSON keys are the numeric strings "01" to "31", bound through
 * Newtonsoft.Json attributes because such keys cannot be C# identifiers. objGetEmployeeReturn is
 * one wide bag of properties, almost all strings, so dates, counts, flags and coordinates arrive
 * as text and must be parsed by the caller. Unset strings stay null, and the one Boolean and one
 * int default to false and 0.
 */
using System;

namespace SmartMISDAL.jsonobjects
{
    /// <summary>
    /// CODE and CODE1, and NAME and Employee_Name, are independent properties; nothing here keeps
    /// them in step.
    /// </summary>
    public class objConsolidatedLeaveView
    {
        public string CODE { get; set; }
        public string EMPCODE { get; set; }
        public string TYPE { get; set; }
        public string Employee_Name { get; set; }
        public int ID { get; set; }
        public int EMPID { get; set; }
        public string CODE1 { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// JsonProperty binds the JSON key "01" to this property, since Newtonsoft would otherwise
        /// look for the C# name and the column would not bind; the same pattern repeats through
        /// "31".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("01")]
        public string __invalid_name__01 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("02")]
        public string __invalid_name__02 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("03")]
        public string __invalid_name__03 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("04")]
        public string __invalid_name__04 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("05")]
        public string __invalid_name__05 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("06")]
        public string __invalid_name__06 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("07")]
        public string __invalid_name__07 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("08")]
        public string __invalid_name__08 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("09")]
        public string __invalid_name__09 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("10")]
        public string __invalid_name__10 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("11")]
        public string __invalid_name__11 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("12")]
        public string __invalid_name__12 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("13")]
        public string __invalid_name__13 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("14")]
        public string __invalid_name__14 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("15")]
        public string __invalid_name__15 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("16")]
        public string __invalid_name__16 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("17")]
        public string __invalid_name__17 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("18")]
        public string __invalid_name__18 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("19")]
        public string __invalid_name__19 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("20")]
        public string __invalid_name__20 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("21")]
        public string __invalid_name__21 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("22")]
        public string __invalid_name__22 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("23")]
        public string __invalid_name__23 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("24")]
        public string __invalid_name__24 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("25")]
        public string __invalid_name__25 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("26")]
        public string __invalid_name__26 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("27")]
        public string __invalid_name__27 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("28")]
        public string __invalid_name__28 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("29")]
        public string __invalid_name__29 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("30")]
        public string __invalid_name__30 { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("31")]
        public string __invalid_name__31 { get; set; }
    }
}

namespace SmartMISDAL.jsonobjects
{
    /// <summary>
    /// Spans leave balances, leave application fields, in and out times, Info* summary groups,
    /// button state and location; all members but IsButtonEnabled and iShiftId are strings.
    /// </summary>
    public class objGetEmployeeReturn
    {
        /// <summary>
        /// empid, YearLeaveId, LeaveId and UserId are strings here, so numeric comparisons need
        /// parsing first.
        /// </summary>
        public string empid { get; set; }
        public string FenceId { get; set; }
        public string empdisplay { get; set; }
        public string Recommend { get; set; }
        public string HOD { get; set; }
        public string Fyear { get; set; }
        public string UserType { get; set; }
        public string HREmailId { get; set; }
        public string YearLeaveId { get; set; }
        public string Empcode { get; set; }
        public string Empname { get; set; }
        public string LeaveId { get; set; }
        public string LeaveCode { get; set; }
        public string LeaveYear { get; set; }
        /// <summary>
        /// AnnQuota, CarryForward, Opening, Consumption, Encash and Closing are text with no
        /// relation enforced between them, so a caller summing them must parse each and handle
        /// null.
        /// </summary>
        public string AnnQuota { get; set; }
        public string CarryForward { get; set; }
        public string Opening { get; set; }
        public string Consumption { get; set; }
        public string Encash { get; set; }
        public string Closing { get; set; }
        /// <summary>
        /// empcode and empname differ from Empcode and Empname only by case: serializing writes
        /// both keys, and Newtonsoft deserialization prefers the exact-case match, falling back to
        /// a case-insensitive one.
        /// </summary>
        public string empcode { get; set; }
        public string empname { get; set; }
        public string CoDate { get; set; }
        public string Days { get; set; }
        public string AvailDays { get; set; }
        /// <summary>
        /// leavedatefrom and leavedateto, sFromDate and sTodate, and FromDate and ToDate are three
        /// independent string date pairs.
        /// </summary>
        public string leavedatefrom { get; set; }
        public string leavedateto { get; set; }
        public string leavedayfrom { get; set; }
        public string leavedayto { get; set; }
        public string ddleavetypeslecteditemval { get; set; }
        public string sYear { get; set; }
        public string sFromDate { get; set; }
        public string sTodate { get; set; }
        public string sWeekoffDate { get; set; }
        /// <summary>
        /// HalfDay1 and HalfDay2 are strings, not Booleans, so their accepted values are set by
        /// whatever writes them.
        /// </summary>
        public string HalfDay1 { get; set; }
        public string HalfDay2 { get; set; }
        public string UserId { get; set; }
        public string AppliedDate { get; set; }
        public string Scodate { get; set; }
        public string Caldays { get; set; }
        public string LoginId { get; set; }
        public string Reason { get; set; }
        public string MailTo { get; set; }
        /// <summary>
        /// Held as a string rather than a Boolean, so callers must compare its text.
        /// </summary>
        public string IsLeaveProceessSuccesful { get; set; }
        public string LeaveEntryId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string WeekOffDate { get; set; }
        public string Status { get; set; }
        public string Appdate { get; set; }
        public string RejRecommendReason { get; set; }
        public string RejHODReason { get; set; }
        public string RejAdminReason { get; set; }
        public string CancelRequest { get; set; }
        public string ActionBy { get; set; }
        public string ActionDate { get; set; }
        public string ActionDate_Rec { get; set; }
        public string ActionDate_HOD { get; set; }
        /// <summary>
        /// ErrorReason and ReturnErrorReason are separate; setting one leaves the other null.
        /// </summary>
        public string ErrorReason { get; set; }
        public string UnitName { get; set; }
        public string Name { get; set; }
        public string Command { get; set; }
        public string time { get; set; }
        public string sOperation { get; set; }
        public string sReason { get; set; }
        /// <summary>
        /// sInTime and sOutTime, and Intime and Outtime, are two separate time pairs stored as
        /// strings.
        /// </summary>
        public string sInTime { get; set; }
        public string sOutTime { get; set; }
        public string RecordId { get; set; }
        public string Date { get; set; }
        public string Outtime { get; set; }
        public string Intime { get; set; }
        public string OprType { get; set; }
        public string ProceedFlag { get; set; }
        public string CreatedDate { get; set; }
        /// <summary>
        /// Four parallel groups (HL, TC, PL, Reg) each pair a Count, Description and LinkLabel
        /// string, so adding a group means adding all three.
        /// </summary>
        public string InfoHLCount { get; set; }
        public string InfoHLDescription { get; set; }
        public string InfoHLLinkLabel { get; set; }
        public string InfoTCCount { get; set; }
        public string InfoTCDescription { get; set; }
        public string InfoTCLinkLabel { get; set; }
        public string InfoPLCount { get; set; }
        public string InfoPLDescription { get; set; }
        public string InfoPLLinkLabel { get; set; }
        public string InfoRegCount { get; set; }
        public string InfoRegDescription { get; set; }
        public string InfoRegLinkLabel { get; set; }
        public string ReturnErrorReason { get; set; }
        /// <summary>
        /// An unset instance reports IsButtonEnabled false with a null btnText.
        /// </summary>
        public Boolean IsButtonEnabled { get; set; }
        public string btnText { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// Latitude and Longitude are strings, like objGeoParamsReturn.Lat and Lng, and must be
        /// parsed before any distance maths.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        /// <summary>
        /// iShiftId is an int, unlike the string objRegMasterShift.Shiftid, so moving between them
        /// needs a conversion; unset it is 0.
        /// </summary>
        public int iShiftId { get; set; }
    }
}
