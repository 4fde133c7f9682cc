/*
 * Callers use it in two ways. OpenDatabaseConnection and ExecuteReader leave the connection with
 * the caller, who must keep it open while reading and then pass it to CloseDatabaseConncetion.
 * ExecuteNonQuery and ExecuteScalar open and dispose their own connection from a connection string
 * given to them, such as the one from connString(). Every path builds its command through
 * CreateCommand.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Core
{
    /// <summary>
    /// SQL Server access for the data helpers: opens connections and runs commands through System.Data.SqlClient.
    /// The connection string comes from the VENDOR_DB_CONNECTION environment variable.
    /// </summary>
    public class ClsSQLHelper
    {
        public string connString()
        {
            // The fixed local connection string is used only when the environment variable is
            // unset.
            return Environment.GetEnvironmentVariable("VENDOR_DB_CONNECTION")
                ?? "Data Source=127.0.0.1,1433;Initial Catalog=vendor;User ID=vendor;Password=vendor;Encrypt=False";
        }

        public SqlConnection OpenDatabaseConnection()
        {
            SqlConnection connection = new SqlConnection(connString());
            // Open throws a SqlException when the server cannot be reached, so the caller gets no
            // half-open connection back.
            connection.Open();
            return connection;
        }

        public void CloseDatabaseConncetion(SqlConnection connection)
        {
            if (connection != null)
            {
                connection.Close();
            }
        }

        public SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlCommand command = CreateCommand(connection, commandType, commandText, commandParameters);
            // The reader reads through the caller's connection, so that connection must stay open
            // until the reader is finished. The command is not disposed here.
            return command.ExecuteReader();
        }

        public int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The using block closes the connection as soon as the count is returned, so the
                // parameters and the command must not rely on it afterwards.
                return CreateCommand(connection, commandType, commandText, commandParameters).ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return CreateCommand(connection, commandType, commandText, commandParameters).ExecuteScalar();
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            // A caller can pass an explicit null as the params array, and AddRange would reject
            // it, so null means the command has no parameters.
            if (commandParameters != null)
            {
                // A SqlParameter can belong to only one collection. Passing the same parameter
                // objects to a second call throws ArgumentException, so each call needs new ones.
                command.Parameters.AddRange(commandParameters);
            }
            return command;
        }
    }
}
