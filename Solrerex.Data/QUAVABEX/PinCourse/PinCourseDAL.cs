using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Threading;

namespace Solrerex.Data.QUAVABEX.PinCourse
{
    /// <summary>
    /// PinCourse数据库连接（与 MainMES、PinMESDAL、TDMSDAL、FileSyncDAL 同一写法）
    /// </summary>
    public class PinCourseDAL
    {
        private static ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        private static string mConnectionString;
        private static tDBVersion_Select dBVersionSelect;
        private static readonly object oDBVersion_Select = new object();

        public static void BeginTransaction()
        {
            // Waits up to 10000 ms for exclusive access. If that time passes, ReaderWriterLock
            // throws ApplicationException and no lock is held. Each call must be matched by
            // EndTransaction on the same thread.
            readerWriterLock.AcquireWriterLock(10000);
        }

        public static void EndTransaction()
        {
            // ReleaseLock drops every lock the calling thread holds, however many times it was
            // acquired, and throws if the thread holds none.
            readerWriterLock.ReleaseLock();
        }

        public static string ConnectionString
        {
            set { mConnectionString = value; }
        }

        public static SQLiteConnection GetNewDbConnection()
        {
            SQLiteConnection conn = new SQLiteConnection();
            conn.ConnectionString = mConnectionString;
            return conn;
        }

        public static void ClearAllPools()
        {
            SQLiteConnection.ClearAllPools();
        }

        #region tDBVersion

        /// <summary>
        /// Returns -1 on every path that returns. The version comes back through DBVersion, which
        /// stays empty when the query yields no rows.
        /// </summary>
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion)
        {
            int result = -1;
            Exception ex = null;
            DBVersion = "";
            lock (oDBVersion_Select)
            {
                try
                {
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }
                    // The connection must be a SQLiteConnection. Any other DbConnection makes the
                    // cast throw, and that exception is rethrown after the lock is released.
                    DataTable dt = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);
                    if (dt.Rows.Count > 0)
                    {
                        DBVersion = dt.Rows[0][0].ToString().Trim();
                    }
                }
                catch (Exception e01)
                {
                    ex = e01;
                }
            }
            if (ex == null)
            {
                return result;
            }
            else
            {
                throw ex;
            }
        }

        #endregion
    }
}
