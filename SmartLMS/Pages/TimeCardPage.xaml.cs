/*
 * Shows a list of time-card rows for the signed-in user, or for an employee picked from a list
 * under that user, over a chosen date range. The constructor clears any stored employee selection
 * and sets the picker limits. It then runs OnAppearing, which reads shared preferences to decide
 * whose card and which dates to load, fetches the rows through AppComLogic and binds them. The
 * date pickers write the chosen range back to shared preferences, and the fetch button reloads
 * straight from the pickers. Tapping an employee stores that employee's id and name and reruns
 * OnAppearing, so shared preferences carry the state between these handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartMISDAL.jsonobjects;
using SmartLMS.Helper;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCardPage : ContentPage
    {
        #region Global variables

        /// <summary>
        /// Replaced by a new collection on each fetch rather than refilled in place.
        /// </summary>
        ObservableCollection<objGetTimeCardreturn> _objGetTimeCardreturn;
        ObservableCollection<objGetEmployeeReturn> _objGetEmployeeReturn;
        SharedPreferenceHelperClass sharedPref;
        AppComLogic apl;

        /// <summary>
        /// Set by OnAppearing and reused by the fetch button and the employee-list request, so they
        /// follow whichever employee the last OnAppearing chose.
        /// </summary>
        string _empid;
        string _usertype;
        #endregion

        #region Constructor and Default event - OnAppearing()
        public TimeCardPage()
        {
            _objGetTimeCardreturn = new ObservableCollection<objGetTimeCardreturn>();
            _objGetEmployeeReturn = new ObservableCollection<objGetEmployeeReturn>();
            sharedPref = new SharedPreferenceHelperClass();
            apl = new AppComLogic();

            InitializeComponent();


            //Set default dates
            SetDefaultValues();

            // The framework also calls OnAppearing when the page is shown, so the first time-card
            // load can run twice.
            OnAppearing();

            // This runs after OnAppearing has set _empid and _usertype, because that method
            // assigns them before its first await.
            getEmployeeListUnderUser();
        }

        #endregion

        #region Default events

        private async void getEmployeeListUnderUser()
        {
            string reqUserId = sharedPref.USERID;
            // This covers the current month up to today: on 15 March the range is 1 March to 15
            // March.
            DateTime startdate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime enddate = DateTime.Today;
            _objGetEmployeeReturn = await apl.GetEmployeesList(_empid, _usertype, reqUserId, startdate, enddate);

            // The button that opens the employee popup is shown only when at least one employee
            // comes back.
            if (_objGetEmployeeReturn != null && _objGetEmployeeReturn.Count > 0)
            {
                listviewSubEmpList.ItemsSource = _objGetEmployeeReturn;
                btnViewOtherEmployeesTimeCard.IsVisible = true;
            }
            else
            {
                btnViewOtherEmployeesTimeCard.IsVisible = false;
            }
        }

        private void SetDefaultValues()
        {
            // Both pickers are limited to 1 January 2020 through today.
            startDatePicker.MinimumDate = new DateTime(2020, 1, 1);
            startDatePicker.MaximumDate = DateTime.Today;

            endDatePicker.MinimumDate = new DateTime(2020, 1, 1);
            endDatePicker.MaximumDate = DateTime.Today;

            // Clears any employee chosen on an earlier visit, so a new page starts on the user's
            // own card.
            sharedPref.SetSubEmpData("", false);
            sharedPref.SetSubEmpNameForDisplay(string.Empty);
        }

        /// <summary>
        /// Runs on every appearance and is also called directly by the constructor and after a tap.
        /// It uses the current month, or a stored range instead when the date flag is set, shows
        /// that range on both pickers and clears the flag so the next appearance falls back to the
        /// current month.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            //Start running Activity indicator
            ActivityIndicatorPopUp(true);

            if (sharedPref.IsSubEmpForTimeCardEnabled)
            {
                TextfortimecardHeader.Text = "Viewing Timecard for " + sharedPref.SubEmpNameForDisplay;
            }
            else
            {
                TextfortimecardHeader.Text = "Your TimeCard";
            }

            // The default range is the first of the current month through today.
            DateTime startdate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime enddate = DateTime.Today;

            _empid = sharedPref.EMPID;
            _usertype = sharedPref.USERTYPE;

            if (sharedPref.IsSubEmpForTimeCardEnabled)
            {
                // Only the employee id switches to the selected employee; the user type stays the
                // signed-in user's.
                _empid = sharedPref.Subempid;
            }

            if (sharedPref.IsDateTimeSetByForEmp)
            {
                // These strings were written by the picker handlers with Convert.ToString and are
                // parsed back with Convert.ToDateTime, both under the current culture.
                startdate = Convert.ToDateTime(sharedPref.FromDate);
                enddate = Convert.ToDateTime(sharedPref.ToDate);
            }

            // The pickers show the range fetched. Their DateSelected handlers store it and set the
            // flag, so passing false afterwards keeps the stored dates but clears the flag: a
            // custom range is applied once.
            startDatePicker.Date = startdate;
            endDatePicker.Date = enddate;
            sharedPref.SetDateTimeForTimecard(sharedPref.FromDate, sharedPref.ToDate, false);



            //Getting data to Time card Listview
            _objGetTimeCardreturn = await apl.GetTimecard(_empid, _usertype, startdate, enddate);

            if (_objGetTimeCardreturn != null)
            {
                TimeCardListView.ItemsSource = _objGetTimeCardreturn;
                // The list is sized to its rows: 5 rows at a RowHeight of 40 request a height of
                // 200.
                TimeCardListView.HeightRequest = _objGetTimeCardreturn.Count() * TimeCardListView.RowHeight;
            }

            ActivityIndicatorPopUp(false);
        }

        private void StartDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Both picker dates are stored, not just this one, and the flag is set so the next
            // OnAppearing uses this range.
            sharedPref.SetDateTimeForTimecard(Convert.ToString(startDatePicker.Date), Convert.ToString(endDatePicker.Date), true);
        }

        private async void ButtonFetch_Clicked(object sender, EventArgs e)
        {
            ActivityIndicatorPopUp(true);

            // The old rows are emptied and the list unbound before the new request, so stale rows
            // are not shown while it loads.
            if (_objGetTimeCardreturn != null)
                if (_objGetTimeCardreturn.Count() > 0)
                {
                    _objGetTimeCardreturn.Clear();
                }
            TimeCardListView.ItemsSource = null;

            // These reads come straight from the pickers, not from the stored strings, and use the
            // employee set by the last OnAppearing.
            DateTime fromdate = startDatePicker.Date;
            DateTime todate = endDatePicker.Date;


            //Getting data to Time card Listview
            _objGetTimeCardreturn = await apl.GetTimecard(_empid, _usertype, fromdate, todate);

            if (_objGetTimeCardreturn != null)
            {
                TimeCardListView.ItemsSource = _objGetTimeCardreturn;
                TimeCardListView.HeightRequest = _objGetTimeCardreturn.Count() * TimeCardListView.RowHeight;
            }

            ActivityIndicatorPopUp(false);
        }

        private void EndDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            sharedPref.SetDateTimeForTimecard(Convert.ToString(startDatePicker.Date), Convert.ToString(endDatePicker.Date), true);
        }

        private void BtnViewOtherEmployeesTimeCard_Clicked(object sender, EventArgs e)
        {
            // ActivityIndicatorPopUp hides this popup again whenever a load starts or ends.
            popupSubEmpContentView.IsVisible = true;

        }

        private void ActivityIndicatorPopUp(bool val)
        {
            //Pop up elements
            popupSubEmpContentView.IsVisible = false;

            if (val == true)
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
                // The overlay appears and disappears together with the indicator.
                overlay.IsVisible = false;
            }
        }

        #endregion

        private void ListviewSubEmpList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            objGetEmployeeReturn tappedItem = e.Item as objGetEmployeeReturn;
            tappedItem.Name = "Tapped!!";

            //Looping in the list and getting that Emp ID
            foreach (objGetEmployeeReturn employee in _objGetEmployeeReturn)
            {
                // Both sides are lowercased before comparing, so display texts that differ only in
                // case count as the same employee.
                string empname = employee.empdisplay.ToString().ToLower();
                string tappedname = tappedItem.empdisplay.ToString().ToLower();

                // Matching is by case-insensitive display text, so only the tapped employee is
                // applied and reloads the page.
                if (empname == tappedname)
                {
                    sharedPref.SetSubEmpData(employee.empid, true);
                    sharedPref.SetSubEmpNameForDisplay(employee.empdisplay);
                    // Rerunning OnAppearing reloads the card for the stored employee, updates the
                    // header and hides the popup.
                    OnAppearing();
                }
            }
        }
    }
}
