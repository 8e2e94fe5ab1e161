// Stand-in for Microsoft's Data Access Application Block (Microsoft.ApplicationBlocks.Data.SqlHelper),
// which the module's data providers call. Only the three calls they make are here: each runs the
// stored procedure as "CALL spName(?, ?, ...)" with the values in order, on MariaDB through MySqlConnector.
using System.Data;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = CreateCommand(connection, spName, parameterValues))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = CreateCommand(connection, spName, parameterValues))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = CreateCommand(connection, spName, parameterValues))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The values bind by position to ? placeholders, so their order must match the procedure's
        /// parameters. Real SqlHelper fetches the procedure's parameter list from SQL Server and
        /// throws when the counts differ, but this stub makes no such check.
        /// </summary>
        private static MySqlCommand CreateCommand(MySqlConnection connection, string spName, object[] parameterValues)
        {
            parameterValues = parameterValues ?? new object[0];
            MySqlCommand command = new MySqlCommand("CALL " + spName + "(" + string.Join(", ", new string('?', parameterValues.Length).ToCharArray()) + ")", connection);
            foreach (object value in parameterValues)
            {
                command.Parameters.Add(new MySqlParameter { Value = value ?? System.DBNull.Value });
            }
            return command;
        }
    }
}
