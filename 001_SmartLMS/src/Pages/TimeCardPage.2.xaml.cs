using SmartLMS.CustomControls;
using SmartLMS.DAL;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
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

        List<TimeCardView> lstGetTimeCardView = new List<TimeCardView>();
        public TimeCardPage()
        {
            InitializeComponent();
            Title = "Timecard";

        }
        List<string> pf_SubEmpCodes = new List<string>();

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
                ItemTemplate = new DataTemplate(new TimeCardItemTemplate { root = this }.LoadDataTemplate)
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
                ItemTemplate = new DataTemplate(new SubEmployeeItemTemplate { root = this }.LoadDataTemplate)
            };
            listviewSubEmpList.ItemTapped += ListviewSubEmpList_ItemTapped;
            popupStack.Children.Add(listviewSubEmpList);
            popupSubEmpContentView.Content = popupStack;
            absoluteLayout.Children.Add(popupSubEmpContentView);

            gradientStack.Children.Add(absoluteLayout);
            Content = gradientStack;
        }

        private void StartDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Keeps the end date on or after the start date. Picking a start date also resets the
            // end to 29 days later, so choosing 1 Mar gives the range 1 Mar to 30 Mar.
            endDatePicker.MinimumDate = (DateTime)startDatePicker.Date;
            endDatePicker.MaximumDate = ((DateTime)startDatePicker.Date).AddDays(29);
            endDatePicker.Date = ((DateTime)startDatePicker.Date).AddDays(29);
        }
        private void EndDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Picking an end date resets the start to 30 days earlier, one day more than the start
            // picker allows. Choosing 31 Mar gives 1 Mar to 31 Mar, which is 31 days.
            startDatePicker.MinimumDate = ((DateTime)endDatePicker.Date).AddDays(-30);
            startDatePicker.MaximumDate = ((DateTime)endDatePicker.Date);
            startDatePicker.Date = ((DateTime)endDatePicker.Date).AddDays(-30);
        }
        async void ButtonFetch_Clicked(object sender, EventArgs e)
        {
            ButtonFetch();
        }

        async void BtnViewOtherEmployeesTimeCard_Clicked(object sender, EventArgs e)
        {
            pf_SubEmpCodes = new List<string>();
            ActivityIndicator.IsRunning = true;
            overlay.IsVisible = true;

            // The continuation runs after the lookup has finished, so i.Result returns without
            // blocking. A faulted lookup throws here, and this handler has no catch around it.
            await App.DB.GetSubordinateEmployees().ContinueWith(i =>
            {
                lstSubEmployees = i.Result;
                listviewSubEmpList.ItemsSource = lstSubEmployees;
            });

            // The overlay is only hidden after the list has been filled, so the popup never opens
            // while the indicator is still showing.
            ActivityIndicator.IsRunning = false;
            overlay.IsVisible = false;
            popupSubEmpContentView.IsVisible = true;
        }

        async void ListviewSubEmpList_ItemTapped(Object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (((ListView)sender).SelectedItem != null)
                {
                    popupSubEmpContentView.IsVisible = false;
                    overlay.IsVisible = true;
                    ActivityIndicator.IsRunning = true;

                    var selectedItem = (SubordinateEmployeesView)e.Item;
                    // The "ONCE" argument and the picked EmpCode fetch that subordinate's rows for
                    // the dates currently chosen.
                    await App.DB.GetViewTimeCard(DateTime.Parse(startDatePicker.Date.ToString()),
                                                 DateTime.Parse(endDatePicker.Date.ToString()), "ONCE", selectedItem.EmpCode)
                                                 .ContinueWith(i => { lstGetTimeCardView = i.Result; });

                    // This replaces whatever timecard was shown before, including the user's own.
                    TimeCardListView.ItemsSource = lstGetTimeCardView;

                    ((ListView)sender).SelectedItem = null;

                    ActivityIndicator.IsRunning = false;
                    overlay.IsVisible = false;
                }
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
        }
    }
}
