/*
 * Lists the rows of RECO_REGULARIZATION_DETAIL in a wide one-row-per-record grid, and rewrites
 * this month's attendance rows for the current user's reports. The constructor only fills the
 * header from MainPage's static members; nothing is queried until the recalculate button is
 * clicked. That click reloads the list through loadData, which pairs LoadDataTemplate and
 * CreateCell to build each row's labels. It then reads the month's TIME table for employees whose
 * HOD is the current user and whose WRKTYPE is 'OVT'. For each one it queues an update of that
 * employee's day columns and an activity insert, escaping every text value through SqlText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using SmartMISDAL;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SmartLMS.Pages.Unit
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RecommendConsolidatedRegView : ContentPage
	{
        /// <summary>
        /// Runs no query. The list stays empty until the button handler calls loadData.
        /// </summary>
        public RecommendConsolidatedRegView()
        {
            InitializeComponent();

            // Copied once at construction, so a later change to MainPage.DeptName does not reach
            // this label.
            lblDeptName.Text = MainPage.DeptName;
            BindingContext = MainPage.RegUserData;

        }

        /// <summary>
        /// Replaces both the template and the items on every call, so each click rebuilds the whole
        /// list from a fresh read of the table.
        /// </summary>
        void loadData()
        {
            // Reads every row and column with no filter. Only the first table of the returned set
            // is used.
            var ds = SmartMIS.ReturnSQLDataSet("select * from RECO_REGULARIZATION_DETAIL");
            var data = ds.Tables[0];

            // This overload calls LoadDataTemplate once per cell the list creates. Each resulting
            // ViewCell gets one DataRow as its binding context.
            listview1.ItemTemplate = new DataTemplate(LoadDataTemplate);

            // A plain List gives the view a snapshot. Later changes to the DataTable do not appear
            // until loadData assigns a new list.
            List<DataRow> detailRows = data.AsEnumerable().ToList();
            listview1.ItemsSource = detailRows;
        }

        /// <summary>
        /// Builds one list row as a single-row grid of 34 label cells. Each cell shows one column
        /// of the bound DataRow.
        /// </summary>
        static object LoadDataTemplate()
        {
            Grid grid = new Grid();
            grid.BackgroundColor = Color.FromHex("#1b4f72");
            // Column widths are fixed in device units: 100 for the code, 180 for the name, then 32
            // columns of 50. That makes 100 + 180 + 32 × 50 = 1880 units across.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            // The single star row lets the row's height follow the list's row sizing rather than a
            // fixed value.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });


            // The third argument is the grid column, the fourth the row. Cells fill columns 0
            // through 33 in the same order the columns were defined.
            grid.Children.Add(CreateCell("EMPCODE", 150), 0, 0);
            grid.Children.Add(CreateCell("NAME", 150), 1, 0);
            grid.Children.Add(CreateCell("TYPE", 50), 2, 0);
            // A DataRow has no property per column, so CreateCell binds through its indexer: each
            // path must be a column of RECO_REGULARIZATION_DETAIL, or the row throws.
            grid.Children.Add(CreateCell("__invalid_name__01", 50), 3, 0);
            grid.Children.Add(CreateCell("__invalid_name__02", 50), 4, 0);
            grid.Children.Add(CreateCell("__invalid_name__03", 50), 5, 0);
            grid.Children.Add(CreateCell("__invalid_name__04", 50), 6, 0);
            grid.Children.Add(CreateCell("__invalid_name__05", 50), 7, 0);
            grid.Children.Add(CreateCell("__invalid_name__06", 50), 8, 0);
            grid.Children.Add(CreateCell("__invalid_name__07", 50), 9, 0);
            grid.Children.Add(CreateCell("__invalid_name__08", 50), 10, 0);
            grid.Children.Add(CreateCell("__invalid_name__09", 50), 11, 0);
            grid.Children.Add(CreateCell("__invalid_name__10", 50), 12, 0);
            grid.Children.Add(CreateCell("__invalid_name__11", 50), 13, 0);
            grid.Children.Add(CreateCell("__invalid_name__12", 50), 14, 0);
            grid.Children.Add(CreateCell("__invalid_name__13", 50), 15, 0);
            grid.Children.Add(CreateCell("__invalid_name__14", 50), 16, 0);
            grid.Children.Add(CreateCell("__invalid_name__15", 50), 17, 0);
            grid.Children.Add(CreateCell("__invalid_name__16", 50), 18, 0);
            grid.Children.Add(CreateCell("__invalid_name__17", 50), 19, 0);
            grid.Children.Add(CreateCell("__invalid_name__18", 50), 20, 0);
            grid.Children.Add(CreateCell("__invalid_name__19", 50), 21, 0);
            grid.Children.Add(CreateCell("__invalid_name__20", 50), 22, 0);
            grid.Children.Add(CreateCell("__invalid_name__21", 50), 23, 0);
            grid.Children.Add(CreateCell("__invalid_name__22", 50), 24, 0);
            grid.Children.Add(CreateCell("__invalid_name__23", 50), 25, 0);
            grid.Children.Add(CreateCell("__invalid_name__24", 50), 26, 0);
            grid.Children.Add(CreateCell("__invalid_name__25", 50), 27, 0);
            grid.Children.Add(CreateCell("__invalid_name__26", 50), 28, 0);
            grid.Children.Add(CreateCell("__invalid_name__27", 50), 29, 0);
            grid.Children.Add(CreateCell("__invalid_name__28", 50), 30, 0);
            grid.Children.Add(CreateCell("__invalid_name__29", 50), 31, 0);
            grid.Children.Add(CreateCell("__invalid_name__30", 50), 32, 0);
            grid.Children.Add(CreateCell("__invalid_name__31", 50), 33, 0);

            // The grid is wrapped in a ViewCell because a ListView item template has to produce a
            // Cell, not a bare view.
            return new ViewCell()
            {
                View = grid
            };
        }

        /// <summary>
        /// Makes one centred, orange-backed label with a 2-unit margin, bound to a named column of
        /// the item. Width is the requested label width, separate from the grid column width set by
        /// the caller.
        /// </summary>
        static Label CreateCell(string path, double width)
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(2), WidthRequest = width, BackgroundColor = Color.FromHex("#ed8404"), FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)) };
            // Wrapping the name in brackets makes an indexer path. For example, "TYPE" becomes
            // "[TYPE]", so the label shows row["TYPE"] of whichever DataRow is the cell's binding
            // context.
            label.SetBinding(Label.TextProperty, "[" + path + "]");
            return label;
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each quote. For example,
        /// O'Neil becomes O''Neil. A null becomes an empty string, so the result is never null.
        /// </summary>
        static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Loads the list first, then builds one batch of SQL for the current user's 'OVT' reports
        /// and sends it in a single call at the end.
        /// </summary>
        private void button_recalculate_1_Clicked(object sender, EventArgs e)
        {
            // Runs before any update is built or sent, so the list shows the detail table as it
            // stood before this click's batch.
            loadData();

            string query = "";
            DataSet ds;
            // Declared once outside the loop. Every one of the 93 is reassigned for each row
            // before the query is built, so no value carries over from a previous employee.
            string DAY01OT = "";
            string DAY02OT = "";
            string DAY03OT = "";
            string DAY04OT = "";
            string DAY05OT = "";
            string DAY06OT = "";
            string DAY07OT = "";
            string DAY08OT = "";
            string DAY09OT = "";
            string DAY10OT = "";
            string DAY11OT = "";
            string DAY12OT = "";
            string DAY13OT = "";
            string DAY14OT = "";
            string DAY15OT = "";
            string DAY16OT = "";
            string DAY17OT = "";
            string DAY18OT = "";
            string DAY19OT = "";
            string DAY20OT = "";
            string DAY21OT = "";
            string DAY22OT = "";
            string DAY23OT = "";
            string DAY24OT = "";
            string DAY25OT = "";
            string DAY26OT = "";
            string DAY27OT = "";
            string DAY28OT = "";
            string DAY29OT = "";
            string DAY30OT = "";
            string DAY31OT = "";
            string DAY01SS = "";
            string DAY02SS = "";
            string DAY03SS = "";
            string DAY04SS = "";
            string DAY05SS = "";
            string DAY06SS = "";
            string DAY07SS = "";
            string DAY08SS = "";
            string DAY09SS = "";
            string DAY10SS = "";
            string DAY11SS = "";
            string DAY12SS = "";
            string DAY13SS = "";
            string DAY14SS = "";
            string DAY15SS = "";
            string DAY16SS = "";
            string DAY17SS = "";
            string DAY18SS = "";
            string DAY19SS = "";
            string DAY20SS = "";
            string DAY21SS = "";
            string DAY22SS = "";
            string DAY23SS = "";
            string DAY24SS = "";
            string DAY25SS = "";
            string DAY26SS = "";
            string DAY27SS = "";
            string DAY28SS = "";
            string DAY29SS = "";
            string DAY30SS = "";
            string DAY31SS = "";
            string DAY01STAT = "";
            string DAY02STAT = "";
            string DAY03STAT = "";
            string DAY04STAT = "";
            string DAY05STAT = "";
            string DAY06STAT = "";
            string DAY07STAT = "";
            string DAY08STAT = "";
            string DAY09STAT = "";
            string DAY10STAT = "";
            string DAY11STAT = "";
            string DAY12STAT = "";
            string DAY13STAT = "";
            string DAY14STAT = "";
            string DAY15STAT = "";
            string DAY16STAT = "";
            string DAY17STAT = "";
            string DAY18STAT = "";
            string DAY19STAT = "";
            string DAY20STAT = "";
            string DAY21STAT = "";
            string DAY22STAT = "";
            string DAY23STAT = "";
            string DAY24STAT = "";
            string DAY25STAT = "";
            string DAY26STAT = "";
            string DAY27STAT = "";
            string DAY28STAT = "";
            string DAY29STAT = "";
            string DAY30STAT = "";
            string DAY31STAT = "";

            // A null here makes the first use of emp.EMPCODE throw a NullReferenceException before
            // any query runs.
            var emp = FormsApp.Common.SmartAppData.RecoRegUserData;
            // The month is the current one, so the page reads and writes this month's table.
            string todayDate = DateTime.Today.ToString("yyyy-MM-dd");

            // The table name is TIME, then month, then year, cut from the yyyy-MM-dd text.
            // Characters 5–6 give the month and 0–3 the year, so a day in March reads TIME03
            // followed by the four-digit year. Only employees listed in REPORTING_LIST with this
            // user as HOD and WRKTYPE 'OVT' are selected.
            query = "select * from TIME"+todayDate.Substring(5,2)+todayDate.Substring(0, 4)+" where EMPCODE in (select EMPCODE from REPORTING_LIST where HOD = '" + SqlText(emp.EMPCODE) + "' and WRKTYPE = 'OVT')" ;

            ds = SmartMIS.ReturnSQLDataSet(query);

            var cmdlist = new List<string>();

            // Each matching employee gives one batch entry. With no matching rows the list stays
            // empty and no update or insert is built.
            foreach (DataRow row in ds.Tables[0].Rows)
            {

                // Reading a column name the table lacks throws an ArgumentException. A database
                // NULL turns into an empty string through ToString, so it is written back as ''
                // rather than NULL.
                DAY01OT = SqlText(row["DAY01OT"].ToString());
                DAY02OT = SqlText(row["DAY02OT"].ToString());
                DAY03OT = SqlText(row["DAY03OT"].ToString());
                DAY04OT = SqlText(row["DAY04OT"].ToString());
                DAY05OT = SqlText(row["DAY05OT"].ToString());
                DAY06OT = SqlText(row["DAY06OT"].ToString());
                DAY07OT = SqlText(row["DAY07OT"].ToString());
                DAY08OT = SqlText(row["DAY08OT"].ToString());
                DAY09OT = SqlText(row["DAY09OT"].ToString());
                DAY10OT = SqlText(row["DAY10OT"].ToString());
                DAY11OT = SqlText(row["DAY11OT"].ToString());
                DAY12OT = SqlText(row["DAY12OT"].ToString());
                DAY13OT = SqlText(row["DAY13OT"].ToString());
                DAY14OT = SqlText(row["DAY14OT"].ToString());
                DAY15OT = SqlText(row["DAY15OT"].ToString());
                DAY16OT = SqlText(row["DAY16OT"].ToString());
                DAY17OT = SqlText(row["DAY17OT"].ToString());
                DAY18OT = SqlText(row["DAY18OT"].ToString());
                DAY19OT = SqlText(row["DAY19OT"].ToString());
                DAY20OT = SqlText(row["DAY20OT"].ToString());
                DAY21OT = SqlText(row["DAY21OT"].ToString());
                DAY22OT = SqlText(row["DAY22OT"].ToString());
                DAY23OT = SqlText(row["DAY23OT"].ToString());
                DAY24OT = SqlText(row["DAY24OT"].ToString());
                DAY25OT = SqlText(row["DAY25OT"].ToString());
                DAY26OT = SqlText(row["DAY26OT"].ToString());
                DAY27OT = SqlText(row["DAY27OT"].ToString());
                DAY28OT = SqlText(row["DAY28OT"].ToString());
                DAY29OT = SqlText(row["DAY29OT"].ToString());
                DAY30OT = SqlText(row["DAY30OT"].ToString());
                DAY31OT = SqlText(row["DAY31OT"].ToString());
                DAY01SS = SqlText(row["DAY01SS"].ToString());
                DAY02SS = SqlText(row["DAY02SS"].ToString());
                DAY03SS = SqlText(row["DAY03SS"].ToString());
                DAY04SS = SqlText(row["DAY04SS"].ToString());
                DAY05SS = SqlText(row["DAY05SS"].ToString());
                DAY06SS = SqlText(row["DAY06SS"].ToString());
                DAY07SS = SqlText(row["DAY07SS"].ToString());
                DAY08SS = SqlText(row["DAY08SS"].ToString());
                DAY09SS = SqlText(row["DAY09SS"].ToString());
                DAY10SS = SqlText(row["DAY10SS"].ToString());
                DAY11SS = SqlText(row["DAY11SS"].ToString());
                DAY12SS = SqlText(row["DAY12SS"].ToString());
                DAY13SS = SqlText(row["DAY13SS"].ToString());
                DAY14SS = SqlText(row["DAY14SS"].ToString());
                DAY15SS = SqlText(row["DAY15SS"].ToString());
                DAY16SS = SqlText(row["DAY16SS"].ToString());
                DAY17SS = SqlText(row["DAY17SS"].ToString());
                DAY18SS = SqlText(row["DAY18SS"].ToString());
                DAY19SS = SqlText(row["DAY19SS"].ToString());
                DAY20SS = SqlText(row["DAY20SS"].ToString());
                DAY21SS = SqlText(row["DAY21SS"].ToString());
                DAY22SS = SqlText(row["DAY22SS"].ToString());
                DAY23SS = SqlText(row["DAY23SS"].ToString());
                DAY24SS = SqlText(row["DAY24SS"].ToString());
                DAY25SS = SqlText(row["DAY25SS"].ToString());
                DAY26SS = SqlText(row["DAY26SS"].ToString());
                DAY27SS = SqlText(row["DAY27SS"].ToString());
                DAY28SS = SqlText(row["DAY28SS"].ToString());
                DAY29SS = SqlText(row["DAY29SS"].ToString());
                DAY30SS = SqlText(row["DAY30SS"].ToString());
                DAY31SS = SqlText(row["DAY31SS"].ToString());
                DAY01STAT = SqlText(row["DAY01STAT"].ToString());
                DAY02STAT = SqlText(row["DAY02STAT"].ToString());
                DAY03STAT = SqlText(row["DAY03STAT"].ToString());
                DAY04STAT = SqlText(row["DAY04STAT"].ToString());
                DAY05STAT = SqlText(row["DAY05STAT"].ToString());
                DAY06STAT = SqlText(row["DAY06STAT"].ToString());
                DAY07STAT = SqlText(row["DAY07STAT"].ToString());
                DAY08STAT = SqlText(row["DAY08STAT"].ToString());
                DAY09STAT = SqlText(row["DAY09STAT"].ToString());
                DAY10STAT = SqlText(row["DAY10STAT"].ToString());
                DAY11STAT = SqlText(row["DAY11STAT"].ToString());
                DAY12STAT = SqlText(row["DAY12STAT"].ToString());
                DAY13STAT = SqlText(row["DAY13STAT"].ToString());
                DAY14STAT = SqlText(row["DAY14STAT"].ToString());
                DAY15STAT = SqlText(row["DAY15STAT"].ToString());
                DAY16STAT = SqlText(row["DAY16STAT"].ToString());
                DAY17STAT = SqlText(row["DAY17STAT"].ToString());
                DAY18STAT = SqlText(row["DAY18STAT"].ToString());
                DAY19STAT = SqlText(row["DAY19STAT"].ToString());
                DAY20STAT = SqlText(row["DAY20STAT"].ToString());
                DAY21STAT = SqlText(row["DAY21STAT"].ToString());
                DAY22STAT = SqlText(row["DAY22STAT"].ToString());
                DAY23STAT = SqlText(row["DAY23STAT"].ToString());
                DAY24STAT = SqlText(row["DAY24STAT"].ToString());
                DAY25STAT = SqlText(row["DAY25STAT"].ToString());
                DAY26STAT = SqlText(row["DAY26STAT"].ToString());
                DAY27STAT = SqlText(row["DAY27STAT"].ToString());
                DAY28STAT = SqlText(row["DAY28STAT"].ToString());
                DAY29STAT = SqlText(row["DAY29STAT"].ToString());
                DAY30STAT = SqlText(row["DAY30STAT"].ToString());
                DAY31STAT = SqlText(row["DAY31STAT"].ToString());
                // Sets all 31 OT, 31 SS and 31 STAT columns to the escaped text just read from the
                // same row, matching on that row's EMPCODE. The whole month table is named again,
                // so the update targets the same table as the select.
                query = "Update TIME" + todayDate.Substring(5, 2) + todayDate.Substring(0, 4) 
                    + " set DAY01OT='" + DAY01OT + "',DAY02OT='" + DAY02OT + "',DAY03OT='" + DAY03OT + "',DAY04OT='" + DAY04OT + "',DAY05OT='" + DAY05OT + "',DAY06OT='" + DAY06OT + "',DAY07OT='" + DAY07OT + "',DAY08OT='" + DAY08OT + "',DAY09OT='" + DAY09OT + "',DAY10OT='" + DAY10OT + "',DAY11OT='" + DAY11OT + "',DAY12OT='" + DAY12OT + "',DAY13OT='" + DAY13OT + "',DAY14OT='" + DAY14OT + "',DAY15OT='" + DAY15OT + "',DAY16OT='" + DAY16OT + "',DAY17OT='" + DAY17OT + "',DAY18OT='" + DAY18OT + "',DAY19OT='" + DAY19OT + "',DAY20OT='" + DAY20OT + "',DAY21OT='" + DAY21OT + "',DAY22OT='" + DAY22OT + "',DAY23OT='" + DAY23OT + "',DAY24OT='" + DAY24OT + "',DAY25OT='" + DAY25OT + "',DAY26OT='" + DAY26OT + "',DAY27OT='" + DAY27OT + "',DAY28OT='" + DAY28OT + "',DAY29OT='" + DAY29OT + "',DAY30OT='" + DAY30OT + "',DAY31OT='" + DAY31OT + "',DAY01SS='" + DAY01SS + "',DAY02SS='" + DAY02SS + "',DAY03SS='" + DAY03SS + "',DAY04SS='" + DAY04SS + "',DAY05SS='" + DAY05SS + "',DAY06SS='" + DAY06SS + "',DAY07SS='" + DAY07SS + "',DAY08SS='" + DAY08SS + "',DAY09SS='" + DAY09SS + "',DAY10SS='" + DAY10SS + "',DAY11SS='" + DAY11SS + "',DAY12SS='" + DAY12SS + "',DAY13SS='" + DAY13SS + "',DAY14SS='" + DAY14SS + "',DAY15SS='" + DAY15SS + "',DAY16SS='" + DAY16SS + "',DAY17SS='" + DAY17SS + "',DAY18SS='" + DAY18SS + "',DAY19SS='" + DAY19SS + "',DAY20SS='" + DAY20SS + "',DAY21SS='" + DAY21SS + "',DAY22SS='" + DAY22SS + "',DAY23SS='" + DAY23SS + "',DAY24SS='" + DAY24SS + "',DAY25SS='" + DAY25SS + "',DAY26SS='" + DAY26SS + "',DAY27SS='" + DAY27SS + "',DAY28SS='" + DAY28SS + "',DAY29SS='" + DAY29SS + "',DAY30SS='" + DAY30SS + "',DAY31SS='" + DAY31SS + "',DAY01STAT='" + DAY01STAT + "',DAY02STAT='" + DAY02STAT + "',DAY03STAT='" + DAY03STAT + "',DAY04STAT='" + DAY04STAT + "',DAY05STAT='" + DAY05STAT + "',DAY06STAT='" + DAY06STAT + "',DAY07STAT='" + DAY07STAT + "',DAY08STAT='" + DAY08STAT + "',DAY09STAT='" + DAY09STAT + "',DAY10STAT='" + DAY10STAT + "',DAY11STAT='" + DAY11STAT + "',DAY12STAT='" + DAY12STAT + "',DAY13STAT='" + DAY13STAT + "',DAY14STAT='" + DAY14STAT + "',DAY15STAT='" + DAY15STAT + "',DAY16STAT='" + DAY16STAT + "',DAY17STAT='" + DAY17STAT + "',DAY18STAT='" + DAY18STAT + "',DAY19STAT='" + DAY19STAT + "',DAY20STAT='" + DAY20STAT + "',DAY21STAT='" + DAY21STAT + "',DAY22STAT='" + DAY22STAT + "',DAY23STAT='" + DAY23STAT + "',DAY24STAT='" + DAY24STAT + "',DAY25STAT='" + DAY25STAT + "',DAY26STAT='" + DAY26STAT + "',DAY27STAT='" + DAY27STAT + "',DAY28STAT='" + DAY28STAT + "',DAY29STAT='" + DAY29STAT + "',DAY30STAT='" + DAY30STAT + "',DAY31STAT='" + DAY31STAT
                    + "' where EMPCODE = '" + SqlText(row["EMPCODE"].ToString()) 
                    + "'; insert into RECO_REGULARIZATION_activity (Activity, ToTable, ToCol, ToColData_Old, ToColData_New" + ", ColKeyValue, Notes, CurrentValue, ModifiedBy, ModifiedDate, pageCode)" +
                                "VALUES('Recommended for regularization by department','TIME"+todayDate.Substring(5, 2) + todayDate.Substring(0, 4) +"','DAYXXOT','" + DAY01OT + "','" + DAY20OT + "','EMPCODE=''" + SqlText(row["EMPCODE"].ToString()) + "'''"
                                +", ''" +", '" + DAY20OT + "','" + SqlText(FormsApp.Common.SmartAppData.RecoRegUserData.EMPCODE) + "', dateadd(minute, 210, GETUTCDATE())" + ", 'D2');";
            

                // Each entry holds two statements separated by a semicolon: the update, then an
                // insert into RECO_REGULARIZATION_activity. The insert records 'DAYXXOT' as the
                // column, DAY01OT as the old value and DAY20OT as both new and current value.
                // Notes is left empty, and the key text is EMPCODE='code', produced by doubling
                // the quotes inside the literal. ModifiedBy is the current user's code and
                // pageCode is 'D2'. ModifiedDate is UTC time plus 210 minutes, which is 3 hours 30
                // minutes ahead.
                cmdlist.Add(query);
            }

            // Sent only after every row has been read, so no statement runs until the whole batch
            // is built.
            SmartMIS.ExecuteSQLCommandList(cmdlist);
        }
    }
}
