/*
 * Shows a month's consolidated leave list for the employee id held in shared preferences, fetched
 * through AppComLogic. The list covers the current month, or the month of the date last chosen in
 * the date picker. The constructor shows a spinner and overlay, runs the fetch and hides them
 * again whatever the result. The fetch method writes the header and either shows the list, sized
 * to its rows, or hides it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartMISDAL.jsonobjects;
using System.Collections.ObjectModel;
using System.Linq;
using SmartLMS.Helper;
using System.Xml.Serialization;
using SmartLMS.Services;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;
namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendConsolidatedLeaveView : ContentPage
    {
        /// <summary>
        /// Only read by the fetch method while IsDateSelected is true; the date picker handler sets
        /// both.
        /// </summary>
        public DateTime selectedDate { get; set; }

        public bool IsDateSelected { get; set; }

        /// <summary>
        /// Supplies EMPID, the employee id sent with every fetch.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();

        AppComLogic apl = new AppComLogic();
        public RecommendConsolidatedLeaveView()
        {
            InitializeComponent();
            InitializeControlsForRecommendCosolidatedLeaveView();
        }

        async void InitializeControlsForRecommendCosolidatedLeaveView()
        {
            StartProgressDialog("Please wait", true);
            // Both branches hide the overlay, so a failed or empty load still unblocks the page.
            if (await GetEmpUnderHOD_Recommend_ConsolidatedLeaveView())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }

        async System.Threading.Tasks.Task<bool> GetEmpUnderHOD_Recommend_ConsolidatedLeaveView()
        {
            int month = DateTime.Now.Month;
            int year = DateTime.Now.Year;
            if (IsDateSelected == true)
            {
                month = selectedDate.Month;
                year = selectedDate.Year;
            }
            // The day is always forced to 1, so picking the 17th of a month sends the 1st of that
            // month, formatted by the current culture's default DateTime format.
            string tempDate = new DateTime(year, month, 1).ToString();
            ObservableCollection<objConsolidatedLeaveView> ReturnedData = await apl.GetEmpUnderHOD_Recommend_ConsolidatedLeaveView(sharedPref.EMPID, tempDate);
            // Null and empty results both take the no-data branch and return false.
            if (ReturnedData != null && ReturnedData.Count > 0)
            {
                MainHeaderLabel.Text = "Consolidated Leaves for : " + new DateTime(year, month, 1).ToString("MMM") + " " + Convert.ToString(year);
                ConsolidatedLeaveLayout.IsVisible = true;
                listviewRECConsolidatedLeaveList.ItemsSource = ReturnedData;
                // Sizes the list to show every row, e.g. 5 entries at a RowHeight of 40 request a
                // height of 200.
                listviewRECConsolidatedLeaveList.HeightRequest = ReturnedData.Count() * listviewRECConsolidatedLeaveList.RowHeight;
                return true;
            }
            else
            {
                MainHeaderLabel.Text = "No Data found";
                ConsolidatedLeaveLayout.IsVisible = false;
                return false;
            }
        }

        /// <summary>
        /// Toggles the indicator and the overlay together so they always appear and disappear as a
        /// pair.
        /// </summary>
        void StartProgressDialog(String Message, bool Start)
        {
            if (Start == true)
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

        async void DisplayError(String text, bool isVisible)
        {
            if (isVisible == true)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }

        async void DatePickerForConsolidatedView_DateSelected(object sender, DateChangedEventArgs e)
        {
            IsDateSelected = true;
            selectedDate = DatePickerForConsolidatedView.Date;
            // Unlike the constructor's path, this path starts no spinner, and a failed load adds
            // an alert to the no-data header already set by the fetch method.
            if (await GetEmpUnderHOD_Recommend_ConsolidatedLeaveView())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                await DisplayAlert("Message", "No Data found", "OK");
            }
        }
    }
}
