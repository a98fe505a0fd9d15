/*
 * Tabbed page whose XAML is compiled at build time; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendLeaveApproval : TabbedPage
    {
        public RecommendLeaveApproval()
        {
            InitializeComponent();
        }
    }
}
