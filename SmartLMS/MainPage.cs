using FormsApp.Common;
using SmartLMS.Helper;

namespace SmartLMS
{
    /// <summary>
    /// The signed-in user as the pages that work on the MIS database show it, read from the stored
    /// session on every call, so a new sign-in is picked up. The session holds no department, so
    /// DeptName is the user's designation.
    /// </summary>
    public static class MainPage
    {
        public static string DeptName => new SharedPreferenceHelperClass().DESIGNATION;
        public static RegUserData RegUserData => SmartAppData.RecoRegUserData;
    }
}
