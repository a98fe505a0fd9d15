/*
 * Backs the login screen. The view binds UserId, Password and the display flags, assigns the
 * Action callbacks, and invokes SubmitCommand, which runs OnSubmit. The constructor uses
 * App.ActivateMobileVerification and stored preferences to decide whether the user id is prefilled
 * and locked. OnSubmit requires both fields and sends them to applogic.ValidateLogin. It sorts the
 * returned string by whether it contains "true" or "false", and on success it calls
 * StartNavigationToDashboard. The login button is disabled during validation and re-enabled on
 * every path that follows the call.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SmartLMS.Helper;
using Newtonsoft.Json;
using SmartMISDAL;

namespace SmartLMS.ViewModels
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        public Action DisplayInvalidLoginPrompt;
        public Action DisplayMessageOnSuccess;
        public Action DisplayMessageOnFail;
        /// <summary>
        /// OnSubmit invokes this without a null check, so the view must assign it before
        /// submitting; an unassigned one throws inside the inner try and is shown as "Error on
        /// Login Validation".
        /// </summary>
        public Action StartNavigationToDashboard;
        private string userId;
        private string password;
        private bool _isBusy;
        private bool _showmessage;
        private bool _loginBtnIsEnabled;
        private bool _loginUserIsEnabled;
        private bool _ShowForgotPassword;

        /// <summary>
        /// OnSubmit builds the credentials from the backing fields userId and password, which
        /// always hold the values last set through these properties.
        /// </summary>
        public string UserId
        {
            get { return userId; }
            set
            {
                userId = value;
                OnPropertyChanged("UserId");
            }
        }

        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public bool ShowMessage
        {
            get { return _showmessage; }
            protected set
            {
                _showmessage = value;
                OnPropertyChanged("ShowMessage");
            }
        }
        public bool LoginBtnIsEnabled
        {
            get { return _loginBtnIsEnabled; }
            set
            {
                _loginBtnIsEnabled = value;
                OnPropertyChanged("LoginBtnIsEnabled");
            }
        }
        /// <summary>
        /// Bound to whether the user id entry can be edited; the constructor sets it false when a
        /// stored login id is prefilled.
        /// </summary>
        public bool LoginUserIsEnabled
        {
            get { return _loginUserIsEnabled; }
            set
            {
                _loginUserIsEnabled = value;
                OnPropertyChanged("LoginUserIsEnabled");
            }
        }

        public bool ShowForgotPassword
        {
            get { return _ShowForgotPassword; }
            set
            {
                _ShowForgotPassword = value;
                OnPropertyChanged("ShowForgotPassword");
            }
        }

        public ICommand SubmitCommand { protected set; get; }

        Helper.SharedPreferenceHelperClass sharedPref = new Helper.SharedPreferenceHelperClass();
        Helper.AppComLogic applogic = new Helper.AppComLogic();

        /// <summary>
        /// With mobile verification on, the id is prefilled and locked, and forgot-password shown,
        /// only for a configured device with a stored login id; otherwise LoginUserIsEnabled and
        /// ShowForgotPassword keep their default false.
        /// </summary>
        public LoginViewModel()
        {
            InitializeSubmitCommand();
            // Enabled up front in both branches below, so the first submit is always possible.
            LoginBtnIsEnabled = true;

            if (App.ActivateMobileVerification)
            {
                //check if user is already configured, then auto fill username for normal login (dont ask for auto login)
                if (sharedPref.MobileConfigured && !string.IsNullOrEmpty(sharedPref.LOGINID))
                {
                    UserId = sharedPref.LOGINID;
                    LoginUserIsEnabled = false;
                    ShowForgotPassword = true;
                }
            }
            else
            {
                //if its 'false'
                LoginUserIsEnabled = true;
                ShowForgotPassword = false;
            }
        }


        private void InitializeSubmitCommand()
        {
            SubmitCommand = new Command(async () => await OnSubmit());
        }

        private string _finalResult;

        public string FinalResult
        {
            get { return _finalResult; }
            protected set
            {
                // Notifies only on a real change; OnSubmit clears the text to empty first so a
                // repeated identical message still refreshes the view.
                if (_finalResult != value)
                {
                    _finalResult = value;
                    OnPropertyChanged("FinalResult");
                }
            }
        }

        public async Task OnSubmit()
        {
            FinalResult = "";
            ShowMessage = false;
            // Both fields must be non-empty; otherwise no request is made and the button and busy
            // state are left untouched.
            if (!string.IsNullOrEmpty(UserId) && !string.IsNullOrEmpty(Password))
            {
                LoginBtnIsEnabled = false;
                IsBusy = true;
                FinalResult = "Connecting & Authenticating";
                ShowMessage = true;

                try
                {
                    UserManagement credentials = new UserManagement { LoginId = userId, PWord = password };
                    string validLogin = await applogic.ValidateLogin(credentials);

                    // Sorted by substring: "true" is tested first, so a reply containing both
                    // words counts as success, a reply with neither is shown verbatim, and a null
                    // reply throws into the outer catch.
                    if (validLogin.Contains("true"))
                    {
                        bool canproceed = true;
                        try
                        {                          
                            if (canproceed)
                            {
                                FinalResult = " SuccessFully logged in... please wait ";
                                ShowMessage = true;
                                StartNavigationToDashboard();
                            }
                            else
                            {
                                sharedPref.clearUserSpecificPreferences();
                                FinalResult = "Invalid Credentials :: Device not registered / login using new password";
                                ShowMessage = true;
                            }
                        }
                        catch (Exception e)
                        {
                            FinalResult = "Error on Login Validation :" + e.Message;
                            ShowMessage = true;
                        }
                    }
                    else if (validLogin.Contains("false"))
                    {
                        FinalResult = " Invalid Credentials ";
                        ShowMessage = true;
                    }
                    else
                    {
                        FinalResult = validLogin;
                        ShowMessage = true;
                    }
                    // Re-enabled here for the success, invalid and verbatim outcomes; the outer
                    // catch does the same for exceptions.
                    LoginBtnIsEnabled = true;
                }
                catch (Exception e)
                {
                    // Appends to the current text, so the result reads "Connecting &
                    // Authenticating Error : " followed by the exception's full ToString output,
                    // type and stack trace included.
                    FinalResult = FinalResult + " Error : " + Convert.ToString(e);
                    ShowMessage = true;
                    LoginBtnIsEnabled = true;
                }
                // Runs after both the normal path and the outer catch, so the busy indicator is
                // cleared whenever validation was attempted.
                IsBusy = false;
            }
            else
            {
                FinalResult = "Please fill in User Id / Password";
                ShowMessage = true;
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached; names passed in must match the property
        /// names exactly for bindings to update.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
