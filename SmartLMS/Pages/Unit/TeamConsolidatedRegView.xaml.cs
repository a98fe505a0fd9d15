/*
 * Shows a month's consolidated regularization records for the employee id held in shared
 * preferences, using the current month until the user picks a date. The constructor sets the row
 * template and starts the first load, which shows a progress overlay while it runs. The load
 * method works out the month, formats it as "MMM yyyy", asks AppComLogic for the list, and then
 * either fills and sizes the list view or hides the layout. Picking a date records it and runs the
 * same load again, with an alert when nothing comes back.
 */
using Newtonsoft.Json;
using SmartLMS.Helper;
using SmartMISDAL;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamConsolidatedRegView : ContentPage
    {
        /// <summary>
        /// Only read while IsDateSelected is true, and only its month and year are used.
        /// </summary>
        public DateTime selectedDate { get; set; }

        /// <summary>
        /// Set when a date is picked and never cleared, so every later load uses selectedDate
        /// instead of the current month.
        /// </summary>
        public bool IsDateSelected { get; set; }

        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        public TeamConsolidatedRegView()
        {
            InitializeComponent();
            // The template is assigned before loading starts, so rows are built with it once
            // ItemsSource is set.
            listviewRECConsolidatedRegList.ItemTemplate = CreateRegisterRowTemplate();
            InitializeControlsForRecommendConsolidatedRegView();
        }

        private async void InitializeControlsForRecommendConsolidatedRegView()
        {
            StartProgressDialog("Please wait", true);

            // The method is async void because a constructor cannot await it; both branches below
            // hide the overlay again.
            bool result = await GetEmpUnderHOD_ConsolidatedRegularizationView();
            if (result)
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }

        private async Task<bool>  GetEmpUnderHOD_ConsolidatedRegularizationView()
        {
            int month = DateTime.Now.Month;
            int year = DateTime.Now.Year;
            if (IsDateSelected)
            {
                month = selectedDate.Month;
                year = selectedDate.Year;
            }

            // The day is fixed to 1, so any picked day maps to its month: the 17th of March
            // becomes "Mar" followed by the four-digit year.
            DateTime monthYear = new DateTime(year, month, 1);
            string MonthYear = monthYear.ToString("MMM yyyy");
            ObservableCollection<objConsolidatedLeaveView> consolidatedRegList = await apl.GetEmpUnderHOD_ConsolidatedRegularizationView(sharedPref.EMPID, MonthYear);
            // A null result and an empty result both go to the "No Data found" branch and return
            // false.
            if (consolidatedRegList != null && consolidatedRegList.Count > 0)
            {
                MainHeaderLabel.Text = "Consolidated Regularization View" + " : " + monthYear.ToString("MMM") + " " + Convert.ToString(year);
                ConsolidatedLeaveLayout.IsVisible = true;
                listviewRECConsolidatedRegList.ItemsSource = consolidatedRegList;
                // The list is sized to exactly fit its rows, for example 5 rows at a RowHeight of
                // 40 request a height of 200.
                listviewRECConsolidatedRegList.HeightRequest = consolidatedRegList.Count() * listviewRECConsolidatedRegList.RowHeight;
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
        /// Message is not used; Start shows or hides the indicator and the overlay together.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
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

        private async void DisplayError(string text, bool isVisible)
        {
            if (isVisible)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }
        /// <summary>
        /// Reloads without showing the overlay; when no data comes back, the header already reads
        /// "No Data found" before the alert appears.
        /// </summary>
        private async void DatePickerForConsolidatedView_DateSelected(object sender, DateChangedEventArgs e)
        {
            IsDateSelected = true;
            selectedDate = DatePickerForConsolidatedView.Date;

            bool result = await GetEmpUnderHOD_ConsolidatedRegularizationView();
            if (result)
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
