/*
 * Loads the years that have holiday lists for the stored employee, selects the last year in that
 * list, and lets the year picker load that year's holidays into a list view. OnAppearing fills the
 * picker, and setting its SelectedItem raises spinnerYear_SelectedIndexChanged, which fetches and
 * shows the holidays. Both paths show and hide the overlay through ActivityIndicatorPopUp.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartLMS.Helper;
using SmartLMS.CustomControls;
using SmartMISDAL.jsonobjects;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidayList : ContentPage
    {
        private string _empid;
        private string _usertype;
        public HolidayList()
        {
            _objGetholidayList = new ObservableCollection<objHolidayList>();
            _objGetEmployeeReturn = new ObservableCollection<objGetEmployeeReturn>();
            sharedPref = new SharedPreferenceHelperClass();
            apl = new AppComLogic();
            InitializeComponent();
            // OnAppearing uses apl, sharedPref and the named controls, so it must run after these
            // fields are set and after InitializeComponent.
            OnAppearing();
        }
        ObservableCollection<objHolidayList> _objGetholidayList;
        ObservableCollection<objGetEmployeeReturn> _objGetEmployeeReturn;
        SharedPreferenceHelperClass sharedPref = null;
        AppComLogic apl = null;
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            ActivityIndicatorPopUp(true);
            var list = await apl.GetHolidayYears(sharedPref.EMPID, sharedPref.USERTYPE);
            // Hidden here, as no year may get selected below; a selected year shows it again
            // while its holidays load.
            ActivityIndicatorPopUp(false);
            if(list != null)
            {
                spinnerYear.ItemsSource = list;
                string lastListedYear = "";
                // Keeps the final item, so for a list of three years the third one becomes
                // selected.
                foreach (var item in list)
                {
                    lastListedYear = item;
                }
                // An empty list leaves no year selected, so no holidays are loaded.
                if(!string.IsNullOrEmpty(lastListedYear))
                    spinnerYear.SelectedItem = lastListedYear;
            }
        }
        private async void spinnerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while nothing is selected.
            if (spinnerYear.SelectedIndex > -1)
            {
                ActivityIndicatorPopUp(true);
                var selectedValue = spinnerYear.Items[spinnerYear.SelectedIndex];
                _objGetholidayList = await apl.GetHolidayList(sharedPref.EMPID, sharedPref.USERTYPE, sharedPref.USERID, selectedValue);
                // A null result leaves the previous list and header as they were.
                if (_objGetholidayList != null)
                {
                    HolidayListView.ItemsSource = _objGetholidayList;
                    // Sizes the list to fit every row, e.g. 12 holidays at a RowHeight of 40 gives
                    // 480.
                    HolidayListView.HeightRequest = _objGetholidayList.Count() * HolidayListView.RowHeight; 
                    TextforHolidayListHeader.Text = "Viewing Holiday List for " + selectedValue;
                }
                // The overlay is hidden whether or not a list came back.
                ActivityIndicatorPopUp(false);
            }
        }
        /// <summary>
        /// True shows and runs the spinner and overlay; false stops and hides both.
        /// </summary>
        private void ActivityIndicatorPopUp(bool val)
        {
            if (val)
            {
                ActivityIndicator.IsEnabled = true;
                ActivityIndicator.IsRunning = true;
                ActivityIndicator.IsVisible = true;
                overlay.IsVisible = true;

            }
            else
            {
                ActivityIndicator.IsEnabled = false;
                ActivityIndicator.IsRunning = false;
                ActivityIndicator.IsVisible = false;
                overlay.IsVisible = false;
            }
        }
    }
}
