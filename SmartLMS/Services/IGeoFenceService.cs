/*
 * Declares the geofence contract: a GPS check, loading fence parameters, requesting location
 * permission for a dashboard page, and handling location updates.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using SmartLMS.Pages;
using SmartMISDAL.jsonobjects;

namespace SmartLMS.Services
{
    public interface IGeoFenceService
    {
        bool ISGPS();
        bool PopulateGeofenceList(List<objGeoParamsReturn> _objGeoParamsReturn);
        void GetLocationPermissionAsync(string spunch, DashboardPage dashboardPage);
        /// <summary>
        /// Each location update also receives the spunch value and the geofence parameter list.
        /// </summary>
        void OnLocationChanged(Location location, string spunch, List<objGeoParamsReturn> _objGeoParamsReturn);
    }
}
