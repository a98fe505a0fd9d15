/*
 * Gets the device position at medium accuracy, reverse-geocodes it into a list of address strings,
 * and lets the user tap one to record a check-in or check-out. LoadLocationName runs from both
 * constructors and from the two button handlers. It stores the coordinates in fields that the tap
 * handler later sends with the chosen address. StartProgressDialog toggles the busy overlay and,
 * when starting, hides and empties the list, so each load or submit removes old results. A
 * confirmed tap gets a timestamp from AppComLogic, saves a geotag record, then makes a second
 * call, and leaves the page only when both replies contain "Success".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using SmartLMS.Helper;
using Xamarin.Essentials;
using Geolocation = Xamarin.Essentials.Geolocation;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeoFencing : ContentPage
    {     

        /// <summary>
        /// Set from the most recent fetched position before geocoding, so they match the addresses
        /// shown in the list; they stay null until a position is obtained.
        /// </summary>
        private string tempLatitude = null;
        private string tempLongitude = null;
   
       
        /// <summary>
        /// The value given to the second constructor, passed unchanged to both server calls; it
        /// stays null with the parameterless constructor.
        /// </summary>
        private string spunch = null;
        /// <summary>
        /// Set only by the second constructor; it supplies the header texts and the confirmation
        /// and success alert titles.
        /// </summary>
        private string check_INOUT_Variable = null;
      
        AppComLogic apl = new AppComLogic();
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        /// <summary>
        /// Leaves spunch and the check label null, so the headers keep whatever text the XAML gives
        /// them.
        /// </summary>
        public GeoFencing()
        {
            InitializeComponent();
          
            LoadLocationName();
          
        }

        public GeoFencing(string spunch)
        {
            InitializeComponent();
            // LoadLocationName is async void and returns at its first await, so the fields below
            // are assigned before any location result is handled.
            LoadLocationName();
            this.spunch = spunch;
            // The match is case-sensitive: "I" or "IN" selects Check In, while any value without
            // an uppercase I, such as "O", selects Check Out. A null value throws here.
            if(spunch.Contains("I"))
            {
                check_INOUT_Variable = "Check In";
            }
            else
            {
                check_INOUT_Variable = "Check Out";
            }
            HeaderLabel.Text = check_INOUT_Variable + " List";
            lbl_Listviewheader.Text = "Select Valid Name for " + check_INOUT_Variable;

        }

        /// <summary>
        /// Shows the busy state, which also disables the refresh button, so a second load cannot be
        /// started from that button while one is running.
        /// </summary>
        private async void LoadLocationName()
        {
            StartProgressDialog("Fetching Location", true);

            try
            {
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                // A null position shows an alert, hides the overlay and returns early, so the
                // stored coordinates and the list are left unchanged.
                if (location == null)
                {


                    await DisplayAlert("Error", "Some Error occured while fetching location.", "OK");
                    StartProgressDialog("", false);
                    return;
                }
                try
                {

                    double latitude = location.Latitude;
                    double longitude = location.Longitude;
                    // Convert.ToString formats with the current culture, so under a culture whose
                    // decimal separator is a comma, 12.5 is sent as "12,5".
                    tempLatitude = Convert.ToString(location.Latitude);
                    tempLongitude = Convert.ToString(location.Longitude);

                    var placemarks = await Geocoding.GetPlacemarksAsync(latitude, longitude);
                    if (placemarks != null)
                    {
                        // When placemarks is null, the list stays hidden and empty because
                        // StartProgressDialog cleared it.
                        StackLayout_listviewTeamApprovalList.IsVisible = true;
                        List<LocationList> locations = new List<LocationList>();

                        foreach (var placemark in placemarks)
                        {

                            // Each part is included only when it is non-empty and is followed by
                            // ", ", with the thoroughfare last and followed by a space. For
                            // example, FeatureName "12", Locality "Springfield", Thoroughfare
                            // "Main Street" and the other parts empty give "12, Springfield, Main
                            // Street ".
                            string fetaturename = (!String.IsNullOrEmpty(placemark.FeatureName)) ? placemark.FeatureName + ", " : "";
                            string fLocality = (!String.IsNullOrEmpty(placemark.Locality)) ? placemark.Locality + ", " : "";
                            string fPostalcode = (!String.IsNullOrEmpty(placemark.PostalCode)) ? placemark.PostalCode + ", " : "";
                            string fSubadminarea = (!String.IsNullOrEmpty(placemark.SubAdminArea)) ? placemark.SubAdminArea + ", " : "";
                            string fSublocality = (!String.IsNullOrEmpty(placemark.SubLocality)) ? placemark.SubLocality + ", " : "";
                            string fSubthroughfare = (!String.IsNullOrEmpty(placemark.SubThoroughfare)) ? placemark.SubThoroughfare + ", " : "";
                            string fThroughfare = (!String.IsNullOrEmpty(placemark.Thoroughfare)) ? placemark.Thoroughfare + " " : "";




                            locations.Add(new LocationList
                            {
                                locationname = fetaturename + fLocality + fPostalcode + fSubadminarea + fSublocality + fSubthroughfare + fThroughfare

                            });


                        }
                        PlacemarkListview.ItemsSource = locations;
                        PlacemarkListview.IsVisible = true;
                    }






                    var firstPlacemark = placemarks?.FirstOrDefault();
                    if (firstPlacemark != null)
                    {
                        var geocodeAddress =
                            $"AdminArea:       {firstPlacemark.AdminArea}\n" +
                            $"CountryCode:     {firstPlacemark.CountryCode}\n" +
                            $"CountryName:     {firstPlacemark.CountryName}\n" +
                            $"FeatureName:     {firstPlacemark.FeatureName}\n" +
                            $"Locality:        {firstPlacemark.Locality}\n" +
                            $"PostalCode:      {firstPlacemark.PostalCode}\n" +
                            $"SubAdminArea:    {firstPlacemark.SubAdminArea}\n" +
                            $"SubLocality:     {firstPlacemark.SubLocality}\n" +
                            $"SubThoroughfare: {firstPlacemark.SubThoroughfare}\n" +
                            $"Thoroughfare:    {firstPlacemark.Thoroughfare}\n";

                    }

                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Feature not supported on device
                    await DisplayAlert("Error", "Not Supported in this device", "OK");

                }
                catch (FeatureNotEnabledException fneEx)
                {
                    // Feature not enabled on device
                    await DisplayAlert("Error", "Feature Not Supported in this device", "OK");
                }
                catch (PermissionException pEx)
                {
                    // Permissions not granted
                    await DisplayAlert("Error", "Please enable permission to use this functionality", "OK");
                }
                catch (Exception ex)
                {
                    // Unable to get location
                    await DisplayAlert("Error", "Something went Wrong", "OK");
                }




            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                await DisplayAlert("Error", "Main: Not Supported in this device", "OK");
            }

            catch (Exception ex)
            {
                // Unable to get location
                await DisplayAlert("Error", "Main: Something went Wrong", "OK");
            }
            // Reached after success or after any caught error; it re-enables refresh but does not
            // show the list again.
            StartProgressDialog("", false);
        }

        /// <summary>
        /// Runs the same reload as the refresh button.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            LoadLocationName();
        }

        private async void PlacemarkListview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var dataItem = e.Item as LocationList;
            var Result = await DisplayAlert("Confirm " + check_INOUT_Variable + " Location", "You have selected : " + dataItem.locationname, "OK", "Cancel");
            if (Result)
            {
                // Parses the time returned by GetDateTime with the current culture, then formats
                // it three ways: the default string for the geotag record, day-abbreviated
                // month-four-digit year, and 24-hour hours and minutes for the second call.
                DateTime dt = Convert.ToDateTime(await apl.GetDateTime());
                string scurrentDate = dt.ToString();
                string sdate = dt.ToString("dd-MMM-yyyy");
                string sTime = dt.ToString("HH:mm");

                // Starting the dialog also empties and hides the list, so after a failed submit
                // the user must refresh to pick an address again.
                StartProgressDialog("Please Wait", true);
                string loginId = sharedPref.EMPID;
                // Sends EMPID, the tapped address, the stored coordinate strings, spunch and the
                // full timestamp. Success is detected by a substring match on the reply.
                var status = await apl.SetGeoTagRecord(loginId, dataItem.locationname, tempLatitude, tempLongitude, spunch, scurrentDate);
                StartProgressDialog("", false);
                if (status.Contains("Success"))
                {
                    // Runs only after the geotag record succeeds. It uses LOGINID rather than
                    // EMPID and passes the separately formatted date and time.
                    var status2 = await apl.GF_IUDataDownload(sharedPref.LOGINID, spunch, "999", sdate, sTime);
                    if (status2.Contains("Success"))
                    {
                        await DisplayAlert(check_INOUT_Variable + " Confirmation", "Completed Successfully", "OK");
                        // The page is removed only when both calls succeed; on either failure the
                        // user stays here with an error alert.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("Error ", "Something went wrong while Check In", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Error ", "Something went wrong while Check In", "OK");
                }

            }

        }

        /// <summary>
        /// With Start true, it shows the indicator and overlay, disables refresh, and hides and
        /// empties the list. With false, it undoes only the indicator, overlay and button changes,
        /// and LoadLocationName shows the list again once placemarks arrive.
        /// </summary>
        void StartProgressDialog(String Message, Boolean Start)
        {
            if (Start)
            {
                ActivityIndicator.IsEnabled = true;
                ActivityIndicator.IsRunning = true;
                ActivityIndicator.IsVisible = true;
                overlay.IsVisible = true;
                btn_Refresh.IsEnabled = false;
                StackLayout_listviewTeamApprovalList.IsVisible = false;
                PlacemarkListview.ItemsSource = null;



            }
            else
            {
                ActivityIndicator.IsEnabled = false;
                ActivityIndicator.IsRunning = false;
                ActivityIndicator.IsVisible = false;
                overlay.IsVisible = false;
                btn_Refresh.IsEnabled = true;
            }
        }

        /// <summary>
        /// Runs the same reload as Button_Clicked; refresh is disabled while a load is running.
        /// </summary>
        private void btn_Refresh_Clicked(object sender, EventArgs e)
        {
            LoadLocationName();
        }
    }
}
