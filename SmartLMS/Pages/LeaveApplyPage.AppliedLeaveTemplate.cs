/*
 * Builds the row template for the list of applied leaves, where each row item supplies every value
 * through bindings. The template's factory runs once per cell and creates a fresh cell, grid and
 * name scope each time. It lays out seven text cells from CreateAppliedLeaveLabel, then a
 * pull-back button and a hidden leave-code label. The page's Btn_pullbackAppliedleave_Clicked
 * handler is attached to every row's button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartLMS.Pages
{
    public partial class LeaveApplyPage : ContentPage
    {
        #region Applied Leave Template

        /// <summary>
        /// Row colour of the applied leave list
        /// </summary>
        private static readonly Color AppliedLeaveRowColor = Color.FromRgb(27, 79, 114);

        /// <summary>
        /// Cell colour of the applied leave list
        /// </summary>
        private static readonly Color AppliedLeaveCellColor = Color.FromRgb(237, 132, 4);

        /// <summary>
        /// Builds the template of one applied leave row.
        /// </summary>
        private DataTemplate CreateAppliedLeaveTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                // Each cell gets its own name scope, so the names registered below can repeat in
                // every row without clashing.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                var grid = new Grid { BackgroundColor = AppliedLeaveRowColor };
                // Eight fixed columns of 150 units make the row 1200 units wide: columns 0 to 6
                // hold the text cells and column 7 holds the button.
                for (int column = 0; column < 8; column++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });
                }
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                // The column numbers fix the left-to-right order of the fields, and each path is
                // resolved against the row's own item.
                grid.Children.Add(CreateAppliedLeaveLabel("LeaveCode", 0));
                grid.Children.Add(CreateAppliedLeaveLabel("Appdate", 1));
                grid.Children.Add(CreateAppliedLeaveLabel("FromDate", 2));
                grid.Children.Add(CreateAppliedLeaveLabel("ToDate", 3));
                grid.Children.Add(CreateAppliedLeaveLabel("Days", 4));
                grid.Children.Add(CreateAppliedLeaveLabel("Reason", 5));
                grid.Children.Add(CreateAppliedLeaveLabel("Status", 6));

                var btn_pullbackAppliedleave = new Button
                {
                    StyleId = "btn_pullbackAppliedleave",
                    Margin = new Thickness(2),
                    WidthRequest = 150,
                    BackgroundColor = Color.Gray,
                    TextColor = Color.White,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Button))
                };
                Grid.SetRow(btn_pullbackAppliedleave, 0);
                Grid.SetColumn(btn_pullbackAppliedleave, 7);
                // With no Command bound, a click reaches only the Clicked handler, and the sending
                // button carries that row's LeaveEntryId as its CommandParameter.
                btn_pullbackAppliedleave.SetBinding(Button.TextProperty, "btnText");
                btn_pullbackAppliedleave.SetBinding(Button.CommandParameterProperty, "LeaveEntryId");
                btn_pullbackAppliedleave.SetBinding(VisualElement.IsEnabledProperty, "IsButtonEnabled");
                btn_pullbackAppliedleave.Clicked += Btn_pullbackAppliedleave_Clicked;
                nameScope.RegisterName("btn_pullbackAppliedleave", btn_pullbackAppliedleave);
                grid.Children.Add(btn_pullbackAppliedleave);

                // With no row or column set, this label defaults to row 0, column 0, beneath the
                // visible LeaveCode cell, and is kept only as a named element.
                var leaveCode = new Label
                {
                    StyleId = "LeaveCode",
                    IsVisible = false
                };
                leaveCode.SetBinding(Label.TextProperty, "LeaveCode");
                nameScope.RegisterName("LeaveCode", leaveCode);
                grid.Children.Add(leaveCode);

                cell.View = grid;
                return cell;
            });
        }

        /// <summary>
        /// Builds one centred cell of the applied leave row.
        /// </summary>
        private static Label CreateAppliedLeaveLabel(string bindingPath, int column)
        {
            // Every text cell gets the same margin, width, alignment and colour, so the cells
            // differ only in column and binding path.
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(2),
                WidthRequest = 150,
                BackgroundColor = AppliedLeaveCellColor,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, bindingPath);
            return label;
        }

        #endregion Applied Leave Template
    }
}
