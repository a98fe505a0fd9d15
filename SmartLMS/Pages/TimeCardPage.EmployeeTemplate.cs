/*
 * Builds the list-row template that shows each employee as one medium-size label bound to the
 * item's "empdisplay" property.
 */
using SmartLMS.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SmartLMS.Pages {
    [XamlFilePath("Pages\\TimeCardPage.xaml")]
    public partial class TimeCardPage : ContentPage {
        private DataTemplate CreateEmployeeItemTemplate() {
            // The factory lambda runs for each cell the list creates, so rows never share a Label.
            return new DataTemplate(() => {
                var label = new Label {
                    Margin = new Thickness(5, 5, 5, 5),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The path resolves against each row's binding context, which is that row's list
                // item.
                label.SetBinding(Label.TextProperty, "empdisplay");
                return new ViewCell { View = label };
            });
        }
    }
}
