/*
 * Extends StackLayout with two plain color properties; nothing here draws them or raises change
 * notifications.
 */
using Xamarin.Forms;

namespace SmartLMS.CustomControls
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
