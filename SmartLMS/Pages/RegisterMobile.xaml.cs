/*
 * Runs a three-step mobile registration flow: enter an email, verify a five-digit one-time code,
 * then optionally set a new password. The constructor wires one handler per button, and each
 * handler calls the server through AppComLogic. The handlers share state through
 * SharedPreferenceHelperClass: the pending OTP, the email, the login id and the current step.
 * updateControls applies the layout for a step and also persists that step, so InitializeStep can
 * restore it in the constructor and again on every OnAppearing. Both finishing paths mark the
 * mobile as configured, clear the stored step and replace this page with ActivityIndicatorPage.
 */
using SmartLMS.CustomControls;
using SmartLMS.Helper;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterMobile : ContentPage
    {
        /// <summary>
        /// Persisted values (OTP, EMailId, LOGINID, MobileRegistrationStage, MobileConfigured) live
        /// here rather than in fields, so they survive this page being recreated.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        /// <summary>
        /// Enum names are converted to strings and stored as MobileRegistrationStage, and
        /// InitializeStep matches them back by text.
        /// </summary>
        public enum RegistrationStep
        {
            Step1_EmailInputStage,
            Step2_VerifyOTPStage,
            Step3_ResetPasswordStage,
        }

        /// <summary>
        /// Restores the saved step before attaching handlers, so the first visible layout reflects
        /// any unfinished registration.
        /// </summary>
        public RegisterMobile()
        {
            InitializeComponent();
            InitializeStep();

            btnVerifyMe.Clicked += async (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(entryEmailAddress.Text.Trim()))
                {
                    var numbers = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0"};
                    string otpDigit = string.Empty;
                    string generatedOtp = string.Empty;
                    
                    // A stored OTP is reused, so pressing the button again emails the same code.
                    // Only a successful verification clears it, which lets a new one be generated.
                    if (string.IsNullOrEmpty(sharedPref.OTP.Trim()))
                    {
                        using (var randomgenerator = RandomNumberGenerator.Create())
                        {
                            for (int i = 0; i < 5;i++ )
                            {
                                // Each digit comes from NextSecureIndex over ten choices, so all
                                // ten symbols are equally likely.
                                otpDigit = numbers[NextSecureIndex(randomgenerator, numbers.Length)];
                                generatedOtp += otpDigit;
                            }
                        }

                        sharedPref.OTP = generatedOtp;
                    }
                    else
                    {
                        generatedOtp = sharedPref.OTP;
                    }

                    StartProgressDialog("Generating OTP", true);


                    //RegisterMobileSendEmail
                    var sendEmailReply = await apl.RegisterMobileSendEmail(entryEmailAddress.Text, generatedOtp);
                    
                    // A null reply changes nothing on screen except hiding the indicator below, so
                    // the user stays in step 1.
                    if (sendEmailReply != null)
                    {
                        if (!string.IsNullOrEmpty(sendEmailReply) && sendEmailReply.Contains("Success") == true)
                        {
                            // The text before the first '|' of a success reply is kept as LOGINID;
                            // the reset handler later refuses a password equal to it.
                            string[] replyParts = sendEmailReply.Split('|');
                            sharedPref.LOGINID = replyParts[0];
                            sharedPref.EMailId = entryEmailAddress.Text;


                            // Moves to step 2: the email field shows the stored address and is
                            // disabled, only the OTP entry and verify button are visible, and the
                            // server reply becomes the status text.
                            updateControls(false, true, false, true, false, false, sharedPref.EMailId, sendEmailReply, false, Convert.ToString(RegistrationStep.Step2_VerifyOTPStage));
                        }
                        else if (!string.IsNullOrEmpty(sendEmailReply) && sendEmailReply.Contains("Error") == true)
                        {

                            // DisplayError is async void and is not awaited, so the alert is still
                            // open when the indicator is hidden below.
                            DisplayError(sendEmailReply, true);
                        }
                        else
                        {
                            DisplayError("Please Enter your registered email address only", true);
                        }
                    }

                    // This runs on every branch after the request, including a null reply, so the
                    // indicator never stays spinning.
                    StartProgressDialog("", false);
                }
                else
                {
                    this.DisplayError("Please enter your company email address", true);
                }
            };


            btnVerifyOTP.Clicked += async (object sender, EventArgs e) =>
            {
                StartProgressDialog("Verifying OTP", true);
                // Needs both a typed code and a stored email; EMailId is only set after a
                // successful send in step 1.
                if (!string.IsNullOrEmpty(entryOTP.Text) && !string.IsNullOrEmpty(sharedPref.EMailId))
                {
                    // The code is first checked against the locally stored OTP, ignoring case, and
                    // the server is asked to confirm it only when they match.
                    if (sharedPref.OTP.ToUpper() == entryOTP.Text.ToUpper())
                    {
                        var _verifyEmail = await apl.RegisterMobileVerifyOTP(sharedPref.EMailId, entryOTP.Text);
                        StartProgressDialog("", false);
                        
                       
                        if(_verifyEmail != null)
                        {
                            if(!string.IsNullOrEmpty(_verifyEmail) && _verifyEmail.Contains("Success") == true)
                            {
                                // Calling StartProgressDialog with false here only writes the
                                // message; the indicator is already stopped.
                                StartProgressDialog("Your OTP has been verified successfully, proceed with resetting your password", false);
                                sharedPref.OTP = string.Empty;
                                bool resetpass = await DisplayAlert("You are validated !!!", "Do you want to Change Password?", "Change Password", "Skip to Login Page");
                                if(resetpass)
                                {
                                    updateControls(false, false, true, false, true, true, sharedPref.EMailId, "Please proceed with password reset", false, Convert.ToString(RegistrationStep.Step3_ResetPasswordStage));
                                }
                                else
                                {
                                    // Skipping the password change finishes registration exactly
                                    // as a successful reset does.
                                    sharedPref.MobileConfigured = true; //register OTP successfuly
                                    sharedPref.MobileRegistrationStage = string.Empty;
                                    // Pushing the next page before removing this one keeps the
                                    // navigation stack from emptying, and back navigation then
                                    // cannot return here.
                                    await Navigation.PushAsync(new ActivityIndicatorPage());
                                    this.Navigation.RemovePage(this);
                                }
                                
                            }
                            else if(!string.IsNullOrEmpty(_verifyEmail) && _verifyEmail.Contains("Error") == true)
                            {
                                StartProgressDialog("You have entered incorrect OTP", false);
                                entryOTP.Focus();
                            }
                        }


                        
                    }
                    else
                    {
                        StartProgressDialog("Please check your OTP, its incorrect", false);
                        entryOTP.Focus();
                        //Display Error Otp Not same Enter Again
                    }

                }
                else
                {
                    StartProgressDialog("You haven't entered the OTP yet", false);
                    entryOTP.Focus();
                    //Display Error Enter the OTP
                }

               

            };


            // Returns to step 1 with an empty, enabled email field. The stored OTP is left as it
            // is, so the next send reuses it.
            btnReset.Clicked += (object sender, EventArgs e) =>
            {
                updateControls(true, false, false, false, false, false, string.Empty, string.Empty, true, Convert.ToString(RegistrationStep.Step1_EmailInputStage));
            };


            btnResetPassword.Clicked += async (object sender, EventArgs e) =>
            {

                // The checks run in order and stop at the first failure, each showing its reason
                // in lblResponse without calling the server.
                if (string.IsNullOrEmpty(entryNewPassword.Text))
                {
                    lblResponse.Text = "Please enter your new Password";
                    entryNewPassword.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(entryNewPasswordAgain.Text))
                {
                    lblResponse.Text = "Please confirm your new Password";
                    entryNewPasswordAgain.Focus();
                    return;
                }
                if (entryNewPassword.Text != entryNewPasswordAgain.Text)
                {
                    lblResponse.Text = "Password Does not match";
                    return;
                }
                if (sharedPref.LOGINID == entryNewPassword.Text)
                {
                    lblResponse.Text = "You cannot set your Password as your Employee/Login Code";
                    return;
                }

                StartProgressDialog("Please wait...", true);
                var _resetPasswordReply = await apl.ResetPassword(entryNewPassword.Text, sharedPref.EMailId);
                StartProgressDialog("", false);
                if (_resetPasswordReply != null)
                {
                    await DisplayAlert("", _resetPasswordReply, "ok");
                    // The reply is always shown to the user, but only a reply without "ERROR" (in
                    // any letter case) completes registration.
                    if (!_resetPasswordReply.ToUpper().Contains("ERROR"))
                    {
                        StartProgressDialog("Registration Completed", true);
                        sharedPref.MobileConfigured = true; //register OTP successfuly
                        sharedPref.MobileRegistrationStage = string.Empty;
                        await Navigation.PushAsync(new ActivityIndicatorPage());
                        this.Navigation.RemovePage(this);
                    }
                }


            };

        }

        /// <summary>
        /// Returns a uniform integer in [0, max) by rejection sampling. Taking a raw 32-bit value
        /// modulo max would favour small results. For max 10: uint.MaxValue % 10 is 5, so limit is
        /// 4294967290. Values at or above that are redrawn, which leaves exactly 429496729 values
        /// for each result.
        /// </summary>
        private static int NextSecureIndex(RandomNumberGenerator randomgenerator, int max)
        {
            var buffer = new byte[4];
            // limit is the largest multiple of max that fits, so every remainder has the same
            // number of accepted values.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint value;
            do
            {
                randomgenerator.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);
            return (int)(value % (uint)max);
        }

        /// <summary>
        /// Restores the layout for the persisted step, or shows step 1 when none is stored. Each
        /// updateControls call writes the step back, so the stored value is rewritten unchanged.
        /// </summary>
        void InitializeStep()
        {
            if (!string.IsNullOrEmpty(sharedPref.MobileRegistrationStage))
            {
                // Contains tests whether the stored text occurs within the step name. The checks
                // are not exclusive, so if several match, the last match decides the layout.
                if (Convert.ToString(RegistrationStep.Step1_EmailInputStage).Contains(sharedPref.MobileRegistrationStage))
                {
                    updateControls(true, false, false, false, false, false, string.Empty, string.Empty, true, Convert.ToString(RegistrationStep.Step1_EmailInputStage));
                }
                if (Convert.ToString(RegistrationStep.Step2_VerifyOTPStage).Contains(sharedPref.MobileRegistrationStage))
                {
                    updateControls(false, true, false, true, false, false, sharedPref.EMailId, "Enter OTP to continue", false, Convert.ToString(RegistrationStep.Step2_VerifyOTPStage));
                }
                if (Convert.ToString(RegistrationStep.Step3_ResetPasswordStage).Contains(sharedPref.MobileRegistrationStage))
                {
                    updateControls(false, false, true, false, true, true, sharedPref.EMailId, "Please proceed with Password Reset", false, Convert.ToString(RegistrationStep.Step3_ResetPasswordStage));

                }
            }
            else
            {
                updateControls(true, false, false, false, false, false, string.Empty, string.Empty, true, Convert.ToString(RegistrationStep.Step1_EmailInputStage));
            }
        }

        /// <summary>
        /// Applies one step's layout in a single call: the email text and whether it can be edited,
        /// visibility of the entries and buttons, and the status message. It also saves the step so
        /// a later InitializeStep can restore it.
        /// </summary>
        private void updateControls(bool show_btnVerifyme, bool show_btnVerifyOTP, bool show_btnResetPassword, bool show_entryOTP, bool show_entryNewPassword, bool show_entryNewPasswordAgain, string _entryEmailAddress, string response, bool isemailAddressEnabled, string _registrationStep)
        {
            this.entryEmailAddress.Text = _entryEmailAddress;
            this.entryOTP.IsVisible = show_entryOTP;
            this.entryNewPassword.IsVisible = show_entryNewPassword;
            this.entryNewPasswordAgain.IsVisible = show_entryNewPasswordAgain;
            this.btnVerifyMe.IsVisible = show_btnVerifyme;
            this.btnVerifyOTP.IsVisible = show_btnVerifyOTP;
            this.btnResetPassword.IsVisible = show_btnResetPassword;
            this.entryEmailAddress.IsEnabled = isemailAddressEnabled;
            lblResponse.Text = response;
            // Because every layout change passes through here, the persisted step always follows
            // what is on screen.
            sharedPref.MobileRegistrationStage = _registrationStep;
        }

        /// <summary>
        /// Shows or hides the activity indicator. The message is written in both cases, so calling
        /// with false and a non-empty message stops the spinner while leaving that text on screen.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
        {
            if(Start)
            {
                this.activityIndicator.IsEnabled = true;
                this.activityIndicator.IsRunning = true;
                this.activityIndicator.IsVisible = true;
                this.lblResponse.Text = Message;
            }
            else
            {
                this.activityIndicator.IsEnabled = false;
                this.activityIndicator.IsRunning = false;
                this.activityIndicator.IsVisible = false;
                this.lblResponse.Text = Message;
            }
        }

        /// <summary>
        /// With isVisible false nothing is shown. Callers do not await this method, so it does not
        /// block them.
        /// </summary>
        private async void DisplayError(string text, bool isVisible)
        {
            if (isVisible)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }

        //OVERIDES

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs again each time the page appears, re-applying the saved step. Any text typed
            // into the email field is replaced by the stored address, or cleared in step 1.
            InitializeStep();
        }
    }
}
