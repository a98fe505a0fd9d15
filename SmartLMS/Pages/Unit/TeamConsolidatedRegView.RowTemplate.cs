/*
 * Builds the row template for a register list, where each row is a grid of fixed-width columns
 * holding centered labels, each bound to one property of the row's item. CreateRegisterRowTemplate
 * lays out the columns, then calls AddRegisterCell once per column to place and bind a label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
	public partial class TeamConsolidatedRegView : ContentPage
	{
		private static DataTemplate CreateRegisterRowTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					BackgroundColor = Color.FromHex("#1B4F72")
				};

				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
				// The two fixed columns plus these 32 give 34 columns, matching the labels placed
				// in columns 0 through 33.
				for (int i = 0; i < 32; i++)
				{
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
				}
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				AddRegisterCell(grid, 0, 150, "EMPCODE");
				AddRegisterCell(grid, 1, 150, "NAME");
				AddRegisterCell(grid, 2, 50, "TYPE");
				for (int day = 1; day <= 31; day++)
				{
					// Day 1 lands in column 3 and day 31 in column 33; the "00" format pads the
					// suffix, so day 7 binds to the path ending "07".
					AddRegisterCell(grid, day + 2, 50, "__invalid_name__" + day.ToString("00"));
				}

				return new ViewCell { View = grid };
			});
		}

		private static void AddRegisterCell(Grid grid, int column, double width, string bindingPath)
		{
			var label = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Margin = new Thickness(2),
				WidthRequest = width,
				BackgroundColor = Color.FromHex("#ED8404"),
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
			};
			Grid.SetRow(label, 0);
			Grid.SetColumn(label, column);
			// The path resolves against the row's BindingContext, which is the list item the row
			// shows.
			label.SetBinding(Label.TextProperty, bindingPath);
			grid.Children.Add(label);
		}
	}
}
