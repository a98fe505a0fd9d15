#pragma warning disable CS0108
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using SmartLMS.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

namespace SmartLMS.Pages
{
	public partial class RegularizePage : global::Xamarin.Forms.ContentPage
	{
		private ScrollView ScrollViewLeaveApply;
		private StackLayout StackLayout_Menu;
		private Frame Frame_ViewRegularizedList;
		private Label LabelViewRegularizedRecords;
		private Label lblFromDate;
		private Button Button_DatePickerRegFrom;
		private DatePicker DatePickerRegFrom;
		private Label lblToDate;
		private Button Button_DatePickerRegTo;
		private DatePicker DatePickerRegTo;
		private Picker spinnerInTimeOutTimeSelection;
		private StackLayout StackLayoutInTime;
		private Button Button_timePickerInTime;
		private TimePicker _timePickerInTime;
		private StackLayout StackLayoutOutTime;
		private Button Button_timePickerOutTime;
		private TimePicker _timePickerOutTime;
		private StackLayout StackLayoutShiftListSection;
		private Picker spinnerShiftList;
		private Entry EdittextLeaveReason;
		private Button btnRegularize;
		private ContentView overlay;
		private ActivityIndicator ActivityIndicator;
		private ContentView overlayRegularizedLeaves;
		private Button btnclose_RegularizedList;
		private StackLayout StackLayout_ListView_RegularizedList;
		private ListView ListView_RegularizedList;

		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(RegularizePage));
			ScrollViewLeaveApply = this.FindByName<ScrollView>("ScrollViewLeaveApply");
			StackLayout_Menu = this.FindByName<StackLayout>("StackLayout_Menu");
			Frame_ViewRegularizedList = this.FindByName<Frame>("Frame_ViewRegularizedList");
			LabelViewRegularizedRecords = this.FindByName<Label>("LabelViewRegularizedRecords");
			lblFromDate = this.FindByName<Label>("lblFromDate");
			Button_DatePickerRegFrom = this.FindByName<Button>("Button_DatePickerRegFrom");
			DatePickerRegFrom = this.FindByName<DatePicker>("DatePickerRegFrom");
			lblToDate = this.FindByName<Label>("lblToDate");
			Button_DatePickerRegTo = this.FindByName<Button>("Button_DatePickerRegTo");
			DatePickerRegTo = this.FindByName<DatePicker>("DatePickerRegTo");
			spinnerInTimeOutTimeSelection = this.FindByName<Picker>("spinnerInTimeOutTimeSelection");
			StackLayoutInTime = this.FindByName<StackLayout>("StackLayoutInTime");
			Button_timePickerInTime = this.FindByName<Button>("Button_timePickerInTime");
			_timePickerInTime = this.FindByName<TimePicker>("_timePickerInTime");
			StackLayoutOutTime = this.FindByName<StackLayout>("StackLayoutOutTime");
			Button_timePickerOutTime = this.FindByName<Button>("Button_timePickerOutTime");
			_timePickerOutTime = this.FindByName<TimePicker>("_timePickerOutTime");
			StackLayoutShiftListSection = this.FindByName<StackLayout>("StackLayoutShiftListSection");
			spinnerShiftList = this.FindByName<Picker>("spinnerShiftList");
			EdittextLeaveReason = this.FindByName<Entry>("EdittextLeaveReason");
			btnRegularize = this.FindByName<Button>("btnRegularize");
			overlay = this.FindByName<ContentView>("overlay");
			ActivityIndicator = this.FindByName<ActivityIndicator>("ActivityIndicator");
			overlayRegularizedLeaves = this.FindByName<ContentView>("overlayRegularizedLeaves");
			btnclose_RegularizedList = this.FindByName<Button>("btnclose_RegularizedList");
			StackLayout_ListView_RegularizedList = this.FindByName<StackLayout>("StackLayout_ListView_RegularizedList");
			ListView_RegularizedList = this.FindByName<ListView>("ListView_RegularizedList");
		}

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent()
		{
			var resourceLoadingQuery = new ResourceLoader.ResourceLoadingQuery();
			resourceLoadingQuery.AssemblyName = typeof(RegularizePage).GetTypeInfo().Assembly.GetName();
			resourceLoadingQuery.ResourcePath = "Pages/RegularizePage.xaml";
			resourceLoadingQuery.Instance = this;
			if (ResourceLoader.CanProvideContentFor(resourceLoadingQuery))
			{
				__InitComponentRuntime();
				return;
			}
			if (XamlLoader.XamlFileProvider != null && XamlLoader.XamlFileProvider(GetType()) != null)
			{
				__InitComponentRuntime();
				return;
			}

			var menuStack = new StackLayout();
			var menuScroll = new ScrollView();
			var menuFlex = new FlexLayout();
			var viewListFrame = new Frame();
			var viewListOuterStack = new StackLayout();
			var viewListInnerStack = new StackLayout();
			var viewListIcon = new Image();
			var viewListLabel = new Label();

			var parametersSection = new StackLayout();
			var parametersHeaderStack = new StackLayout();
			var parametersHeader = new Label();
			var datesFrame = new Frame();
			var datesStack = new StackLayout();
			var fromDateStack = new StackLayout();
			var fromDateLabel = new Label();
			var fromDateLine = new BoxView();
			var fromDateButton = new Button();
			var fromDatePicker = new DatePicker();
			var datesSpacer = new BoxView();
			var toDateStack = new StackLayout();
			var toDateLabel = new Label();
			var toDateLine = new BoxView();
			var toDateButton = new Button();
			var toDatePicker = new DatePicker();

			var inOutSection = new StackLayout();
			var inOutHeaderStack = new StackLayout();
			var inOutHeader = new Label();
			var inOutFrame = new Frame();
			var inOutStack = new StackLayout();
			var timeTypeStack = new StackLayout();
			var timeTypeLabel = new Label();
			var timeTypeLine = new BoxView();
			var timeTypePicker = new Picker();
			var inTimeSection = new StackLayout();
			var inTimeSpacer = new BoxView();
			var inTimeStack = new StackLayout();
			var inTimeLabel = new Label();
			var inTimeLine = new BoxView();
			var inTimeButton = new Button();
			var inTimePicker = new TimePicker();
			var outTimeSection = new StackLayout();
			var outTimeSpacer = new BoxView();
			var outTimeStack = new StackLayout();
			var outTimeLabel = new Label();
			var outTimeLine = new BoxView();
			var outTimeButton = new Button();
			var outTimePicker = new TimePicker();
			var shiftSection = new StackLayout();
			var shiftLabel = new Label();
			var shiftLine = new BoxView();
			var shiftPicker = new Picker();
			var shiftSpacer = new BoxView();
			var reasonStack = new StackLayout();
			var reasonLabel = new Label();
			var reasonLine = new BoxView();
			var reasonEntry = new Entry();

			var regularizeSection = new StackLayout();
			var regularizeButton = new Button();
			var formStack = new StackLayout();
			var formScroll = new ScrollView();
			var formContainer = new StackLayout();

			var busyOverlay = new ContentView();
			var busyStack = new StackLayout();
			var busyIndicator = new ActivityIndicator();

			var listOverlay = new ContentView();
			var listBackground = new GradientColorStack();
			var listPanel = new StackLayout();
			var listHeaderStack = new StackLayout();
			var listHeaderLabel = new Label();
			var closeButton = new Button();
			var listSection = new StackLayout();
			var listScroll = new ScrollView();
			var listStack = new StackLayout();
			var columnHeaderFlex = new FlexLayout();
			var columnHeaderGrid = new Grid();
			var listFlex = new FlexLayout();
			var listView = new ListView();
			var listItemTemplate = new DataTemplate();

			var rootLayout = new AbsoluteLayout();
			var pageBackground = new GradientColorStack();

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);

			void Register(string name, Element element)
			{
				nameScope.RegisterName(name, element);
				if (element.StyleId == null)
					element.StyleId = name;
			}

			Style FindStyle(string key)
			{
				if (Resources.TryGetValue(key, out var value))
					return (Style)value;
				return (Style)Application.Current.Resources[key];
			}

			Register("ScrollViewLeaveApply", formScroll);
			Register("StackLayout_Menu", menuStack);
			Register("Frame_ViewRegularizedList", viewListFrame);
			Register("LabelViewRegularizedRecords", viewListLabel);
			Register("lblFromDate", fromDateLabel);
			Register("Button_DatePickerRegFrom", fromDateButton);
			Register("DatePickerRegFrom", fromDatePicker);
			Register("lblToDate", toDateLabel);
			Register("Button_DatePickerRegTo", toDateButton);
			Register("DatePickerRegTo", toDatePicker);
			Register("spinnerInTimeOutTimeSelection", timeTypePicker);
			Register("StackLayoutInTime", inTimeSection);
			Register("Button_timePickerInTime", inTimeButton);
			Register("_timePickerInTime", inTimePicker);
			Register("StackLayoutOutTime", outTimeSection);
			Register("Button_timePickerOutTime", outTimeButton);
			Register("_timePickerOutTime", outTimePicker);
			Register("StackLayoutShiftListSection", shiftSection);
			Register("spinnerShiftList", shiftPicker);
			Register("EdittextLeaveReason", reasonEntry);
			Register("btnRegularize", regularizeButton);
			Register("overlay", busyOverlay);
			Register("ActivityIndicator", busyIndicator);
			Register("overlayRegularizedLeaves", listOverlay);
			Register("btnclose_RegularizedList", closeButton);
			Register("StackLayout_ListView_RegularizedList", listSection);
			Register("ListView_RegularizedList", listView);

			ScrollViewLeaveApply = formScroll;
			StackLayout_Menu = menuStack;
			Frame_ViewRegularizedList = viewListFrame;
			LabelViewRegularizedRecords = viewListLabel;
			lblFromDate = fromDateLabel;
			Button_DatePickerRegFrom = fromDateButton;
			DatePickerRegFrom = fromDatePicker;
			lblToDate = toDateLabel;
			Button_DatePickerRegTo = toDateButton;
			DatePickerRegTo = toDatePicker;
			spinnerInTimeOutTimeSelection = timeTypePicker;
			StackLayoutInTime = inTimeSection;
			Button_timePickerInTime = inTimeButton;
			_timePickerInTime = inTimePicker;
			StackLayoutOutTime = outTimeSection;
			Button_timePickerOutTime = outTimeButton;
			_timePickerOutTime = outTimePicker;
			StackLayoutShiftListSection = shiftSection;
			spinnerShiftList = shiftPicker;
			EdittextLeaveReason = reasonEntry;
			btnRegularize = regularizeButton;
			overlay = busyOverlay;
			ActivityIndicator = busyIndicator;
			overlayRegularizedLeaves = listOverlay;
			btnclose_RegularizedList = closeButton;
			StackLayout_ListView_RegularizedList = listSection;
			ListView_RegularizedList = listView;

			var fieldColor = Color.FromRgb(38, 208, 206);
			var overlayColor = Color.FromRgba(128, 128, 128, 192);
			var mediumLabelSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

			void StyleLine(BoxView line)
			{
				line.BackgroundColor = Color.White;
				line.HeightRequest = 2.0;
				line.Margin = new Thickness(5, 5, 5, 5);
			}

			void StyleSpacer(BoxView spacer)
			{
				spacer.BackgroundColor = Color.Transparent;
				spacer.HeightRequest = 2.0;
				spacer.Margin = new Thickness(5, 1, 5, 10);
			}

			void StyleSubHeader(Label label, string text)
			{
				label.Style = FindStyle("LeaveApplySubHeaderLabel");
				label.Text = text;
				label.FontSize = mediumLabelSize;
			}

			void StyleFieldButton(Button button)
			{
				button.Margin = new Thickness(1, 1, 1, 1);
				button.BackgroundColor = fieldColor;
				button.TextColor = Color.White;
			}

			Title = "Regularization";
			pageBackground.StartColor = Color.FromRgb(203, 235, 255);
			pageBackground.EndColor = Color.FromRgb(5, 171, 224);
			AbsoluteLayout.SetLayoutBounds(formContainer, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(formContainer, AbsoluteLayoutFlags.All);
			formScroll.Orientation = ScrollOrientation.Vertical;
			formStack.Orientation = StackOrientation.Vertical;

			menuStack.Style = FindStyle("StackLayoutForMenu");
			menuScroll.Orientation = ScrollOrientation.Horizontal;
			viewListFrame.Style = FindStyle("Frame_Menu");
			viewListOuterStack.Orientation = StackOrientation.Horizontal;
			viewListInnerStack.Orientation = StackOrientation.Horizontal;
			viewListIcon.Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("icons8_leave_50_white.png");
			viewListInnerStack.Children.Add(viewListIcon);
			viewListLabel.Style = FindStyle("MenuSubHeaderLabel");
			viewListLabel.Text = "";
			viewListInnerStack.Children.Add(viewListLabel);
			viewListOuterStack.Children.Add(viewListInnerStack);
			viewListFrame.Content = viewListOuterStack;
			menuFlex.Children.Add(viewListFrame);
			menuScroll.Content = menuFlex;
			menuStack.Children.Add(menuScroll);
			formStack.Children.Add(menuStack);

			parametersSection.Style = FindStyle("StackLayoutForMenu");
			parametersHeader.Style = FindStyle("MenuHeaderLabel");
			parametersHeader.Text = "Regularization Parameters";
			parametersHeaderStack.Children.Add(parametersHeader);
			parametersSection.Children.Add(parametersHeaderStack);
			datesFrame.Style = FindStyle("ApplyLeaveFrameFullWidth");
			datesStack.Orientation = StackOrientation.Vertical;
			datesStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			fromDateStack.Orientation = StackOrientation.Vertical;
			fromDateStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(fromDateLabel, "From Date");
			fromDateStack.Children.Add(fromDateLabel);
			StyleLine(fromDateLine);
			fromDateStack.Children.Add(fromDateLine);
			StyleFieldButton(fromDateButton);
			fromDateStack.Children.Add(fromDateButton);
			fromDatePicker.Format = "D";
			fromDatePicker.Margin = new Thickness(1, 1, 1, 1);
			fromDatePicker.BackgroundColor = fieldColor;
			fromDatePicker.TextColor = Color.White;
			fromDatePicker.IsVisible = false;
			fromDateStack.Children.Add(fromDatePicker);
			datesStack.Children.Add(fromDateStack);
			StyleSpacer(datesSpacer);
			datesStack.Children.Add(datesSpacer);
			toDateStack.Orientation = StackOrientation.Vertical;
			toDateStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(toDateLabel, "To Date");
			toDateStack.Children.Add(toDateLabel);
			StyleLine(toDateLine);
			toDateStack.Children.Add(toDateLine);
			StyleFieldButton(toDateButton);
			toDateStack.Children.Add(toDateButton);
			toDatePicker.Format = "D";
			toDatePicker.Margin = new Thickness(1, 1, 1, 1);
			toDatePicker.BackgroundColor = fieldColor;
			toDatePicker.TextColor = Color.White;
			toDatePicker.IsVisible = false;
			toDateStack.Children.Add(toDatePicker);
			datesStack.Children.Add(toDateStack);
			datesFrame.Content = datesStack;
			parametersSection.Children.Add(datesFrame);
			formStack.Children.Add(parametersSection);

			inOutSection.Style = FindStyle("StackLayoutForMenu");
			inOutHeader.Style = FindStyle("MenuHeaderLabel");
			inOutHeader.Text = "In/Out Selection";
			inOutHeaderStack.Children.Add(inOutHeader);
			inOutSection.Children.Add(inOutHeaderStack);
			inOutFrame.Style = FindStyle("ApplyLeaveFrameFullWidth");
			inOutStack.Orientation = StackOrientation.Vertical;
			inOutStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			timeTypeStack.Orientation = StackOrientation.Vertical;
			timeTypeStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(timeTypeLabel, "Select Time Type");
			timeTypeStack.Children.Add(timeTypeLabel);
			StyleLine(timeTypeLine);
			timeTypeStack.Children.Add(timeTypeLine);
			timeTypePicker.SelectedIndex = 0;
			timeTypePicker.HorizontalOptions = LayoutOptions.FillAndExpand;
			timeTypePicker.BackgroundColor = fieldColor;
			timeTypePicker.TextColor = Color.White;
			timeTypeStack.Children.Add(timeTypePicker);
			inOutStack.Children.Add(timeTypeStack);

			inTimeSection.IsVisible = false;
			StyleSpacer(inTimeSpacer);
			inTimeSection.Children.Add(inTimeSpacer);
			inTimeStack.Orientation = StackOrientation.Vertical;
			inTimeStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(inTimeLabel, "InTime (24 Hours Format)");
			inTimeStack.Children.Add(inTimeLabel);
			StyleLine(inTimeLine);
			inTimeStack.Children.Add(inTimeLine);
			StyleFieldButton(inTimeButton);
			inTimeStack.Children.Add(inTimeButton);
			inTimePicker.Time = new TimeSpan(9, 0, 0);
			inTimePicker.Format = "HH:mm";
			inTimePicker.BackgroundColor = fieldColor;
			inTimePicker.TextColor = Color.White;
			inTimePicker.IsVisible = false;
			inTimeStack.Children.Add(inTimePicker);
			inTimeSection.Children.Add(inTimeStack);
			inOutStack.Children.Add(inTimeSection);

			outTimeSection.IsVisible = false;
			StyleSpacer(outTimeSpacer);
			outTimeSection.Children.Add(outTimeSpacer);
			outTimeStack.Orientation = StackOrientation.Vertical;
			outTimeStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(outTimeLabel, "OutTime (24 Hours Format)");
			outTimeStack.Children.Add(outTimeLabel);
			StyleLine(outTimeLine);
			outTimeStack.Children.Add(outTimeLine);
			StyleFieldButton(outTimeButton);
			outTimeStack.Children.Add(outTimeButton);
			outTimePicker.Format = "HH:mm";
			outTimePicker.BackgroundColor = fieldColor;
			outTimePicker.TextColor = Color.White;
			outTimePicker.IsVisible = false;
			outTimeStack.Children.Add(outTimePicker);
			outTimeSection.Children.Add(outTimeStack);
			inOutStack.Children.Add(outTimeSection);

			shiftSection.IsVisible = false;
			StyleSubHeader(shiftLabel, "Shift");
			shiftSection.Children.Add(shiftLabel);
			StyleLine(shiftLine);
			shiftSection.Children.Add(shiftLine);
			shiftPicker.SelectedIndex = 0;
			shiftPicker.HorizontalOptions = LayoutOptions.FillAndExpand;
			shiftPicker.BackgroundColor = fieldColor;
			shiftPicker.TextColor = Color.White;
			shiftSection.Children.Add(shiftPicker);
			inOutStack.Children.Add(shiftSection);
			StyleSpacer(shiftSpacer);
			inOutStack.Children.Add(shiftSpacer);

			reasonStack.Orientation = StackOrientation.Vertical;
			reasonStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			StyleSubHeader(reasonLabel, "Reason");
			reasonStack.Children.Add(reasonLabel);
			StyleLine(reasonLine);
			reasonStack.Children.Add(reasonLine);
			reasonEntry.PlaceholderColor = Color.White;
			reasonEntry.Margin = new Thickness(1, 1, 1, 1);
			reasonEntry.BackgroundColor = fieldColor;
			reasonEntry.TextColor = Color.White;
			reasonStack.Children.Add(reasonEntry);
			inOutStack.Children.Add(reasonStack);
			inOutFrame.Content = inOutStack;
			inOutSection.Children.Add(inOutFrame);
			formStack.Children.Add(inOutSection);

			regularizeSection.Style = FindStyle("StackLayoutForMenu");
			regularizeButton.Text = "Regularize";
			regularizeButton.Margin = new Thickness(5, 10, 5, 10);
			regularizeButton.TextColor = Color.White;
			regularizeButton.FontAttributes = FontAttributes.Bold;
			regularizeButton.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Button));
			regularizeButton.HorizontalOptions = LayoutOptions.FillAndExpand;
			regularizeButton.BackgroundColor = Color.FromRgb(8, 141, 165);
			regularizeSection.Children.Add(regularizeButton);
			formStack.Children.Add(regularizeSection);
			formScroll.Content = formStack;
			formContainer.Children.Add(formScroll);
			rootLayout.Children.Add(formContainer);

			AbsoluteLayout.SetLayoutBounds(busyOverlay, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(busyOverlay, AbsoluteLayoutFlags.All);
			busyOverlay.IsVisible = false;
			busyOverlay.BackgroundColor = overlayColor;
			busyOverlay.Padding = new Thickness(10, 0);
			busyStack.Orientation = StackOrientation.Vertical;
			busyStack.BackgroundColor = Color.White;
			busyStack.HorizontalOptions = LayoutOptions.Center;
			busyStack.VerticalOptions = LayoutOptions.Center;
			busyStack.Padding = new Thickness(10);
			busyIndicator.IsRunning = false;
			busyIndicator.IsEnabled = false;
			busyIndicator.IsVisible = false;
			busyIndicator.BackgroundColor = Color.Transparent;
			busyStack.Children.Add(busyIndicator);
			busyOverlay.Content = busyStack;
			rootLayout.Children.Add(busyOverlay);

			AbsoluteLayout.SetLayoutBounds(listOverlay, new Rectangle(1, 1, 1, 1));
			AbsoluteLayout.SetLayoutFlags(listOverlay, AbsoluteLayoutFlags.All);
			listOverlay.IsVisible = false;
			listOverlay.BackgroundColor = overlayColor;
			listOverlay.Padding = new Thickness(10);
			listBackground.StartColor = Color.FromRgb(5, 171, 224);
			listBackground.EndColor = Color.FromRgb(203, 235, 255);
			listPanel.BackgroundColor = Color.Transparent;
			listPanel.Padding = new Thickness(10);
			listPanel.VerticalOptions = LayoutOptions.FillAndExpand;
			listHeaderStack.Padding = new Thickness(2, 2, 2, 2);
			listHeaderStack.Orientation = StackOrientation.Horizontal;
			listHeaderStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			listHeaderLabel.Style = FindStyle("headerLabel");
			listHeaderLabel.Text = "Your Regularized List";
			listHeaderLabel.Margin = new Thickness(2, 2, 2, 2);
			listHeaderLabel.TextColor = Color.Black;
			listHeaderLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			listHeaderStack.Children.Add(listHeaderLabel);
			closeButton.Clicked += Btnclose_Clicked;
			closeButton.TextColor = Color.White;
			closeButton.Text = "X";
			closeButton.HorizontalOptions = LayoutOptions.End;
			closeButton.VerticalOptions = LayoutOptions.End;
			closeButton.Margin = new Thickness(2, 2, 2, 2);
			closeButton.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Button));
			closeButton.BackgroundColor = Color.FromRgb(0, 70, 127);
			listHeaderStack.Children.Add(closeButton);
			listPanel.Children.Add(listHeaderStack);

			listSection.Padding = new Thickness(2, 2, 2, 2);
			listSection.Orientation = StackOrientation.Vertical;
			listScroll.Orientation = ScrollOrientation.Both;
			listStack.Orientation = StackOrientation.Vertical;
			listStack.VerticalOptions = LayoutOptions.StartAndExpand;
			columnHeaderGrid.BackgroundColor = Color.FromRgb(27, 79, 114);
			for (int column = 0; column < 8; column++)
				columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });
			columnHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			string[] columnTitles = { "In Time", "Out Time", "From Date", "To Date", "Changed OFF", "Operation", "Status", "PullBack" };
			var defaultLabelSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
			for (int column = 0; column < columnTitles.Length; column++)
			{
				var titleLabel = new Label();
				Grid.SetRow(titleLabel, 0);
				Grid.SetColumn(titleLabel, column);
				titleLabel.HorizontalTextAlignment = TextAlignment.Center;
				titleLabel.VerticalTextAlignment = TextAlignment.Center;
				titleLabel.Margin = new Thickness(2, 2, 2, 2);
				titleLabel.WidthRequest = 150.0;
				titleLabel.BackgroundColor = Color.FromRgb(237, 132, 4);
				titleLabel.TextColor = Color.White;
				titleLabel.FontSize = defaultLabelSize;
				titleLabel.FontAttributes = FontAttributes.Bold;
				titleLabel.Text = columnTitles[column];
				columnHeaderGrid.Children.Add(titleLabel);
			}
			columnHeaderFlex.Children.Add(columnHeaderGrid);
			listStack.Children.Add(columnHeaderFlex);

			listFlex.VerticalOptions = LayoutOptions.StartAndExpand;
			listView.IsVisible = false;
			listView.WidthRequest = 1242.0;
			listView.RowHeight = 40;
			var templateLoader = new RegularizedRowTemplate();
			templateLoader.root = this;
			((IDataTemplate)listItemTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
			listView.ItemTemplate = listItemTemplate;
			listFlex.Children.Add(listView);
			listStack.Children.Add(listFlex);
			listScroll.Content = listStack;
			listSection.Children.Add(listScroll);
			listPanel.Children.Add(listSection);
			listBackground.Children.Add(listPanel);
			listOverlay.Content = listBackground;
			rootLayout.Children.Add(listOverlay);

			pageBackground.Children.Add(rootLayout);
			Content = pageBackground;
		}
	}
}
