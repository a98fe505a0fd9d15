using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using SmartLMS.Helper;
using SmartLMS.Pages;
using SmartLMS.Services;
using SmartMISDAL.jsonobjects;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(GeoFenceService))]
namespace SmartLMS.Services
{
    /// <summary>
    /// Geofenced check-in: finds the fence the phone's position lies in and records the punch the
    /// same way the manual geotag page does.
    /// </summary>
    public class GeoFenceService : IGeoFenceService
    {
        // A position within this distance of a fence's centre is inside that fence.
        const double FenceRadiusInMetres = 200;

        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();
        List<(string FenceId, string Name, Location Centre)> geofenceList = new List<(string, string, Location)>();

        public bool ISGPS()
        {
            try
            {
                Geolocation.GetLastKnownLocationAsync().GetAwaiter().GetResult();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool PopulateGeofenceList(List<objGeoParamsReturn> _objGeoParamsReturn)
        {
            geofenceList.Clear();
            for (int i = 0; i < _objGeoParamsReturn.Count; i++)
            {
                if (double.TryParse(_objGeoParamsReturn[i].Lat, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                    && double.TryParse(_objGeoParamsReturn[i].Lng, NumberStyles.Float, CultureInfo.InvariantCulture, out double lng))
                {
                    // The fence id is the fence's place in the server's list, counted from 1.
                    geofenceList.Add(((i + 1).ToString(), _objGeoParamsReturn[i].Name, new Location(lat, lng)));
                }
            }
            return geofenceList.Count > 0;
        }

        // Location permission is granted with the app on this platform, so there is nothing to ask.
        public void GetLocationPermissionAsync(string spunch, DashboardPage dashboardPage)
        {
        }

        /// <summary>
        /// Throws for a missing location before anything is sent, so the caller can report it.
        /// </summary>
        public void OnLocationChanged(Location location, string spunch, List<objGeoParamsReturn> _objGeoParamsReturn)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            var fence = geofenceList.FirstOrDefault(f => Location.CalculateDistance(location, f.Centre, DistanceUnits.Kilometers) * 1000 <= FenceRadiusInMetres);
            Device.BeginInvokeOnMainThread(async () => await RecordPunch(location, spunch, fence.FenceId, fence.Name));
        }

        private async Task RecordPunch(Location location, string spunch, string fenceId, string fenceName)
        {
            Page page = Application.Current.MainPage;
            if (fenceId == null)
            {
                await page.DisplayAlert("Alert", "You are outside every geofence", "OK");
                return;
            }
            DateTime dt = Convert.ToDateTime(await apl.GetDateTime());
            var status = await apl.SetGeoTagRecord(sharedPref.EMPID, fenceName, Convert.ToString(location.Latitude), Convert.ToString(location.Longitude), spunch, dt.ToString());
            if (status.Contains("Success") && (await apl.GF_IUDataDownload(sharedPref.LOGINID, spunch, fenceId, dt.ToString("dd-MMM-yyyy"), dt.ToString("HH:mm"))).Contains("Success"))
            {
                await page.DisplayAlert((spunch == "I" ? "Check In" : "Check Out") + " Confirmation", "Completed Successfully at " + fenceName, "OK");
            }
            else
            {
                await page.DisplayAlert("Error", "Something went wrong while recording the punch", "OK");
            }
        }
    }
}
