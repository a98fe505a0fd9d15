using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SmartMISDAL
{
    /// <summary>
    /// Direct access to the MIS database over plain ADO.NET. The settings (environment variables)
    /// name the provider and the connection: SMARTMIS_PROVIDER is the assembly-qualified name of a
    /// DbProviderFactory type whose static Instance field is the factory, SMARTMIS_CONNECTION the
    /// connection string. Each call opens its own connection and closes it before returning.
    /// </summary>
    public static class SmartMIS
    {
        static DbConnection Open(out DbProviderFactory factory)
        {
            factory = (DbProviderFactory)Type.GetType(Environment.GetEnvironmentVariable("SMARTMIS_PROVIDER"), true).GetField("Instance").GetValue(null);
            var connection = factory.CreateConnection();
            connection.ConnectionString = Environment.GetEnvironmentVariable("SMARTMIS_CONNECTION");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs the query and returns its result sets as the tables of a new DataSet, in order.
        /// </summary>
        public static DataSet ReturnSQLDataSet(string query)
        {
            using (var connection = Open(out var factory))
            using (var command = connection.CreateCommand())
            using (var adapter = factory.CreateDataAdapter())
            {
                command.CommandText = query;
                adapter.SelectCommand = command;
                var ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// Runs the commands in order in one transaction: all of them take effect or, if any one
        /// fails, none (the exception is passed on to the caller).
        /// </summary>
        public static void ExecuteSQLCommandList(List<string> commands)
        {
            using (var connection = Open(out _))
            using (var transaction = connection.BeginTransaction())
            {
                foreach (var text in commands)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = text;
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }
    }
}
