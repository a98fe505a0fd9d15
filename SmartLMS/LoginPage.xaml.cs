/*
 * Sign-in page built from compiled XAML with the navigation bar hidden, bound to a LoginViewModel
 * that is given the dashboard navigation callback before it becomes the binding context. The
 * forgot-password handler pushes the mobile registration page.
 */
using SmartLMS.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            LoginViewModel vm = new LoginViewModel();
            // Opens the dashboard shell; the sign-in page then leaves the stack, as
            // ActivityIndicatorPage does.
            vm.StartNavigationToDashboard = async () =>
            {
                await Navigation.PushAsync(new Pages.DashboardContentPage());
                // Removal follows the awaited push, so this page is no longer on top of the stack
                // when it is taken out.
                Navigation.RemovePage(this);
            };
            BindingContext = vm;
        }

        async void ForgotPassword_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Pages.RegisterMobile());
        }
    }
}
