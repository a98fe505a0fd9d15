/*
 * Draws one record of a wide table as a list cell: a DataTemplate whose factory builds a
 * single-row Grid of 33 fixed-width columns. The Grid holds a label bound to CODE, one bound to
 * NAME, and 31 labels bound to numbered properties of the same record. Nothing is read or bound
 * when the template is created. Each time a cell is produced, a fresh Grid and fresh labels are
 * built, and their text comes from whatever object becomes that cell's binding context. The method
 * is static and keeps no state of its own, so each cell is built independently of the others.
 */
using Xamarin.Forms;
namespace SmartLMS.Pages.Unit
{
    public partial class TeamConsolidatedLeaveView : ContentPage
{
	/// <summary>
	/// Returns a template only. Because the whole layout is built inside the factory lambda,
	/// calling this method is cheap and can be repeated, and each cell made from the result gets
	/// its own Grid rather than sharing one set of views.
	/// </summary>
	private static DataTemplate CreateLoadDataTemplate()
	{
		// The lambda passed here is stored, not run. Xamarin.Forms calls it each time it needs new
		// content from the template, and the ViewCell it returns becomes that content, so every
		// view for a cell has to be created inside it.
		DataTemplate loadDataTemplate = new DataTemplate(() =>
			{
			// Create views with bindings for displaying each property.
					var Grid1 = new Grid();
					// Widths are absolute units, not stars, so the row does not shrink to fit the
					// screen. 100 for the code, 180 for the name and 50 for each of the 31
					// numbered columns gives 100 + 180 + 31 × 50 = 1830 units, wider than a
					// typical phone screen.
					var col0 = new ColumnDefinition { Width = new GridLength(100) };
					// The name column is the widest in the row; widening it shifts all 31 numbered
					// columns to the right by the same amount.
					var col1 = new ColumnDefinition { Width = new GridLength(180) };
					// col2 through col32 are the 31 equal columns that h1 through h31 occupy.
					// Changing one width here changes only that numbered column, in every cell
					// built from the template.
					var col2 = new ColumnDefinition { Width = new GridLength(50) };
					var col3 = new ColumnDefinition { Width = new GridLength(50) };
					var col4 = new ColumnDefinition { Width = new GridLength(50) };
					var col5 = new ColumnDefinition { Width = new GridLength(50) };
					var col6 = new ColumnDefinition { Width = new GridLength(50) };
					var col7 = new ColumnDefinition { Width = new GridLength(50) };
					var col8 = new ColumnDefinition { Width = new GridLength(50) };
					var col9 = new ColumnDefinition { Width = new GridLength(50) };
					var col10 = new ColumnDefinition { Width = new GridLength(50) };
					var col11 = new ColumnDefinition { Width = new GridLength(50) };
					var col12 = new ColumnDefinition { Width = new GridLength(50) };
					var col13 = new ColumnDefinition { Width = new GridLength(50) };
					var col14 = new ColumnDefinition { Width = new GridLength(50) };
					var col15 = new ColumnDefinition { Width = new GridLength(50) };
					var col16 = new ColumnDefinition { Width = new GridLength(50) };
					var col17 = new ColumnDefinition { Width = new GridLength(50) };
					var col18 = new ColumnDefinition { Width = new GridLength(50) };
					var col19 = new ColumnDefinition { Width = new GridLength(50) };
					var col20 = new ColumnDefinition { Width = new GridLength(50) };
					var col21 = new ColumnDefinition { Width = new GridLength(50) };
					var col22 = new ColumnDefinition { Width = new GridLength(50) };
					var col23 = new ColumnDefinition { Width = new GridLength(50) };
					var col24 = new ColumnDefinition { Width = new GridLength(50) };
					var col25 = new ColumnDefinition { Width = new GridLength(50) };
					var col26 = new ColumnDefinition { Width = new GridLength(50) };
					var col27 = new ColumnDefinition { Width = new GridLength(50) };
					var col28 = new ColumnDefinition { Width = new GridLength(50) };
					var col29 = new ColumnDefinition { Width = new GridLength(50) };
					var col30 = new ColumnDefinition { Width = new GridLength(50) };
					var col31 = new ColumnDefinition { Width = new GridLength(50) };
					var col32 = new ColumnDefinition { Width = new GridLength(50) };
					// A single star-sized row takes all the height the cell gives it, so every
					// label stretches to the same height whatever its text.
					var row = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };

					// Each label has its own orange background and a 2-unit margin, so this Grid
					// color shows only in the gaps around the labels, where it reads as the
					// table's borders.
					Grid1.BackgroundColor = Color.FromRgb(27, 79, 114);

					// Columns get their index from the order they are added: col0 becomes index 0,
					// col1 index 1, and so on up to col32 at index 32. The SetColumn calls below
					// rely on this order, so inserting a column in the middle shifts every later
					// label into its neighbor's width.
					Grid1.ColumnDefinitions.Add(col0);
					Grid1.ColumnDefinitions.Add(col1);
					Grid1.ColumnDefinitions.Add(col2);
					Grid1.ColumnDefinitions.Add(col3);
					Grid1.ColumnDefinitions.Add(col4);
					Grid1.ColumnDefinitions.Add(col5);
					Grid1.ColumnDefinitions.Add(col6);
					Grid1.ColumnDefinitions.Add(col7);
					Grid1.ColumnDefinitions.Add(col8);
					Grid1.ColumnDefinitions.Add(col9);
					Grid1.ColumnDefinitions.Add(col10);
					Grid1.ColumnDefinitions.Add(col11);
					Grid1.ColumnDefinitions.Add(col12);
					Grid1.ColumnDefinitions.Add(col13);
					Grid1.ColumnDefinitions.Add(col14);
					Grid1.ColumnDefinitions.Add(col15);
					Grid1.ColumnDefinitions.Add(col16);
					Grid1.ColumnDefinitions.Add(col17);
					Grid1.ColumnDefinitions.Add(col18);
					Grid1.ColumnDefinitions.Add(col19);
					Grid1.ColumnDefinitions.Add(col20);
					Grid1.ColumnDefinitions.Add(col21);
					Grid1.ColumnDefinitions.Add(col22);
					Grid1.ColumnDefinitions.Add(col23);
					Grid1.ColumnDefinitions.Add(col24);
					Grid1.ColumnDefinitions.Add(col25);
					Grid1.ColumnDefinitions.Add(col26);
					Grid1.ColumnDefinitions.Add(col27);
					Grid1.ColumnDefinitions.Add(col28);
					Grid1.ColumnDefinitions.Add(col29);
					Grid1.ColumnDefinitions.Add(col30);
					Grid1.ColumnDefinitions.Add(col31);
					Grid1.ColumnDefinitions.Add(col32);
					// Only this one row exists, and every label below is placed in row 0.
					Grid1.RowDefinitions.Add(row);
					// All 33 labels share the same font, centering, margin and orange background;
					// only their width request, binding path and column differ. NamedSize.Default
					// asks the platform for its usual Label size, so the text size can vary by
					// device.
					var EmployeeCode = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=150, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// The path is resolved against the cell's binding context when one is set, not
					// when the template is built. If the bound object has no CODE property, the
					// binding fails without an exception and the label stays blank.
					EmployeeCode.SetBinding(Label.TextProperty, "CODE");
					// SetRow and SetColumn store attached properties on the label itself, and the
					// Grid reads them when it lays out its children. Row 0 is also the default
					// value, so only the column call actually moves a label.
					Grid.SetRow(EmployeeCode, 0);
					// Column 0 is the 100-unit column defined first.
					Grid.SetColumn(EmployeeCode, 0);
					Grid1.Children.Add(EmployeeCode);

					var EmployeeName = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=150, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// NAME fills column 1, the 180-unit column.
					EmployeeName.SetBinding(Label.TextProperty, "NAME");
					Grid.SetRow(EmployeeName, 0);
					Grid.SetColumn(EmployeeName, 1);
					Grid1.Children.Add(EmployeeName);

					var h1 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// From here on the pattern is fixed: label hN binds to the path ending in N
					// written as two digits and sits in column N + 1. For h1 that is suffix 01 in
					// column 2, and for h31 it is suffix 31 in column 32, the last column defined.
					// The paths must match the bound object's property names exactly, zero padding
					// included.
					h1.SetBinding(Label.TextProperty, "__invalid_name__01");
					Grid.SetRow(h1, 0);
					// Column 2 is the first of the 50-unit columns, and this label's WidthRequest
					// of 50 equals that width.
					Grid.SetColumn(h1, 2);
					Grid1.Children.Add(h1);

					var h2 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h2.SetBinding(Label.TextProperty, "__invalid_name__02");
					Grid.SetRow(h2, 0);
					Grid.SetColumn(h2, 3);
					Grid1.Children.Add(h2);

					var h3 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h3.SetBinding(Label.TextProperty, "__invalid_name__03");
					Grid.SetRow(h3, 0);
					Grid.SetColumn(h3, 4);
					Grid1.Children.Add(h3);

					var h4 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h4.SetBinding(Label.TextProperty, "__invalid_name__04");
					Grid.SetRow(h4, 0);
					Grid.SetColumn(h4, 5);
					Grid1.Children.Add(h4);

					var h5 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h5.SetBinding(Label.TextProperty, "__invalid_name__05");
					Grid.SetRow(h5, 0);
					Grid.SetColumn(h5, 6);
					Grid1.Children.Add(h5);

					var h6 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h6.SetBinding(Label.TextProperty, "__invalid_name__06");
					Grid.SetRow(h6, 0);
					Grid.SetColumn(h6, 7);
					Grid1.Children.Add(h6);

					var h7 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h7.SetBinding(Label.TextProperty, "__invalid_name__07");
					Grid.SetRow(h7, 0);
					Grid.SetColumn(h7, 8);
					Grid1.Children.Add(h7);

					var h8 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h8.SetBinding(Label.TextProperty, "__invalid_name__08");
					Grid.SetRow(h8, 0);
					Grid.SetColumn(h8, 9);
					Grid1.Children.Add(h8);

					var h9 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// h9 is the last label whose suffix carries a leading zero; from h10 on the
					// suffix is the plain two-digit number.
					h9.SetBinding(Label.TextProperty, "__invalid_name__09");
					Grid.SetRow(h9, 0);
					Grid.SetColumn(h9, 10);
					Grid1.Children.Add(h9);

					var h10 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// h10 binds to suffix 10 and lands in column 11, keeping the offset of one
					// between label number and column index.
					h10.SetBinding(Label.TextProperty, "__invalid_name__10");
					Grid.SetRow(h10, 0);
					Grid.SetColumn(h10, 11);
					Grid1.Children.Add(h10);

					var h11 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h11.SetBinding(Label.TextProperty, "__invalid_name__11");
					Grid.SetRow(h11, 0);
					Grid.SetColumn(h11, 12);
					Grid1.Children.Add(h11);

					var h12 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h12.SetBinding(Label.TextProperty, "__invalid_name__12");
					Grid.SetRow(h12, 0);
					Grid.SetColumn(h12, 13);
					Grid1.Children.Add(h12);

					var h13 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h13.SetBinding(Label.TextProperty, "__invalid_name__13");
					// h13 goes in column 14: for each label from h1 to h31, the label number plus
					// one gives its column.
					Grid.SetRow(h13, 0);
					Grid.SetColumn(h13, 14);
					Grid1.Children.Add(h13);

					var h14 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h14.SetBinding(Label.TextProperty, "__invalid_name__14");
					Grid.SetRow(h14, 0);
					Grid.SetColumn(h14, 15);
					Grid1.Children.Add(h14);

					var h15 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h15.SetBinding(Label.TextProperty, "__invalid_name__15");
					Grid.SetRow(h15, 0);
					Grid.SetColumn(h15, 16);
					Grid1.Children.Add(h15);

					var h16 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h16.SetBinding(Label.TextProperty, "__invalid_name__16");
					Grid.SetRow(h16, 0);
					Grid.SetColumn(h16, 17);
					Grid1.Children.Add(h16);

					var h17 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h17.SetBinding(Label.TextProperty, "__invalid_name__17");
					Grid.SetRow(h17, 0);
					Grid.SetColumn(h17, 18);
					Grid1.Children.Add(h17);

					var h18 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h18.SetBinding(Label.TextProperty, "__invalid_name__18");
					Grid.SetRow(h18, 0);
					Grid.SetColumn(h18, 19);
					Grid1.Children.Add(h18);

					var h19 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h19.SetBinding(Label.TextProperty, "__invalid_name__19");
					Grid.SetRow(h19, 0);
					Grid.SetColumn(h19, 20);
					Grid1.Children.Add(h19);

					var h20 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h20.SetBinding(Label.TextProperty, "__invalid_name__20");
					Grid.SetRow(h20, 0);
					Grid.SetColumn(h20, 21);
					Grid1.Children.Add(h20);

					var h21 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h21.SetBinding(Label.TextProperty, "__invalid_name__21");
					Grid.SetRow(h21, 0);
					Grid.SetColumn(h21, 22);
					Grid1.Children.Add(h21);

					var h22 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h22.SetBinding(Label.TextProperty, "__invalid_name__22");
					Grid.SetRow(h22, 0);
					Grid.SetColumn(h22, 23);
					Grid1.Children.Add(h22);

					var h23 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h23.SetBinding(Label.TextProperty, "__invalid_name__23");
					Grid.SetRow(h23, 0);
					Grid.SetColumn(h23, 24);
					Grid1.Children.Add(h23);

					var h24 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// Column 25 starts 100 + 180 + 23 × 50 = 1430 units from the row's left edge,
					// because the 23 numbered columns 2 through 24 come before it.
					h24.SetBinding(Label.TextProperty, "__invalid_name__24");
					Grid.SetRow(h24, 0);
					Grid.SetColumn(h24, 25);
					Grid1.Children.Add(h24);

					var h25 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h25.SetBinding(Label.TextProperty, "__invalid_name__25");
					Grid.SetRow(h25, 0);
					Grid.SetColumn(h25, 26);
					Grid1.Children.Add(h25);

					var h26 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h26.SetBinding(Label.TextProperty, "__invalid_name__26");
					Grid.SetRow(h26, 0);
					Grid.SetColumn(h26, 27);
					Grid1.Children.Add(h26);

					var h27 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h27.SetBinding(Label.TextProperty, "__invalid_name__27");
					Grid.SetRow(h27, 0);
					Grid.SetColumn(h27, 28);
					Grid1.Children.Add(h27);

					var h28 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h28.SetBinding(Label.TextProperty, "__invalid_name__28");
					Grid.SetRow(h28, 0);
					Grid.SetColumn(h28, 29);
					Grid1.Children.Add(h28);

					var h29 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// h29's column 30 starts 100 + 180 + 28 × 50 = 1680 units from the left edge,
					// so only columns 31 and 32 lie to its right.
					h29.SetBinding(Label.TextProperty, "__invalid_name__29");
					Grid.SetRow(h29, 0);
					Grid.SetColumn(h29, 30);
					Grid1.Children.Add(h29);

					var h30 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					h30.SetBinding(Label.TextProperty, "__invalid_name__30");
					Grid.SetRow(h30, 0);
					Grid.SetColumn(h30, 31);
					Grid1.Children.Add(h30);

					var h31 = new Label { FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
								 HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
								Margin = new Thickness(2, 2, 2, 2), WidthRequest=50, BackgroundColor=Color.FromRgb(237, 132, 4)};
					// h31 fills column 32, the last ColumnDefinition added above. Any further
					// label would need its own matching definition to get the same 50-unit width.
					h31.SetBinding(Label.TextProperty, "__invalid_name__31");
					Grid.SetRow(h31, 0);
					Grid.SetColumn(h31, 32);
					Grid1.Children.Add(h31);


					// The Grid becomes the cell's only view. The binding context set on this
					// ViewCell flows down to the Grid and its labels, and every SetBinding above
					// reads from it.
					return new ViewCell { View = Grid1 };
			});
		// Returning the template rather than a cell leaves it to the control holding the template
		// to decide how many cells to create, and each of those cells runs the factory above once.
		return loadDataTemplate;
    }

 }
}
