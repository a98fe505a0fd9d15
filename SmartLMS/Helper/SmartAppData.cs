using SmartLMS.Helper;

namespace FormsApp.Common
{
    /// <summary>
    /// The signed-in user for the pages that work on the MIS database, read from the stored session
    /// on every call, so a new sign-in is picked up.
    /// </summary>
    public static class SmartAppData
    {
        /// <summary>
        /// The signed-in recommender. EMPCODE is the session's EMPID, the employee code the app
        /// sends to the server as well.
        /// </summary>
        public static RegUserData RecoRegUserData => new RegUserData { EMPCODE = new SharedPreferenceHelperClass().EMPID };
    }

    public class RegUserData
    {
        public string EMPCODE { get; set; }
    }
}
