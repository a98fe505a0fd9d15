/*
 * Carries the identifying strings for a leave-code lookup, each behind a property whose getter
 * turns a null backing field into string.Empty, so readers and Newtonsoft serialization never see
 * null.
 */
namespace SmartMISDAL.jsonobjects
{
    public class objGetBindLeaveCode
    {
        /// <summary>
        /// Fields start null, and assigning null is accepted; either way the property reads back as
        /// an empty string, e.g. a fresh instance's Userid returns "".
        /// </summary>
        private string userid;
        private string empid;
        private string fyear;
        private string loginid;
        private string hodname;
        private string recommendname;

        public string Empid
        {
            get { return empid ?? string.Empty; }
            set { empid = value; }
        }

        public string Fyear
        {
            get { return fyear ?? string.Empty; }
            set { fyear = value; }
        }

        public string Hodname
        {
            get { return hodname ?? string.Empty; }
            set { hodname = value; }
        }
        public string Loginid
        {
            get { return loginid ?? string.Empty; }
            set { loginid = value; }
        }

        public string Recommendname
        {
            get { return recommendname ?? string.Empty; }
            set { recommendname = value; }
        }
        public string Userid
        {
            get { return userid ?? string.Empty; }
            set { userid = value; }
        }
    }
}
