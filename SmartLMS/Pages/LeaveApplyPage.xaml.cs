/*
 * Lets the signed-in user apply for leave, compute its day count and manage leaves already applied
 * for. The constructor sets the two list templates and starts InitializeControls. That method
 * awaits GetApplyLeaveDetails and, when it returns true, fills labels from sharedPref and attaches
 * handlers to the pickers, date pickers, time buttons, tap gestures and the apply button. The page
 * fields carry choices from one handler to the next: the leave-type handler turns the dates and
 * day halves into a week-off/holiday query and stores the day total, and the apply handler sends
 * that total to the rule check before inserting the entry. The applied-leaves overlay sets button
 * text by status, and its button asks for confirmation before calling GetLeaveEntryAfterAlert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using SmartLMS;
using Newtonsoft.Json;
using SmartMISDAL.jsonobjects;
using SmartMISDAL;

namespace SmartLMS.Pages
{
    public partial class LeaveApplyPage : ContentPage
    {
        /// <summary>
        /// Holds the session values this page reads and writes, such as Fyear, EMPID, USERTYPE and
        /// the serialized leave-type and applied-leave lists. It also carries the Leaveduration
        /// flag, which the leave-type handler sets and then reads.
        /// </summary>
        Helper.SharedPreferenceHelperClass sharedPref = new Helper.SharedPreferenceHelperClass();
        /// <summary>
        /// Makes the server calls: WOHL_Count, LeaveRuleChk, GetLeaveEntry and
        /// LeaveEntry_SendMailOnSuccess.
        /// </summary>
        Helper.AppComLogic apl = new Helper.AppComLogic();

        string _userid;
        string _userType;
        string _loginId;
        string _empId;
        /// <summary>
        /// Becomes the item source of the financial-year overlay each time its frame is tapped.
        /// </summary>
        List<objGetEmployeeReturn> empFinancialYEarLeavesList;
        List<objGetEmployeeReturn> _empCompOffList;
        List<objGetEmployeeReturn> _selectedEmpCompOffList;
        List<objOptionalHoliday> objOptionalHolidayList;
        /// <summary>
        /// Deserialized from sharedPref at start-up and again on each tap of the applied-leaves
        /// frame. The pull-back handler finds the tapped row in this collection by LeaveEntryId.
        /// </summary>
        ObservableCollection<objGetEmployeeReturn> empLeaveEntryData;
        /// <summary>
        /// Leave types from sharedPref.serializedddlLeave. The picker lists their LeaveName values
        /// after a prompt entry, so picker index i shows ddleavetype[i-1].
        /// </summary>
        List<objGetEmpLeaveData> ddleavetype;
        /// <summary>
        /// Leaveid of the chosen type, kept as text by the leave-type handler and turned into an
        /// int when the leave is applied.
        /// </summary>
        string ddleavetypeslecteditemval;
        /// <summary>
        /// Day total as text, set by the leave-type handler. It is empty until that handler
        /// computes a total, and it is cleared again when a week-off/holiday error comes back.
        /// </summary>
        string totalno_ofdays = "";
        /// <summary>
        /// Text of the chosen half-day option, passed to IsValidLeaveDuration. Both fields start at
        /// "Full Day" to match picker index 0.
        /// </summary>
        string spinLeavedayFrom = "Full Day";
        string spinLeavedayTo = "Full Day";
        /// <summary>
        /// Half-day indexes: 0 Full Day, 1 First Half, 2 Second Half. They drive the day arithmetic
        /// and are sent as p_leavedaystart and p_leavedayend.
        /// </summary>
        int spinleavedayfromselectedval;
        int spinleavedaytoselectedval;
        /// <summary>
        /// Leave-type picker index, where 0 is the "Select leave type" prompt.
        /// </summary>
        int spinleavetypeselectedval;
        /// <summary>
        /// The text before the first ':' is the short code that is compared with "OD" and "OH".
        /// </summary>
        string spinleavetypeselectedvalname;
        /// <summary>
        /// The Date value of the chosen optional holiday.
        /// </summary>
        string spinOptionalLeave;
        /// <summary>
        /// Times in "hh:mm" form, written when the time pickers lose focus.
        /// </summary>
        string OutdoorInTime = "";
        string OutdoorOutTime = "";
        /// <summary>
        /// Set to 1 when the leave-type handler stops because the duration is empty.
        /// </summary>
        int check;

        /// <summary>
        /// InitializeControls is async void, so the constructor returns before the details load and
        /// before any handler is attached.
        /// </summary>
        public LeaveApplyPage()
        {
            InitializeComponent();
            ListViewFinancialYearLeaves.ItemTemplate = CreateLeaveBalanceTemplate();
            ListViewAppliedLeaves.ItemTemplate = CreateAppliedLeaveTemplate();
            InitializeControls();
        }

        /// <summary>
        /// Nothing is wired if GetApplyLeaveDetails returns false, which leaves every control
        /// without handlers.
        /// </summary>
        private async void InitializeControls()
        {
            if (await GetApplyLeaveDetails())
            {
                TextviewTotalnoofdays.Text = "";
                totalno_ofdays = "";
                TextViewLeaveForFinancialYear.Text = "View Leaves for Financial Year " + sharedPref.Fyear.ToString();
                TextViewleaveEmpname.Text = "Employee : " + sharedPref.EMPNAME;
                // An empty name hides the HOD label rather than showing a blank line. The
                // recommender label below follows the same rule.
                if (!string.IsNullOrEmpty(sharedPref.LeaveHodName))
                {
                    TextViewLeaveHOD.Text = sharedPref.LeaveHodName;
                }
                else
                {
                    TextViewLeaveHOD.IsVisible = false;                    
                }
                if (!string.IsNullOrEmpty(sharedPref.LeaveRecommendName))
                {
                    TextViewLeaveRecommend.Text = sharedPref.LeaveRecommendName;
                }
                else
                {
                    TextViewLeaveRecommend.IsVisible = false;
                }


                //spinner year
                int previousYear = sharedPref.Fyear;
                // The year picker offers Fyear-1 and Fyear. For example, Fyear N gives the list
                // ["N-1", "N"], with N selected.
                int currentYear = sharedPref.Fyear;
                previousYear = previousYear - 1;
                string previousYearText = previousYear.ToString();
                string currentYearText = currentYear.ToString();
                List<string> yearList = new List<string> { previousYearText, currentYearText };

                spinnerddlyear.ItemsSource = null;
                spinnerddlyear.ItemsSource = yearList;
                // The index is set before the handler is attached, so choosing the initial year
                // does not trigger a reload.
                spinnerddlyear.SelectedIndex = 1;
                spinnerddlyear.SelectedIndexChanged += async (sender, e) =>
                {
                    var spinner = (Picker)sender;
                    var selectedIndex = spinner.SelectedIndex;
                    if (selectedIndex != -1) // At start it is -1 (no selection)
                    {
                        string selectedspinnervalue = (string)spinner.ItemsSource[selectedIndex];
                        // The year is saved first because later code reads sharedPref.Fyear, for
                        // example p_year in the apply handler and the overlay title.
                        sharedPref.SetFyear(Convert.ToInt32(selectedspinnervalue));
                        await GetApplyLeaveDetails(Convert.ToInt32(selectedspinnervalue));
                        ResetLeaveParameter();


                    }
                };




                //Optional Leaves Daylist List
                List<string> OptionalLeaveDayList = new List<string>();
                // "Select" fills index 0, so a real holiday is picked only at an index above 0.
                OptionalLeaveDayList.Add("Select");
                // The optional-holiday picker is filled and wired only when there are holidays.
                // Otherwise it keeps no items and has no handler.
                if (objOptionalHolidayList != null && objOptionalHolidayList.Count > 0)
                {
                    foreach (objOptionalHoliday holiday in objOptionalHolidayList)
                    {
                        OptionalLeaveDayList.Add(holiday.DateText);
                    }
                    spinnerOptionalLeave.ItemsSource = OptionalLeaveDayList;
                    spinnerOptionalLeave.SelectedIndex = 0;
                    spinnerOptionalLeave.SelectedIndexChanged += (sender, e) =>
                    {
                        var spinner = (Picker)sender;
                        var selectedIndex = spinner.SelectedIndex;
                        if (selectedIndex > 0) // At start it is -1 (no selection)
                        {
                            string selectedspinnervalue = (string)spinner.ItemsSource[selectedIndex];
                            // Matching uses Contains on DateText, so every holiday whose text
                            // contains the chosen entry sets the dates, and the last match wins.
                            foreach (objOptionalHoliday holiday in objOptionalHolidayList)
                            {
                                if (holiday.DateText.Contains(selectedspinnervalue))
                                {
                                    spinOptionalLeave = holiday.Date;
                                    DateTime optionalHoliday = Convert.ToDateTime(spinOptionalLeave);
                                    // From and To are both set to the holiday, so an optional
                                    // holiday is booked as a single day.
                                    DatePickerLeaveFrom.Date = new DateTime(optionalHoliday.Year, optionalHoliday.Month, optionalHoliday.Day);
                                    DatePickerLeaveTo.Date = new DateTime(optionalHoliday.Year, optionalHoliday.Month, optionalHoliday.Day);
                                }
                            }


                        }
                    };

                }

                //FROM spinner
                List<string> times = new List<string>
                {
                    "Full Day",
                    "First Half",
                    "Second Half",
                     };
                // One list serves both half-day pickers, and its order defines the indexes 0, 1
                // and 2 used in the day arithmetic.
                spinnerLeaveFrom.ItemsSource = times;
                spinnerLeaveFrom.SelectedIndex = 0;
                // The From picker reacts to SelectedIndexChanged, so setting its index in code
                // also updates spinLeavedayFrom and spinleavedayfromselectedval.
                spinnerLeaveFrom.SelectedIndexChanged += (sender, e) =>
                {
                    var spinner = (Picker)sender;
                    var selectedIndex = spinner.SelectedIndex;
                    if (selectedIndex != -1) // At start it is -1 (no selection)
                    {
                        spinLeavedayFrom = (string)spinner.ItemsSource[selectedIndex];
                        spinleavedayfromselectedval = selectedIndex;
                        ResetLeaveParameter();

                    }
                };

                // To Spinner
                spinnerLeaveTo.ItemsSource = times;
                spinnerLeaveTo.SelectedIndex = 0;
                // The To picker reacts only on Unfocused, so setting its index in code does not
                // update spinLeavedayTo or spinleavedaytoselectedval.
                spinnerLeaveTo.Unfocused += (sender, e) =>
                {
                    var spinner = (Picker)sender;
                    var selectedIndex = spinner.SelectedIndex;
                    if (selectedIndex != -1) // At start it is -1 (no selection)
                    {
                        spinLeavedayTo = (string)spinner.ItemsSource[selectedIndex];
                        spinleavedaytoselectedval = selectedIndex;
                        ResetLeaveParameter();

                    }
                };

                //DISABLE CALENDER DAY
                DatePickerLeaveFrom.MinimumDate = new DateTime(2020, 01, 01);
                // Both date pickers are limited to the same fixed range.
                DatePickerLeaveFrom.MaximumDate = new DateTime(2055, 01, 01);
                DatePickerLeaveFrom.Unfocused += (sender, e) =>
                {
                    ResetLeaveParameter();

                };

                DatePickerLeaveTo.MinimumDate = new DateTime(2020, 01, 01);
                DatePickerLeaveTo.MaximumDate = new DateTime(2055, 01, 01);
                // When the To date loses focus, the handler checks the From date with CheckDate
                // first. It alerts if To is earlier than From, and otherwise asks for a From date
                // and refocuses the To picker.
                DatePickerLeaveTo.Unfocused += async (sender, e) =>
                {
                    ResetLeaveParameter();
                    if (CheckDate(Convert.ToString(DatePickerLeaveFrom.Date)))
                    {
                        if (CheckDate(Convert.ToString(DatePickerLeaveTo.Date)) == true)
                        {
                            if (!(this.DatePickerLeaveTo.Date >= this.DatePickerLeaveFrom.Date))
                            {

                                await this.DisplayAlert("Alert", "Please select date after " + this.DatePickerLeaveFrom.Date.ToLongDateString(), "OK");
                            }
                        }
                    }
                    else
                    {
                        await this.DisplayAlert("Alert", "Please select Leave from Date first", "OK");
                        DatePickerLeaveTo.Focus();
                    }
                };






                //LEAVE TYPE
                ddleavetype = JsonConvert.DeserializeObject<List<objGetEmpLeaveData>>(sharedPref.serializedddlLeave);
                // The prompt at index 0 keeps picker indexes one ahead of ddleavetype.
                List<string> leaveTypes = new List<string>();
                leaveTypes.Add("Select leave type");

                // With no stored leave types the picker stays empty and gets no handler, so no day
                // total can ever be computed.
                if (ddleavetype != null)
                {

                    foreach (objGetEmpLeaveData leaveType in ddleavetype)
                    {
                        leaveTypes.Add(leaveType.LeaveName);

                    }

                    if (leaveTypes != null)
                    {
                        spinnerLeaveLeaveType.ItemsSource = leaveTypes;
                        spinnerLeaveLeaveType.SelectedIndex = 0;
                        // Runs when the leave-type picker loses focus, so choose the dates and
                        // halves before the type. It checks the range, validates the duration,
                        // shows the sections for the type, and then asks the server for the
                        // week-off/holiday count.
                        spinnerLeaveLeaveType.Unfocused += async (sender, e) =>
                        {
                            var spinner = (Picker)sender;
                            var selectedIndex = spinner.SelectedIndex;
                            // This alert does not stop the handler; the checks that follow still
                            // run.
                            if (!(this.DatePickerLeaveTo.Date >= this.DatePickerLeaveFrom.Date))
                            {
                                await this.DisplayAlert("Alert", "Please select date after " + Convert.ToString(this.DatePickerLeaveFrom.Date), "OK");
                            }

                            if (string.IsNullOrEmpty(Convert.ToString(this.DatePickerLeaveFrom.Date)) || string.IsNullOrEmpty(Convert.ToString(this.DatePickerLeaveTo.Date)))
                            {
                                spinner.SelectedIndex = 0;
                                check = 1;                                
                                DisplayError("Please Fill up Leave Duration ", true);
                                return;

                            }
                            spinleavetypeselectedvalname = (string)spinner.ItemsSource[selectedIndex];
                            spinleavetypeselectedval = selectedIndex;

                            DisplayError("", false);
                            // The result is saved to sharedPref.Leaveduration, which gates the
                            // count request below. An invalid duration resets the picker to the
                            // prompt, but the local selectedIndex keeps its earlier value.
                            if (IsValidLeaveDuration(Convert.ToString(this.DatePickerLeaveFrom.Date), Convert.ToString(this.DatePickerLeaveTo.Date),
                            spinLeavedayFrom, spinLeavedayTo)) sharedPref.SetLeaveduration(true);
                            else
                            {
                                spinner.SelectedIndex = 0;
                                sharedPref.SetLeaveduration(false);
                            }
                            // This check is true even for the prompt. "Select leave type" has no
                            // ':' and so splits to itself, which falls to the final else and hides
                            // the OD section.
                            if (spinleavetypeselectedval >= 0)
                            {
                                // For example, a name "OD:xyz" gives "OD".
                                string leaveShortName = spinleavetypeselectedvalname.ToString().Split(':')[0];
                                StackLayoutReasonSection.IsVisible = true;
                                // OD shows the outdoor-duty times. OH enables the optional-holiday
                                // picker and hides the reason and OD sections. Any other type
                                // hides OD and disables the optional picker.
                                if (leaveShortName == "OD")
                                {
                                    StackLayoutForOutdoorDuty.IsVisible = true;
                                    spinnerOptionalLeave.IsEnabled = false;


                                }
                                else if (leaveShortName == "OH")
                                {
                                    spinnerOptionalLeave.IsEnabled = true;
                                    StackLayoutReasonSection.IsVisible = false;
                                    StackLayoutForOutdoorDuty.IsVisible = false;
                                }
                                else
                                {
                                    StackLayoutForOutdoorDuty.IsVisible = false;
                                    spinnerOptionalLeave.IsEnabled = false;
                                }

                            }


                            // The count is requested only when a real type is chosen and the
                            // duration is valid.
                            if (selectedIndex > 0)
                            {
                                if (Convert.ToBoolean(sharedPref.Leaveduration) == true)
                                {
                                    string res = "";

                                    int holidayCountEmpId = 0;

                                    // ADMIN and SUPERADMIN users send 0 as the employee id. Every
                                    // other user type sends its own EMPID.
                                    if (sharedPref.USERTYPE.ToString() != "ADMIN" && sharedPref.USERTYPE.ToString() != "SUPERADMIN")
                                    {

                                        holidayCountEmpId = Convert.ToInt32(sharedPref.EMPID);

                                    }


                                    // The leave id is found by the display name. First throws
                                    // when nothing matches.
                                    ddleavetypeslecteditemval = Convert.ToString(ddleavetype
                                         .Where(x => x.LeaveName == (string)spinner.ItemsSource[selectedIndex])
                                         .Select(x => x.Leaveid).ToArray().First());

                                    // The progress overlay covers the server call and is hidden as
                                    // soon as the call returns.
                                    StartProgressDialog("Please wait...", true);
                                    res = await apl.WOHL_Count(Convert.ToString(holidayCountEmpId), Convert.ToString(DatePickerLeaveFrom.Date), Convert.ToString(DatePickerLeaveTo.Date), ddleavetypeslecteditemval);
                                    StartProgressDialog("", false);

                                    // A non-negative reply is the number of week-off/holiday days
                                    // in the range. -1 and -2 flag the From or To date. A reply
                                    // that is not numeric makes Convert.ToInt32 throw.
                                    if (Convert.ToInt32(res) >= 0)
                                    {

                                        // Both dates count, so a range of five calendar days with
                                        // a reply of 2 gives 5 - 2 = 3 days.
                                        int totaldays = ((DatePickerLeaveTo.Date).Subtract(DatePickerLeaveFrom.Date)).Days + 1;
                                        double no_of_days = 0 - Convert.ToInt32(res) + totaldays;
                                        // A half day at each end subtracts 1 and a half day at one
                                        // end subtracts 0.5. For example, 3 days from Second Half
                                        // (2) to First Half (1) gives 2.
                                        if (spinleavedayfromselectedval != 0 && spinleavedaytoselectedval != 0)
                                        {
                                            no_of_days = no_of_days - 1;

                                        }
                                        else if (spinleavedayfromselectedval != 0 || spinleavedaytoselectedval != 0)
                                        {
                                            no_of_days = no_of_days - 0.5;

                                        }
                                        // Choosing the same half at both ends sets the total to
                                        // 0.5, whatever the computed value was.
                                        if ((spinleavedayfromselectedval == 1 && spinleavedaytoselectedval == 1) || (spinleavedayfromselectedval == 2 && spinleavedaytoselectedval == 2))
                                        {
                                            no_of_days = 0.5;

                                        }

                                        TextviewTotalnoofdays.Text = "Total no.of days : " + no_of_days.ToString();
                                        // The apply handler sends this string as p_appleavedays.
                                        totalno_ofdays = no_of_days.ToString();
                                    }
                                    else if (res == "-1")
                                    {


                                        // The -1 and -2 branches clear the total and mark the
                                        // duration invalid, then show the OD and reason sections
                                        // and enable the optional-holiday picker. Replies below -2
                                        // change nothing.
                                        DisplayError("Selected [From Date] falls on WeekOff/Holiday", true);
                                        sharedPref.SetLeaveduration(false);
                                        TextviewTotalnoofdays.Text = "";
                                        totalno_ofdays = "";


                                        StackLayoutForOutdoorDuty.IsVisible = true;
                                        StackLayoutReasonSection.IsVisible = true;
                                        spinnerOptionalLeave.IsEnabled = true;
                                    }

                                    else if (res == "-2")
                                    {
                                        DisplayError("Selected [To Date] falls on WeekOff/Holiday", true);

                                        sharedPref.SetLeaveduration(false);
                                        TextviewTotalnoofdays.Text = "";
                                        totalno_ofdays = "";

                                        StackLayoutForOutdoorDuty.IsVisible = true;
                                        StackLayoutReasonSection.IsVisible = true;
                                        spinnerOptionalLeave.IsEnabled = true;
                                    }
                                }


                            }




                        };

                    }//if (leaveTypes != null)
                }

                //OnDutyTimePicker
                Button_timePickerInTime.Clicked += (sender, e) =>
                {
                    this._timePickerInTime.Focus();
                    this._timePickerInTime.Unfocused += (sender1, e1) =>
                    {

                        Button_timePickerInTime.Text = _timePickerInTime.Time.ToString(@"hh\:mm");
                        OutdoorInTime = _timePickerInTime.Time.ToString(@"hh\:mm");

                    };

                };


                // Works the same way as the in-time button, but writes to OutdoorOutTime.
                Button_timePickerOutTime.Clicked += (sender, e) =>
                {
                    this._timePickerOutTime.Focus();
                    this._timePickerOutTime.Unfocused += (sender1, e1) =>
                    {
                        Button_timePickerOutTime.Text = _timePickerOutTime.Time.ToString(@"hh\:mm");
                        OutdoorOutTime = _timePickerOutTime.Time.ToString(@"hh\:mm");

                    };

                };

                //View Leaves for Financial Year
                var financialYearLeavesTapGesture = new TapGestureRecognizer();
                // Shows the financial-year overlay, titled with the current sharedPref.Fyear.
                financialYearLeavesTapGesture.Tapped += (s, e) =>
                {
                    ListViewFinancialYearLeaves.ItemsSource = empFinancialYEarLeavesList;
                    ListViewFinancialYearLeaves.IsVisible = true;
                    overlayFinancialYearLeaves.IsVisible = true;
                    OverlayTitle.Text = "Leaves for Financial Year " + Convert.ToString(sharedPref.Fyear);

                };
                FrameLeaveForFinancialYear.GestureRecognizers.Add(financialYearLeavesTapGesture);

                //Applied Leaves
                empLeaveEntryData = JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpLeaveEntryList);

                // The applied-leaves frame and its tap gesture exist only if the stored list was
                // non-empty at start-up.
                if (empLeaveEntryData != null && empLeaveEntryData.Count > 0)
                {
                    FrameAppliedLeavesSection.IsVisible = true;
                    var gestureRecognizerleaveapplicationEntryReport = new TapGestureRecognizer();

                    gestureRecognizerleaveapplicationEntryReport.Tapped += (s, e) =>
                    {
                        StartProgressDialog("Please wait", true);
                        // Re-reading sharedPref on each tap picks up the list that is saved after
                        // a successful application.
                        empLeaveEntryData = JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpLeaveEntryList);
                        GenerateAppliedLeavesBindingContextListview(empLeaveEntryData);
                        ListViewAppliedLeaves.IsVisible = true;
                        overlayAppliedLeaves.IsVisible = true;
                        StartProgressDialog("", false);

                    };
                    FrameAppliedLeavesSection.GestureRecognizers.Add(gestureRecognizerleaveapplicationEntryReport);
                }
                else
                {
                    FrameAppliedLeavesSection.IsVisible = false;
                }

                // APPLY LEAVES
                buttonApplyLeave.Clicked += async (sender, e) =>
                {
                    StartProgressDialog("Please wait...", true);
                    if (await IsValidData() == true)
                    {
                        //*******ApplyLeaveRule
                        string empId = "";


                        // Other user types send an empty employee id to the rule check.
                        if (this.sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
                        {
                            empId = sharedPref.EMPID.ToString();
                        }

                        // Each date is built as day, a space, the abbreviated month name in the
                        // current culture, a space, and the year. The day has no leading zero.
                        string appFrmDt = string.Concat(new string[] { (this.DatePickerLeaveFrom.Date).Day.ToString(), " ", (this.DatePickerLeaveFrom.Date).ToString("MMM"), " ", (this.DatePickerLeaveFrom.Date).Year.ToString() });
                        string appToDt = string.Concat(new string[] { (this.DatePickerLeaveTo.Date).Day.ToString(), " ", (this.DatePickerLeaveTo.Date).ToString("MMM"), " ", (this.DatePickerLeaveTo.Date).Year.ToString() });
                        string appOnDt = string.Concat(new string[] { (DateTime.Now).Day.ToString(), " ", DateTime.Now.Date.ToString("MMM"), " ", (DateTime.Now).Year.ToString() });
                        int p_leaveid = Convert.ToInt32(ddleavetypeslecteditemval);

                        double p_appleavedays = Convert.ToDouble(totalno_ofdays);
                        string p_year = this.sharedPref.Fyear.ToString();

                        int p_leavedaystart;

                        int p_leavedayend;

                        // Negative indexes are clamped to 0, which is Full Day.
                        if (spinleavedayfromselectedval > 0)
                            p_leavedaystart = spinleavedayfromselectedval;
                        else
                            p_leavedaystart = 0;
                        if (spinleavedaytoselectedval > 0)
                            p_leavedayend = spinleavedaytoselectedval;
                        else
                            p_leavedayend = 0;
                        string p_loginid = this.sharedPref.USERID.ToString();


                        string leaveRuleResult = await apl.LeaveRuleChk(empId, p_year, p_leaveid, appFrmDt, appToDt,
                        p_appleavedays, p_leavedaystart, p_leavedayend, p_loginid,
                        appOnDt);

                        // An empty reply is reported as a rule error.
                        if (leaveRuleResult != "")
                        {
                            // The rule check reply is parsed as "flag-message", split at the
                            // first '-', so a message may itself contain '-'. A reply with no
                            // dash makes res[1] throw.
                            string[] res = leaveRuleResult.Split(new[] { '-' }, 2);
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case;
                            // any other flag text throws.
                            string FlagRes = res[0];
                            string Message = res[1];

                            if (Convert.ToBoolean(FlagRes))
                            {
                                string InsUpResult = await IULeaveEntry();
                                if (InsUpResult != "")
                                {
                                    // This reply is split at every '-', so MailTo is only the text
                                    // up to the second dash, if there is one.
                                    string[] res1 = InsUpResult.Split('-');
                                    string ProceedFlag = res1[0];
                                    string MailTo = res1[1];
                                    if (Convert.ToBoolean(ProceedFlag))
                                    {
                                        // Refresh APPLied Leave Listview Data
                                        if (sharedPref.USERTYPE == "EMPLOYEE" || sharedPref.USERTYPE == "HOD" || sharedPref.USERTYPE == "RECOMMEND")
                                        {
                                            // Employee, HOD and recommender users also call
                                            // GetLeaveEntry. Then, for every user type, the new
                                            // list is fetched and stored so the next tap of the
                                            // applied-leaves frame shows it.
                                            GetLeaveEntry(Convert.ToInt32(sharedPref.EMPID));
                                        }
                                        ObservableCollection<objGetEmployeeReturn> objNewEmpLeaves = await apl.GetLeaveEntry(sharedPref.EMPID.ToString(), sharedPref.Fyear.ToString());
                                        // A null or empty result leaves the stored list as it was.
                                        if (objNewEmpLeaves != null && objNewEmpLeaves.Count > 0)
                                        {
                                            sharedPref.setjsonEmpLeaveEntryList(JsonConvert.SerializeObject(objNewEmpLeaves));
                                        }
                                    }
                                    else if (!Convert.ToBoolean(ProceedFlag))
                                    {
                                        // ERROR
                                        DisplayError("Some Error Has Occured :- LeaveEntry", true);
                                    }

                                    // The mail is sent only after a successful insert, with the
                                    // recipient text upper-cased.
                                    if (Convert.ToBoolean(ProceedFlag))
                                    {
                                        //SaveEntry Mail Send 
                                        string resMail = await apl.LeaveEntry_SendMailOnSuccess(MailTo.ToUpper());
                                        // The success message and form reset happen only when the
                                        // mail reply is not null.
                                        if (resMail != null)
                                        {
                                            DisplayError("Your Leave Has Been Applied Successfully", true);
                                            DatePickerLeaveFrom.Date = System.DateTime.Now;
                                            DatePickerLeaveTo.Date = System.DateTime.Now;
                                            // Setting the From index fires its
                                            // SelectedIndexChanged handler, which resets the From
                                            // fields. The To picker reacts only on Unfocused, so
                                            // its fields are reset by hand below.
                                            spinnerLeaveFrom.SelectedIndex = 0;
                                            spinnerLeaveTo.SelectedIndex = 0;
                                            spinnerLeaveLeaveType.SelectedIndex = 0;
                                            spinleavetypeselectedvalname = "";
                                            spinleavetypeselectedval = 0;
                                            spinLeavedayTo = "Full Day";
                                            spinleavedaytoselectedval = 0;
                                            EdittextLeaveReason.Text = string.Empty;
                                            DisplayError("", false);
                                            List<objGetEmployeeReturn> objNewApp = JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(resMail);


                                        }

                                    }

                                }
                                else
                                {
                                    //ERROR
                                    DisplayError("Some Error Has Occured at IULeaveEntry:- LeaveEntry ", true);
                                }
                            }
                            else if (!Convert.ToBoolean(FlagRes) && !string.IsNullOrEmpty(Message))
                            {
                                DisplayError(Message, true);
                            }
                            else if (!Convert.ToBoolean(FlagRes) && string.IsNullOrEmpty(Message))
                            {
                                DisplayError("Some Error Has Occured :- LeaveRules", true);
                            }

                        }
                        else
                        {
                            DisplayError("Some Error Has Occured :- LeaveRules", true);
                        }
                    }//if (IsValidData() == true)
                    // Progress is hidden whether validation passed or not.
                    StartProgressDialog("", false);

                };


            }
        }

        /// <summary>
        /// Changes the items in place: dates are rewritten as dd-MMM-yyyy and the row button is set
        /// by status. Pending gives "PullBack". Sanctioned gives "Cancel Leave" when CancelRequest
        /// is "false", and a disabled "Cancellation Pending" otherwise. Rejected gives "Delete".
        /// Other statuses keep their existing values.
        /// </summary>
        private void GenerateAppliedLeavesBindingContextListview(ObservableCollection<objGetEmployeeReturn> empLeaveEntryData)
        {
            if (empLeaveEntryData != null && empLeaveEntryData.Count() > 0)
            {



                foreach (var item in empLeaveEntryData)
                {
                    item.Appdate = Convert.ToDateTime(item.Appdate).ToString("dd-MMM-yyyy");
                    item.FromDate = Convert.ToDateTime(item.FromDate).ToString("dd-MMM-yyyy");
                    item.ToDate = Convert.ToDateTime(item.ToDate).ToString("dd-MMM-yyyy");
                    if (item.Status.Trim() == "Pending")
                    {
                        item.IsButtonEnabled = true;
                    }

                    if (item.Status.Trim() == "Pending")
                    {
                        item.btnText = "PullBack";
                        item.IsButtonEnabled = true;
                    }
                    if (item.Status.Trim() == "Sanctioned")
                    {
                        // CancelRequest text other than true or false makes Convert.ToBoolean
                        // throw.
                        if ((!string.IsNullOrEmpty(item.CancelRequest)) && Convert.ToBoolean(item.CancelRequest.Trim()) == false)
                        {
                            item.btnText = "Cancel Leave";
                            item.IsButtonEnabled = true;
                        }
                        else
                        {
                            item.btnText = "Cancellation Pending ";
                            item.IsButtonEnabled = false;
                        }
                    }
                    if (item.Status.Trim() == "Rejected")
                    {
                        item.btnText = "Delete";
                        item.IsButtonEnabled = true;
                    }
                }


                ListViewAppliedLeaves.ItemsSource = empLeaveEntryData;
                this.ListViewAppliedLeaves.IsVisible = true;
                //*********************************
                // set count of row before initialize*************
                this.ListViewAppliedLeaves.HeightRequest = empLeaveEntryData.Count() * this.ListViewAppliedLeaves.RowHeight;
            }
            else
            {
                this.ListViewAppliedLeaves.IsVisible = false;
            }

        }
        /// <summary>
        /// Shows or hides the indicator and overlay together, so each true call needs a matching
        /// false call.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
        {
            if (Start == true)
            {
                this.ActivityIndicator.IsEnabled = true;
                this.ActivityIndicator.IsRunning = true;
                this.ActivityIndicator.IsVisible = true;
                this.overlay.IsVisible = true;
            }
            else
            {
                this.ActivityIndicator.IsEnabled = false;
                this.ActivityIndicator.IsRunning = false;
                this.ActivityIndicator.IsVisible = false;
                this.overlay.IsVisible = false;

            }
        }
        /// <summary>
        /// Callers do not await this, so their code goes on running while the alert is open.
        /// Passing false shows nothing.
        /// </summary>
        private async void DisplayError(string text, bool isshow)
        {

            if (isshow == true)
            {
                await this.DisplayAlert("Alert", text, "OK");
            }




        }
        /// <summary>
        /// One close handler serves both overlays; it clears and hides each list.
        /// </summary>
        private void Btnclose_Clicked(object sender, EventArgs e)
        {

            this.ListViewFinancialYearLeaves.ItemsSource = null;
            ListViewFinancialYearLeaves.IsVisible = false;
            overlayFinancialYearLeaves.IsVisible = false;


            this.ListViewAppliedLeaves.ItemsSource = null;
            this.ListViewAppliedLeaves.IsVisible = false;
            this.overlayAppliedLeaves.IsVisible = false;
        }

        /// <summary>
        /// Finds the tapped entry by matching the button's CommandParameter to LeaveEntryId; First
        /// throws if none matches. Each status has its own confirmation, and a yes answer hides the
        /// overlay and awaits GetLeaveEntryAfterAlert with that entry.
        /// </summary>
        private async void Btn_pullbackAppliedleave_Clicked(object sender, EventArgs e)
        {
            objGetEmployeeReturn selectedLeave =
            empLeaveEntryData.First(item => item.LeaveEntryId == ((sender as Button).CommandParameter).ToString());

            if (selectedLeave.Status.ToString().Trim() == "Pending")
            {

                bool action = await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you want to pullback the applied the leave (" + selectedLeave.FromDate.ToString().Trim() + " - " + selectedLeave.ToDate.ToString().Trim() + ")?", "Yes", "No");
                if (action)
                {

                    this.overlayAppliedLeaves.IsVisible = false;
                    await GetLeaveEntryAfterAlert(selectedLeave);

                }

            }
            if (selectedLeave.Status.ToString().Trim() == "Sanctioned")
            {
                // Convert.ToBoolean returns false for a null string, so a Sanctioned leave with no
                // CancelRequest value still asks to cancel.
                if (!Convert.ToBoolean(selectedLeave.CancelRequest))
                {
                    bool action = await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you want to cancel the sanctioned leave (" + selectedLeave.FromDate.ToString().Trim() + " - " + selectedLeave.ToDate.ToString().Trim() + ")?", "Yes", "No");
                    if (action)
                    {
                        this.overlayAppliedLeaves.IsVisible = false;
                        await GetLeaveEntryAfterAlert(selectedLeave);
                    }
                }
            }
            if (selectedLeave.Status.ToString().Trim() == "Rejected")
            {
                bool action = await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you want to delete the rejected leave (" + selectedLeave.FromDate.ToString().Trim() + " - " + selectedLeave.ToDate.ToString().Trim() + ")?", "Yes", "No");
                if (action)
                {
                    this.overlayAppliedLeaves.IsVisible = false;
                    await GetLeaveEntryAfterAlert(selectedLeave);
                }

            }

        }
    }
}
