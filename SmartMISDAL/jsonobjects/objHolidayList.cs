/*
 * Plain holiday-list row: serial number, date, day, holiday name and type, all strings.
 */
namespace SmartMISDAL.jsonobjects
{
    public class objHolidayList
    {
        public string SrNo { get; set; }
        public string HolidayDate { get; set; }
        public string Day { get; set; }
        public string Holiday { get; set; }
        public string HolidayType { get; set; }
    }
}
