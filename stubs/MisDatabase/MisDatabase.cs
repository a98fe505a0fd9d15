// Stand-in for the MIS database server (it speaks T-SQL) and its ADO.NET provider: a DbProviderFactory
// whose connections hand the work on to a SQLite file (Microsoft.Data.Sqlite) and whose commands
// rewrite the T-SQL that SmartLMS sends (GETUTCDATE(), dateadd(minute, n, ...)) into SQLite's.
// SmartMIS settings (environment variables) that select it:
//   SMARTMIS_PROVIDER    MisDatabase.MisProviderFactory, MisDatabase
//   SMARTMIS_CONNECTION  a SQLite connection string, e.g. "Data Source=/tmp/run/mis.db"
// A new or empty database file gets the schema (mis.sql, from SmartMISDAL/Schema) and the
// seed rows (seed.sql), both beside this assembly, when it is first opened; their month's time
// card table (TIME122021) is made the current month's, as the MIS server keeps one a month.
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace MisDatabase
{
    public sealed class MisProviderFactory : DbProviderFactory
    {
        public static readonly MisProviderFactory Instance = new MisProviderFactory();

        public override DbConnection CreateConnection() => new MisConnection();
        public override DbCommand CreateCommand() => new MisCommand();
        public override DbDataAdapter CreateDataAdapter() => new MisDataAdapter();
    }

    public sealed class MisDataAdapter : DbDataAdapter { }

    public sealed class MisConnection : SqliteConnection
    {
        public override SqliteCommand CreateCommand() => new MisCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };

        public override void Open()
        {
            base.Open();
            using var count = new SqliteCommand("select count(*) from sqlite_master", this);
            if ((long)count.ExecuteScalar() != 0)
                return;
            string dir = Path.GetDirectoryName(typeof(MisConnection).Assembly.Location);
            using var tx = BeginTransaction();
            using var setup = new SqliteCommand((File.ReadAllText(Path.Combine(dir, "mis.sql")) + File.ReadAllText(Path.Combine(dir, "seed.sql"))).Replace("TIME122021", "TIME" + DateTime.Today.ToString("MMyyyy")), this, tx);
            setup.ExecuteNonQuery();
            tx.Commit();
        }
    }

    public sealed class MisCommand : SqliteCommand
    {
        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = ToSqlite(value);
        }

        /// <summary>
        /// Rewrites the T-SQL date functions outside quoted literals ('' inside a literal splits it
        /// into two literals with an empty stretch of code between, which stays as it is).
        /// </summary>
        static string ToSqlite(string sql)
        {
            if (sql == null)
                return null;
            string[] parts = sql.Split('\'');
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = Regex.Replace(parts[i], @"dateadd\s*\(\s*minute\s*,\s*([-+]?\d+)\s*,\s*getutcdate\s*\(\s*\)\s*\)", "datetime('now', '$1 minutes')", RegexOptions.IgnoreCase);
                parts[i] = Regex.Replace(parts[i], @"getutcdate\s*\(\s*\)", "datetime('now')", RegexOptions.IgnoreCase);
            }
            return string.Join("'", parts);
        }
    }
}
