/*
 * Holds a single settable string, locationname, with no logic or validation.
 */
using SmartMISDAL;
using Xamarin.Forms;

namespace SmartLMS.Pages.Unit
{
    class LocationList
    {
        public string locationname { get; set; }
    }
}
