/*
 * Stores and queries browse-history rows and a database version string in SQLite through static
 * ADO.NET helpers. Each history method builds a fresh connection from the shared static connection
 * string, so ConnectionString must be set first, and closes that connection in its finally block.
 * The insert, delete and version-change methods take one static writer lock, so they run one at a
 * time across threads. Version reads and writes reuse a lazily created command object held in a
 * static field and guarded by its own lock object. They run on a connection and transaction that
 * the caller supplies, and failures are rethrown to the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

using Solrerex.Data.Entity.WebURL;


namespace Solrerex.Data.WebURL.SQLite {
  /// <summary>
  /// Database Access Layer.
  /// </summary>
  public class WebURLDAL {
    /// <summary>
    /// Read by every connection GetNewDbConnection creates; it stays null until the
    /// ConnectionString setter runs.
    /// </summary>
    private static string mConnectionString;

    /// <summary>
    /// Inserts one history row and returns ExecuteNonQuery's affected-row count, which is 1 when
    /// the insert succeeds. The writer lock is held from BeginTransaction until the finally block.
    /// </summary>
    public static int tBrowseHistoryAdd(BrowseHistoryEntity browseHistoryEntity) {
      int returnValue = -1;
      SQLiteConnection MyConnection = GetNewDbConnection();
      int dbCommandTimeout = 30;
      SQLiteTransaction myTransaction = null;
      try {
        BeginTransaction();

        SQLiteCommand myCommand = new SQLiteCommand();
        myCommand.CommandType = CommandType.Text;
        myCommand.CommandText = @"Insert into tBrowseHistory(ModifyDate,PageTitle,URL) Values (@ModifyDate,@PageTitle,@URL)";
        SQLiteParameterCollection myParameters = myCommand.Parameters;
        SQLiteParameter param_ModifyDate = new SQLiteParameter("ModifyDate", DbType.Date);
        param_ModifyDate.Value = browseHistoryEntity.ModifyDate;
        myParameters.Add(param_ModifyDate);
        SQLiteParameter param_PageTitle = new SQLiteParameter("PageTitle", DbType.String, 100);
        param_PageTitle.Value = browseHistoryEntity.PageTitle;
        myParameters.Add(param_PageTitle);
        SQLiteParameter param_URL = new SQLiteParameter("URL", DbType.String, 400);
        param_URL.Value = browseHistoryEntity.URL;
        myParameters.Add(param_URL);
        myCommand.Connection = MyConnection;

        if (myTransaction != null) {
          myCommand.Transaction = myTransaction;
        }
        if (myCommand.CommandTimeout != dbCommandTimeout) {
          myCommand.CommandTimeout = dbCommandTimeout;
        }

        // The connection from GetNewDbConnection starts out closed, so it is opened here just
        // before execution.
        if (ConnectionState.Closed == MyConnection.State) {
          MyConnection.Open();
        }
        returnValue = myCommand.ExecuteNonQuery();
        return returnValue;
      } catch (Exception e) {
        if (myTransaction != null) {
          if (myTransaction.Connection != null) {
            myTransaction.Rollback();
          }
        }
        throw e;
      } finally {
        // The connection is closed before EndTransaction, so the writer lock is released only
        // after the connection is finished with.
        MyConnection.Close();
        EndTransaction();
      }
    }

    /// <summary>
    /// Returns up to 1000 history rows, highest RID first, in a new table named T0. Reads take no
    /// lock.
    /// </summary>
    public static DataTable tBrowseHistorySelect() {
      DataTable ds = null;
      SQLiteConnection MyConnection = GetNewDbConnection();
      int dbCommandTimeout = 30;
      SQLiteTransaction myTransaction = null;
      try {
        SQLiteDataAdapter MyDataAdapter = new SQLiteDataAdapter();

        SQLiteCommand myCommand = new SQLiteCommand();
        myCommand.CommandType = CommandType.Text;
        // In limit 0,1000 the 0 skips no rows and the 1000 caps the result.
        myCommand.CommandText = @"select RID,ModifyDate,PageTitle,URL From tBrowseHistory order by RID desc  limit 0,1000";
        SQLiteParameterCollection myParameters = myCommand.Parameters;

        MyDataAdapter = new SQLiteDataAdapter();
        MyDataAdapter.SelectCommand = myCommand;

        myCommand.Connection = MyConnection;
        if (myTransaction != null) {
          myCommand.Transaction = myTransaction;
        }
        if (myCommand.CommandTimeout != dbCommandTimeout) {
          myCommand.CommandTimeout = dbCommandTimeout;
        }
        ds = new DataTable("T0");
        // Fill opens the closed connection itself and closes it again afterwards, which is why no
        // explicit Open appears here.
        int returnValue = MyDataAdapter.Fill(ds);
        return ds;
      } catch (Exception e) {
        if (myTransaction != null) {
          if (myTransaction.Connection != null) {
            myTransaction.Rollback();
          }
        }
        throw e;
      } finally {
        MyConnection.Close();
      }
    }

    /// <summary>
    /// Finds history rows whose title contains the given text anywhere. There is no row limit or
    /// ordering clause, unlike tBrowseHistorySelect.
    /// </summary>
    public static DataTable tBrowseHistorySelectWithPageTitle(string PageTitle) {
      DataTable ds = null;
      SQLiteConnection MyConnection = GetNewDbConnection();
      int dbCommandTimeout = 30;
      SQLiteTransaction myTransaction = null;
      try {
        // Wrapping the text in % turns LIKE into a substring match: "news" becomes "%news%". A
        // null argument concatenates as empty and gives "%%", and any % or _ the caller passes
        // also acts as a wildcard.
        PageTitle = "%" + PageTitle + "%";
        SQLiteDataAdapter MyDataAdapter = new SQLiteDataAdapter();

        SQLiteCommand myCommand = new SQLiteCommand();
        myCommand.CommandType = CommandType.Text;
        myCommand.CommandText = @"select RID,ModifyDate,PageTitle,URL From tBrowseHistory where PageTitle like @PageTitle";
        SQLiteParameterCollection myParameters = myCommand.Parameters;
        SQLiteParameter param_PageTitle = new SQLiteParameter("PageTitle", DbType.String, 100);
        param_PageTitle.Value = PageTitle;
        myParameters.Add(param_PageTitle);

        MyDataAdapter = new SQLiteDataAdapter();
        MyDataAdapter.SelectCommand = myCommand;

        myCommand.Connection = MyConnection;
        if (myTransaction != null) {
          myCommand.Transaction = myTransaction;
        }
        if (myCommand.CommandTimeout != dbCommandTimeout) {
          myCommand.CommandTimeout = dbCommandTimeout;
        }
        ds = new DataTable("T0");
        int returnValue = MyDataAdapter.Fill(ds);
        return ds;
      } catch (Exception e) {
        if (myTransaction != null) {
          if (myTransaction.Connection != null) {
            myTransaction.Rollback();
          }
        }
        throw e;
      } finally {
        MyConnection.Close();
      }
    }

    /// <summary>
    /// Runs the same substring search as tBrowseHistorySelectWithPageTitle, but against the URL
    /// column.
    /// </summary>
    public static DataTable tBrowseHistorySelectWithURL(string URL) {
      DataTable ds = null;
      SQLiteConnection MyConnection = GetNewDbConnection();
      int dbCommandTimeout = 30;
      SQLiteTransaction myTransaction = null;
      try {
        // For example, "example" becomes "%example%", which matches any URL containing that text.
        URL = "%" + URL + "%";
        SQLiteDataAdapter MyDataAdapter = new SQLiteDataAdapter();

        SQLiteCommand myCommand = new SQLiteCommand();
        myCommand.CommandType = CommandType.Text;
        myCommand.CommandText = @"select RID,ModifyDate,PageTitle,URL From tBrowseHistory where URL like @URL";
        SQLiteParameterCollection myParameters = myCommand.Parameters;
        SQLiteParameter param_URL = new SQLiteParameter("URL", DbType.String, 400);
        param_URL.Value = URL;
        myParameters.Add(param_URL);

        MyDataAdapter = new SQLiteDataAdapter();
        MyDataAdapter.SelectCommand = myCommand;

        myCommand.Connection = MyConnection;
        if (myTransaction != null) {
          myCommand.Transaction = myTransaction;
        }
        if (myCommand.CommandTimeout != dbCommandTimeout) {
          myCommand.CommandTimeout = dbCommandTimeout;
        }
        ds = new DataTable("T0");
        int returnValue = MyDataAdapter.Fill(ds);
        return ds;
      } catch (Exception e) {
        if (myTransaction != null) {
          if (myTransaction.Connection != null) {
            myTransaction.Rollback();
          }
        }
        throw e;
      } finally {
        MyConnection.Close();
      }
    }

    /// <summary>
    /// Removes every row of tBrowseHistory under the writer lock and returns how many rows were
    /// deleted. The count is 0 when the table was already empty.
    /// </summary>
    public static int tBrowseHistoryDelete() {
      int returnValue = -1;
      SQLiteConnection MyConnection = GetNewDbConnection();
      int dbCommandTimeout = 30;
      SQLiteTransaction myTransaction = null;
      try {
        BeginTransaction();

        SQLiteCommand myCommand = new SQLiteCommand();
        myCommand.CommandType = CommandType.Text;
        myCommand.CommandText = @"Delete from tBrowseHistory";
        SQLiteParameterCollection myParameters = myCommand.Parameters;

        myCommand.Connection = MyConnection;

        if (myTransaction != null) {
          myCommand.Transaction = myTransaction;
        }
        if (myCommand.CommandTimeout != dbCommandTimeout) {
          myCommand.CommandTimeout = dbCommandTimeout;
        }

        if (ConnectionState.Closed == MyConnection.State) {
          MyConnection.Open();
        }
        returnValue = myCommand.ExecuteNonQuery();
        return returnValue;
      } catch (Exception e) {
        if (myTransaction != null) {
          if (myTransaction.Connection != null) {
            myTransaction.Rollback();
          }
        }
        throw e;
      } finally {
        MyConnection.Close();
        EndTransaction();
      }
    }

    private static readonly object oSqlite_LastInsertRowid = new object();

    /// <summary>
    /// Shared by the history writes and the version add and update methods. Only the writer side is
    /// used, so these writes exclude one another, while the selects never take the lock.
    /// </summary>
    private static System.Threading.ReaderWriterLock readerWriterLock = new System.Threading.ReaderWriterLock();

    /// <summary>
    /// Blocks for up to 10000 ms waiting for the writer lock; ReaderWriterLock throws
    /// ApplicationException if the wait times out. Must be paired with EndTransaction on the same
    /// thread.
    /// </summary>
    public static void BeginTransaction() {
      readerWriterLock.AcquireWriterLock(10000);
    }

    /// <summary>
    /// ReleaseLock frees every hold this thread has on the lock, including nested acquisitions.
    /// </summary>
    public static void EndTransaction() {
      readerWriterLock.ReleaseLock();
    }

    /// <summary>
    /// Write-only. It must be set before any data call, since every new connection copies this
    /// value.
    /// </summary>
    public static string ConnectionString {
      set { mConnectionString = value; }
    }

    /// <summary>
    /// Returns an unopened connection; the caller owns it and must close it.
    /// </summary>
    public static SQLiteConnection GetNewDbConnection() {
      SQLiteConnection myConnection = new SQLiteConnection();
      myConnection.ConnectionString = mConnectionString;
      return myConnection;
    }

    /// <summary>
    /// Clears the connections pooled by the SQLite provider for the whole process, not just those
    /// created here.
    /// </summary>
    public static void ClearAllPools() {
      SQLiteConnection.ClearAllPools();
    }

    /// <summary>
    /// Runs sql on a connection the caller has already opened. The connection must be an
    /// SQLiteConnection, or the cast throws InvalidCastException. No lock is taken and no
    /// Transaction is assigned to the command.
    /// </summary>
    public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection) {
      SQLiteCommand myCommand = new SQLiteCommand();
      myCommand.Connection = (SQLiteConnection)connection;
      myCommand.CommandType = CommandType.Text;
      myCommand.CommandText = sql;
      myCommand.ExecuteNonQuery();
    }



    #region tDBVersion_Select

    private static readonly object oDBVersion_Select = new object();
    /// <summary>
    /// Created on first use and reused for every later call. Its command's connection and timeout
    /// are reassigned on each call, which is why access is serialized by oDBVersion_Select.
    /// </summary>
    private static tDBVersion_Select dBVersionSelect;

    /// <summary>
    /// Reads the stored version into DBVersion: the first column of the first row, trimmed, or ""
    /// when the table has no rows. The return value stays -1 on success, so callers take the
    /// version from the out parameter.
    /// </summary>
    public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion) {
      int result = -1;
      Exception resultExp = null;
      DBVersion = "";

      lock (oDBVersion_Select) {
        try {
          if (dBVersionSelect == null) {
            dBVersionSelect = new tDBVersion_Select();
          }
          DataTable dt = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);
          if (dt.Rows.Count > 0) {
            DBVersion = dt.Rows[0][0].ToString().Trim();
          }
        } catch (Exception exp) {
          // The exception is held here and rethrown only after the lock block has ended.
          resultExp = exp;
        }
      }

      if (resultExp == null) {
        return result;
      } else {
        throw resultExp;
      }
    }

    #endregion

    #region tDBVersion_Add

    private static readonly object oDBVersion_Add = new object();
    private static tDBVersion_Add dBVersionAdd;

    /// <summary>
    /// Inserts DBVersion as a new tDBVersion row and returns ExecuteNonQuery's count.
    /// oDBVersion_Add protects the cached command, and the shared writer lock keeps the insert from
    /// overlapping the history writes.
    /// </summary>
    public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion) {
      int result = -1;
      Exception resultExp = null;

      lock (oDBVersion_Add) {
        readerWriterLock.AcquireWriterLock(10000);
        try {
          if (dBVersionAdd == null) {
            dBVersionAdd = new tDBVersion_Add();
          }
          result = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
        } catch (Exception exp) {
          resultExp = exp;
        } finally {
          // ReleaseWriterLock undoes exactly the one acquisition made above, even when the insert
          // throws.
          readerWriterLock.ReleaseWriterLock();
        }
      }

      if (resultExp == null) {
        return result;
      } else {
        throw resultExp;
      }
    }

    #endregion

    #region tDBVersion_Update

    private static readonly object oDBVersion_Update = new object();
    private static tDBVersion_Update dBVersionUpdate;

    /// <summary>
    /// Works like tDBVersionAdd but rewrites the version. The returned count is the number of
    /// tDBVersion rows changed, which is 0 when the table is empty.
    /// </summary>
    public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion) {
      int result = -1;
      Exception resultExp = null;

      lock (oDBVersion_Update) {
        readerWriterLock.AcquireWriterLock(10000);
        try {
          if (dBVersionUpdate == null) {
            dBVersionUpdate = new tDBVersion_Update();
          }
          result = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
        } catch (Exception exp) {
          resultExp = exp;
        } finally {
          readerWriterLock.ReleaseWriterLock();
        }
      }

      if (resultExp == null) {
        return result;
      } else {
        throw resultExp;
      }
    }

    #endregion
  }

  #region tDBVersion_Select

  /// <summary>
  /// Wraps a reusable data adapter whose select command reads every DBVersion value in tDBVersion.
  /// </summary>
  public class tDBVersion_Select {

    private System.Data.SQLite.SQLiteDataAdapter dtptDBVersion;
    private System.Data.SQLite.SQLiteCommand cmdtDBVersion;

    public tDBVersion_Select() {
      InitDBVersion();
    }

    ~tDBVersion_Select() {
      dtptDBVersion = null;
      cmdtDBVersion = null;
    }



    /// <summary>
    /// Binds the caller's connection and timeout to the cached command, then fills a new table.
    /// Fill opens and closes a closed connection itself and leaves an already open one open.
    /// </summary>
    public System.Data.DataTable GetData(System.Data.SQLite.SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction) {
      cmdtDBVersion.Connection = cnntDBVersion;
      if (cmdtDBVersion.CommandTimeout != commandTimeout) {
        cmdtDBVersion.CommandTimeout = commandTimeout;
      }
      DataTable dt = new DataTable();
      int iReturn = dtptDBVersion.Fill(dt);
      return dt;
    }

    private void InitDBVersion() {
      cmdtDBVersion = new System.Data.SQLite.SQLiteCommand();
      cmdtDBVersion.CommandType = System.Data.CommandType.Text;
      cmdtDBVersion.CommandText = @"select DBVersion From tDBVersion";
      System.Data.SQLite.SQLiteParameterCollection prmtptDBVersion = cmdtDBVersion.Parameters;

      dtptDBVersion = new System.Data.SQLite.SQLiteDataAdapter();
      dtptDBVersion.SelectCommand = cmdtDBVersion;

    }




  }
  #endregion
  #region AutoUpdateDatabase
  class AutoUpdateDatabase {
    public AutoUpdateDatabase() { }
  }
  #endregion
  #region tDBVersion_Add

  public class tDBVersion_Add {

    private System.Data.SQLite.SQLiteCommand cmdtDBVersion;

    public tDBVersion_Add() {
      InitDBVersion();
    }



    /// <summary>
    /// Opens the connection only if it is closed and leaves it open afterwards, so closing it is
    /// the caller's job.
    /// </summary>
    public int ChangetDBVersion(System.Data.SQLite.SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction, object DBVersion) {
      int iReturn = -1;
      cmdtDBVersion.Connection = cnntDBVersion;
      // A transaction is only assigned when one is passed. Otherwise the cached command keeps
      // whatever transaction it was last given.
      if (transaction != null) {
        cmdtDBVersion.Transaction = (System.Data.SQLite.SQLiteTransaction)transaction;
      }
      if (cmdtDBVersion.CommandTimeout != commandTimeout) {
        cmdtDBVersion.CommandTimeout = commandTimeout;
      }
      // The parameter is looked up by the name added in InitDBVersion, so both places must use the
      // same name.
      cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;
      if (ConnectionState.Closed == cnntDBVersion.State) {
        cnntDBVersion.Open();
      }
      iReturn = cmdtDBVersion.ExecuteNonQuery();

      return iReturn;
    }

    private void InitDBVersion() {
      cmdtDBVersion = new System.Data.SQLite.SQLiteCommand();
      cmdtDBVersion.CommandType = System.Data.CommandType.Text;
      cmdtDBVersion.CommandText = @"Insert into tDBVersion(DBVersion) Values (@DBVersion)";
      System.Data.SQLite.SQLiteParameterCollection prmtptDBVersion = cmdtDBVersion.Parameters;

      System.Data.SQLite.SQLiteParameter prmDBVersion = new System.Data.SQLite.SQLiteParameter("@DBVersion", System.Data.DbType.String, 5);
      prmtptDBVersion.Add(prmDBVersion);

    }

  }
  #endregion
  #region tDBVersion_Update

  /// <summary>
  /// Same shape as tDBVersion_Add, but the cached command is an UPDATE.
  /// </summary>
  public class tDBVersion_Update {

    private System.Data.SQLite.SQLiteCommand cmdtDBVersion;

    public tDBVersion_Update() {
      InitDBVersion();
    }



    /// <summary>
    /// Opens a closed connection and leaves it open; a transaction, when given, stays attached to
    /// the cached command for later calls.
    /// </summary>
    public int ChangetDBVersion(System.Data.SQLite.SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction, object DBVersion) {
      int iReturn = -1;
      cmdtDBVersion.Connection = cnntDBVersion;
      if (transaction != null) {
        cmdtDBVersion.Transaction = (System.Data.SQLite.SQLiteTransaction)transaction;
      }
      if (cmdtDBVersion.CommandTimeout != commandTimeout) {
        cmdtDBVersion.CommandTimeout = commandTimeout;
      }
      // Looked up by the same "@DBVersion" name that InitDBVersion registers below.
      cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;

      if (ConnectionState.Closed == cnntDBVersion.State) {
        cnntDBVersion.Open();
      }
      iReturn = cmdtDBVersion.ExecuteNonQuery();

      return iReturn;
    }

    private void InitDBVersion() {
      cmdtDBVersion = new System.Data.SQLite.SQLiteCommand();
      cmdtDBVersion.CommandType = System.Data.CommandType.Text;
      // There is no WHERE clause, so every row in tDBVersion is set to the new value.
      cmdtDBVersion.CommandText = @"Update tDBVersion Set DBVersion=@DBVersion";
      System.Data.SQLite.SQLiteParameterCollection prmtptDBVersion = cmdtDBVersion.Parameters;

      System.Data.SQLite.SQLiteParameter prmDBVersion = new System.Data.SQLite.SQLiteParameter("@DBVersion", System.Data.DbType.String, 5);
      prmtptDBVersion.Add(prmDBVersion);

    }

  }
  #endregion



  public class Error {
    public Error() { }
  }

}
