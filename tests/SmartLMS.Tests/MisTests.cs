/*
 * Checks the data layer behind the app. In the first test a recommender recalculates a
 * regularization view, and the test then reads the activity table and this month's time table
 * directly. In the second, a command list that fails partway must keep none of its statements.
 */
using System.Data;
using System.Linq;
using SmartMISDAL;
using Xunit;

namespace SmartLMS.Tests
{
    public class MisTests : AppTest
    {
        [Fact]
        public void Recalculate_lists_the_detail_rows_and_writes_the_update_and_an_activity_row_per_reportee()
        {
            var phone = Dashboard("rec1", "Rec1@123");
            Tap(phone, "Regularization Approval (Recommend)");
            Assert.Contains("[RecommendConsolidatedRegView]", phone.Do("tab 1"));
            var list = Tap(phone, "Recalculate");
            Assert.Contains("Asha Patil", list);
            Assert.Contains("Vikram Shinde", list);

            // Ordering by key makes the two expected employee keys compare in sequence, and every
            // row must name the signed-in recommender's code as the modifier.
            var activity = SmartMIS.ReturnSQLDataSet("select ColKeyValue, ModifiedBy from RECO_REGULARIZATION_activity order by ColKeyValue").Tables[0].Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { "EMPCODE='1001'", "EMPCODE='1004'" }, activity.Select(r => (string)r["ColKeyValue"]));
            Assert.All(activity, r => Assert.Equal("1002", r["ModifiedBy"]));
            // The table name comes from today's month and year, for example TIME032024 in March
            // 2024, and ordering by EMPCODE fixes which employee each row index holds.
            var time = SmartMIS.ReturnSQLDataSet($"select EMPCODE, DAY03OT from TIME{System.DateTime.Today:MMyyyy} order by EMPCODE").Tables[0].Rows;
            Assert.Equal("", time[0]["DAY03OT"]);                  // 1001 reports to rec1 for overtime: written back
            Assert.Equal(System.DBNull.Value, time[2]["DAY03OT"]); // 1005 reports for other work: untouched
        }

        [Fact]
        public void A_command_list_that_fails_leaves_nothing_behind()
        {
            // The first insert is valid but the second names a table that does not exist, so the
            // call throws, and the query after it shows the first insert was not kept.
            Assert.ThrowsAny<System.Exception>(() => SmartMIS.ExecuteSQLCommandList(new() {
                "insert into REPORTING_LIST (EMPCODE, HOD, WRKTYPE) values ('2001', '1002', 'OVT')",
                "insert into NO_SUCH_TABLE values (1)" }));
            Assert.Empty(SmartMIS.ReturnSQLDataSet("select * from REPORTING_LIST where EMPCODE = '2001'").Tables[0].Rows);
        }
    }
}
