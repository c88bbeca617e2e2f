/*
 * Provides static helpers over MySQL that keep one connection string for the process and create
 * new connections from it. The helpers run raw SQL text either for a table of results or for no
 * result, and they read, insert or update the version value in tDBVersion. The connection string
 * must be assigned through the write-only ConnectionString property before any helper runs,
 * because every new connection copies it. Each tDBVersion helper lazily creates one shared command
 * object, guarded by its own lock so concurrent callers take turns with that object. Any failure
 * is rethrown after the lock is released. For the tDBVersion helpers, the caller supplies and owns
 * the connection and transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;



namespace Solrerex.CAR.QUAVABEX.MySql
{
    public class CARDAL
    {
        #region 请求连接字符串的属性
        /// <summary>
        /// Copied into each connection at creation, so a change affects only connections created
        /// afterwards.
        /// </summary>
        private static string mConnectionString;

        /// <summary>
        /// Write-only: code outside this class can set the string but cannot read it back.
        /// </summary>
        public static string ConnectionString
        {
            set { mConnectionString = value; }
        }

        #endregion


        #region 获得MySqlConnection对象
        #region 无参数
        /// <summary>
        /// Returns an unopened connection; the caller must open and close it, or pass it to code
        /// that does.
        /// </summary>
        public static MySqlConnection GetNewDbConnection()
        {
            MySqlConnection DbConn = new MySqlConnection();
            DbConn.ConnectionString = mConnectionString;
            return DbConn;
        }
        #endregion
        #endregion

        #region 清除MySqlConnection对象缓冲池中的所有链接
        #region 无参数
        public static void ClearAllPools()
        {
            // Empties every MySQL connection pool in the process, not only the pools for this
            // connection string.
            MySqlConnection.ClearAllPools();
        }
        #endregion
        #endregion

        #region SQL执行的方法

        #region 无参数Excute为返回table
        /// <summary>
        /// Runs sql as plain text and returns all its rows; no parameters are taken, so any values
        /// must already be part of the sql text.
        /// </summary>
        public static DataTable ExcuteTableSql(string sql)
        {
            MySqlDataAdapter mysqlDAdapter = new MySqlDataAdapter();
            MySqlCommand DbComm = new MySqlCommand();
            DbComm.Connection = GetNewDbConnection();
            DbComm.CommandType = CommandType.Text;
            DbComm.CommandText = sql;
            mysqlDAdapter.SelectCommand = DbComm;
            DataTable  m_table= new DataTable ();
            // Fill opens the closed connection itself and closes it again when done, which is why
            // no Open call appears here.
            int intRecordsAffected = mysqlDAdapter.Fill(m_table);
            return m_table;
         }
        #endregion

        #region 无参数Excute
        /// <summary>
        /// Runs sql on a new connection that is opened here and closed in finally, even if the
        /// statement fails.
        /// </summary>
        public static void ExecuteNonQuery(string sql)
        {
            MySqlCommand DbComm = new MySqlCommand();
            DbComm.Connection = GetNewDbConnection();
            DbComm.CommandType = CommandType.Text;
            DbComm.CommandText = sql;
            DbComm.Connection.Open();
            try
            {
                DbComm.ExecuteNonQuery();
            }
            finally
            {
                DbComm.Connection.Close();
            }
        }
        #endregion

        #region Excute的交易方法
        /// <summary>
        /// Uses the caller's connection as given, so it must already be open and must be a
        /// MySqlConnection, or the cast throws InvalidCastException.
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {
            MySqlCommand DbComm = new MySqlCommand();
            DbComm.Connection = (MySqlConnection)connection;
            DbComm.CommandType = CommandType.Text;
            DbComm.CommandText = sql;
            DbComm.ExecuteNonQuery();
        }
        #endregion
        #endregion

        #region tDBVersion表的方法

        #region Select所有字段

        /// <summary>
        /// Select所有字段
        /// </summary>
        /// <param name="connection">connection连接对象</param>
        /// <param name="commandTimeout">命令操作的等待时间</param>
        /// <param name="transaction">交易的事务处理</param>
        /// <param name="DBVersion">DBVersion:表格专案版本</param>
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, System.Data.Common.DbTransaction transaction, out string DBVersion)
        {
            // Returned unchanged; the version itself comes back through the DBVersion out
            // parameter.
            Int32 functionReturnValue = -1;
            System.Exception excep = null;
            // The out value starts empty, so an empty tDBVersion table yields an empty string
            // rather than null.
            DBVersion = "";
            DataTable m_table;
            // Serialises use of the single shared select command, whose Connection is reassigned
            // on every call.
            lock (oDBVersion_Select)
            {
                try
                {
                    // Creating the command inside the lock ensures only one command object is
                    // built, even when calls race.
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }
                    m_table = dBVersionSelect.GetData((MySqlConnection)connection,commandTimeout, transaction);
                    // Only the first column of the first row is read and trimmed; for example, a
                    // stored " 1.2 " becomes "1.2".
                    if (m_table.Rows.Count > 0)
                        DBVersion = m_table.Rows[0][0].ToString().Trim();
                }
                catch (System.Exception ex)
                {
                    // Kept here and thrown after the lock is released.
                    excep = ex;
                }
            }
            if (excep == null)
            {
                return functionReturnValue;
            }
            else
            {
                throw excep;
            }
        }

        #endregion


        #region Insert所有字段

        /// <summary>
        /// Insert所有字段
        /// </summary>
        /// <param name="connection">connection连接对象</param>
        /// <param name="commandTimeout">命令操作的等待时间</param>
        /// <param name="transaction">交易的事务处理</param>
        public static int tDBVersionAdd(DbConnection connection, int commandTimeout, System.Data.Common.DbTransaction transaction, string DBVersion)
        {
            Int32 functionReturnValue = -1;
            System.Exception excep = null;

            // This lock is separate from the select and update locks, so an insert does not wait
            // on those calls.
            lock (oDBVersion_Add)
            {
                try
                {
                    if (dBVersionAdd == null)
                    {
                        dBVersionAdd = new tDBVersion_Add();
                    }
                    // Receives the insert's affected-row count; if the call throws, the assignment
                    // is skipped and the exception is rethrown, so -1 is never returned.
                    functionReturnValue = dBVersionAdd.ChangetDBVersion((MySqlConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (System.Exception ex)
                {
                    excep = ex;
                }
                finally
                {

                }
            }
            if (excep == null)
            {
                return functionReturnValue;
            }
            else
            {
                throw excep;
            }
        }
        #endregion

        #region UpdateALL

        /// <summary>
        /// UpdateALL所有字段
        /// </summary>
        /// <param name="connection">connection连接对象</param>
        /// <param name="commandTimeout">命令操作的等待时间</param>
        /// <param name="transaction">交易的事务处理</param>
        public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, System.Data.Common.DbTransaction transaction, string DBVersion)
        {
            Int32 functionReturnValue = -1;
            System.Exception excep = null;

            // Serialises use of the shared update command, whose connection and transaction are
            // reassigned on each call.
            lock (oDBVersion_Update)
            {
                try
                {
                    if (dBVersionUpdate == null)
                    {
                        dBVersionUpdate = new tDBVersion_Update();
                    }
          
                    // The update statement has no WHERE clause, so it applies to every row in
                    // tDBVersion.
                    functionReturnValue = dBVersionUpdate.ChangetDBVersion((MySqlConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (System.Exception ex)
                {
                    excep = ex;
                }
                finally
                {
                }
            }
            if (excep == null)
            {
                return functionReturnValue;
            }
            else
            {
                throw excep;
            }
        }
        #endregion
        /// <summary>
        /// One lock object per command lets select, insert and update calls proceed independently
        /// of each other.
        /// </summary>
        private static readonly object oDBVersion_Select = new object();
        private static readonly object oDBVersion_Add = new object();
        private static readonly object oDBVersion_Update = new object();
        /// <summary>
        /// Each command is built on first use and kept for the life of the process; all later calls
        /// reuse it under the matching lock.
        /// </summary>
        private static MySql.tDBVersion_Select dBVersionSelect;
        private static MySql.tDBVersion_Add dBVersionAdd;
        private static MySql.tDBVersion_Update dBVersionUpdate;
        #endregion









    }
}
