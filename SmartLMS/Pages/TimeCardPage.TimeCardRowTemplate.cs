/*
 * Builds the row template for the time-card list. Each time a row is needed, the template creates
 * a fresh eleven-column grid. Each column holds one bold, centred label bound to a property of
 * that row's item. The labels read, in order: Date, Shiftcode, Intime, Late, Outtime, Early,
 * WorkHrs, CoreHrs, AttStatus, OTStatus and Status. LoadDataTemplate only constructs and returns
 * the template, so the page must still assign it to a list whose items carry these property names.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Sockets;
using SmartLMS.Services;
using SmartLMS.CustomControls;

namespace SmartLMS.Pages
{
    public partial class TimeCardPage : ContentPage
    {



        /// <summary>
        /// Each call returns a new DataTemplate object, and nothing from earlier calls is cached or
        /// shared. The result is a cell factory, so no visual elements exist until the list asks
        /// for a row.
        /// </summary>
        public DataTemplate LoadDataTemplate()
        {
            // The lambda runs once for every cell the list creates. Each row therefore gets its
            // own grid and labels, and no label is shared between rows.
            DataTemplate timeCardRowTemplate = new DataTemplate(() =>
            {

                // Eleven fixed columns of 100 units give a row width of 1100 units whatever the
                // screen size. The single star row takes the full cell height. If a column is
                // added or removed here, the column indexes passed to Children.Add below must
                // change with it.
                var grid = new Grid
                {
                    BackgroundColor = Color.FromRgb(27, 79, 114),

                    ColumnDefinitions =
                {
                   new ColumnDefinition {Width = new
                                      GridLength(100)},
                   new ColumnDefinition {Width = new
                                      GridLength(100)},
                   new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)},
                    new ColumnDefinition {Width = new
                                      GridLength(100)}
                },

                    RowDefinitions =
                {
                   new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},

                }
                };


                // Every label fills its own cell with the orange background. The dark blue grid
                // colour shows only in the default spacing between the columns.
                var dateLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    WidthRequest = 180,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    FontAttributes = FontAttributes.Bold
                };
                // The binding path is resolved against the cell's BindingContext, which the list
                // sets to the row's item. If an item has no property with this exact name, the
                // binding cannot resolve and the label keeps its default empty text.
                dateLabel.SetBinding(Label.TextProperty, "Date");
                // Children.Add(view, left, top) places the label in column 0, row 0. The column
                // index is what orders the fields across the row.
                grid.Children.Add(dateLabel, 0, 0);

                // Each remaining label repeats the same styling, and only its binding path and
                // column index change.
                var shiftcodeLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    WidthRequest = 180,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    FontAttributes = FontAttributes.Bold
                };
                // Shiftcode sits in column 1, directly after the date.
                shiftcodeLabel.SetBinding(Label.TextProperty, "Shiftcode");
                grid.Children.Add(shiftcodeLabel, 1, 0);

                var intimeLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 2 shows the Intime value.
                intimeLabel.SetBinding(Label.TextProperty, "Intime");
                grid.Children.Add(intimeLabel, 2, 0);


                var lateLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 3 shows the Late value, placed next to Intime.
                lateLabel.SetBinding(Label.TextProperty, "Late");
                grid.Children.Add(lateLabel, 3, 0);

                var outtimeLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 4 shows the Outtime value.
                outtimeLabel.SetBinding(Label.TextProperty, "Outtime");
                grid.Children.Add(outtimeLabel, 4, 0);

                var earlyLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 5 shows the Early value, placed next to Outtime.
                earlyLabel.SetBinding(Label.TextProperty, "Early");
                grid.Children.Add(earlyLabel, 5, 0);

                var workHrsLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 6 shows the WorkHrs value.
                workHrsLabel.SetBinding(Label.TextProperty, "WorkHrs");
                grid.Children.Add(workHrsLabel, 6, 0);

                var coreHrsLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 7 shows the CoreHrs value, placed next to WorkHrs.
                coreHrsLabel.SetBinding(Label.TextProperty, "CoreHrs");
                grid.Children.Add(coreHrsLabel, 7, 0);

                var attStatusLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Column 8 shows AttStatus.
                attStatusLabel.SetBinding(Label.TextProperty, "AttStatus");
                grid.Children.Add(attStatusLabel, 8, 0);

                var otStatusLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // The OTStatus path is all upper case in its first two letters. The match is
                // case-sensitive, so the item property must be named exactly OTStatus.
                otStatusLabel.SetBinding(Label.TextProperty, "OTStatus");
                grid.Children.Add(otStatusLabel, 9, 0);

                var statusLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = Color.FromRgb(237, 132, 04),
                    WidthRequest = 180,
                    FontAttributes = FontAttributes.Bold
                };
                // Status is the last field and sits in column 10. Using index 11 would need a
                // twelfth column definition in the grid above.
                statusLabel.SetBinding(Label.TextProperty, "Status");
                grid.Children.Add(statusLabel, 10, 0);

                // The list needs a Cell object rather than a bare view, so the grid is wrapped in
                // a ViewCell. That cell becomes the row the list displays.
                return new ViewCell { View = grid };


            });

            // The template is returned without being attached to anything. The caller decides
            // which list uses it and supplies the items whose properties the labels bind to.
            return timeCardRowTemplate;

        }
    }
}
