/*
 * Picks the app's first screen when it starts, based on network access. With internet it shows a
 * navigation page rooted at an activity indicator page; otherwise, or if anything throws, it shows
 * a centered text label. It also exposes static version codes, an API address and a verification
 * flag.
 */
using System;
using Xamarin.Forms;
using SmartLMS.Helper;
using Xamarin.Essentials;

namespace SmartLMS
{
    public partial class App : Application
    {
        public static string VersionCodeForAndroid => "17";
        public static string VersionCodeForIOS => "1";
        /// <summary>
        /// The environment variable overrides the built-in address; when it is unset, the fallback
        /// URL is used.
        /// </summary>
        public static string apiAddress => Environment.GetEnvironmentVariable("SMARTLMS_API_ADDRESS") ?? "https://mobile.portal.example/WEBMOBILE/";
        public static bool ActivateMobileVerification => false;
        SharedPreferenceHelperClass sp = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();
        public App()
        {
            InitializeComponent();         
        }

        protected override void OnStart()
        {
            SetCurrentPage();
        }
        #region Set start page as per connectivity
        public void SetCurrentPage()
        {
            string LOGINID = sp.LOGINID;
            string Pwd = sp.Password;
            try
            {
                // Only NetworkAccess.Internet counts as online; other states, such as local or
                // constrained access, get the offline message.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    MainPage = new NavigationPage(new ActivityIndicatorPage());
                }
                else
                {
                        MainPage = new ContentPage { Content = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Text = "No internet Connectivity!!!", FontSize = 20, TextColor = Color.Black, Margin = 30 } };
                }
            }
            catch (Exception ex)
            {
                // The exception's message becomes the page text instead of being rethrown.
                MainPage = new ContentPage { Content = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Text = ex.Message, FontSize = 20, TextColor = Color.Black, Margin = 30 } };
            }         
        }

        #endregion
    }
}
