/*
 * Static gateway to a SQLite database. Callers set the connection string, get unopened
 * connections, and read, insert or update the version value in table tDBVersion. Each of these
 * three operations goes through one cached command object of its own. Each operation serializes
 * use of its cached object with its own monitor lock. Insert and update also take the shared
 * writer lock, which BeginTransaction and EndTransaction let a caller hold across several steps. A
 * failure inside a locked section is captured and thrown again after the lock is left.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Threading;


namespace Solrerex.Data.QUAVABEX.MainMES
{
    public class MainMES
    {
        private static string mConnectionString;

        /// <summary>
        /// Shared by BeginTransaction and the insert and update methods. ReaderWriterLock lets a
        /// thread that already holds the writer lock acquire it again, so tDBVersionAdd called
        /// between BeginTransaction and EndTransaction on the same thread does not block.
        /// </summary>
        private static ReaderWriterLock readerWriterLock = new ReaderWriterLock();

        public static void BeginTransaction()
        {
            // Waits up to 10000 ms; on timeout ReaderWriterLock throws ApplicationException and
            // the lock is not held.
            readerWriterLock.AcquireWriterLock(10000);
        }

        public static void EndTransaction()
        {
            // ReleaseLock drops every nesting level this thread holds at once, so it must run on
            // the same thread that called BeginTransaction.
            readerWriterLock.ReleaseLock();
        }

        /// <summary>
        /// Write-only. It must be set before GetNewDbConnection is called, because each new
        /// connection copies the value as it is at that moment.
        /// </summary>
        public static string ConnectionString
        {
            set
            {
                mConnectionString = value;
            }
        }

        /// <summary>
        /// Returns an unopened connection; the caller opens, closes and disposes it.
        /// </summary>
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

        /// <summary>
        /// Runs the given SQL text on the connection as it is. The connection must already be open,
        /// because this method never opens it, and the cast fails for any connection that is not a
        /// SQLiteConnection.
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {

            SQLiteCommand command = new SQLiteCommand();

            command.Connection = (SQLiteConnection)connection;
            command.CommandType = CommandType.Text;

            command.CommandText = sql;

            command.ExecuteNonQuery();
        }

        static readonly object oSqlite_LastInsertRowid = new object();


        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion)
        {
            int RValue = -1;
            Exception exec = null;
            DBVersion = "";

            DataTable ResData;
            
            // Guards lazy creation of the single shared tDBVersion_Select, and use of its reused
            // command, against concurrent callers.
            lock (oDBVersion_Select)
            {
                if ((dBVersionSelect == null))
                { dBVersionSelect = new tDBVersion_Select(); }

                try
                {
                    ResData = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);

                    // Only the first column of the first row is read; with an empty table
                    // DBVersion stays the empty string.
                    if ((ResData.Rows.Count > 0))
                    {
                        DBVersion = ResData.Rows[0][0].ToString().Trim();
                    }

                }
                catch (Exception ex)
                {
                    exec = ex;
                }

            }

            // RValue is not reassigned in this method, so a successful read returns -1 and the
            // version comes back only through DBVersion.
            if ((exec == null))
            {
                return RValue;
            }
            else
            {
                throw exec;
            }
        }

         private static tDBVersion_Select dBVersionSelect;
 
      static readonly object oDBVersion_Select = new object();
      
      public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int RValue = -1;
            Exception exec = null;

            lock (oDBVersion_Add)
            {
                // Taken before the try, so a timeout exception leaves without reaching the
                // finally, which would otherwise release a lock this thread does not hold.
                readerWriterLock.AcquireWriterLock(10000);

                try
                {
                    if ((dBVersionAdd == null))
                    { dBVersionAdd = new tDBVersion_Add(); }
                    
                    // Returns the number of rows inserted, normally 1.
                    RValue = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);

                }
                catch (Exception ex)
                {
                    exec = ex;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            // A captured exception, such as an invalid cast or a SQLite error, is thrown only
            // after both locks are released.
            if ((exec == null))
            {
                return RValue;
            }
            else
            {
                throw exec;
            }
        }

         private static tDBVersion_Add dBVersionAdd;
 
      static readonly object oDBVersion_Add = new object();
      
      public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            int RValue = -1;
            Exception exec = null;

            // Uses the same locking order as tDBVersionAdd: its own monitor first, then the shared
            // writer lock.
            lock (oDBVersion_Update)
            {
                readerWriterLock.AcquireWriterLock(10000);

                try
                {
                    if ((dBVersionUpdate == null))
                    { dBVersionUpdate = new tDBVersion_Update(); }
                    
                    // Returns how many tDBVersion rows were changed, for example 0 when the table
                    // is still empty.
                    RValue = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);

                }
                catch (Exception ex)
                {
                    exec = ex;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            if ((exec == null))
            {
                return RValue;
            }
            else
            {
                throw exec;
            }
        }

         private static tDBVersion_Update dBVersionUpdate;
 
      static readonly object oDBVersion_Update = new object();
      
  
    }
}
