/*
 * Settings screen: one handler pushes the password-change page, and sign-out clears stored
 * preferences, pushes a new login page, then removes every other page from the navigation stack.
 */
using System;
using System.Linq;
using SmartLMS.CustomControls;
using SmartLMS.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        SharedPreferenceHelperClass sp = new SharedPreferenceHelperClass();
        public SettingsPage()
        {
            InitializeComponent();
        }

        async void ChangePassword_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new ChangePasswordPage());
        }

        async void SignOut_Clicked(System.Object sender, System.EventArgs e)
        {
            sp.clearPreferences();
            var loginPage = new LoginPage();
            await Navigation.PushAsync(loginPage);
            // Loops over a ToList copy because pages are removed from the stack inside the loop;
            // afterwards only the login page remains.
            foreach (Page PageInStack in Navigation.NavigationStack.ToList())
            {
                if (PageInStack != loginPage)
                    Navigation.RemovePage(PageInStack);
            }
        }
    }
}
