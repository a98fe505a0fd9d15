using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartLMS.Services;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace SmartLMS.Pages.Unit
{
    public partial class RecommendConsolidatedLeaveView : ContentPage
    {
    }
}
