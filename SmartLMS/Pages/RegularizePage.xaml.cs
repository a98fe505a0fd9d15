/*
 * Lets an EMPLOYEE, HOD or RECOMMEND user file attendance regularization requests (in/out punch
 * times, a weekly-off change or a shift change) and view, pull back or delete earlier ones.
 * InitializeControls runs from the constructor and loads the existing entries, the shift master
 * list and a flag that decides whether Weekly OFF and Shift are offered, then attaches the picker
 * and button handlers, which keep the picked values in string fields. The submit button runs
 * IsValid on those fields, then IUManualSanctionEntry sends them through AppComLogic and splits
 * the reply on '-' into a flag, a message and optional mail recipients.
 * GenerateRegularizedRecordsView rebuilds the records overlay both after a successful submit and
 * after a cancel in GetRegularizedEntryAfterAlert, while StartProgressDialog toggles one shared
 * busy indicator for every call.
 */
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegularizePage : ContentPage
    {
        /// <summary>
        /// sharedPref supplies USERTYPE, EMPID, USERID and a cached serialized copy of the entry
        /// list, and apl performs every data call made on this page.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        /// <summary>
        /// Picked dates are kept as day, abbreviated month and year text, and times as "hh:mm"
        /// text. An empty string means nothing has been picked yet, which IsValid checks.
        /// </summary>
        string regularizeFromDate;
        string regularizeToDate;
        string regularizeInTime;
        string regularizeOutTime;
        /// <summary>
        /// Filled by IsValid and by the submit handler, then shown through DisplayError.
        /// </summary>
        string ErrorMessage;
        /// <summary>
        /// Backs the records overlay and the RecordId lookup in
        /// Btn_pullbackRegularizedItem_Clicked. It is replaced after a successful submit and after
        /// a cancel.
        /// </summary>
        ObservableCollection<objGetEmployeeReturn> RegularizationEntryList = new ObservableCollection<objGetEmployeeReturn>();
        /// <summary>
        /// Starts empty and is replaced only when the master call returns at least one item, so
        /// otherwise the shift picker lists just its placeholder and the shift id lookup finds
        /// nothing.
        /// </summary>
        ObservableCollection<objRegMasterShift> mMasterShiftList = new ObservableCollection<objRegMasterShift>();
        /// <summary>
        /// Type code sent with the request, set from the time type picker's index. An empty value
        /// means no type is chosen.
        /// </summary>
        string TimeTypeSelected = "";

        public RegularizePage()
        {
            InitializeComponent();
            // InitializeControls is async void, so the constructor returns before its data calls
            // finish, and the button handlers it attaches are added only after the awaited loads
            // in the user-type branch complete.
            InitializeControls();
        }

        private async void InitializeControls()
        {
            // Only these three user types load entries and shift data and get the time type picker
            // filled. Any other type goes straight to ResetControls and the button wiring, leaving
            // both pickers without items.
            if (sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
            {
                StartProgressDialog("Please Wait", true);
                // GetRegEntry also stores the fetched list, serialized, in sharedPref before
                // returning it.
                RegularizationEntryList = await GetRegEntry(Convert.ToInt32(sharedPref.EMPID.ToString()));
                if (RegularizationEntryList != null && RegularizationEntryList.Count > 0)
                {
                    StartProgressDialog("Please Wait", false);
                    LabelViewRegularizedRecords.Text = "View Regularized Records";
                }
                else
                {
                    StartProgressDialog("Please Wait", false);
                    LabelViewRegularizedRecords.Text = "No Regularized Records To View";
                }
                // The tap opens the overlay only when records exist. With an empty or null list
                // the label text set above already tells the user there is nothing to view.
                var tapGestureRecognizer = new TapGestureRecognizer();
                Frame_ViewRegularizedList.GestureRecognizers.Add(tapGestureRecognizer);
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    if (RegularizationEntryList != null && RegularizationEntryList.Count > 0)
                        GenerateRegularizedRecordsView(RegularizationEntryList);
                };

                ObservableCollection<objRegMasterShift> _MasterShiftList = await GetMasterDataRegularize(sharedPref.EMPID);
                if (_MasterShiftList != null && _MasterShiftList.Count > 0)
                {
                    mMasterShiftList = _MasterShiftList;
                }

                // The reply is read with Convert.ToBoolean. "false" adds Weekly OFF and Shift,
                // "true" keeps only the first four options, and a null reply leaves both pickers
                // empty with no change handlers.
                string isShiftAndWeekOffApplicable = await CheckForLocationTwentyThreeByEmpId(sharedPref.EMPID);
                if (isShiftAndWeekOffApplicable != null)
                {
                    // Index 0 is a placeholder. The handler below maps each index straight to
                    // TimeTypeSelected, so this order must stay in step with those index checks.
                    List<string> options = new List<string> { "-- Select Time Type --", "IN Time", "OUT Time", "INOUT Time" };
                    if (!Convert.ToBoolean(isShiftAndWeekOffApplicable))
                    {
                        options.Add("Weekly OFF");
                        options.Add("Shift");
                    }
                    spinnerInTimeOutTimeSelection.ItemsSource = options;
                    spinnerInTimeOutTimeSelection.SelectedIndex = 0;
                    // Each change first restores the date labels, hides the time and shift
                    // sections and moves the shift picker back to its placeholder, then shows only
                    // what the new type needs. For example, choosing "INOUT Time" (index 3) sets
                    // INOUTTIME and shows both time sections.
                    spinnerInTimeOutTimeSelection.SelectedIndexChanged += (sender, e) =>
                    {
                        int index = ((Picker)sender).SelectedIndex;
                        lblFromDate.Text = "From Date";
                        lblToDate.Text = "To Date";
                        StackLayoutInTime.IsVisible = false;
                        StackLayoutOutTime.IsVisible = false;
                        StackLayoutShiftListSection.IsVisible = false;
                        if (spinnerShiftList.SelectedIndex > 0)
                            spinnerShiftList.SelectedIndex = 0;
                        if (index.ToString() == "0")
                            TimeTypeSelected = "";
                        if (index.ToString() == "1")
                        {
                            TimeTypeSelected = "INTIME";
                            StackLayoutInTime.IsVisible = true;
                        }
                        if (index.ToString() == "2")
                        {
                            TimeTypeSelected = "OUTTIME";
                            StackLayoutOutTime.IsVisible = true;
                        }
                        if (index.ToString() == "3")
                        {
                            TimeTypeSelected = "INOUTTIME";
                            StackLayoutInTime.IsVisible = true;
                            StackLayoutOutTime.IsVisible = true;
                        }

                        // Indices 4 and 5 exist only when the two extra options were added, so
                        // they are checked under the same captured flag. WEEKOFF only relabels the
                        // two date buttons and still fills the same from and to fields.
                        if (!Convert.ToBoolean(isShiftAndWeekOffApplicable))
                        {
                            if (index.ToString() == "4")
                            {
                                TimeTypeSelected = "WEEKOFF";
                                lblFromDate.Text = "Change Date";
                                lblToDate.Text = "Current WeekOff";
                            }
                            if (index.ToString() == "5")
                            {
                                TimeTypeSelected = "SHIFT";
                                StackLayoutShiftListSection.IsVisible = true;
                            }
                        }
                    };

                    // Picker index i (for i of 1 or more) matches mMasterShiftList[i-1].
                    // IUManualSanctionEntry finds the shift id by comparing the selected text
                    // rather than by index.
                    List<string> shiftOptions = new List<string> { "-- Select Shift --" };
                    foreach (var item in mMasterShiftList)
                    {
                        shiftOptions.Add(item.ShiftWithTime);
                    }
                    spinnerShiftList.ItemsSource = shiftOptions;
                    spinnerShiftList.SelectedIndex = 0;
                    spinnerShiftList.SelectedIndexChanged += (sender, e) =>
                    {
                    };
                }
            }

            // Clears the stored values and button captions, so IsValid reports missing dates until
            // the user picks them again.
            ResetControls();

            Button_DatePickerRegFrom.Clicked += (sender, e) =>
            {
                // From dates can be picked up to twelve months ahead, but IsValid rejects any date
                // later than now, so a future date can be picked but not submitted.
                DatePickerRegFrom.MinimumDate = new DateTime(2020, 1, 1);
                DatePickerRegFrom.MaximumDate = DateTime.Now.AddMonths(12);
                DatePickerRegFrom.Focus();
                // When the picker loses focus, the stored text and the button caption both take
                // the picked date. That text is later parsed with DateTime.Parse in CheckDate and
                // IsValid, and it is also sent as it stands to the server.
                DatePickerRegFrom.Unfocused += (sender1, e1) =>
                {
                    regularizeFromDate = DatePickerRegFrom.Date.Day.ToString() + " " + DatePickerRegFrom.Date.ToString("MMM") + " " + DatePickerRegFrom.Date.Year.ToString();
                    Button_DatePickerRegFrom.Text = DatePickerRegFrom.Date.Day.ToString() + " " + DatePickerRegFrom.Date.ToString("MMM") + " " + DatePickerRegFrom.Date.Year.ToString();
                };
            };

            Button_DatePickerRegTo.Clicked += async (sender, e) =>
            {
                // CheckDate fails on the empty string that ResetControls leaves, so the To Date
                // picker opens only after a From Date is stored. Its minimum is the From date, and
                // IsValid still compares the two because From can be changed afterwards.
                if (CheckDate(regularizeFromDate))
                {
                    DatePickerRegTo.MinimumDate = DatePickerRegFrom.Date;
                    DatePickerRegTo.MaximumDate = DateTime.Now.AddMonths(12);
                    DatePickerRegTo.Focus();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Alert", "Please select 'From Date' first", "OK");
                    DatePickerRegTo.Unfocus();
                }

                DatePickerRegTo.Unfocused += (sender2, e2) =>
                {
                    regularizeToDate = DatePickerRegTo.Date.Day.ToString() + " " + DatePickerRegTo.Date.ToString("MMM") + " " + DatePickerRegTo.Date.Year.ToString();
                    Button_DatePickerRegTo.Text = DatePickerRegTo.Date.Day.ToString() + " " + DatePickerRegTo.Date.ToString("MMM") + " " + DatePickerRegTo.Date.Year.ToString();
                };
            };

            Button_timePickerInTime.Clicked += (sender, e) =>
            {
                // TimeSpan's "hh\\:mm" gives two-digit hours from 0 to 23 and minutes. For
                // example, 9 hours 5 minutes becomes "09:05".
                _timePickerInTime.Focus();
                _timePickerInTime.Unfocused += (sender1, e1) =>
                {
                    Button_timePickerInTime.Text = _timePickerInTime.Time.ToString("hh\\:mm");
                    regularizeInTime= _timePickerInTime.Time.ToString("hh\\:mm");
                };
            };

            Button_timePickerOutTime.Clicked += (sender, e) =>
            {
                _timePickerOutTime.Focus();
                _timePickerOutTime.Unfocused += (sender1, e1) =>
                {
                    Button_timePickerOutTime.Text = _timePickerOutTime.Time.ToString("hh\\:mm");
                    regularizeOutTime = _timePickerOutTime.Time.ToString("hh\\:mm");
                };
            };

            // Shows the indicator, validates the form, sends the request, then interprets the
            // reply string.
            btnRegularize.Clicked += async (sender, e) =>
            {
                StartProgressDialog("Please Wait", true);
                if (IsValid())
                {
                    var result = await IUManualSanctionEntry();
                    StartProgressDialog("Please Wait", false);
                    // An empty reply shows no message and only hides the indicator at the end.
                    if (result != "")
                    {
                        string MailTo = "";
                        ErrorMessage = "";

                        // The reply is split on '-': part 0 is a boolean flag, part 1 a message,
                        // and an optional part 2 the mail recipients. For example, "True-Saved-x"
                        // gives flag True, message "Saved" and MailTo "x". The "true" test is
                        // case-insensitive and matches anywhere in the reply.
                        if (result.ToLower().Contains("true"))
                        {
                            // The form is cleared before the flag is read, so the user's input is
                            // reset even when the flag turns out false.
                            ResetControls();
                            string[] resultParts = result.Split('-');
                            string ProceedFlag = resultParts[0];
                            string Message = resultParts[1];
                            if (resultParts.Count() > 2)
                            {
                                MailTo = resultParts[2];
                            }
                            // On a true flag, the list is reloaded and the overlay opened for the
                            // three user types. Then the success alert is shown and InformByMail
                            // is awaited with the recipients and the flag.
                            if (Convert.ToBoolean(ProceedFlag))
                            {
                                if (sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
                                {
                                    ObservableCollection<objGetEmployeeReturn> _regularizationEntryList = await GetRegEntry(Convert.ToInt32(sharedPref.EMPID.ToString()));
                                    if (_regularizationEntryList != null)
                                    {
                                        RegularizationEntryList = _regularizationEntryList;
                                        GenerateRegularizedRecordsView(RegularizationEntryList);
                                    }
                                }
                                ErrorMessage = Message;
                                DisplayError("Applied Successfully", true);
                                await InformByMail(MailTo, ProceedFlag);
                            }
                            else if (!Convert.ToBoolean(ProceedFlag) && !string.IsNullOrEmpty(Message))
                            {
                                ErrorMessage = Message;
                                DisplayError(ErrorMessage, true);
                            }
                            else if (!Convert.ToBoolean(ProceedFlag) && string.IsNullOrEmpty(Message))
                            {
                                ErrorMessage = "Some Error Has Occured";
                                DisplayError(ErrorMessage, true);
                            }
                        }
                        else
                        {
                            // A reply that contains no "true" shows its second part as the error.
                            string[] resultParts = result.Split('-');
                            string ProceedFlag = resultParts[0];
                            string Message = resultParts[1];
                            ErrorMessage = Message;
                            DisplayError(ErrorMessage, true);
                        }
                    }
                }
                else
                {
                    // Shows the message IsValid left in ErrorMessage.
                    StartProgressDialog("Please Wait", false);
                    DisplayError(ErrorMessage, true);
                }
                // This final hide runs on every branch, including an empty reply.
                StartProgressDialog("Please Wait", false);
            };
        }

        /// <summary>
        /// Shows the indicator around apl's call and returns its result unchanged; both branches
        /// return the same value. Hiding the indicator here also hides the one InitializeControls
        /// showed earlier, because there is only one.
        /// </summary>
        private async Task<string> CheckForLocationTwentyThreeByEmpId(string eMPID)
        {
            StartProgressDialog("Please Wait", true);
            string result = await apl.CheckForLocationTwentyThreeByEmpId(eMPID);
            if (result != null)
            {
                StartProgressDialog("Please Wait", false);
                return result;
            }
            else
            {
                StartProgressDialog("Please Wait", false);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as the location check: shows the indicator, awaits apl, hides it, and
        /// passes the result or null straight through.
        /// </summary>
        private async Task<ObservableCollection<objRegMasterShift>> GetMasterDataRegularize(string uSERID)
        {
            StartProgressDialog("Please Wait", true);
            ObservableCollection<objRegMasterShift> result = await apl.GetMasterDataRegularize(uSERID);
            if (result != null)
            {
                StartProgressDialog("Please Wait", false);
                return result;
            }
            else
            {
                StartProgressDialog("Please Wait", false);
                return null;
            }
        }

        /// <summary>
        /// Rewrites each entry in place: it reformats the dates to "dd-MMM-yyyy" and sets the
        /// button from the status. Pending gives an enabled PullBack, Sanctioned a disabled button,
        /// and Rejected an enabled Delete, while other statuses keep their values. The overlay
        /// opens in both branches, and only the list visibility and label differ.
        /// </summary>
        private void GenerateRegularizedRecordsView(ObservableCollection<objGetEmployeeReturn> _regularizationEntryList)
        {
            if (_regularizationEntryList != null && _regularizationEntryList.Count > 0)
            {
                foreach (objGetEmployeeReturn ob in _regularizationEntryList)
                {
                    ob.FromDate = Convert.ToDateTime(ob.FromDate).ToString("dd-MMM-yyyy");
                    ob.ToDate = Convert.ToDateTime(ob.ToDate).ToString("dd-MMM-yyyy");
                    if (ob.WeekOffDate != null)
                    {
                        ob.WeekOffDate = Convert.ToDateTime(ob.WeekOffDate).ToString("dd-MMM-yyyy");
                    }
                    if (ob.Status.Trim() == "Pending")
                        ob.IsButtonEnabled = true;

                    if (ob.Status.Trim() == "Pending")
                    {
                        ob.btnText = "PullBack";
                        ob.IsButtonEnabled = true;
                    }
                    if (ob.Status.Trim() == "Sanctioned")
                    {
                        ob.btnText = "Sanctioned";
                        ob.IsButtonEnabled = false;
                    }
                    if (ob.Status.Trim() == "Rejected")
                    {
                        ob.btnText = "Delete";
                        ob.IsButtonEnabled = true;
                    }
                }
                StackLayout_ListView_RegularizedList.IsVisible = true;
                ListView_RegularizedList.IsVisible = true;
                ListView_RegularizedList.ItemsSource = _regularizationEntryList;
                // Sizes the list to fit every row without scrolling. For example, 3 entries with a
                // RowHeight of 60 give 3 × 60 + 5 = 185.
                ListView_RegularizedList.HeightRequest = _regularizationEntryList.Count() * (ListView_RegularizedList.RowHeight) + 5;
                overlayRegularizedLeaves.IsVisible = true;
                LabelViewRegularizedRecords.Text = "View Regularized Records";
            }
            else
            {
                overlayRegularizedLeaves.IsVisible = true;
                StackLayout_ListView_RegularizedList.IsVisible = false;
                ListView_RegularizedList.IsVisible = false;
                LabelViewRegularizedRecords.Text = "No Regularized Records";
            }
        }

        /// <summary>
        /// Finds the entry whose RecordId equals the tapped button's CommandParameter text; First
        /// throws if none matches. Pending entries are offered a pull back and Rejected entries a
        /// delete, and both go through the same cancel call. Sanctioned entries get no action here.
        /// </summary>
        async void Btn_pullbackRegularizedItem_Clicked(object sender, EventArgs e)
        {
            objGetEmployeeReturn selectedEntry = RegularizationEntryList.First(item => item.RecordId == (sender as Button).CommandParameter.ToString());
            if (selectedEntry.Status.ToString().Trim() == "Pending")
            {
                if (await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you want to pullback this Punch (" + selectedEntry.FromDate.ToString().Trim() + " - " + selectedEntry.OprType.ToString().Trim() + ")?", "Yes", "No"))
                {
                    overlayRegularizedLeaves.IsVisible = false;
                    await GetRegularizedEntryAfterAlert(selectedEntry);
                }
            }

            if (selectedEntry.Status.ToString().Trim() == "Rejected")
            {
                if (await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you want to delete the Rejected Punch (" + selectedEntry.FromDate.ToString().Trim() + " - " + selectedEntry.OprType.ToString().Trim() + ")?", "Yes", "No"))
                {
                    overlayRegularizedLeaves.IsVisible = false;
                    await GetRegularizedEntryAfterAlert(selectedEntry);
                }
            }
        }

        /// <summary>
        /// Treats any non-null reply to the cancel call as success, then refetches the list and
        /// caches it serialized. The view is built from a deserialized copy, so the date
        /// reformatting touches that copy while the unformatted fetched list becomes
        /// RegularizationEntryList. A null cancel reply refreshes nothing.
        /// </summary>
        async Task GetRegularizedEntryAfterAlert(objGetEmployeeReturn selectedEntry)
        {
            StartProgressDialog("Please Wait", true);
            if (await apl.RegularizeCancelSanctionRequest(selectedEntry.RecordId) != null)
            {
                ObservableCollection<objGetEmployeeReturn> _RegularizedEntryList = await apl.Reg_GetManualSanctionEntry(sharedPref.EMPID.ToString());
                if (_RegularizedEntryList != null)
                {
                    sharedPref.serializedEmpRegularizedManualEntryList = JsonConvert.SerializeObject(_RegularizedEntryList);
                    GenerateRegularizedRecordsView(JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpRegularizedManualEntryList));
                    await Application.Current.MainPage.DisplayAlert("Message", "Removed Successfully for " + selectedEntry.FromDate.ToString().Trim() + " - " + selectedEntry.OprType.ToString().Trim(), "OK");
                    RegularizationEntryList = _RegularizedEntryList;
                }
                else
                {
                    // When the refetch returns null, the cache is reset through
                    // setjsonEmpRegularizedManualEntry, and the view is rebuilt from whatever
                    // serializedEmpRegularizedManualEntryList then holds.
                    sharedPref.setjsonEmpRegularizedManualEntry(null);
                    GenerateRegularizedRecordsView(JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpRegularizedManualEntryList));
                }
            }
            StartProgressDialog("Please Wait", false);
        }

        /// <summary>
        /// Clearing ItemsSource is safe because GenerateRegularizedRecordsView sets it again each
        /// time the overlay is opened.
        /// </summary>
        private void Btnclose_Clicked(object sender, EventArgs e)
        {
            ListView_RegularizedList.ItemsSource = null;
            ListView_RegularizedList.IsVisible = false;

            overlayRegularizedLeaves.IsVisible = false;
        }

        private void ResetControls()
        {
            Button_DatePickerRegFrom.Text = "Select From Date";
            Button_DatePickerRegTo.Text = "Select To Date";
            Button_timePickerInTime.Text = "Select In Time";
            Button_timePickerOutTime.Text = "Select Out Time";
            EdittextLeaveReason.Text = "";
            regularizeFromDate = regularizeToDate = regularizeInTime = regularizeOutTime = string.Empty;
            spinnerInTimeOutTimeSelection.SelectedIndex = 0;
        }

        /// <summary>
        /// A single indicator and overlay serve every call with no counting, so the latest call
        /// wins. A nested helper that hides it can leave an outer operation running with no
        /// indicator.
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

        /// <summary>
        /// async void, so the caller carries on without waiting for the alert to be dismissed. When
        /// isVisible is false, nothing is shown.
        /// </summary>
        private async void DisplayError(String text, bool isVisible)
        {
            if (isVisible)
                await Application.Current.MainPage.DisplayAlert("Alert", text, "OK");
        }

        /// <summary>
        /// Returns true only when DateTime.Parse accepts the text. Null or empty text throws inside
        /// the try and gives false.
        /// </summary>
        private bool CheckDate(String date)
        {
            try
            {
                DateTime dt = DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Caches the fetched list, serialized, in sharedPref before returning it. Callers handle a
        /// null or empty result themselves.
        /// </summary>
        private async Task<ObservableCollection<objGetEmployeeReturn>> GetRegEntry(int empid)
        {

            ObservableCollection<objGetEmployeeReturn> _regularizationEntryList = await apl.Reg_GetManualSanctionEntry(empid.ToString());
            sharedPref.serializedEmpRegularizedManualEntryList = JsonConvert.SerializeObject(_regularizationEntryList);
            return _regularizationEntryList;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, leaving its message in
        /// ErrorMessage: dates present, neither date in the future, From not after To, a type
        /// chosen, the times the type needs, a shift for SHIFT, then a reason. WEEKOFF needs only
        /// the dates and a reason.
        /// </summary>
        private bool IsValid()
        {
            bool result = true;
            ErrorMessage = "";
            if (string.IsNullOrEmpty(regularizeFromDate)) { ErrorMessage = "Please Select From Date"; result = false; return result; }

            if (string.IsNullOrEmpty(regularizeToDate)) { ErrorMessage = "Please Select To Date"; result = false; return result; }

            DateTime currentDate = DateTime.Now;
            // The parsed dates fall at midnight, so today's date never counts as later than
            // DateTime.Now.
            if (DateTime.Parse(regularizeFromDate) > currentDate) { ErrorMessage = "Cannot set future date in From Date"; result = false; return result; }

            if (DateTime.Parse(regularizeToDate) > currentDate) { ErrorMessage = "Cannot set future date in To Date"; result = false; return result; }

            if (DateTime.Parse(regularizeFromDate) > DateTime.Parse(regularizeToDate)) { ErrorMessage = "Cannot set From Date greater than To Date"; result = false; return result; }

            if (string.IsNullOrEmpty(TimeTypeSelected)) { ErrorMessage = "Please Select Intime/Outtime"; result = false;return result; }

            if (TimeTypeSelected == "INOUTTIME")
            {
                if (string.IsNullOrEmpty(regularizeInTime)) { ErrorMessage = "Please Select InTime"; result = false; return result; }
                if (string.IsNullOrEmpty(regularizeOutTime)) { ErrorMessage = "Please Select OutTime"; result = false; return result; }
            }
            if (TimeTypeSelected == "INTIME")
            {
                if (string.IsNullOrEmpty(regularizeInTime)) { ErrorMessage = "Please Select InTime"; result = false; return result; }
            }
            if (TimeTypeSelected == "OUTTIME")
            {
                if (string.IsNullOrEmpty(regularizeOutTime)) { ErrorMessage = "Please Select OutTime"; result = false; return result; };
            }
            if (TimeTypeSelected == "SHIFT")
            {
                // Index 0 is the "-- Select Shift --" placeholder.
                if (spinnerShiftList.SelectedIndex <= 0) { ErrorMessage = "Please Select Shift"; result = false; return result; }
            }

            if (string.IsNullOrEmpty(EdittextLeaveReason.Text)) { ErrorMessage = "Please Enter Reason"; result = false; return result; }

            return result;
        }

        /// <summary>
        /// Builds the request from TimeTypeSelected. Times are read straight from the time pickers
        /// in the same "hh:mm" form as the stored strings, and times the type does not use are sent
        /// as null. The sanctioning id is the employee's own id for the three user types and 0
        /// otherwise, and the shift id stays 0 except for SHIFT.
        /// </summary>
        public async Task<string> IUManualSanctionEntry()
        {
            int _autoSanctionedByWhom = 0;
            if (sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
            {
                _autoSanctionedByWhom = Convert.ToInt32(sharedPref.EMPID.ToString());
            }
            string _fromdate = regularizeFromDate;
            string _todate = regularizeToDate;
            string _typeToBeSet = ""; string _punchTimeIn1 = ""; string _punchTimeOut1 = ""; int _shiftId = 0;
            if (TimeTypeSelected == "INOUTTIME")
            {
                _typeToBeSet = "INOUTTIME";
                _punchTimeIn1 = _timePickerInTime.Time.ToString("hh\\:mm");
                _punchTimeOut1 = _timePickerOutTime.Time.ToString("hh\\:mm");
                _shiftId = 0;
            }
            if (TimeTypeSelected == "INTIME")
            {
                _typeToBeSet = "INTIME";
                _punchTimeIn1 = _timePickerInTime.Time.ToString("hh\\:mm");
                _punchTimeOut1 = null;
                _shiftId = 0;
            }
            if (TimeTypeSelected == "OUTTIME")
            {
                _typeToBeSet = "OUTTIME";
                _punchTimeIn1 = null;
                _punchTimeOut1 = _timePickerOutTime.Time.ToString("hh\\:mm");
                _shiftId = 0;
            }

            if (TimeTypeSelected == "WEEKOFF")
            {
                _typeToBeSet = "WEEKOFF";
                _punchTimeIn1 = null;
                _punchTimeOut1 = null;
                _shiftId = 0;
            }

            if (TimeTypeSelected == "SHIFT")
            {
                _typeToBeSet = "SHIFT";
                _punchTimeIn1 = null;
                _punchTimeOut1 = null;
                _shiftId = 0;
                foreach (var item in mMasterShiftList)
                {
                    // The picker lists each shift's text as it is, so the shift whose text is the
                    // selected text gives the id. IsValid has already required a shift.
                    if (item.ShiftWithTime == spinnerShiftList.SelectedItem.ToString())
                    {
                        _shiftId = Convert.ToInt32(item.Shiftid);
                    }
                }
            }

            // A null reason is sent as an empty string, though IsValid has already required a
            // non-empty one.
            string _reason = EdittextLeaveReason.Text ?? string.Empty;
            // The reply string is what the submit handler splits on '-'.
            return await apl.Reg_IUManualSanctionEntry(_autoSanctionedByWhom.ToString(), _fromdate, _todate, _typeToBeSet, _reason, _punchTimeIn1, _punchTimeOut1, _shiftId, sharedPref.USERID.ToString());

        }
    }
}
