/*
 * Acts as a startup gate that decides which page follows. On appearing, it first asks the server
 * whether this Android build's version code is current and stops there if the build is out of
 * date. If the build is current, or the device is not Android, an empty stored password leads to
 * login or mobile registration. A stored password is instead validated, leading to the dashboard,
 * or to login after user preferences are cleared. Each navigating branch pushes the next page and
 * then removes this one from the stack.
 */
using SmartLMS.Helper;
using SmartMISDAL;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActivityIndicatorPage : ContentPage
	{
		SharedPreferenceHelperClass sp = new SharedPreferenceHelperClass();
		AppComLogic apl = new AppComLogic();
		public ActivityIndicatorPage()
		{
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			NavigationPage.SetHasNavigationBar(this, false);

			string _loginId = sp.LOGINID;
			string Password = sp.Password;

			if (await IsAppUpdated())
			{
				if (Password == string.Empty)
				{
					// Because && binds tighter than ||, login is shown when verification is off,
					// or when it is on and a mobile number is configured.
					if (App.ActivateMobileVerification && sp.MobileConfigured || (App.ActivateMobileVerification == false))
					{
						await Navigation.PushAsync(new LoginPage());
						Navigation.RemovePage(this);
					}
					else
					{
						await Navigation.PushAsync(new Pages.RegisterMobile());
						Navigation.RemovePage(this);
					}
				}
				else
				{
					lbldisplayStatus.Text = "Connecting / Validating ...";
					
					try
					{						
						string result = await apl.ValidateLogin(new UserManagement() { LoginId = _loginId, PWord = Password });
						
						// Any response containing "error", in any letter case, counts as a failed
						// login.
						if (!result.ToLower().Contains("error"))
						{
							await Navigation.PushAsync(new Pages.DashboardPage());
							Navigation.RemovePage(this);
						}
						else
						{
							sp.clearUserSpecificPreferences();							

							await Navigation.PushAsync(new LoginPage());
							Navigation.RemovePage(this);
						}
					}					
					catch (OperationCanceledException ex)
					{
						// Exceptions are only logged, with no navigation, so this page stays on
						// screen.
						Console.WriteLine("Text load cancelled: " + ex.Message);
					}
					catch (System.Exception ex)
					{
						Console.WriteLine(ex.Message);
					}

				}


			}

			base.OnAppearing();
		}

		private async Task<bool> IsAppUpdated()
		{
			lbldisplayStatus.Text = "Checking for new updates...";
			if (Device.RuntimePlatform == "Android")
			{
				string strResultForAndroid = await apl.CheckLatestAppVersionOnServer(App.VersionCodeForAndroid, "Android");				
				// A null server result is treated like success, so startup continues.
				if (strResultForAndroid != null)
				{
					if (!strResultForAndroid.ToUpper().Contains("SUCCESS"))
					{
						lbldisplayStatus.Text = "Update the app to latest version from Play Store";
						// DisplayAlert returns true for "OK" and false for "Close App".
						if (await DisplayAlert("Alert", strResultForAndroid, "OK", "Close App"))
						{
							Device.OpenUri(new Uri("market://details?id=com.examplevendor.exampleclient.SmartLMS"));
						}
						else
						{
							await Navigation.PopToRootAsync();
						}
						activityIndicator.IsRunning = false;
						lblPleaseWait.Text = "";
						return false;
					}
				}
			}
			return true;
		}
	}
}
