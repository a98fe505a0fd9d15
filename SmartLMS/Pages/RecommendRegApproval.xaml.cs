/*
 * Tabbed page built from compiled XAML; the constructor's InitializeComponent call creates
 * everything the markup declares.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendRegApproval : TabbedPage
    {
        public RecommendRegApproval()
        {
            InitializeComponent();
        }
    }
}
