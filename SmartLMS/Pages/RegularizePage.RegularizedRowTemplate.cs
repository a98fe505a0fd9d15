/*
 * Builds the visual row for one regularization record as a ViewCell holding a single-row grid of
 * eight fixed-width columns. Seven orange labels show the record's fields, and a button in the
 * last column is wired to the owning page's handler. Every control gets its data through bindings
 * to the row item, so the cell holds no values of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartMISDAL;
using SmartLMS.ViewModels;
using SmartLMS.CustomControls;

namespace SmartLMS.Pages
{
    public partial class RegularizePage : ContentPage
    {
        private sealed partial class RegularizedRowTemplate
        {
            /// <summary>
            /// The page whose click handler each row's button subscribes to; it must be assigned
            /// before LoadDataTemplate runs, because that method dereferences it.
            /// </summary>
            internal RegularizePage root;

            /// <summary>
            /// Creates a new cell and new controls on every call, so no two rows share controls or
            /// bindings.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell viewCell = new ViewCell();

                Grid grid = new Grid();
                grid.BackgroundColor = Color.FromHex("#1B4F72");
                // Columns 0 to 6 hold the labels and column 7 holds the button, so each row is 8 ×
                // 150 = 1200 units wide.
                for (int column = 0; column < 8; column++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });
                }
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                grid.Children.Add(CreateCellLabel(0, "Intime"));
                grid.Children.Add(CreateCellLabel(1, "Outtime"));
                grid.Children.Add(CreateCellLabel(2, "FromDate"));
                grid.Children.Add(CreateCellLabel(3, "ToDate"));
                grid.Children.Add(CreateCellLabel(4, "WeekOffDate"));
                grid.Children.Add(CreateCellLabel(5, "OprType"));
                grid.Children.Add(CreateCellLabel(6, "Status"));

                Button button = new Button();
                button.StyleId = "btn_pullbackAppliedleave";
                Grid.SetRow(button, 0);
                Grid.SetColumn(button, 7);
                button.Margin = new Thickness(2);
                button.WidthRequest = 150;
                button.BackgroundColor = Color.Gray;
                button.TextColor = Color.White;
                button.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Button));
                button.SetBinding(Button.TextProperty, "btnText");
                // Each button carries its own row's RecordId as the command parameter, which tells
                // one row's click apart from another's.
                button.SetBinding(Button.CommandParameterProperty, "RecordId");
                // The row item decides through IsButtonEnabled whether its button can be pressed.
                button.SetBinding(VisualElement.IsEnabledProperty, "IsButtonEnabled");
                button.Clicked += root.Btn_pullbackRegularizedItem_Clicked;
                grid.Children.Add(button);

                // This label sets no row or column, so it sits in the grid's default cell 0,0
                // beneath the first label, but it never shows.
                Label recordIdLabel = new Label();
                recordIdLabel.StyleId = "RecordId";
                recordIdLabel.IsVisible = false;
                recordIdLabel.SetBinding(Label.TextProperty, "RecordId");
                grid.Children.Add(recordIdLabel);

                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// The row is always 0 because the grid defines only one star-height row.
            /// </summary>
            private static Label CreateCellLabel(int column, string path)
            {
                Label label = new Label();
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, column);
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.Margin = new Thickness(2);
                label.WidthRequest = 150;
                label.BackgroundColor = Color.FromHex("#ED8404");
                label.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
                label.SetBinding(Label.TextProperty, path);
                return label;
            }
        }
    }
}
