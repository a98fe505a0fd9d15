/*
 * Sets up the change-password screen with its own view model, and chains the three password fields
 * so pressing return moves to the next field and the last one submits.
 */
using SmartLMS.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        public ChangePasswordPage()
        {

            // This must run first, because it creates the named entry fields that the handlers
            // below use.
            InitializeComponent();
            ChangePasswordViewModel vm = new ChangePasswordViewModel();
            BindingContext = vm;

            entryOldPassword.Completed += (sender, e) => entryNewPassword.Focus();
            entryNewPassword.Completed += (sender, e) => entryconfirmNewPassword.Focus();
            entryconfirmNewPassword.Completed += (sender, e) => vm.SubmitCommand.Execute(null);
        }
    }
}
