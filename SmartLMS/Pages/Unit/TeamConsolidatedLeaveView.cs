/*
 * Shows a team's consolidated leave list for one month. It uses the current month by default and
 * switches to the month of whatever date the user picks. The constructor sets the list's item
 * template and starts a load behind a busy overlay, and the date picker handler reloads for the
 * chosen month. Both paths use the same loader, which asks AppComLogic for rows by the stored
 * EMPID and a month label. It then either fills and sizes the list or hides the layout and shows
 * "No Data found" in the header.
 */
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamConsolidatedLeaveView : ContentPage
	{
        #region Properties

        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        /// <summary>
        /// Only the month and year of this value are read, and only while IsDateSelected is true.
        /// </summary>
        public DateTime selectedDate
        {
            set; get;
        }

        public bool IsDateSelected
        {
            set; get;
        }

        #endregion

        #region Constructor

        public TeamConsolidatedLeaveView ()
		{
            InitializeComponent();
            listviewRECConsolidatedLeaveList.ItemTemplate = CreateLoadDataTemplate();
            InitializeControlsForHODCosolidatedLeaveView();
            
        }

        #endregion

        #region Consolidated View

        private async void InitializeControlsForHODCosolidatedLeaveView()
        {
            StartProgressDialog("Please wait", true);

            // The overlay is hidden whether or not any rows came back, so the result has no effect
            // on this startup path.
            if(await GetEmpUnderHOD_Recommend_ConsolidatedLeaveView())
                StartProgressDialog("Please wait", false);
            else
                StartProgressDialog("Please wait", false);
        }

        private async System.Threading.Tasks.Task<bool> GetEmpUnderHOD_Recommend_ConsolidatedLeaveView()
        {
            int month = DateTime.Now.Month;
            int year = DateTime.Now.Year;

            if (IsDateSelected)
            {
                month = selectedDate.Month;
                year = selectedDate.Year;
            }

            // Builds the month label passed to the service, for example month 3 gives the
            // culture's "MMM" abbreviation such as "Mar", then a space and the four-digit year.
            string Monthyear = new DateTime(year, month, 1).ToString("MMM") + " " + Convert.ToString(year);
            ObservableCollection<objConsolidatedLeaveView> lstConsolidatedLeaveList = await apl.GetEmpUnderHOD_Recommend_ConsolidatedLeaveView(sharedPref.EMPID, Monthyear);
            
            if (lstConsolidatedLeaveList != null && lstConsolidatedLeaveList.Count > 0)
            {
                MainHeaderLabel.Text = "Consolidated Leaves for : " + new DateTime(year, month, 1).ToString("MMM") + " " + Convert.ToString(year);
                ConsolidatedLeaveLayout.IsVisible = true;
                listviewRECConsolidatedLeaveList.ItemsSource = lstConsolidatedLeaveList;
                // Sizes the list to hold every row, for example 4 rows with a RowHeight of 40
                // request a height of 160.
                listviewRECConsolidatedLeaveList.HeightRequest = lstConsolidatedLeaveList.Count() * listviewRECConsolidatedLeaveList.RowHeight;
                return true;
            }
            else
            {
                MainHeaderLabel.Text = "No Data found";
                ConsolidatedLeaveLayout.IsVisible = false;
                return false;
            }
        }

        #endregion

        #region All Events Here

        /// <summary>
        /// Message is ignored; Start true enables and shows the indicator and overlay, false
        /// disables and hides both.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
        {
            if (Start)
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
                await DisplayAlert("Alert", text, "OK");
        }

        private async void DatePickerForConsolidatedView_DateSelected(object sender, DateChangedEventArgs e)
        {
            IsDateSelected = true;
            // Reads the picker's Date property instead of the event arguments.
            selectedDate = DatePickerForConsolidatedView.Date;

            // This path does not show the overlay before loading: on success it only hides it, and
            // on failure it leaves the overlay untouched and shows an alert instead.
            if (await GetEmpUnderHOD_Recommend_ConsolidatedLeaveView())
                StartProgressDialog("Please wait", false);
            else
                await DisplayAlert("Message", "No Data found", "OK");            
        }


        #endregion

    }
}
