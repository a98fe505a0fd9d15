/*
 * Drives the main dashboard screen: each time the page appears it greets the user from stored
 * preferences, fills four count widgets from a widget-data call for certain user types, and shows
 * or hides leave, regularization, geofence and geo-tag menu entries by permission flags. Tap
 * handlers push the matching pages onto the navigation stack. The check-in and check-out handlers
 * fetch geofence parameters, confirm GPS and the geofence list through the platform service, read
 * the device location and pass it on with "I" or "O". The icon handlers for leave and
 * regularization read the visibility that OnAppearing has set, so they depend on it having run
 * first.
 */
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.Generic;
using System.Linq;
using SmartLMS.Pages.Unit;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        /// <summary>
        /// Holds the user identity and menu permission flags that OnAppearing reads, and is cleared
        /// on sign-out.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        /// <summary>
        /// Supplies both the dashboard widget data and the geofence parameters used by check-in and
        /// check-out.
        /// </summary>
        AppComLogic apl = new AppComLogic();

        public DashboardPage()
        {
            InitializeComponent();
            Title = "LAMS";
        }
        /// <summary>
        /// This runs on every appearance, including a return from a pushed page, so the counts and
        /// menu visibility are recomputed each time rather than once in the constructor.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            LabelEmpName.Text = "Hi " + sharedPref.EMPNAME;
            LabelEmpDesc.Text = sharedPref.DESIGNATION + " ( " + sharedPref.LOGINID + " )";


            // Only these three user types trigger the widget call; for any other type the count
            // labels keep whatever text they already hold.
            if (sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
            {
                var widgetData = await apl.Dashboard_WidgetData(sharedPref.EMPID, sharedPref.USERTYPE);
                if (widgetData != null)
                {
                    // A count of "-1" leaves that widget's count and description untouched, and
                    // each of the four widgets is checked on its own, so one missing value does
                    // not blank the others.
                    if (widgetData.InfoHLCount != "-1")
                    {
                        TextViewInfoHLCount.Text = widgetData.InfoHLCount;
                        TextViewInfoHLDescription.Text = widgetData.InfoHLDescription;
                    }
                    if (widgetData.InfoTCCount != "-1")
                    {
                        TextViewInfoTCCount.Text = widgetData.InfoTCCount;
                        TextViewInfoTCDescription.Text = widgetData.InfoTCDescription;
                    }
                    if (widgetData.InfoPLCount != "-1")
                    {
                        TextViewInfoPLCount.Text = widgetData.InfoPLCount;
                        TextViewInfoPLDescription.Text = widgetData.InfoPLDescription;
                    }
                    if (widgetData.InfoRegCount != "-1")
                    {
                        TextViewInfoRegCount.Text = widgetData.InfoRegCount;
                        TextViewInfoRegDescription.Text = widgetData.InfoRegDescription;
                    }
                }
            }

            // The header and frame are reset to hidden first because the three flag checks below
            // only ever set them to true, so the section ends up shown when at least one flag is
            // set. For example, with only MENUHODLEAVEAPPROVAL set, the header, Frame_PL and the
            // team approval item are shown while the entry and recommend items are hidden.
            Leave_mgmt_header.IsVisible = false;
            Frame_PL.IsVisible = false;

            if (sharedPref.MENULEAVEAPPLICATION)
            {
                Leave_mgmt_header.IsVisible = Frame_PL.IsVisible = itemLeaveEntry.IsVisible = true;
            }
            else
            {
                itemLeaveEntry.IsVisible = false;

            }
            if (sharedPref.MENURECLEAVEAPPROVAL)
            {
                Leave_mgmt_header.IsVisible = Frame_PL.IsVisible = itemRecommendLeaveApproval.IsVisible = true;
            }
            else
            {
                itemRecommendLeaveApproval.IsVisible = false;

            }
            if (sharedPref.MENUHODLEAVEAPPROVAL)
            {
                Leave_mgmt_header.IsVisible = Frame_PL.IsVisible = itemTeamLeaveApproval.IsVisible = true;
            }
            else
            {
                itemTeamLeaveApproval.IsVisible = false;

            }

            // Uses the same reset-then-enable pattern as the leave section, driven by the three
            // regularization flags.
            regularization_mgmt_header.IsVisible = false;
            Frame_Reg.IsVisible = false;

            if (sharedPref.MENUREGULARIZATIONAPPLICATION)
            {
                regularization_mgmt_header.IsVisible = Frame_Reg.IsVisible = itemRegularize.IsVisible = true;
            }
            else
            {
                itemRegularize.IsVisible = false;

            }
            if (sharedPref.MENURECREGULARIZATIONAPPROVAL)
            {
                regularization_mgmt_header.IsVisible = Frame_Reg.IsVisible = itemRecommendRegularizeApproval.IsVisible = true;
            }
            else
            {
                itemRecommendRegularizeApproval.IsVisible = false;

            }
            if (sharedPref.MENUHODREGULARIZATIONAPPROVAL)
            {
                regularization_mgmt_header.IsVisible = Frame_Reg.IsVisible = itemTeamRegularizeApproval.IsVisible = true;
            }
            else
            {
                itemTeamRegularizeApproval.IsVisible = false;

            }
            // One flag controls both the geofence header and its row together; the geo-tag block
            // below does the same with its own flag.
            if (sharedPref.MENUGEOFENCE)
            {
                itemGeoFencingRow.IsVisible = itemGeoFencingHeader.IsVisible = true;
            }
            else
            {
                itemGeoFencingRow.IsVisible = itemGeoFencingHeader.IsVisible = false;

            }
            if (sharedPref.MENUGEOTAG)
            {
                itemGeoTaggingRow.IsVisible = itemGeoTaggingHeader.IsVisible = true;
            }
            else
            {
                itemGeoTaggingRow.IsVisible = itemGeoTaggingHeader.IsVisible = false;

            }


            // This must follow both groups above, since it reads the frame visibility they
            // produce; the second section is hidden only when neither frame is shown.
            if (Frame_PL.IsVisible || Frame_Reg.IsVisible)
            {
                FlexLayout_section2.IsVisible = true;
            }
            else
            {
                FlexLayout_section2.IsVisible = false;
            }
        }
        private async void TapGestureRecognizer_TimeCard(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TimeCardPage());
        }
        private async void TapGestureRecognizer_LeaveApplyPage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LeaveApplyPage());
        }
        private async void TapGestureRecognizer_RecommendLeaveApproval(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new RecommendLeaveApproval());
        }
        private async void TapGestureRecognizer_TeamLeaveApproval(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TeamLeaveApproval());
        }

        private async void TapGestureRecognizer_RegularizePage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new RegularizePage());
        }
        private async void TapGestureRecognizer_RecommendRegPage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new RecommendRegApproval());
        }
        private async void TapGestureRecognizer_TeamRegPage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TeamRegApproval());
        }

        private async void TapGestureRecognizer_ChangePasswordPage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ChangePasswordPage());
        }
        private async void TapGestureRecognizer_SignoutPage(object sender, EventArgs e)
        {
            sharedPref.clearUserSpecificPreferences();

            // The indicator page is pushed first so there is a page to land on. Every other page
            // in the stack is then removed.
            var indicatorPage = new ActivityIndicatorPage();
            await Navigation.PushAsync(indicatorPage);
            // The stack is copied with ToList so pages can be removed without changing the
            // collection being enumerated, and the comparison keeps only the newly pushed
            // indicator page.
            foreach (var page in Navigation.NavigationStack.ToList())
            {
                if (page != indicatorPage)
                    Navigation.RemovePage(page);
            }
        }

        
        /// <summary>
        /// The parameters are awaited before the try block, so only the later steps are covered by
        /// the outer catch that shows the location alert.
        /// </summary>
        private async void TapGestureRecognizer_TappedCheckIn(object sender, EventArgs e)
        {
            List<objGeoParamsReturn> _objGeoParamsReturn = await apl.GetGeoFenceParameters();
            try
            {
                // Both the geofence flag and a non-null parameter list are required; a non-null
                // empty list still passes this check and reaches the service.
                if (sharedPref.MENUGEOFENCE && _objGeoParamsReturn != null)
                {
                    // Both service calls run before the combined test, so the geofence list is
                    // populated even when GPS reports off.
                    var _gpsStaus = DependencyService.Get<SmartLMS.Services.IGeoFenceService>().ISGPS();
                   var _GeoFenceStatus = DependencyService.Get<SmartLMS.Services.IGeoFenceService>().PopulateGeofenceList(_objGeoParamsReturn);
                    if (_gpsStaus && _GeoFenceStatus)
                    {
                        try
                        {
                            var location = await Geolocation.GetLocationAsync();

                            // The "I" argument marks this as a check-in; the location and the same
                            // parameter list are handed to the service, which handles the outcome.
                            DependencyService.Get<SmartLMS.Services.IGeoFenceService>().OnLocationChanged(location, "I", _objGeoParamsReturn);

                        }
                        catch (Exception)
                        {
                            // This inner catch covers only the location fetch and the service call
                            // just above it and shows a shorter message than the outer catch.
                            await DisplayAlert("Alert", "Error in fetching location", "OK");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Alert", "Please check GPS and Network Connectivity", "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert("Alert", "System Not Configured for Check In", "OK");
                }
            }
            catch
            {
                await DisplayAlert("Alert", "Error in fetching location please turn on your location ", "OK");

            }
        }
        /// <summary>
        /// Mirrors the check-in handler step for step, differing only in passing "O" to the
        /// service; the not-configured alert text is the same as for check-in.
        /// </summary>
        private async void TapGestureRecognizer_TappedCheckOut(object sender, EventArgs e)
        {
            List<objGeoParamsReturn> _objGeoParamsReturn = await apl.GetGeoFenceParameters();
            try
            {
                if (sharedPref.MENUGEOFENCE && _objGeoParamsReturn != null)
                {
                    var _gpsStaus = DependencyService.Get<SmartLMS.Services.IGeoFenceService>().ISGPS();
                    var _GeoFenceStatus = DependencyService.Get<SmartLMS.Services.IGeoFenceService>().PopulateGeofenceList(_objGeoParamsReturn);

                    if (_gpsStaus && _GeoFenceStatus)
                    {
                        try
                        {
                            var location = await Geolocation.GetLocationAsync();

                            DependencyService.Get<SmartLMS.Services.IGeoFenceService>().OnLocationChanged(location, "O", _objGeoParamsReturn);
                        }

                        catch (Exception)
                        {
                            await DisplayAlert("Alert", "Error in fetching location", "OK");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Alert", "Please check GPS and Network Connectivity", "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert("Alert", "System Not Configured for Check In", "OK");
                }
            }
            catch
            {
                await DisplayAlert("Alert", "Error in fetching location please turn on your location ", "OK");

            }
        }

        /// <summary>
        /// Manual geo-tagging opens the GeoFencing page with the same "I" and "O" codes that the
        /// geofence check-in and check-out pass to the service.
        /// </summary>
        private async void TapGestureRecognizer_geoTaggingManualCheckIn(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new GeoFencing("I"));
        }
        private async void TapGestureRecognizer_geoTaggingManualCheckOut(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new GeoFencing("O"));
        }

        private async void TapGestureRecognizer_DashboardIconHL(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HolidayList());
        }
        /// <summary>
        /// This icon leads to the same page as the time card menu tap.
        /// </summary>
        private async void TapGestureRecognizer_DashboardIconTC(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TimeCardPage());
        }

        private async void TapGestureRecognizer_DashboardIconPL(object sender, EventArgs e)
        {
            // The target depends on the visibility set in OnAppearing from MENURECLEAVEAPPROVAL: a
            // user with that flag goes to the recommend approval list, and anyone else goes to the
            // leave apply page, even if they only hold the team approval flag.
            if (itemRecommendLeaveApproval.IsVisible)
            {
                await Navigation.PushAsync(new RecommendLeaveApproval());
            }
            else
            {
                await Navigation.PushAsync(new LeaveApplyPage());
            }
        }

       
        private async void TapGestureRecognizer_DashboardIconReg(object sender, EventArgs e)
        {

            // Follows the same rule as the leave icon, using the visibility derived from
            // MENURECREGULARIZATIONAPPROVAL to choose between the recommend approval list and the
            // regularize page.
            if (itemRecommendRegularizeApproval.IsVisible)
            {
                await Navigation.PushAsync(new RecommendRegApproval());
            }
            else
            {
                await Navigation.PushAsync(new RegularizePage());
            }
        }
    }
}
