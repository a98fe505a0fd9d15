/*
 * Keeps the app's session state in Xamarin.Essentials storage: most values go to Preferences, and
 * the two passwords go to SecureStorage. Each property setter writes straight through to a fixed
 * key, and each getter reads that key back, so all instances share one state and it survives an
 * app restart. SetSharedPreferences fills the session from a login JSON response. The small Set
 * methods store time-card, leave and comp-off strings that screens hand to one another between
 * pages. clearUserSpecificPreferences and clearPreferences wipe both stores; the first then writes
 * back the login id and the configured flag.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;

namespace SmartLMS.Helper
{
    /// <summary>
    /// Keeps the signed-in user's session, menu rights, mail settings and in-progress leave data in
    /// device storage. Every getter reads storage directly, so separate instances see the same
    /// values, and values survive an app restart. The private backing fields are written but never
    /// read.
    /// </summary>
    public class SharedPreferenceHelperClass
    {
        /// <summary>
        /// No getter falls back to these fields, so assigning one directly changes nothing that
        /// callers read; only the property setters reach storage.
        /// </summary>
        private string _LoginId, _Password, _empid, _JoinDate, _UserType, _Designation, _UserId, _EmpName, _HREmailId;
        private string _FromDate, _ToDate, _Subempid, _SubempNameForDisplay, _LeaveEmpName, _LeaveRecommendName, _LeaveHodName, _topmonthfromparam, _LeaveReason;
        private string _serializedddlLeave, _serializedEmpYearLeave, _serializedEmpCompOffList, _serializedEmpLeaveEntryList, _Employee, _serializedSelectedCompoffDate,
            _serializedempLeaveEntryData, _gvRefresh, _ModuleName, _serializedEmpRegularizedManualEntryList, _TranType, _spunch;
        private string _OTP, _EMailId,_MobileRegistrationStage;
        private string _SYSTEMTYPE, _logintype,_EMPLOYEEMENULIST;
        private string _SMPTPSERVER, _FROMEMAIL, _USERNAME, _PWD;
        private bool _IsDateTimeSetByForEmp, _IsSubEmpForTimeCardEnabled, _Leaveduration,
            _MENULEAVEAPPLICATION, _MENURECLEAVEAPPROVAL, _MENUHODLEAVEAPPROVAL,
            _MENUREGULARIZATIONAPPLICATION, _MENURECREGULARIZATIONAPPROVAL,
            _MENUHODREGULARIZATIONAPPROVAL, _MobileConfigured, _InOTPPage, _InPasswordChanged,_MENUGEOFENCE,_MENUGEOTAG;
        /// <summary>
        /// The storage default for this field's property is 0, read back when no financial year has
        /// been stored yet.
        /// </summary>
        private int _Fyear;
        private double _setCoDay;
        private bool _IsAutoFence, _IsFenceCheckIn, _IsRegularCheckIn;

        /// <summary>
        /// The storage key strings are the persisted contract. Renaming a key silently drops what
        /// is already stored on installed devices. Several keys differ from their property names
        /// ("_FromDate", "EnableDate", "EnableSubempid", "fYear", "FROMEMAIL", "USERNAME", "PWD"),
        /// so change the property and the key independently.
        /// </summary>
        public string OTP
        {
            // The "?? string.Empty" lets callers treat the result as non-null without checking.
            get { return Preferences.Get("OTP", string.Empty) ?? string.Empty; }
            set
            {
                _OTP = value;
                Preferences.Set("OTP", value);
            }
        }
        /// <summary>
        /// Stored under the key "EMailId", which matches the property name, with the same
        /// empty-string fallback as OTP.
        /// </summary>
        public string EMailId
        {
            get { return Preferences.Get("EMailId", string.Empty) ?? string.Empty; }
            set
            {
                _EMailId = value;
                Preferences.Set("EMailId", value);
            }
        }


        /// <summary>
        /// Unlike the getters that end in "?? string.Empty", this getter and the other plain string
        /// getters below pass on whatever Preferences.Get returns, with no null fallback of their
        /// own.
        /// </summary>
        public string LOGINID
        {
            get { return Preferences.Get("LoginId", string.Empty); }
            set
            {
                _LoginId = value;
                Preferences.Set("LoginId", value);
            }
        }
        /// <summary>
        /// Written by callers outside SetSharedPreferences, which never touches this key.
        /// clearUserSpecificPreferences removes it along with everything else except the login id.
        /// </summary>
        public string LOGINTYPE
        {
            get { return Preferences.Get("LOGINTYPE", string.Empty); }
            set
            {
                _logintype = value;
                Preferences.Set("LOGINTYPE", value);
            }
        }
        /// <summary>
        /// Like LOGINTYPE, SetSharedPreferences does not set this, so it keeps its last value
        /// across logins until one of the clear methods runs.
        /// </summary>
        public string SYSTEMTYPE
        {
            get { return Preferences.Get("SYSTEMTYPE", string.Empty); }
            set
            {
                _SYSTEMTYPE = value;
                Preferences.Set("SYSTEMTYPE", value);
            }
        }
        /// <summary>
        /// SetSharedPreferences stores the server's EMPLOYEEMENULIST field here as one raw string,
        /// without parsing it.
        /// </summary>
        public string EMPLOYEEMENULIST
        {
            get { return Preferences.Get("EMPLOYEEMENULIST", string.Empty); }
            set
            {
                _EMPLOYEEMENULIST = value;
                Preferences.Set("EMPLOYEEMENULIST", value);
            }
        }
        public string Password
        {
            // The password goes to SecureStorage rather than Preferences. The call blocks the
            // calling thread until the platform store answers.
            get { return GetSecure("Password"); }
            set
            {
                _Password = value;
                SetSecure("Password", value);
            }
        }
        /// <summary>
        /// The key is the lower-case "empid", not "EMPID", so rename neither the key nor the
        /// property without the other.
        /// </summary>
        public string EMPID
        {
            get { return Preferences.Get("empid", string.Empty) ?? string.Empty; }
            set
            {
                _empid = value;
                Preferences.Set("empid", value);
            }
        }
        public string JOINDATE
        {
            get { return Preferences.Get("JoinDate", string.Empty) ?? string.Empty; }
            set
            {
                _JoinDate = value;
                Preferences.Set("JoinDate", value);
            }
        }
        public string USERTYPE
        {
            get { return Preferences.Get("UserType", string.Empty) ?? string.Empty; }
            set
            {
                _UserType = value;
                Preferences.Set("UserType", value);
            }
        }
        public string DESIGNATION
        {
            get { return Preferences.Get("Designation", string.Empty) ?? string.Empty; }
            set
            {
                _Designation = value;
                Preferences.Set("Designation", value);
            }
        }
        public string USERID
        {
            get { return Preferences.Get("UserId", string.Empty) ?? string.Empty; }
            set
            {
                _UserId = value;
                Preferences.Set("UserId", value);
            }
        }

        public string EMPNAME
        {
            get { return Preferences.Get("EmpName", string.Empty) ?? string.Empty; }
            set
            {
                _EmpName = value;
                Preferences.Set("EmpName", value);
            }
        }
        /// <summary>
        /// Reads false on a fresh install or after clearPreferences. Within this class, only
        /// clearUserSpecificPreferences sets it to true.
        /// </summary>
        public bool MobileConfigured
        {
            get { return Preferences.Get("MobileConfigured", false); }
            set
            {
                _MobileConfigured = value;
                Preferences.Set("MobileConfigured", value);
            }
        }
        /// <summary>
        /// Defaults to false when the key has never been written or has been cleared.
        /// </summary>
        public bool InOTPPage
        {
            get { return Preferences.Get("InOTPPage", false); }
            set
            {
                _InOTPPage = value;
                Preferences.Set("InOTPPage", value);
            }
        }
        /// <summary>
        /// Same false default as InOTPPage; both clear methods reset it, because neither writes it
        /// back.
        /// </summary>
        public bool InPasswordChanged
        {
            get { return Preferences.Get("InPasswordChanged", false); }
            set
            {
                _InPasswordChanged = value;
                Preferences.Set("InPasswordChanged", value);
            }
        }
        /// <summary>
        /// An empty string means no stage is stored, which is the state after either clear method.
        /// </summary>
        public string MobileRegistrationStage
        {
            get { return Preferences.Get("MobileRegistrationStage", string.Empty) ?? string.Empty; }
            set
            {
                _MobileRegistrationStage = value;
                Preferences.Set("MobileRegistrationStage", value);
            }
        }
        /// <summary>
        /// The key keeps the spelling "SMPTPSERVER", and SetSharedPreferences reads a JSON field
        /// with the same spelling.
        /// </summary>
        public string SMPTPSERVER
        {
            get
            {
                return Preferences.Get("SMPTPSERVER", string.Empty) ?? string.Empty;
            }
            set
            {
                _SMPTPSERVER = value;
                Preferences.Set("SMPTPSERVER", value);
            }
        }
        /// <summary>
        /// The property is named SMTPFROMEMAIL but the key is "FROMEMAIL", which is also the JSON
        /// field name used at login.
        /// </summary>
        public string SMTPFROMEMAIL
        {
            get { return Preferences.Get("FROMEMAIL", string.Empty) ?? string.Empty; }
            set
            {
                _FROMEMAIL = value;
                Preferences.Set("FROMEMAIL", value);
            }
        }
        public string SMTPUSERNAME
        {
            get { return Preferences.Get("USERNAME", string.Empty) ?? string.Empty; }
            set
            {
                _USERNAME = value;
                Preferences.Set("USERNAME", value);
            }
        }
        public string SMTPPWD
        {
            // Like Password, this goes through GetSecure, under the key "PWD", so a plain "PWD"
            // entry left in Preferences is moved into SecureStorage the first time it is read.
            get { return GetSecure("PWD"); }
            set
            {
                _PWD = value;
                SetSecure("PWD", value);
            }
        }

        /// <summary>
        /// Reads a secret synchronously from SecureStorage. If the secret is absent there but a
        /// plain Preferences entry with the same key exists, that value is copied into
        /// SecureStorage. SetSecure then removes the plain copy, so the migration happens once per
        /// key. Returns an empty string, never null, when neither store has the key.
        /// </summary>
        private static string GetSecure(string key)
        {
            // GetAwaiter().GetResult() blocks until the platform store answers, and it rethrows
            // the task's own exception rather than wrapping it in an AggregateException.
            var value = SecureStorage.GetAsync(key).GetAwaiter().GetResult();
            // A null result means SecureStorage has no entry for the key. Example: SecureStorage
            // has no "Password" but Preferences holds "abc"; value becomes "abc" and SetSecure
            // moves it, so the next call finds it in SecureStorage and skips this branch.
            if (value == null && Preferences.ContainsKey(key))
            {
                // ContainsKey has just returned true, so the empty-string default here only
                // applies if the entry disappears between the two calls.
                value = Preferences.Get(key, string.Empty);
                SetSecure(key, value);
            }
            return value ?? string.Empty;
        }

        private static void SetSecure(string key, string value)
        {
            // The plain copy is removed first, so even a null write leaves no readable value in
            // Preferences.
            Preferences.Remove(key);
            // A null value deletes the secure entry instead of storing it, so a later read returns
            // an empty string.
            if (value == null)
                SecureStorage.Remove(key);
            else
                SecureStorage.SetAsync(key, value).GetAwaiter().GetResult();
        }
        /// <summary>
        /// Each menu flag reads false until SetSharedPreferences stores it, and again after either
        /// clear method.
        /// </summary>
        public bool MENULEAVEAPPLICATION
        {
            get { return Preferences.Get("MENULEAVEAPPLICATION", false); }
            set
            {
                _MENULEAVEAPPLICATION = value;
                Preferences.Set("MENULEAVEAPPLICATION", value);
            }
        }
        public bool MENURECLEAVEAPPROVAL
        {
            get { return Preferences.Get("MENURECLEAVEAPPROVAL", false); }
            set
            {
                _MENURECLEAVEAPPROVAL = value;
                Preferences.Set("MENURECLEAVEAPPROVAL", value);
            }
        }
        public bool MENUHODLEAVEAPPROVAL
        {
            get { return Preferences.Get("MENUHODLEAVEAPPROVAL", false); }
            set
            {
                _MENUHODLEAVEAPPROVAL = value;
                Preferences.Set("MENUHODLEAVEAPPROVAL", value);
            }
        }
        public bool MENUREGULARIZATIONAPPLICATION
        {
            get { return Preferences.Get("MENUREGULARIZATIONAPPLICATION", false); }
            set
            {
                _MENUREGULARIZATIONAPPLICATION = value;
                Preferences.Set("MENUREGULARIZATIONAPPLICATION", value);
            }
        }
        public bool MENURECREGULARIZATIONAPPROVAL
        {
            get { return Preferences.Get("MENURECREGULARIZATIONAPPROVAL", false); }
            set
            {
                _MENURECREGULARIZATIONAPPROVAL = value;
                Preferences.Set("MENURECREGULARIZATIONAPPROVAL", value);
            }
        }
        public bool MENUHODREGULARIZATIONAPPROVAL
        {
            get { return Preferences.Get("MENUHODREGULARIZATIONAPPROVAL", false); }
            set
            {
                _MENUHODREGULARIZATIONAPPROVAL = value;
                Preferences.Set("MENUHODREGULARIZATIONAPPROVAL", value);
            }
        }
        /// <summary>
        /// Filled by the stricter branch in SetSharedPreferences, which also maps an empty-string
        /// JSON value to false.
        /// </summary>
        public bool MENUGEOFENCE
        {
            get { return Preferences.Get("MENUGEOFENCE", false); }
            set
            {
                _MENUGEOFENCE = value;
                Preferences.Set("MENUGEOFENCE", value);
            }
        }
        public bool MENUGEOTAG
        {
            get { return Preferences.Get("MENUGEOTAG", false); }
            set
            {
                _MENUGEOTAG = value;
                Preferences.Set("MENUGEOTAG", value);
            }
        }
        /// <summary>
        /// The key keeps its leading underscore ("_FromDate"); SetDateTimeForTimecard writes it
        /// together with ToDate and the enable flag.
        /// </summary>
        public string FromDate
        {
            get { return Preferences.Get("_FromDate", string.Empty) ?? string.Empty; }
            set
            {
                _FromDate = value;
                Preferences.Set("_FromDate", value);
            }
        }

        public string ToDate
        {
            get { return Preferences.Get("_ToDate", string.Empty) ?? string.Empty; }
            set
            {
                _ToDate = value;
                Preferences.Set("_ToDate", value);
            }
        }

        /// <summary>
        /// Stored under "EnableDate", so any other code that reads that key sees this flag.
        /// </summary>
        public bool IsDateTimeSetByForEmp
        {
            get { return Preferences.Get("EnableDate", false); }
            set
            {
                _IsDateTimeSetByForEmp = value;
                Preferences.Set("EnableDate", value);
            }
        }

        /// <summary>
        /// SetSubEmpData writes this together with IsSubEmpForTimeCardEnabled; assigning it alone
        /// leaves the flag unchanged.
        /// </summary>
        public string Subempid
        {
            get { return Preferences.Get("Subempid", string.Empty) ?? string.Empty; }
            set
            {
                _Subempid = value;
                Preferences.Set("Subempid", value);
            }
        }

        /// <summary>
        /// Stored under "EnableSubempid"; it defaults to false after a clear.
        /// </summary>
        public bool IsSubEmpForTimeCardEnabled
        {
            get { return Preferences.Get("EnableSubempid", false); }
            set
            {
                _IsSubEmpForTimeCardEnabled = value;
                Preferences.Set("EnableSubempid", value);
            }
        }

        /// <summary>
        /// The key "SubempNameForDisplay" differs in casing from the property name; keep the key
        /// exactly as written.
        /// </summary>
        public string SubEmpNameForDisplay
        {
            get { return Preferences.Get("SubempNameForDisplay", string.Empty); }
            set
            {
                _SubempNameForDisplay = value;
                Preferences.Set("SubempNameForDisplay", value);
            }
        }

        /// <summary>
        /// Stored as an int under "fYear" and read with a default of 0, so 0 means no year has been
        /// set.
        /// </summary>
        public int Fyear
        {
            get { return Preferences.Get("fYear", 0); }
            set
            {
                _Fyear = value;
                Preferences.Set("fYear", value);
            }
        }

        public string LeaveEmpName
        {
            get { return Preferences.Get("LeaveEmpName", string.Empty); }
            set
            {
                _LeaveEmpName = value;
                Preferences.Set("LeaveEmpName", value);
            }
        }

        public string LeaveRecommendName
        {
            get { return Preferences.Get("LeaveRecommendName", string.Empty); }
            set
            {
                _LeaveRecommendName = value;
                Preferences.Set("LeaveRecommendName", value);
            }
        }

        public string LeaveHodName
        {
            get { return Preferences.Get("LeaveHodName", string.Empty); }
            set
            {
                _LeaveHodName = value;
                Preferences.Set("LeaveHodName", value);
            }
        }

        public string Topmonthfromparam
        {
            get { return Preferences.Get("topmonthfromparam", string.Empty); }
            set
            {
                _topmonthfromparam = value;
                Preferences.Set("topmonthfromparam", value);
            }
        }

        /// <summary>
        /// Reads false if never set. SetLeaveduration is the method wrapper that writes it.
        /// </summary>
        public bool Leaveduration
        {
            get { return Preferences.Get("Leaveduration", false); }
            set
            {
                _Leaveduration = value;
                Preferences.Set("Leaveduration", value);
            }
        }

        /// <summary>
        /// SetLeaveReasonTable writes this property, so the stored string is whatever that method's
        /// caller passes as the reason table.
        /// </summary>
        public string LeaveReason
        {
            get { return Preferences.Get("LeaveReason", string.Empty); }
            set
            {
                _LeaveReason = value;
                Preferences.Set("LeaveReason", value);
            }
        }

        /// <summary>
        /// setJsonddleave writes this key, and the getter returns the string unchanged; any parsing
        /// is left to the caller.
        /// </summary>
        public string serializedddlLeave
        {
            get { return Preferences.Get("serializedddlLeave", string.Empty); }
            set
            {
                _serializedddlLeave = value;
                Preferences.Set("serializedddlLeave", value);
            }
        }

        /// <summary>
        /// The property and key use "FinancialYear", while the backing field is
        /// _serializedEmpYearLeave; only the key matters for stored data.
        /// </summary>
        public string serializedEmpFinancialYearLeave
        {
            get { return Preferences.Get("serializedEmpFinancialYearLeave", string.Empty); }
            set
            {
                _serializedEmpYearLeave = value;
                Preferences.Set("serializedEmpFinancialYearLeave", value);
            }
        }
        public string serializedEmpCompOffList
        {
            get { return Preferences.Get("serializedEmpCompOffList", string.Empty); }
            set
            {
                _serializedEmpCompOffList = value;
                Preferences.Set("serializedEmpCompOffList", value);
            }
        }

        public string serializedEmpLeaveEntryList
        {
            get { return Preferences.Get("serializedEmpLeaveEntryList", string.Empty); }
            set
            {
                _serializedEmpLeaveEntryList = value;
                Preferences.Set("serializedEmpLeaveEntryList", value);
            }
        }

        /// <summary>
        /// Written through setjsonEmpRegularizedManualEntry, whose parameter name is singular while
        /// the key ends in "List".
        /// </summary>
        public string serializedEmpRegularizedManualEntryList
        {
            get { return Preferences.Get("serializedEmpRegularizedManualEntryList", string.Empty); }
            set
            {
                _serializedEmpRegularizedManualEntryList = value;
                Preferences.Set("serializedEmpRegularizedManualEntryList", value);
            }
        }
        /// <summary>
        /// Has no wrapper method in this class; callers assign the property directly.
        /// </summary>
        public string Employee
        {
            get { return Preferences.Get("Employee", string.Empty); }
            set
            {
                _Employee = value;
                Preferences.Set("Employee", value);
            }
        }

        /// <summary>
        /// Written through setSelectedCompOffListFromFragment, which must qualify the name with
        /// "this." to reach this property.
        /// </summary>
        public string serializedSelectedCompoffDate
        {
            get { return Preferences.Get("serializedSelectedCompoffDate", string.Empty); }
            set
            {
                _serializedSelectedCompoffDate = value;
                Preferences.Set("serializedSelectedCompoffDate", value);
            }
        }

        /// <summary>
        /// The double is kept as a string, and both directions use the invariant culture, so 1.5 is
        /// stored as "1.5" and reads back as 1.5 whatever the device culture is.
        /// </summary>
        public double setCoDay
        {
            get
            {
                string storedCoDay = Preferences.Get("setCoDay", string.Empty);
                if (!string.IsNullOrEmpty(storedCoDay))
                    return Convert.ToDouble(storedCoDay, CultureInfo.InvariantCulture);
                else
                    return 0;
            }
            set
            {
                _setCoDay = value;
                // Convert.ToString with the invariant culture always uses '.' as the decimal
                // separator, which is the format the getter expects.
                Preferences.Set("setCoDay", Convert.ToString(value, CultureInfo.InvariantCulture));

            }
        }

        public string serializedempLeaveEntryData
        {
            get { return Preferences.Get("serializedempLeaveEntryData", string.Empty); }
            set
            {
                _serializedempLeaveEntryData = value;
                Preferences.Set("serializedempLeaveEntryData", value);
            }
        }

        /// <summary>
        /// Like the string properties that follow, it has no wrapper method and defaults to an
        /// empty string after a clear.
        /// </summary>
        public string gvRefresh
        {
            get { return Preferences.Get("gvRefresh", string.Empty); }
            set
            {
                _gvRefresh = value;
                Preferences.Set("gvRefresh", value);
            }
        }

        public string ModuleName
        {
            get { return Preferences.Get("ModuleName", string.Empty); }
            set
            {
                _ModuleName = value;
                Preferences.Set("ModuleName", value);
            }
        }

        /// <summary>
        /// Read and written only as a plain string here; this class does not check its value.
        /// </summary>
        public string TranType
        {
            get { return Preferences.Get("TranType", string.Empty); }
            set
            {
                _TranType = value;
                Preferences.Set("TranType", value);
            }
        }

        /// <summary>
        /// Stored under "spunch" with the same name as the property; both clear methods remove it.
        /// </summary>
        public string spunch
        {
            get { return Preferences.Get("spunch", string.Empty); }
            set
            {
                _spunch = value;
                Preferences.Set("spunch", value);
            }
        }





        /// <summary>
        /// Saves the login response plus the entered password as the current session. Each
        /// assignment writes straight to storage, so an exception partway through leaves earlier
        /// keys already updated.
        /// </summary>
        public void SetSharedPreferences(JObject json, string Pass)
        {
            // Set USER specific Preferences
            Password = Pass;
            // A missing key casts to a null string. The string getters that use "?? string.Empty"
            // turn a null read back into an empty string.
            LOGINID = (string)json["LOGINID"];
            // Each cast maps a missing JSON field to null, so a login response without a field
            // replaces the earlier stored value instead of keeping it.
            EMPID = (string)json["EMPID"];
            JOINDATE = (string)json["JOINDATE"];
            USERTYPE = (string)json["USERTYPE"];
            DESIGNATION = (string)json["DESIGNATION"];
            USERID = (string)json["USERID"];
            EMPNAME = (string)json["EMPNAME"];
            // Stored as raw text, with no check on its format.
            EMPLOYEEMENULIST = (string)json["EMPLOYEEMENULIST"];
            // A missing or null menu flag becomes false. A present flag that is not a boolean token
            // makes the cast throw.
            MENULEAVEAPPLICATION = (bool?)json["MENULEAVEAPPLICATION"] == true;
            // Comparing the nullable result with true maps both an absent field and an explicit
            // JSON null to false, while a true token gives true.
            MENURECLEAVEAPPROVAL = (bool?)json["MENURECLEAVEAPPROVAL"] == true;
            MENUHODLEAVEAPPROVAL = (bool?)json["MENUHODLEAVEAPPROVAL"] == true;
            MENUREGULARIZATIONAPPLICATION = (bool?)json["MENUREGULARIZATIONAPPLICATION"] == true;
            MENURECREGULARIZATIONAPPROVAL = (bool?)json["MENURECREGULARIZATIONAPPROVAL"] == true;
            MENUHODREGULARIZATIONAPPROVAL = (bool?)json["MENUHODREGULARIZATIONAPPROVAL"] == true;
            // For the geo menus, an empty string is also treated as false. Casting "" to bool
            // would throw.
            MENUGEOFENCE = json["MENUGEOFENCE"] != null && json["MENUGEOFENCE"].ToString() != ""? (bool)json["MENUGEOFENCE"] : false;
            MENUGEOTAG = json["MENUGEOTAG"] != null && json["MENUGEOTAG"].ToString() != "" ? (bool)json["MENUGEOTAG"] : false;
            // The JSON field name and the key share the spelling "SMPTPSERVER".
            SMPTPSERVER = (string)json["SMPTPSERVER"];
            // The server's "FROMEMAIL", "USERNAME" and "PWD" fields map onto the SMTP properties.
            // Only the password goes to secure storage.
            SMTPFROMEMAIL = (string)json["FROMEMAIL"];
            SMTPUSERNAME = (string)json["USERNAME"];
            // A null PWD field reaches SetSecure as null, which deletes both the secure entry and
            // any plain "PWD" copy.
            SMTPPWD = (string)json["PWD"];
        }

        /// <summary>
        /// Sets the time-card date range and its enable flag together, so the flag and the dates
        /// stay in step.
        /// </summary>
        public void SetDateTimeForTimecard(string fromDate, string toDate, bool enable)
        {
            // The raw strings are stored as given; this method does not parse or validate the
            // dates.
            FromDate = fromDate;
            ToDate = toDate;
            // Written last, after both dates, under the key "EnableDate".
            IsDateTimeSetByForEmp = enable;
        }

        /// <summary>
        /// Stores the subordinate employee and whether the time card applies to them, as one step.
        /// </summary>
        public void SetSubEmpData(string subempid, bool enable)
        {
            // An empty or null subempid is stored as given; the enable flag is what callers read
            // to decide whether it applies.
            Subempid = subempid;
            IsSubEmpForTimeCardEnabled = enable;
        }

        /// <summary>
        /// Thin wrapper over the property setter; like the wrappers below, it writes one key
        /// immediately.
        /// </summary>
        public void SetSubEmpNameForDisplay(string subEmpName)
        {
            SubEmpNameForDisplay = subEmpName;
        }

        /// <summary>
        /// Stores the int under "fYear"; passing 0 cannot be told apart from never having set it.
        /// </summary>
        public void SetFyear(int fYear)
        {
            Fyear = fYear;
        }

        /// <summary>
        /// The leave employee name, recommender name and HOD name are three independent keys, each
        /// set by its own method.
        /// </summary>
        public void SetLeaveEmpName(string empname)
        {
            LeaveEmpName = empname;
        }

        public void SetLeaveRecommendName(string name)
        {
            LeaveRecommendName = name;
        }

        public void SetLeaveHodName(string name)
        {
            LeaveHodName = name;
        }

        /// <summary>
        /// The method name says "Select", but it writes the Topmonthfromparam property under the
        /// key "topmonthfromparam".
        /// </summary>
        public void SetSelecttopmonthfromparam(string topmonthfromparam)
        {
            Topmonthfromparam = topmonthfromparam;
        }

        /// <summary>
        /// Overwrites the stored flag right away; there is no pending state to commit.
        /// </summary>
        public void SetLeaveduration(bool leaveduration)
        {
            Leaveduration = leaveduration;
        }

        /// <summary>
        /// The value lands in the LeaveReason key, despite "Table" in the method name.
        /// </summary>
        public void SetLeaveReasonTable(string leaveReasonTable)
        {
            LeaveReason = leaveReasonTable;
        }

        /// <summary>
        /// The parameter ends in "s" so that it does not shadow the property name it assigns.
        /// </summary>
        public void setJsonddleave(string serializedddlLeaves)
        {
            serializedddlLeave = serializedddlLeaves;
        }

        /// <summary>
        /// Same pattern: the plural parameter name avoids shadowing the property.
        /// </summary>
        public void setjsonEmpFinancialYearLeave(string serializedEmpFinancialYearLeaves)
        {
            serializedEmpFinancialYearLeave = serializedEmpFinancialYearLeaves;
        }
        /// <summary>
        /// Writes "serializedEmpCompOffList"; the selected comp-off dates go to a separate key
        /// through setSelectedCompOffListFromFragment.
        /// </summary>
        public void setjsonEmpCompOffList(string serializedEmpCompOffLists)
        {
            serializedEmpCompOffList = serializedEmpCompOffLists;
        }

        /// <summary>
        /// Writes "serializedEmpLeaveEntryList", a different key from serializedempLeaveEntryData,
        /// which has no wrapper here.
        /// </summary>
        public void setjsonEmpLeaveEntryList(string serializedEmpLeaveEntries)
        {
            serializedEmpLeaveEntryList = serializedEmpLeaveEntries;
        }

        /// <summary>
        /// Uses "this." because the parameter has the same name as the property. Without it, the
        /// parameter would be assigned to itself.
        /// </summary>
        public void setSelectedCompOffListFromFragment(string serializedSelectedCompoffDate)
        {
            this.serializedSelectedCompoffDate = serializedSelectedCompoffDate;
        }

        /// <summary>
        /// Maps the singular parameter onto the "serializedEmpRegularizedManualEntryList" key.
        /// </summary>
        public void setjsonEmpRegularizedManualEntry(string serializedEmpRegularizedManualEntry)
        {
            serializedEmpRegularizedManualEntryList = serializedEmpRegularizedManualEntry;
        }

        /// <summary>
        /// The login id is read before the stores are wiped, then written back so the login screen
        /// can prefill it. The password and SMTP password are removed along with SecureStorage.
        /// </summary>
        public void clearUserSpecificPreferences()
        {
            // Login Id to be saved. Rest of preferences are cleared.
            var LoginId = LOGINID;
            // Clear removes every key in the default Preferences store, including the menu flags,
            // the leave data and the captured login id's key.
            Preferences.Clear();
            // Preferences is already empty at this point, so a later GetSecure finds no plain copy
            // to migrate back and returns an empty string for both passwords.
            SecureStorage.RemoveAll();
            // Set after clearing so the device still counts as configured and is not sent back
            // through mobile registration.
            MobileConfigured = true;
            // Written back from the local copy, which was read before the clear, so the order of
            // these lines matters.
            LOGINID = LoginId;
        }

        /// <summary>
        /// Removes everything, including the login id and the MobileConfigured flag.
        /// </summary>
        public void clearPreferences()
        {
            // After this, MobileConfigured reads false and LOGINID reads empty, unlike after
            // clearUserSpecificPreferences.
            Preferences.Clear();
            SecureStorage.RemoveAll();
        }

    }
}
