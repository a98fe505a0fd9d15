/*
 * Tabbed page defined in XAML; its code-behind only calls InitializeComponent to build it.
 */
using SmartLMS.Pages.Unit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamLeaveApproval : TabbedPage
    {
        public TeamLeaveApproval()
        {
            InitializeComponent();

        }
    }
}
