/*
 * Loads the page's markup and copies each named element it declares into a field of the page, so
 * the rest of the class can reach its labels, pickers, buttons, overlays and lists directly. It
 * also builds a row template for list views. Each row is a tinted grid of six equal columns, and
 * each column holds a centered label bound to one property of the row's item. The field lookups
 * depend on the markup having been loaded first. The template keeps no state of its own and can be
 * created at any time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaveApplyPage : ContentPage
    {
        /// <summary>
        /// Loads the XAML first, then looks up each named element by its name and the type it is
        /// expected to have. Every field assignment depends on that load having filled the page's
        /// name scope.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Builds the visual tree from the markup tied to LeaveApplyPage and registers its
            // x:Name entries, which the lookups below read.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(LeaveApplyPage));
            // Each lookup pairs a field with the string name used in the markup. Renaming an
            // element in one place without the other breaks that pairing.
            ScrollViewLeaveApply = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ScrollView>(this, "ScrollViewLeaveApply");
            TextViewleaveEmpname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TextViewleaveEmpname");
            TextViewLeaveRecommend = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TextViewLeaveRecommend");
            TextViewLeaveHOD = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TextViewLeaveHOD");
            FrameLeaveForFinancialYear = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "FrameLeaveForFinancialYear");
            TextViewLeaveForFinancialYear = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TextViewLeaveForFinancialYear");
            FrameAppliedLeavesSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "FrameAppliedLeavesSection");
            btnViewAppliedLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "btnViewAppliedLeaves");
            spinnerddlyear = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "spinnerddlyear");
            spinnerOptionalLeave = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "spinnerOptionalLeave");
            spinnerLeaveFrom = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "spinnerLeaveFrom");
            DatePickerLeaveFrom = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "DatePickerLeaveFrom");
            spinnerLeaveTo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "spinnerLeaveTo");
            DatePickerLeaveTo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "DatePickerLeaveTo");
            spinnerLeaveLeaveType = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "spinnerLeaveLeaveType");
            StackLayoutReasonSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "StackLayoutReasonSection");
            EdittextLeaveReason = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "EdittextLeaveReason");
            TextviewTotalnoofdays = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TextviewTotalnoofdays");
            StackLayoutForOutdoorDuty = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "StackLayoutForOutdoorDuty");
            Button_timePickerInTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "Button_timePickerInTime");
            _timePickerInTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.TimePicker>(this, "_timePickerInTime");
            Button_timePickerOutTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "Button_timePickerOutTime");
            _timePickerOutTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.TimePicker>(this, "_timePickerOutTime");
            popupListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "popupListView");
            sampleList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "sampleList");
            buttonApplyLeave = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "buttonApplyLeave");
            overlay = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>(this, "overlay");
            ActivityIndicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "ActivityIndicator");
            overlayFinancialYearLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>(this, "overlayFinancialYearLeaves");
            OverlayTitle = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "OverlayTitle");
            btnclose_FinancialYearLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnclose_FinancialYearLeaves");
            ListViewFinancialYearLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "ListViewFinancialYearLeaves");
            overlayAppliedLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>(this, "overlayAppliedLeaves");
            btnclose_AppliedLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnclose_AppliedLeaves");
            ListViewAppliedLeaves = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "ListViewAppliedLeaves");
        }

        /// <summary>
        /// Returns a template rather than a finished view. The factory below runs for each cell the
        /// list creates, so every row gets its own grid and labels. The values come from bindings
        /// against that row's item instead of being set here.
        /// </summary>
        private DataTemplate CreateLeaveBalanceTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { BackgroundColor = Color.FromHex("#E5E7E9") };
                // A single star-height row fills whatever height the cell gives the grid.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Six columns of one star each split the row width equally. The count matches the
                // six binding paths below, and the two must change together so each path keeps its
                // own column.
                for (int i = 0; i < 6; i++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }

                // Property names read from each row's binding context, in display order. Index 0
                // ("LeaveCode") lands in column 0, index 3 ("Consumption") in column 3, and index
                // 5 ("Closing") in the last column.
                string[] paths = { "LeaveCode", "Opening", "AnnQuota", "Consumption", "Encash", "Closing" };
                for (int column = 0; column < paths.Length; column++)
                {
                    // The one-unit margin keeps adjacent labels from touching, and centering both
                    // ways keeps short and long values aligned within each column.
                    var label = new Label
                    {
                        Margin = new Thickness(1),
                        TextColor = Color.FromHex("#503026"),
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    };
                    // The path is resolved against the cell's BindingContext, which is the list
                    // item. The item type needs properties with these exact names for text to
                    // appear.
                    label.SetBinding(Label.TextProperty, paths[column]);
                    // Places the label at the given column of row 0, the grid's only row.
                    grid.Children.Add(label, column, 0);
                }

                // Wraps the grid in a ViewCell because list views build their rows from cells, not
                // from bare views.
                return new ViewCell { View = grid };
            });
        }
    }
}
