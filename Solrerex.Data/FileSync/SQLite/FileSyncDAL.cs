/*
 * Runs SQLite reads and writes against a version table and a browse history table through static
 * methods. Each method builds, uses and closes its own connection from one shared connection
 * string. History writes and both version writes hold a process-wide ReaderWriterLock writer lock
 * with a 10 second timeout. History reads take no lock and let SQLiteDataAdapter.Fill open and
 * close the connection. Version operations go through lazily created helper objects that each hold
 * one reusable command, guarded by a per-operation monitor. The connection string must be assigned
 * before any call that builds a connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Linq;
using System.Threading;

namespace Solrerex.Data.FileSync.SQLite
{
    /// <summary>
    /// All members are static, so every caller in the process shares the one connection string,
    /// writer lock and version helper instances.
    /// </summary>
    public class FileSyncDAL
    {
        /// <summary>
        /// Only the writer side of this lock is used, so holders run one at a time. The writer lock
        /// is reentrant for the thread that owns it, so a version write made inside
        /// BeginTransaction on the same thread does not block itself.
        /// </summary>
        private static ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        /// <summary>
        /// Copied into every connection made by GetNewDbConnection; no method that builds a
        /// connection can work until it is assigned.
        /// </summary>
        private static string mConnectionString;
        /// <summary>
        /// Created on first use and then reused for every later call; each one keeps a single
        /// command whose connection and values are overwritten per call.
        /// </summary>
        private static tDBVersion_Select dBVersionSelect;
        private static tDBVersion_Add dBVersionAdd;
        private static tDBVersion_Update dBVersionUpdate;
        private static readonly object oSqlite_LastInsertRowid = new object();
        /// <summary>
        /// Each monitor guards the matching helper above, so only one thread at a time rebinds and
        /// runs that helper's shared command.
        /// </summary>
        private static readonly object oDBVersion_Select = new object();
        private static readonly object oDBVersion_Add = new object();
        private static readonly object oDBVersion_Update = new object();

        /// <summary>
        /// Waits up to 10000 ms for the writer lock and throws ApplicationException on timeout.
        /// Each call must be paired with EndTransaction on the same thread.
        /// </summary>
        public static void BeginTransaction()
        {
            readerWriterLock.AcquireWriterLock(10000);
        }

        /// <summary>
        /// ReleaseLock frees the lock completely, however many times this thread acquired it, so
        /// one call also undoes nested acquisitions.
        /// </summary>
        public static void EndTransaction()
        {
            readerWriterLock.ReleaseLock();
        }

        /// <summary>
        /// Write-only, with no getter, so the stored string cannot be read back through this class.
        /// </summary>
        public static string ConnectionString
        {
            set { mConnectionString = value; }
        }

        /// <summary>
        /// Returns a connection that is not yet open; opening and closing it is up to the caller.
        /// </summary>
        public static SQLiteConnection GetNewDbConnection()
        {
            SQLiteConnection cnn = new SQLiteConnection();
            cnn.ConnectionString = mConnectionString;
            return cnn;
        }

        /// <summary>
        /// Closes the idle connections that the SQLite provider keeps pooled for reuse.
        /// </summary>
        public static void ClearAllPools()
        {
            SQLiteConnection.ClearAllPools();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any DbConnection that is not a
        /// SQLiteConnection. The connection is neither opened nor closed here, so it must already
        /// be open.
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = (SQLiteConnection)connection;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        #region tDBVersion

        /// <summary>
        /// Reads the stored version into DBVersion. Result is never reassigned, so a successful
        /// call returns -1; failures surface as exceptions.
        /// </summary>
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion)
        {
            int result = -1;
            Exception ex = null;
            // Set before the query so the out value is "" when the version table has no rows.
            DBVersion = "";
            lock (FileSyncDAL.oDBVersion_Select)
            {
                try
                {
                    // Built inside the monitor, so two threads cannot each create an instance at
                    // the same moment.
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }
                    DataTable dt = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first column of the first row is read and then trimmed; for
                        // example " 1.0 " becomes "1.0".
                        DBVersion = dt.Rows[0][0].ToString().Trim();
                    }
                }
                catch (Exception e01)
                {
                    ex = e01;
                }
			} // lock (FileSyncDAL.oDBVersion_Select)

			// The exception stored inside the lock is rethrown here with throw ex, which restarts
			// its stack trace at this method.
			if (ex == null)
            {
                return result;
            }
            else
            {
                throw ex;
            }
        } //ES-tDBVersion_Select

        /// <summary>
        /// Inserts a version row while holding both the per-operation monitor and the shared writer
        /// lock, and returns the helper's affected-row count.
        /// </summary>
        public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int result = -1;
            Exception ex = null;
            lock (FileSyncDAL.oDBVersion_Add)
            {
                // The lock order is monitor first, then writer lock. AcquireWriterLock sits before
                // the try, so a timeout exception skips the finally and no release is attempted.
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionAdd == null)
                    {
                        dBVersionAdd = new tDBVersion_Add();
                    }
                    result = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception e02)
                {
                    ex = e02;
                }
                finally
                {
                    // Releases one level of the writer lock, so a hold this thread already had
                    // from BeginTransaction stays in place.
                    readerWriterLock.ReleaseWriterLock();
                }
            } // lock (FileSyncDAL.oDBVersion_Add)

            if (ex == null)
            {
                return result;
            }
            else
            {
                throw ex;
            }
        } //ES-tDBVersion_Add

        /// <summary>
        /// Locks the same way as tDBVersionAdd. The helper's UPDATE has no WHERE clause, so every
        /// version row gets the new value, and the result is 0 when the table is empty.
        /// </summary>
        public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int result = -1;
            Exception ex = null;
            lock (FileSyncDAL.oDBVersion_Update)
            {
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionUpdate == null)
                    {
                        dBVersionUpdate = new tDBVersion_Update();
                    }
                    result = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception e02)
                {
                    ex = e02;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            } // lock (FileSyncDAL.oDBVersion_Update)

            if (ex == null)
            {
                return result;
            }
            else
            {
                throw ex;
            }
        } //ES-tDBVersion_Update

        #endregion

        #region tBrowseHistory

        /// <summary>
        /// Inserts one history row under the writer lock, using its own connection and a 30 second
        /// command timeout. It returns ExecuteNonQuery's count, which is 1 for a successful
        /// single-row insert.
        /// </summary>
        public static int tBrowseHistoryAdd(string FileName, long FileSize, DateTime ModifyDate)
        {
            int result = -1;//result用于返回某些操作的结果或操作的返回值   
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // The writer lock is held until the finally below; the return inside the try still
                // passes through that finally before the caller continues.
                BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "Insert into tBrowseHistory(FileName,FileSize,ModifyDate) Values (@FileName,@FileSize,@ModifyDate)";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                SQLiteParameter p1 = new SQLiteParameter("FileName", System.Data.DbType.String, 400); p1.Value = FileName; sqlparams.Add(p1);
                SQLiteParameter p31 = new SQLiteParameter("FileSize", System.Data.DbType.Int64); p31.Value = FileSize; sqlparams.Add(p31);
                SQLiteParameter p32 = new SQLiteParameter("ModifyDate", System.Data.DbType.Date); p32.Value = ModifyDate; sqlparams.Add(p32);
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                // GetNewDbConnection always hands back an unopened connection, so this branch
                // opens it on every call.
                if (ConnectionState.Closed == cnn.State)
                {
                    cnn.Open();
                }
                result = cmd.ExecuteNonQuery();

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                // Closes the connection before releasing the writer lock, so the next writer
                // cannot start while this connection is still open.
                cnn.Close();
                EndTransaction();
            }
        } //Es-tBrowseHistoryAdd

        /// <summary>
        /// Sets size and date on the rows whose FileName matches exactly and returns how many
        /// changed. An unknown name returns 0 and inserts nothing.
        /// </summary>
        public static int tBrowseHistoryUpdate(string FileName, long FileSize, DateTime ModifyDate)
        {
            int result = -1;//result用于返回某些操作的结果或操作的返回值   
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // Every row with an equal FileName is updated, so duplicate names all receive the
                // same values.
                cmd.CommandText = "Update tBrowseHistory set FileSize=@FileSize,ModifyDate=@ModifyDate where FileName=@FileName";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                SQLiteParameter p1 = new SQLiteParameter("FileName", System.Data.DbType.String, 400); p1.Value = FileName; sqlparams.Add(p1);
                SQLiteParameter p2 = new SQLiteParameter("FileSize", System.Data.DbType.Int64); p2.Value = FileSize; sqlparams.Add(p2);
                SQLiteParameter p3 = new SQLiteParameter("ModifyDate", System.Data.DbType.Date); p3.Value = ModifyDate; sqlparams.Add(p3);
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                if (ConnectionState.Closed == cnn.State)
                {
                    cnn.Open();
                }
                result = cmd.ExecuteNonQuery();

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
                EndTransaction();
            }
        } //Es-tBrowseHistoryUpdate

        /// <summary>
        /// Looks up size and date for one file name. Limit 1 keeps at most one row, and an unknown
        /// name yields an empty table named T0.
        /// </summary>
        public static DataTable tBrowseHistorySelectWithFileName(string FileName)
        {
            DataTable result = null;//result用于返回某些操作的结果或操作的返回值   
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter aptr = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "select FileSize,ModifyDate From tBrowseHistory where FileName = @FileName limit 1";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                SQLiteParameter p1 = new SQLiteParameter("FileName", System.Data.DbType.String, 400); p1.Value = FileName; sqlparams.Add(p1);
                aptr = new SQLiteDataAdapter();
                aptr.SelectCommand = cmd;
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                result = new DataTable("T0");
                // Fill opens the closed connection and closes it again, so no explicit Open is
                // needed. This read takes no lock and can run while a writer holds the writer
                // lock.
                int rows = aptr.Fill(result);

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
            }
        } //Es-tBrowseHistorySelectWithFileName

        /// <summary>
        /// Returns every column of every history row in a table named T0; an empty history gives a
        /// table with columns but no rows.
        /// </summary>
        public static DataTable tBrowseHistorySelect()
        {
            DataTable result = null;
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter aptr = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "select * From tBrowseHistory";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                aptr = new SQLiteDataAdapter();
                aptr.SelectCommand = cmd;
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                result = new DataTable("T0");
                int rows = aptr.Fill(result);

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
            }
        } //Es-tBrowseHistorySelect

        /// <summary>
        /// Returns RID, date, title and URL for rows whose PageTitle contains the given text.
        /// </summary>
        public static DataTable tBrowseHistorySelectWithPageTitle(string PageTitle)
        {
            DataTable result = null;
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // Wraps the text for LIKE: "news" becomes "%news%" and matches any title
                // containing it. A % or _ inside the text still acts as a wildcard. An empty
                // string becomes "%%", which matches every non-null title.
                PageTitle = "%" + PageTitle + "%";
                SQLiteDataAdapter aptr = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // SQLite LIKE ignores letter case for ASCII characters by default, so "News" and
                // "news" find the same rows.
                cmd.CommandText = "select RID,ModifyDate,PageTitle,URL From tBrowseHistory where PageTitle like @PageTitle";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                SQLiteParameter p1 = new SQLiteParameter("PageTitle", System.Data.DbType.String, 100); p1.Value = PageTitle; sqlparams.Add(p1);
                aptr = new SQLiteDataAdapter();
                aptr.SelectCommand = cmd;
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                result = new DataTable("T0");
                int rows = aptr.Fill(result);

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
            }
        } //Es-tBrowseHistorySelectWithPageTitle

        /// <summary>
        /// Same search as the title lookup, but on the URL column and with a 400-character declared
        /// parameter size.
        /// </summary>
        public static DataTable tBrowseHistorySelectWithURL(string URL)
        {
            DataTable result = null;
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // For example "abc" becomes "%abc%", so any URL containing abc matches, with the
                // same wildcard rules as the title search.
                URL = "%" + URL + "%";
                SQLiteDataAdapter aptr = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "select RID,ModifyDate,PageTitle,URL From tBrowseHistory where URL like @URL";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                SQLiteParameter p1 = new SQLiteParameter("URL", System.Data.DbType.String, 400); p1.Value = URL; sqlparams.Add(p1);
                aptr = new SQLiteDataAdapter();
                aptr.SelectCommand = cmd;
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                result = new DataTable("T0");
                int rows = aptr.Fill(result);

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
            }
        } //Es-tBrowseHistorySelectWithURL

        /// <summary>
        /// Deletes every history row under the writer lock and returns how many rows were removed,
        /// which is 0 when the table is already empty.
        /// </summary>
        public static int tBrowseHistoryDelete()
        {
            int result = -1;//result用于返回某些操作的结果或操作的返回值   
            SQLiteConnection cnn = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // Has no WHERE clause, so the whole table is cleared in one statement.
                cmd.CommandText = "Delete from tBrowseHistory";
                SQLiteParameterCollection sqlparams = cmd.Parameters;
                cmd.Connection = cnn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != commandTimeout)
                {
                    cmd.CommandTimeout = commandTimeout;
                }
                if (ConnectionState.Closed == cnn.State)
                {
                    cnn.Open();
                }
                // The row count comes straight from ExecuteNonQuery; for example, a table holding
                // 12 rows returns 12.
                result = cmd.ExecuteNonQuery();

                return result;
            }
            catch (Exception e0)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e0;
            }
            finally
            {
                cnn.Close();
                EndTransaction();
            }
        } //Es-tBrowseHistoryDelete

        #endregion

    } //Es-class-FileSyncDAL
}
