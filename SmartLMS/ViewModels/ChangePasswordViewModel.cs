/*
 * Backs a password-change form. The view binds the three entry strings, the busy and enabled flags
 * and the status text, and invokes SubmitCommand, which runs OnSubmit. OnSubmit checks the entries
 * in a fixed order and shows the message of the first check that fails. Only when every check
 * passes does it call applogic.ChangePassword with the entered passwords and the user values held
 * in sharedPref. During that call the button is disabled and IsBusy is set, and both are restored
 * once the reply arrives.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SmartLMS.ViewModels
{
    public class ChangePasswordViewModel : INotifyPropertyChanged
    {
        private string _entryOldPassword;
        /// <summary>
        /// Bound to the old-password entry; OnSubmit rejects a null or empty value before anything
        /// is sent.
        /// </summary>
        public string entryOldPassword
        {
            get => _entryOldPassword;
            set
            {
                _entryOldPassword = value;
                OnPropertyChanged("entryOldPassword");
            }
        }

        private string _entryNewPassword;
        public string entryNewPassword
        {
            get => _entryNewPassword;
            set
            {
                _entryNewPassword = value;
                OnPropertyChanged("entryNewPassword");
            }
        }

        private string _entryconfirmNewPassword;
        public string entryconfirmNewPassword
        {
            get => _entryconfirmNewPassword;
            set
            {
                _entryconfirmNewPassword = value;
                OnPropertyChanged("entryconfirmNewPassword");
            }
        }

        private bool _showmessage;
        /// <summary>
        /// The setter is protected, so only this class decides when the status text is visible.
        /// </summary>
        public bool ShowMessage
        {
            get { return _showmessage; }
            protected set
            {
                _showmessage = value;
                OnPropertyChanged("ShowMessage");
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private bool _CPBtnIsEnabled;
        /// <summary>
        /// Set true by the constructor and cleared only while ChangePassword is awaited, which
        /// keeps a second submit from starting during a pending one.
        /// </summary>
        public bool CPBtnIsEnabled
        {
            get { return _CPBtnIsEnabled; }
            set
            {
                _CPBtnIsEnabled = value;
                OnPropertyChanged("CPBtnIsEnabled");
            }
        }

        public ICommand SubmitCommand { protected set; get; }

        /// <summary>
        /// USERTYPE, EMPID and LOGINID are read from this at the moment of submit, not captured at
        /// construction.
        /// </summary>
        Helper.SharedPreferenceHelperClass sharedPref = new Helper.SharedPreferenceHelperClass();
        Helper.AppComLogic applogic = new Helper.AppComLogic();

        public ChangePasswordViewModel()
        {
            InitializeSubmitCommand();
            CPBtnIsEnabled = true;
        }

        private void InitializeSubmitCommand()
        {
            // The command runs OnSubmit through an async lambda, so the awaited server call yields
            // instead of holding the caller.
            SubmitCommand = new Command(async () => await OnSubmit());
        }

        private string _finalResult;

        public string FinalResult
        {
            get { return _finalResult; }
            protected set
            {
                // Unlike the other setters, this notifies only on a real change; OnSubmit
                // therefore clears it to empty first, so the same message shown twice in a row
                // still refreshes the view.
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
            // The first failing check wins: with old "a", new "a" and confirm "b", the same-as-old
            // message is shown rather than the mismatch, because that comparison comes first;
            // comparisons are ordinal and case-sensitive.
            if (string.IsNullOrEmpty(entryOldPassword))
            {
                FinalResult = "Please enter your Old Password";
                ShowMessage = true;
            }else if (string.IsNullOrEmpty(entryNewPassword))
            {
                FinalResult = "Please Enter Your New Password";
                ShowMessage = true;
            }
            else if (string.IsNullOrEmpty(entryconfirmNewPassword))
            {
                FinalResult = "Please enter Confirm Your New Password";
                ShowMessage = true;
            }
            else if (entryOldPassword == entryNewPassword)
            {
                FinalResult = "New Password cannot be same as Old Password";
                ShowMessage = true;
            }
            else if (entryNewPassword != entryconfirmNewPassword)
            {
                FinalResult = "New Password Does not match";
                ShowMessage = true;
            }
            else
            {
                CPBtnIsEnabled = false;
                IsBusy = true;
                FinalResult = "Connecting & Authenticating";
                ShowMessage = true;

                string msg = await applogic.ChangePassword(sharedPref.USERTYPE, sharedPref.EMPID,entryOldPassword,entryNewPassword,sharedPref.LOGINID);
                // A null reply leaves "Connecting & Authenticating" on screen; any non-null reply
                // is shown exactly as returned.
                if (msg != null)
                {
                    FinalResult = msg;
                }

                CPBtnIsEnabled = true;
                IsBusy = false;
            }   
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached; the names passed in must match the property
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
