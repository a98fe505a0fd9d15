/*
 * Builds the timecard page in code: a date-range filter and two action buttons above an
 * eleven-column table, with hidden busy and employee-list overlays layered in one AbsoluteLayout.
 */
using SmartLMS.CustomControls;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    public partial class TimeCardPage : ContentPage
    {
        private DatePicker startDatePicker;
        private DatePicker endDatePicker;
        private Button buttonFetch;
        private Button btnViewOtherEmployeesTimeCard;
        private Label TextfortimecardHeader;
        private ListView TimeCardListView;
        private ContentView overlay;
        private Xamarin.Forms.ActivityIndicator ActivityIndicator;
        private ContentView popupSubEmpContentView;
        private ListView listviewSubEmpList;

        List<string> pf_SubEmpCodes = new List<string>();

        /// <summary>
        /// The end picker's MinimumDate is bound to the start picker's Date, so a range cannot end
        /// before it starts.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Timecard";

            var gradientStack = new GradientColorStack
            {
                StartColor = Color.FromHex("#CBEBFF"),
                EndColor = Color.FromHex("#05ABE0")
            };
            var absoluteLayout = new AbsoluteLayout();

            var mainStack = new StackLayout();
            AbsoluteLayout.SetLayoutBounds(mainStack, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(mainStack, AbsoluteLayoutFlags.All);

            // Page header
            var headerStack = new StackLayout { Style = (Style)Application.Current.Resources["StackLayoutForMenu"] };
            var headerInner = new StackLayout { Padding = new Thickness(10), Margin = new Thickness(1, 1, 1, 1) };
            headerInner.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "Attendance Sheet",
                Style = (Style)Application.Current.Resources["MenuHeaderLabel"]
            });
            headerStack.Children.Add(headerInner);
            mainStack.Children.Add(headerStack);

            // Date range and action buttons
            var filterStack = new StackLayout { Style = (Style)Application.Current.Resources["StackLayoutForMenu"] };
            var filterInner = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10),
                Margin = new Thickness(1, 1, 1, 1)
            };
            var datesStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var fromStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            fromStack.Children.Add(new Label
            {
                Text = "From",
                LineBreakMode = LineBreakMode.NoWrap,
                Style = (Style)Application.Current.Resources["StandardTextLabel"],
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(4, 0, 5, 0),
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 50
            });
            startDatePicker = new DatePicker
            {
                StyleId = "startDatePicker",
                MinimumWidthRequest = 120,
                Format = "dd MMM yyyy",
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            startDatePicker.DateSelected += StartDatePicker_DateSelected;
            fromStack.Children.Add(startDatePicker);
            datesStack.Children.Add(fromStack);

            var toStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            toStack.Children.Add(new Label
            {
                Text = "To",
                LineBreakMode = LineBreakMode.NoWrap,
                Style = (Style)Application.Current.Resources["StandardTextLabel"],
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(4, 0, 5, 0),
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 50
            });
            endDatePicker = new DatePicker
            {
                StyleId = "endDatePicker",
                MinimumWidthRequest = 120,
                Format = "dd MMM yyyy",
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            endDatePicker.DateSelected += EndDatePicker_DateSelected;
            endDatePicker.SetBinding(DatePicker.MinimumDateProperty, new Binding("Date", source: startDatePicker));
            toStack.Children.Add(endDatePicker);
            datesStack.Children.Add(toStack);
            filterInner.Children.Add(datesStack);

            var buttonsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };
            buttonFetch = new Button
            {
                StyleId = "buttonFetch",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                WidthRequest = 60,
                Margin = new Thickness(1, 1, 1, 1),
                Image = "icons8_go_50.png"
            };
            buttonFetch.Clicked += ButtonFetch_Clicked;
            buttonsStack.Children.Add(buttonFetch);
            btnViewOtherEmployeesTimeCard = new Button
            {
                StyleId = "btnViewOtherEmployeesTimeCard",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                WidthRequest = 60,
                Margin = new Thickness(1, 1, 1, 1),
                Image = "icons8_findemp_50.png"
            };
            btnViewOtherEmployeesTimeCard.Clicked += BtnViewOtherEmployeesTimeCard_Clicked;
            buttonsStack.Children.Add(btnViewOtherEmployeesTimeCard);
            filterInner.Children.Add(buttonsStack);
            filterStack.Children.Add(filterInner);
            mainStack.Children.Add(filterStack);

            // Timecard header text
            var timecardHeaderStack = new StackLayout { Style = (Style)Application.Current.Resources["StackLayoutForMenu"] };
            var timecardHeaderInner = new StackLayout { Padding = new Thickness(10), Margin = new Thickness(1, 1, 1, 1) };
            TextfortimecardHeader = new Label
            {
                StyleId = "TextfortimecardHeader",
                Style = (Style)Application.Current.Resources["MenuHeaderLabel"],
                LineBreakMode = LineBreakMode.WordWrap
            };
            timecardHeaderInner.Children.Add(TextfortimecardHeader);
            timecardHeaderStack.Children.Add(timecardHeaderInner);
            mainStack.Children.Add(timecardHeaderStack);

            // Timecard table
            var tableStack = new StackLayout { Padding = new Thickness(10), Margin = new Thickness(1, 1, 1, 1) };
            var tableScroll = new ScrollView { Orientation = ScrollOrientation.Both };
            var tableHorizontal = new StackLayout { Orientation = StackOrientation.Horizontal };
            var tableVertical = new StackLayout { Orientation = StackOrientation.Vertical };

            var columnsFlex = new FlexLayout();
            var columnsGrid = new Grid { BackgroundColor = Color.FromHex("#1B4F72") };
            for (int i = 0; i < 11; i++)
                columnsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 100 });
            columnsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var columnTitles = new[] { "Date", "Shift", "InTime", "Late", "OutTime", "Early", "WorkHrs", "CoreHrs", "AttStatus", "OTStatus", "Status" };
            for (int i = 0; i < columnTitles.Length; i++)
            {
                columnsGrid.Children.Add(new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    WidthRequest = i == 0 ? 100 : 180,
                    BackgroundColor = Color.FromHex("#ED8404"),
                    TextColor = Color.White,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    FontAttributes = FontAttributes.Bold,
                    Text = columnTitles[i]
                }, i, 0);
            }
            columnsFlex.Children.Add(columnsGrid);
            tableVertical.Children.Add(columnsFlex);

            var rowsFlex = new FlexLayout();
            TimeCardListView = new ListView
            {
                StyleId = "TimeCardListView",
                WidthRequest = 1160,
                RowHeight = 40,
                ItemTemplate = LoadDataTemplate()
            };
            rowsFlex.Children.Add(TimeCardListView);
            tableVertical.Children.Add(rowsFlex);
            tableHorizontal.Children.Add(tableVertical);
            tableScroll.Content = tableHorizontal;
            tableStack.Children.Add(tableScroll);
            mainStack.Children.Add(tableStack);

            absoluteLayout.Children.Add(mainStack);

            // Busy overlay
            overlay = new ContentView
            {
                StyleId = "overlay",
                IsVisible = false,
                BackgroundColor = Color.FromHex("#C0808080"),
                Padding = new Thickness(10, 0)
            };
            AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
            var overlayStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10)
            };
            ActivityIndicator = new Xamarin.Forms.ActivityIndicator
            {
                StyleId = "ActivityIndicator",
                IsRunning = false,
                IsEnabled = false,
                IsVisible = false,
                BackgroundColor = Color.Transparent
            };
            overlayStack.Children.Add(ActivityIndicator);
            overlay.Content = overlayStack;
            absoluteLayout.Children.Add(overlay);

            // Subordinate employees popup
            popupSubEmpContentView = new ContentView
            {
                StyleId = "popupSubEmpContentView",
                IsVisible = false,
                BackgroundColor = Color.White,
                Padding = new Thickness(20)
            };
            AbsoluteLayout.SetLayoutBounds(popupSubEmpContentView, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupSubEmpContentView, AbsoluteLayoutFlags.All);
            var popupStack = new StackLayout { Padding = new Thickness(10) };
            var popupHeader = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.FromHex("#1B4F72")
            };
            popupHeader.Children.Add(new Label
            {
                Margin = new Thickness(5, 5, 5, 5),
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "View Timecard for Employees under you",
                TextColor = Color.White
            });
            listviewSubEmpList = new ListView
            {
                StyleId = "listviewSubEmpList",
                Header = popupHeader,
                ItemTemplate = CreateEmployeeItemTemplate()
            };
            listviewSubEmpList.ItemTapped += ListviewSubEmpList_ItemTapped;
            popupStack.Children.Add(listviewSubEmpList);
            popupSubEmpContentView.Content = popupStack;
            absoluteLayout.Children.Add(popupSubEmpContentView);

            gradientStack.Children.Add(absoluteLayout);
            Content = gradientStack;
        }
    }
}
