/*
 * Runs SQL text and stored procedures against the database named by the ConnectionString app
 * setting, opening a new connection for each call. Query and the DataSet overload of RunProcedure
 * fill a DataSet and dispose the connection before returning. ExecuteReader and the reader
 * overload of RunProcedure leave the connection open and tie it to the returned reader, so the
 * caller must close that reader to free it. The three RunProcedure overloads get their command
 * from BuildQueryCommand and clear its parameters after running it.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CYBEREX.DBUtility
{
    /// <summary>
    /// SQL Server 数据访问基础类，连接字符串取自配置项 ConnectionString
    /// </summary>
    public static class DbHelperSQL
    {
        /// <summary>
        /// Read from the app settings when the class is first used; it is a public static field, so
        /// it can be reassigned, and every later call then uses the new string.
        /// </summary>
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                DataSet ds = new DataSet();
                // Fill opens the closed connection and closes it again by itself, so no Open call
                // is needed; the rows go into a table named "ds".
                new SqlDataAdapter(SQLString, connection).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader；关闭它时连接一并关闭
        /// </summary>
        public static SqlDataReader ExecuteReader(string strSQL)
        {
            // No using here, because disposing would close the connection under the returned
            // reader; CommandBehavior.CloseConnection closes it when the reader is closed instead.
            SqlConnection connection = new SqlConnection(connectionString);
            SqlCommand cmd = new SqlCommand(strSQL, connection);
            connection.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 执行存储过程，返回SqlDataReader；关闭它时连接一并关闭
        /// </summary>
        public static SqlDataReader RunProcedure(string storedProcName, IDataParameter[] parameters)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
            SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
            // Clearing detaches the caller's parameter objects from this command, so the same
            // array can be passed to another command; SqlClient refuses a parameter that another
            // collection already holds.
            command.Parameters.Clear();
            return reader;
        }

        /// <summary>
        /// 执行存储过程，结果放入名为tableName的表
        /// </summary>
        public static DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                DataSet dataSet = new DataSet();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                new SqlDataAdapter(command).Fill(dataSet, tableName);
                command.Parameters.Clear();
                return dataSet;
            }
        }

        /// <summary>
        /// 执行存储过程，返回其返回值，rowsAffected为影响的行数
        /// </summary>
        public static int RunProcedure(string storedProcName, IDataParameter[] parameters, out int rowsAffected)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                // Added after the caller's parameters to receive the procedure's RETURN status;
                // its value is set only once ExecuteNonQuery has run.
                SqlParameter returnValue = command.Parameters.Add("ReturnValue", SqlDbType.Int);
                returnValue.Direction = ParameterDirection.ReturnValue;
                rowsAffected = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return (int)returnValue.Value;
            }
        }

        /// <summary>
        /// 构建存储过程的SqlCommand
        /// </summary>
        private static SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;
            // parameters must not be null, or this loop throws NullReferenceException; an empty
            // array adds no parameters.
            foreach (IDataParameter parameter in parameters)
            {
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
