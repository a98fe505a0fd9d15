/*
 * Passes the recipient and proceed flag to apl.Reg_InformByMail and returns its awaited string
 * result.
 */
using SmartLMS.Helper;
using SmartMISDAL;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SmartLMS.Pages
{
    public partial class RegularizePage : ContentPage
    {
        private async Task<string> InformByMail(string mailTo, string proceedFlag)
        {
            // sharedPref.EMPID goes in as the third argument, as text via ToString.
            return await apl.Reg_InformByMail(mailTo, proceedFlag, sharedPref.EMPID.ToString());

        }
    }
}
