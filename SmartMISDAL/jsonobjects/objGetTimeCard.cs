/*
 * Monthly time-card request: employee, user and user-type strings, a DateTime month range, and
 * year text.
 */
using System;

namespace SmartMISDAL.jsonobjects
{
    public class objGetTimeCard
    {
        public string empid { get; set; }
        public string userid { get; set; }
        public string usertype { get; set; }
        public DateTime startOfMonth { get; set; }
        public DateTime endOfMonth { get; set; }
        public string year { get; set; }
    }
}
