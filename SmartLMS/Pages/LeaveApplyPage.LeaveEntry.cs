/*
 * Leave-application page logic: it loads an employee's leave data for the current leave year into
 * shared preferences and page fields, checks the form, submits leave and comp-off use, and cancels
 * requests. Every server call goes through apl, and results are stored as JSON in sharedPref,
 * often next to a page field. GetApplyLeaveDetails first fills the comp-off list, leave codes and
 * leave entries. IsValidData checks the form in a fixed order and reloads the selected comp-off
 * rows from sharedPref. IUCoffAvail and coffdayscal match _empCompOffList against that selection
 * by CoDate and measure it against totalno_ofdays.
 */
using Newtonsoft.Json;
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SmartLMS.Pages
{
    public partial class LeaveApplyPage : ContentPage
    {
        /// <summary>
        /// Cancels the chosen leave request and, if the server returns a message, reloads the leave
        /// entries and rebinds the applied-leaves list. The list is read back from sharedPref after
        /// it is stored, so the view shows the cached copy. If the cancel call returns null, no
        /// list is refreshed and no message appears; the progress dialog is still closed.
        /// </summary>
        private async Task GetLeaveEntryAfterAlert(objGetEmployeeReturn selectedLeave)
        {
            ObservableCollection<objGetEmployeeReturn> leaveEntryList;
            StartProgressDialog("Please Wait", true);
            string cancelreq = await apl.CancelLeaveRequest(selectedLeave.LeaveEntryId.ToString(), sharedPref.USERID, selectedLeave.Status.ToString().Trim(), selectedLeave.LeaveCode.ToString(), "");
            if (cancelreq != null) {
                ObservableCollection<objGetEmployeeReturn> leDatalist = await apl.GetLeaveEntry(sharedPref.EMPID, Convert.ToString(sharedPref.Fyear));
                if (leDatalist != null) {
                    sharedPref.setjsonEmpLeaveEntryList(JsonConvert.SerializeObject(leDatalist));
                    leaveEntryList = JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpLeaveEntryList);
                    GenerateAppliedLeavesBindingContextListview(leaveEntryList);
                    await DisplayAlert("Message", cancelreq + " for " + selectedLeave.FromDate.ToString().Trim() + " - " + selectedLeave.ToDate.ToString().Trim(), "OK");
                } else {
                    // The refreshed list came back null, so the cache is overwritten with null
                    // before rebinding, and the alert shows only the cancel message without the
                    // date range.
                    sharedPref.setjsonEmpLeaveEntryList(null);
                    leaveEntryList = JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(sharedPref.serializedEmpLeaveEntryList);
                    GenerateAppliedLeavesBindingContextListview(leaveEntryList);
                    await DisplayAlert("Message", cancelreq, "OK");
                }
            }

            StartProgressDialog("Please Wait", false);
        }

        /// <summary>
        /// Uses DateTime.Parse with the current culture and turns any exception into false,
        /// including the one thrown for null input.
        /// </summary>
        private bool CheckDate(string date)
        {
            try {
                DateTime.Parse(date);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Records how many days of each selected comp-off row this leave uses. It sends the
        /// employee id only for EMPLOYEE, HOD and RECOMMEND users; any other user type sends 0.
        /// </summary>
        private async Task<bool> IUCoffAvail()
        {
            double numberOfDays = 0.0;
            string NewReviser = sharedPref.USERID;
            double newDays = 0.0;
            int EmpId2 = 0;
            if (sharedPref.USERTYPE == "EMPLOYEE" || sharedPref.USERTYPE == "HOD" || sharedPref.USERTYPE == "RECOMMEND") {
                EmpId2 = Convert.ToInt32(sharedPref.EMPID);
            }
            int LeaveCode = Convert.ToInt32(ddleavetypeslecteditemval);
            // Dates go to the server as the day number, the current culture's abbreviated month
            // name and the year, separated by spaces; IULeaveEntry builds them the same way.
            string fromDate = Convert.ToString(DatePickerLeaveFrom.Date.Day) + " " + DatePickerLeaveFrom.Date.ToString("MMM") + " " + Convert.ToString(DatePickerLeaveFrom.Date.Year);
            string toDate = Convert.ToString(DatePickerLeaveTo.Date.Day) + " " + DatePickerLeaveTo.Date.ToString("MMM") + " " + Convert.ToString(DatePickerLeaveTo.Date.Year);
            double totalnumberOfDays = Convert.ToDouble(totalno_ofdays);
            double totalleavedays = 0.0;
            // Each comp-off row that is also in the selected list is sent until the requested days
            // are covered. It returns false when no row is selected or a call fails.
            foreach (objGetEmployeeReturn row in _empCompOffList) {
                // A row counts as selected when any selected CoDate contains the row's CoDate as a
                // substring, not only when the two are equal.
                bool isSelected = _selectedEmpCompOffList.Any((objGetEmployeeReturn x) => x.CoDate.Contains(row.CoDate));
                string availdays = row.Days;
                string usedays = row.AvailDays;
                string comOffDate = row.CoDate;
                if (isSelected) {
                    newDays = Convert.ToDouble(usedays);
                    numberOfDays = Convert.ToDouble(availdays);
                    // The days sent for a row are Days minus AvailDays, the part of that comp-off
                    // not yet used.
                    numberOfDays -= newDays;
                    totalleavedays += numberOfDays;
                    // Trims the last row so the total sent equals the request. Example: 1.5 days
                    // requested and two rows with 1 day left each: the first sends 1; the second
                    // makes the running total 2, so it sends 1 − (2 − 1.5) = 0.5 and the method
                    // returns true.
                    if (totalleavedays > totalnumberOfDays) {
                        numberOfDays -= totalleavedays - totalnumberOfDays;
                    }

                    if (await apl.LeaveEntry_COFFAvail(EmpId2, LeaveCode, fromDate, toDate, comOffDate, numberOfDays, NewReviser) == null) {
                        return false;
                    }

                    if (totalleavedays >= totalnumberOfDays) {
                        return true;
                    }
                }
            }

            // When the loop ends before the request is covered, any positive sum still counts as
            // success, even if it is less than the requested days.
            return totalleavedays > 0;
        }

        /// <summary>
        /// Loads everything the apply form needs and returns true only for an EMPLOYEE, HOD or
        /// RECOMMEND user with a positive employee id, leave codes and a muster entry for the leave
        /// year. Each optional list overwrites its field or cache only when the call returns
        /// non-null, so earlier values stay if a call fails. The progress text gains dots as each
        /// step starts.
        /// </summary>
        private async Task<bool> GetApplyLeaveDetails(int fyear = 0)
        {
            StartProgressDialog("Please Wait. ", true);
            _userid = sharedPref.USERID.ToString();
            _userType = sharedPref.USERTYPE.ToString();
            _loginId = sharedPref.LOGINID.ToString();
            _empId = sharedPref.EMPID.ToString();
            objGetBindLeaveCode hodRecommendNames = await apl.GetLeaveHodandRecommendName(_loginId);
            // The leave year starts in the month named by the top-month parameter. For example, if
            // it is "April" and the current month is March (3 < 4), the leave year is the previous
            // calendar year. A null or empty parameter leaves the calendar year.
            int currYear = DateTime.Now.Year;
            sharedPref.SetFyear(currYear);
            string topMonth = await apl.Selecttopmonthfromparam();
            if (topMonth != null && topMonth != "" && DateTime.Now.Month < DateTime.ParseExact(topMonth.ToLower(), "MMMM", CultureInfo.InvariantCulture).Month) {
                currYear--;
                sharedPref.SetFyear(currYear);
            }
            // A year chosen in the year picker replaces the current leave year.
            if (fyear > 0) sharedPref.SetFyear(fyear);

            // The HOD/recommend result is only tested for null here; if it or the top month is
            // missing, the method returns false and shows no message.
            if (hodRecommendNames != null && topMonth != null) {
                apl.GetLeaveEmployees(_userid);
                sharedPref.SetLeaveduration(false);
                StartProgressDialog("Please Wait.. ", true);
                apl.GetLeaveReasons(_userid);

                if (_userType == "EMPLOYEE" || _userType == "HOD" || _userType == "RECOMMEND") {
                    // Convert.ToInt32 throws if EMPID is not numeric; a zero or negative id
                    // returns false and shows no message.
                    if (Convert.ToInt32(_empId) > 0) {
                        List<objGetEmpLeaveData> gelc = await apl.GetBindLeaveCode(_userid, _empId);
                        if (gelc != null) {
                            // The leave codes are cached as JSON; IsValidData reads them back from
                            // serializedddlLeave.
                            sharedPref.setJsonddleave(JsonConvert.SerializeObject(gelc));
                            // Without a muster entry for the employee in the leave year, only an
                            // error is shown and none of the year data below is loaded.
                            if (await apl.EmpExistInMuster(sharedPref.Fyear.ToString(), _empId)) {
                                StartProgressDialog("Please Wait.. ", true);
                                List<objGetEmployeeReturn> empFinancialYearLeaves = await apl.GetEmpYearLeaveData(_empId, Convert.ToString(sharedPref.Fyear));
                                if (empFinancialYearLeaves != null) {
                                    empFinancialYEarLeavesList = empFinancialYearLeaves;
                                    sharedPref.setjsonEmpFinancialYearLeave(JsonConvert.SerializeObject(empFinancialYearLeaves));
                                }

                                StartProgressDialog("Please Wait.... ", true);
                                List<objGetEmployeeReturn> empcooff = await apl.GetEmpCooffList(_empId, sharedPref.Fyear.ToString());
                                if (empcooff != null) {
                                    _empCompOffList = empcooff;
                                    sharedPref.setjsonEmpCompOffList(JsonConvert.SerializeObject(empcooff));
                                }

                                StartProgressDialog("Please Wait...... ", true);
                                ObservableCollection<objGetEmployeeReturn> glec = await apl.GetLeaveEntry(_empId, sharedPref.Fyear.ToString());
                                if (glec != null) {
                                    sharedPref.setjsonEmpLeaveEntryList(JsonConvert.SerializeObject(glec));
                                }

                                StartProgressDialog("Please Wait........ ", true);
                                List<objOptionalHoliday> op = await apl.GetOptionalHoliday(sharedPref.EMPID, sharedPref.LOGINID, sharedPref.USERID);
                                if (op != null) {
                                    objOptionalHolidayList = op;
                                }

                                StartProgressDialog("", false);
                                return true;
                            }

                            StartProgressDialog("", false);
                            DisplayError("Muster For Employee Does Not Exist ", isshow: true);
                            return false;
                        }
                    }

                    StartProgressDialog("", false);
                    return false;
                }

                StartProgressDialog("", false);
                return false;
            }

            StartProgressDialog("", false);
            return false;
        }

        /// <summary>
        /// Builds the leave-entry request from the form and returns the server's reply string. The
        /// reason is trimmed and null becomes empty. The apply date is today's local date in the
        /// same day, month and year form.
        /// </summary>
        private async Task<string> IULeaveEntry()
        {
            int EmpId2 = 0;
            if (sharedPref.USERTYPE == "EMPLOYEE" || sharedPref.USERTYPE == "HOD" || sharedPref.USERTYPE == "RECOMMEND") {
                EmpId2 = Convert.ToInt32(sharedPref.EMPID);
            }

            string fromDate = DatePickerLeaveFrom.Date.Day + " " + DatePickerLeaveFrom.Date.ToString("MMM") + " " + DatePickerLeaveFrom.Date.Year;
            string toDate = DatePickerLeaveTo.Date.Day + " " + DatePickerLeaveTo.Date.ToString("MMM") + " " + DatePickerLeaveTo.Date.Year;
            string applyDate = DateTime.Now.Day + " " + DateTime.Now.ToString("MMM") + " " + DateTime.Now.Year;
            string reasons = (EdittextLeaveReason.Text ?? string.Empty).Trim();
            int LeaveCode = Convert.ToInt32(ddleavetypeslecteditemval);
            double totalDays = Convert.ToDouble(totalno_ofdays);
            string Reviser = sharedPref.USERID.ToString();
            string Fyear = sharedPref.Fyear.ToString();
            int leaveFromNum;
            // Half-day choices that are zero or negative are sent as 0.
            if (spinleavedayfromselectedval > 0) {
                leaveFromNum = spinleavedayfromselectedval;
            } else {
                leaveFromNum = 0;
            }

            int leaveToNum;
            if (spinleavedaytoselectedval > 0) {
                leaveToNum = spinleavedaytoselectedval;
            } else {
                leaveToNum = 0;
            }

            string OutdoorInTimeTemp = "";
            string OutdoorOutTimeTemp = "";
            // Only when the part of the selected leave type text before the first ':' is "OD" are
            // the outdoor in and out times sent; otherwise both go as empty strings.
            if (spinnerLeaveLeaveType.SelectedItem.ToString().Split(':')[0] == "OD") {
                OutdoorInTimeTemp = OutdoorInTime;
                OutdoorOutTimeTemp = OutdoorOutTime;
            }

            return await apl.LeaveEntry_IULeaveEntry(EmpId2, Fyear, LeaveCode, fromDate, toDate, totalDays, leaveFromNum, leaveToNum, applyDate, Reviser, reasons, OutdoorInTimeTemp, OutdoorOutTimeTemp);
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it: empLeaveEntryData and the cache update
        /// later, and only if the call returns non-null.
        /// </summary>
        private async void GetLeaveEntry(int EmpID)
        {
            ObservableCollection<objGetEmployeeReturn> gelc = await apl.GetLeaveEntry(Convert.ToString(EmpID), Convert.ToString(sharedPref.Fyear));
            if (gelc != null) {
                empLeaveEntryData = gelc;
                sharedPref.setjsonEmpLeaveEntryList(JsonConvert.SerializeObject(empLeaveEntryData));
            }
        }

        /// <summary>
        /// Checks the form in order and stops at the first failure. Only the leave-type check uses
        /// a modal alert; later checks show an inline error. An empty total-days text fails without
        /// any message.
        /// </summary>
        private async Task<bool> IsValidData()
        {
            if (spinnerLeaveLeaveType.SelectedIndex == 0) {
                await DisplayAlert("Error", "Please Select a Leave Type", "OK");
                return false;
            }

            if (string.IsNullOrEmpty(TextviewTotalnoofdays.Text.ToString())) {
                return false;
            }

            if (!CheckDate(Convert.ToString(DatePickerLeaveFrom.Date))) {
                DisplayError("Please Select From Date", isshow: true);
                return false;
            }

            if (!CheckDate(Convert.ToString(DatePickerLeaveTo.Date))) {
                DisplayError("Please Select To Date", isshow: true);
                return false;
            }

            List<objGetEmployeeReturn> leavecodes = JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(sharedPref.serializedddlLeave);
            // The server checks the chosen leave code against the cached leave codes; any
            // non-empty string it returns is shown and fails the check.
            string leaveRequestError = await apl.applyleaverequest1(ddleavetypeslecteditemval, leavecodes);
            if (!string.IsNullOrEmpty(leaveRequestError)) {
                DisplayError(leaveRequestError, isshow: true);
                return false;
            }

            string Spintext = spinleavetypeselectedvalname;
            // The first two characters of the leave type name pick the rules below ("OH", "CO"); a
            // name shorter than two characters makes Substring throw.
            Spintext = Spintext.Substring(0, 2);
            double totalDays = Convert.ToDouble(totalno_ofdays.Trim());
            // A reason is required for every leave type except optional holiday ("OH").
            if (string.IsNullOrEmpty(EdittextLeaveReason.Text) && Spintext != "OH") {
                DisplayError("Please Enter a Reason Before Applying Leave", isshow: true);
                return false;
            }

            if (_empCompOffList != null && _empCompOffList.Count > 0) {
                // When the employee has comp-off rows, this reloads _selectedEmpCompOffList from
                // sharedPref; IUCoffAvail and coffdayscal read this field. A comp-off ("CO") leave
                // with an empty selection fails, but a null selection passes this check.
                _selectedEmpCompOffList = JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(sharedPref.serializedSelectedCompoffDate);
                if (_selectedEmpCompOffList != null && _selectedEmpCompOffList.Count == 0 && Spintext == "CO") {
                    DisplayError("Error In loading Comp off list", isshow: true);
                    return false;
                }
            }

            if (Spintext == "OH") {
                if (spinnerOptionalLeave.SelectedIndex > 0) {
                    // Both dates are formatted as dd-MMM-yyyy, so time parts are ignored and only
                    // the calendar day must match.
                    string dt = DatePickerLeaveFrom.Date.ToString("dd-MMM-yyyy");
                    string pickDate = Convert.ToDateTime(spinOptionalLeave).ToString("dd-MMM-yyyy");
                    if (dt != pickDate) {
                        DisplayError("Optional holiday date should be same with application date", isshow: true);
                        return false;
                    }
                } else {
                    DisplayError("Optional holiday should be selected", isshow: true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the unused comp-off days over the selected rows. Each row's match uses substring
        /// search on CoDate, and SingleOrDefault throws if more than one row matches.
        /// </summary>
        public double coffdayscal()
        {
            double numberOfDays = 0.0;
            numberOfDays = 0.0;
            double availdayssum = 0.0;
            double totalnumberOfDays = Convert.ToDouble(totalno_ofdays);
            // Adds Days less AvailDays for each selected row. For example, rows (Days 1, Avail 0.5)
            // and (Days 1, Avail 0) give 0.5, then 0.5 + 1 − 0 = 1.5.
            foreach (objGetEmployeeReturn row in _empCompOffList) {
                bool isSelected = _selectedEmpCompOffList.Any((objGetEmployeeReturn x) => x.CoDate.Contains(row.CoDate));
                string strDays = row.Days;
                string strAvailDays = row.AvailDays;
                if (isSelected) {
                    strDays = _empCompOffList.Where((objGetEmployeeReturn a) => a.CoDate.Contains(row.CoDate)).Select((objGetEmployeeReturn a) => a.Days).SingleOrDefault();
                    strAvailDays = _empCompOffList.Where((objGetEmployeeReturn a) => a.CoDate.Contains(row.CoDate)).Select((objGetEmployeeReturn a) => a.AvailDays).SingleOrDefault();
                    // The limit is checked before a row is added, so the last row can push the
                    // total past the request. Example: 1 day requested and rows with 1 day left
                    // each give 1 after the first row (not > 1) and then 2. If 0.5 days are
                    // requested, the second row finds 1 > 0.5 and the method returns 0.
                    if (numberOfDays > totalnumberOfDays) {
                        return 0.0;
                    }

                    availdayssum += Convert.ToDouble(strAvailDays);
                    numberOfDays += Convert.ToDouble(strDays);
                    numberOfDays -= Convert.ToDouble(strAvailDays);
                }
            }

            return numberOfDays;
        }

        /// <summary>
        /// Acts only when the Leaveduration flag is set. It puts the leave type back on its first
        /// item, clears the flag, shows the outdoor-duty and reason sections again and re-enables
        /// the optional-leave picker.
        /// </summary>
        private void ResetLeaveParameter()
        {
            if (sharedPref.Leaveduration && spinnerLeaveLeaveType != null) {
                spinnerLeaveLeaveType.SelectedIndex = 0;
                sharedPref.SetLeaveduration(false);
                StackLayoutForOutdoorDuty.IsVisible = true;
                StackLayoutReasonSection.IsVisible = true;
                spinnerOptionalLeave.IsEnabled = true;
            }
        }

        /// <summary>
        /// Checks the date range and half-day choices, shows the first error found and moves focus
        /// to the field concerned. Convert.ToDateTime throws if a non-empty date string cannot be
        /// parsed.
        /// </summary>
        private bool IsValidLeaveDuration(string datefrom, string dateTo, string dayfrom, string dayto)
        {
            if (string.IsNullOrEmpty(datefrom)) {
                DisplayError("'From Date' Is not set", isshow: true);
                DatePickerLeaveFrom.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(dateTo)) {
                DisplayError("'To Date' Is not set", isshow: true);
                DatePickerLeaveTo.Focus();
                return false;
            }

            if (Convert.ToDateTime(datefrom.Trim()) > Convert.ToDateTime(dateTo.Trim())) {
                DisplayError("'To Date' Should be Greater Than 'From Date'", isshow: true);
                DatePickerLeaveFrom.Focus();
                return false;
            }

            // On a single date, only matching pairs pass among the three listed values: Full
            // Day/Full Day, First Half/First Half and Second Half/Second Half. Every mixed pair is
            // rejected.
            if (datefrom.Trim() == dateTo.Trim()) {
                if (dayfrom == "Full Day" && dayto == "First Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "Full Day" && dayto == "Second Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "First Half" && dayto == "Second Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "Second Half" && dayto == "First Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "First Half" && dayto == "Full Day") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "Second Half" && dayto == "Full Day") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }
            }

            // Over more than one date, the from day must be Full Day or Second Half and the to day
            // must be Full Day or First Half. Every other pair of these values is rejected.
            if (Convert.ToDateTime(datefrom.Trim()) < Convert.ToDateTime(dateTo.Trim())) {
                if (dayfrom == "Full Day" && dayto == "Second Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "First Half" && dayto == "Second Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "First Half" && dayto == "First Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "Second Half" && dayto == "Second Half") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }

                if (dayfrom == "First Half" && dayto == "Full Day") {
                    DisplayError("Invalid Day Date Selection", isshow: true);
                    spinnerLeaveFrom.Focus();
                    return false;
                }
            }

            // Clears any earlier error message once every check has passed.
            DisplayError("", isshow: false);
            return true;
        }
    }
}
