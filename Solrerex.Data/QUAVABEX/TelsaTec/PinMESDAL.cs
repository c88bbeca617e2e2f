/*
 * Provides process-wide SQLite access: two stored connection strings, factories that build
 * unopened connections from them, a raw SQL executor, and locked wrappers around the
 * database-version select, insert and update classes. All state is static, so every caller shares
 * the same connection strings, lazily created command objects and one ReaderWriterLock. The insert
 * and update wrappers take their own monitor and then the shared writer lock, and release the
 * writer lock in finally. BeginTransaction and EndTransaction expose the same writer lock so a
 * caller can bracket a batch of writes. Exceptions raised inside a monitor are captured and
 * rethrown only after the monitor is left.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Data;
using System.Data.SQLite;
namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    public class PinMESDAL
    {
        //写数据库连接字符串
        private static string mWriteConnectionString;
        //上传线程的连接字符串
        private static string mUploadConnectionString;
        

        //读写互斥锁
        static ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        //写数据库事务开始（申请写锁）
        public static void BeginTransaction()
        {
            // Waits up to 10000 ms and throws ApplicationException on timeout. ReaderWriterLock is
            // recursive, so the same thread can still enter tDBVersionAdd or tDBVersionUpdate
            // while holding this lock.
            readerWriterLock.AcquireWriterLock(10000);
        }
        //写数据库事务结束（释放写锁）
        public static void EndTransaction()
        {
            // ReleaseLock drops every level this thread holds, including nested acquisitions, so
            // it must be called only by the thread that called BeginTransaction.
            readerWriterLock.ReleaseLock();
        }

        /// <summary>
        /// 写数据库连接字符串
        /// </summary>
        public static string WriteConnectionString
        {
            // Write-only. The factory methods read the value stored at the moment they are called,
            // so it must be assigned before the first connection is requested.
            set
            {
                mWriteConnectionString = value;
            }
        }
        /// <summary>
        /// 上传线程连接字符串
        /// </summary>
        public static string UploadConnectionString
        {
            set
            {
                mUploadConnectionString = value;
            }
        }
        /// <summary>
        /// 获得一个连接
        /// </summary>
        /// <returns>连接</returns>
        public static SQLiteConnection GetNewDbConnection_Write()
        {
            // Returns a connection that has not been opened; the caller owns it and must open and
            // dispose it.
            SQLiteConnection conntDb = new SQLiteConnection();
            conntDb.ConnectionString = mWriteConnectionString;
            return conntDb;
        }
        /// <summary>
        /// 获得上传线程的一个连接
        /// </summary>
        /// <returns></returns>
        public static SQLiteConnection GetNewDbConnection_Upload()
        {
            SQLiteConnection conntDb = new SQLiteConnection();
            conntDb.ConnectionString = mUploadConnectionString;
            return conntDb;
        }
        /// <summary>
        /// 清除所有连接
        /// </summary>
        public static void ClearAllPools()
        {
            // Empties the provider's connection pools, so the next open starts a fresh physical
            // connection.
            SQLiteConnection.ClearAllPools();
        }
        #region //DDL
        /// <summary>
        /// 执行 ExecuteNonQuery
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {
            // Builds a new command on every call, with no transaction or timeout set. The
            // connection must be a SQLiteConnection (otherwise the cast throws) and must already
            // be open, because ExecuteNonQuery does not open it.
            SQLiteCommand myCmd = new SQLiteCommand();
            myCmd.Connection = (SQLiteConnection)connection;
            myCmd.CommandType = CommandType.Text;
            myCmd.CommandText = sql;
            myCmd.ExecuteNonQuery();
        }

        #region //tDBVersion
        /// <summary>
        /// Created on first use and then reused by every caller. Its command is rebound to a new
        /// connection on each call, so access is serialised by oDBVersion_Select.
        /// </summary>
        private static tDBVersion_Select dBVersionSelect = null;
        private static readonly object oDBVersion_Select = new object();
        /// <summary>
        /// 查询数据库版本
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion)
        {
            // Nothing reassigns value, so a successful call always returns -1; the result is
            // passed back through DBVersion.
            int value = -1;
            Exception ex = null;
            // DBVersion stays empty when tDBVersion has no rows.
            DBVersion = "";
            lock (oDBVersion_Select)
            {
                try
                {
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }
                    DataTable LocaltDBVersion_SelectTemp = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);
                    //检查是否有数据返回
                    if (LocaltDBVersion_SelectTemp.Rows.Count > 0)
                    {
                        // Only the first column of the first row is used, with surrounding
                        // whitespace removed, for example " 1.2 " becomes "1.2".
                        DBVersion = LocaltDBVersion_SelectTemp.Rows[0][0].ToString().Trim();
                    }
                }
                catch (Exception exp)
                {
                    // The exception is held until the monitor is released, so the throw does not
                    // happen inside the locked block.
                    ex = exp;
                }

            }
            if (ex == null)
            {
                return value;
            }
            else
            {
                throw ex;
            }
        }
        /// <summary>
        /// Like the select instance, this is created once and shared, and oDBVersion_Add keeps
        /// callers from overwriting each other's command settings.
        /// </summary>
        private static tDBVersion_Add dBVersionAdd = null;
        private static readonly object oDBVersion_Add = new object();
        /// <summary>
        /// 改变数据库版本为DBVersion
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion"></param>
        /// <returns></returns>
        public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int value = -1;
            Exception ex = null;
            // Add and update use separate monitors, but both then take the shared writer lock, so
            // the two are serialised against each other and against BeginTransaction holders on
            // other threads.
            lock (oDBVersion_Add)
            {
                // This is acquired before the try, so a timeout skips the finally; releasing a
                // lock that was never acquired would throw.
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionAdd == null)
                    {
                        dBVersionAdd = new tDBVersion_Add();
                    }
                    // Returns the affected-row count from ExecuteNonQuery, which is 1 for a
                    // single-row insert.
                    value = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception exp)
                {
                    ex = exp;
                }
                finally
                {
                    // Releases one recursion level only, so a writer lock the caller took with
                    // BeginTransaction is still held afterwards.
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            if (ex == null)
            {
                return value;
            }
            else
            {
                throw ex;
            }
        }
        /// <summary>
        /// Follows the same lazy, shared, monitor-guarded pattern as dBVersionAdd.
        /// </summary>
        private static tDBVersion_Update dBVersionUpdate = null;
        private static readonly object oDBVersion_Update = new object();
        /// <summary>
        /// 改变数据库版本为DBVersion
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion"></param>
        /// <returns></returns>
        public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int value = -1;
            Exception ex = null;
            lock (oDBVersion_Update)
            {
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionUpdate == null)
                    {
                        dBVersionUpdate = new tDBVersion_Update();
                    }
                    // The return value is whatever tDBVersion_Update.ChangetDBVersion reports.
                    value = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception exp)
                {
                    ex = exp;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            if (ex == null)
            {
                return value;
            }
            else
            {
                throw ex;
            }
        }
        #endregion
        #endregion

        #region //Sqlite_LastInsertRowid
        private static readonly object oSqlite_LastInsertRowid = new object();
        #endregion
    }
}
