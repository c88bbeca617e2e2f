/*
 * Provides static SQLite data access for the tTreeDocument and tDBVersion tables. The connection
 * string is set once through ConnectionString. Some methods build a fresh connection with
 * GetNewDbConnection and close it themselves. ExecuteNonQueryWithTransaction and the DBVersion
 * calls run on a connection the caller supplies. tTreeDocumentAdd, tDBVersionAdd and
 * tDBVersionUpdate take the writer side of one shared ReaderWriterLock, which BeginTransaction and
 * EndTransaction can also hold across several calls. The DBVersion calls delegate to cached helper
 * objects that are created on first use, each guarded by its own lock object because each call
 * rewrites the helper's command.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

using System.Threading;

namespace Solrerex.TDMS.QUAVABEX
{
	public class TDMSDAL    
	{
		/// <summary>
		/// Shared by every caller in the process. The writer lock nests per thread, so each
		/// AcquireWriterLock needs its own matching release.
		/// </summary>
		private static ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        private static readonly object oSqlite_LastInsertRowid = new object();
        private static readonly object oDBVersion_Select = new object();
        private static readonly object oDBVersion_Add = new object();
        private static readonly object oDBVersion_Update = new object();

		/// <summary>
		/// Stays null until ConnectionString is assigned, and every connection from
		/// GetNewDbConnection copies whatever value it holds at that moment.
		/// </summary>
		private static string mConnectionString = null;

		/// <summary>
		/// Created lazily and then reused. Each call rebinds the helper's single command, so each
		/// helper is used only inside its matching lock (oDBVersion_Select, _Add or _Update).
		/// </summary>
		private static tDBVersion_Select dBVersionSelect;
		private static tDBVersion_Add dBVersionAdd;
		private static tDBVersion_Update dBVersionUpdate;

		#region ReaderWriter单一作业
		/// <summary>
		/// Waits up to 10000 ms for the writer lock; ReaderWriterLock throws ApplicationException
		/// if that time runs out. While it is held, writes from other threads block, and
		/// tTreeDocumentAdd or the version add/update calls on this same thread nest inside it.
		/// </summary>
		public static void BeginTransaction()
        {
            readerWriterLock.AcquireWriterLock(10000);
		}

        /// <summary>
        /// ReleaseLock drops every nested level this thread holds at once. It has to run on the
        /// thread that called BeginTransaction, because lock ownership is per thread.
        /// </summary>
        public static void EndTransaction()
        {
            readerWriterLock.ReleaseLock();
        }
		#endregion

		#region tTreeDocumentAdd
        /// <summary>
        /// Inserts one row built from the entity's fields and writes the new row id back into
        /// treeDocumentEntity.RID. Returns the affected-row count from the INSERT.
        /// </summary>
        public static int tTreeDocumentAdd(Solrerex.Data.Entity.TDMS.tTreeDocumentEntity treeDocumentEntity)
		{
			int ret = -1;
            SQLiteConnection conn = GetNewDbConnection();
			int cmdTimeout = 30;
            SQLiteTransaction sqlTrans = null;



			try
			{
				// If the caller already holds the lock through BeginTransaction, this acquire adds
				// one nested level, which the finally block releases.
				readerWriterLock.AcquireWriterLock(10000);
				SQLiteCommand cmdtTreeDocument = new SQLiteCommand();
				cmdtTreeDocument.CommandType = System.Data.CommandType.Text;
                cmdtTreeDocument.CommandText = "Insert into tTreeDocument(ParentID,DisplaySort,topic,Rstatus,Memo255,CreateDate,ModifyDate,AttachCount,NodeType,IsHaveRTF) Values (@ParentID,@DisplaySort,@topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate,@AttachCount,@NodeType,@IsHaveRTF)";
                System.Data.SQLite.SQLiteParameterCollection cmdtTreeDocument_Parameters = cmdtTreeDocument.Parameters;

                SQLiteParameter sp_ParentID = new SQLiteParameter("ParentID", DbType.Int32);
                sp_ParentID.Value = treeDocumentEntity.ParentID;
                cmdtTreeDocument_Parameters.Add(sp_ParentID);

                SQLiteParameter sp_DisplaySort = new SQLiteParameter("DisplaySort", DbType.Int32);
                sp_DisplaySort.Value = treeDocumentEntity.DisplaySort;
                cmdtTreeDocument_Parameters.Add(sp_DisplaySort);

                SQLiteParameter sp_topic = new SQLiteParameter("topic", DbType.String, 100);
                sp_topic.Value = treeDocumentEntity.topic;
                cmdtTreeDocument_Parameters.Add(sp_topic);

                SQLiteParameter sp_Rstatus = new SQLiteParameter("Rstatus", DbType.Byte);
                sp_Rstatus.Value = treeDocumentEntity.Rstatus;
                cmdtTreeDocument_Parameters.Add(sp_Rstatus);

                SQLiteParameter sp_Memo255 = new SQLiteParameter("Memo255", DbType.String, 250);
                sp_Memo255.Value = treeDocumentEntity.Memo255;
                cmdtTreeDocument_Parameters.Add(sp_Memo255);

                SQLiteParameter sp_CreateDate = new SQLiteParameter("CreateDate", DbType.Date);
                sp_CreateDate.Value = treeDocumentEntity.CreateDate;
                cmdtTreeDocument_Parameters.Add(sp_CreateDate);

                SQLiteParameter sp_ModifyDate = new SQLiteParameter("ModifyDate", DbType.Date);
                sp_ModifyDate.Value = treeDocumentEntity.ModifyDate;
                cmdtTreeDocument_Parameters.Add(sp_ModifyDate);

                SQLiteParameter sp_AttachCount = new SQLiteParameter("AttachCount", DbType.Byte);
                sp_AttachCount.Value = treeDocumentEntity.AttachCount;
                cmdtTreeDocument_Parameters.Add(sp_AttachCount);

                SQLiteParameter sp_NodeType = new SQLiteParameter("NodeType", DbType.Byte);
                sp_NodeType.Value = treeDocumentEntity.NodeType;
                cmdtTreeDocument_Parameters.Add(sp_NodeType);

                SQLiteParameter sp_IsHaveRTF = new SQLiteParameter("IsHaveRTF", DbType.Byte);
                sp_IsHaveRTF.Value = treeDocumentEntity.IsHaveRTF;
                cmdtTreeDocument_Parameters.Add(sp_IsHaveRTF);

                cmdtTreeDocument.Connection = conn;
                if (sqlTrans != null)
                {
                    cmdtTreeDocument.Transaction = sqlTrans;
                }
                if (cmdtTreeDocument.CommandTimeout != cmdTimeout)
                {
                    cmdtTreeDocument.CommandTimeout = cmdTimeout;
                }
                // ExecuteNonQuery does not open the connection by itself, unlike the adapter Fill
                // calls elsewhere in the class.
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                ret = cmdtTreeDocument.ExecuteNonQuery();

                // ret counts the rows the INSERT affected. last_insert_rowid is tracked per
                // connection, so it must be read on this same conn before the finally closes it.
                // Example: a successful insert whose row id is 57 gives RID 57; an insert that
                // affects 0 rows gives RID -1.
                if (ret == 1)
                {
                    SQLiteCommand cmdLastInsertRowID = new SQLiteCommand();
                    cmdLastInsertRowID.Connection = conn;
                    cmdLastInsertRowID.CommandText = "select last_insert_rowid();";

                    object objReturnRowID = cmdLastInsertRowID.ExecuteScalar();
                    // last_insert_rowid returns a 64-bit value, and Convert.ToInt32 throws
                    // OverflowException for ids above int.MaxValue.
                    treeDocumentEntity.RID = Convert.ToInt32(objReturnRowID);
                }
                else
                {
                    treeDocumentEntity.RID = -1;
                }
				return ret;
			}
			catch (Exception ex)
			{
                if (sqlTrans != null)
                {
                    if (sqlTrans.Connection != null)
                    {
                        sqlTrans.Rollback();
                    }
                }
                throw ex;
			}  
			finally
			{
                // Runs on both success and failure, so the connection is always closed and one
                // writer-lock level is always released.
                conn.Close();
				readerWriterLock.ReleaseWriterLock();
			}
		}
		#endregion

		#region tTreeDocumentSelect
        /// <summary>
        /// Returns every row and column of tTreeDocument; the DataTable is empty when the table has
        /// no rows.
        /// </summary>
        public static DataTable tTreeDocumentSelect()
		{
            DataTable ret = null;
            SQLiteConnection conn = GetNewDbConnection();
			int cmdTimeout = 30;
            SQLiteTransaction sqlTrans = null;



			try
			{
                SQLiteDataAdapter dtptTreeDocument = new SQLiteDataAdapter();
                SQLiteCommand cmdtTreeDocument = new SQLiteCommand();
                cmdtTreeDocument.CommandType = System.Data.CommandType.Text;
                cmdtTreeDocument.CommandText = "select * From tTreeDocument";
                System.Data.SQLite.SQLiteParameterCollection cmdtTreeDocument_Parameters = cmdtTreeDocument.Parameters;
                dtptTreeDocument = new SQLiteDataAdapter();
                dtptTreeDocument.SelectCommand = cmdtTreeDocument;

                cmdtTreeDocument.Connection = conn;
                if (sqlTrans != null)
                {
                    cmdtTreeDocument.Transaction = sqlTrans;
                }
                if (cmdtTreeDocument.CommandTimeout != cmdTimeout)
                {
                    cmdtTreeDocument.CommandTimeout = cmdTimeout;	
                }

                DataTable dtlTreeDocument = new DataTable();
                // Fill opens the closed connection itself and closes it again when done, so no
                // explicit Open is needed here.
                int dtTreeDocumentRet = dtptTreeDocument.Fill(dtlTreeDocument);
                return dtlTreeDocument;
			}
			catch (Exception ex)
			{
                if (sqlTrans != null)
                {
                    if (sqlTrans.Connection != null)
                    {
                        sqlTrans.Rollback();
                    }
                }
                throw ex;
			}  
            finally
            {
                conn.Close();
            }
		}
		#endregion

		#region tTreeDocumentSelectWithRID

        /// <summary>
        /// Same as tTreeDocumentSelect but filtered by RID through a parameter; the result has zero
        /// rows when no row matches.
        /// </summary>
        public static DataTable tTreeDocumentSelectWithRID(int RID)
        {
            DataTable ret = null;
            SQLiteConnection conn = GetNewDbConnection();
            int cmdTimeout = 30;
            SQLiteTransaction sqlTrans = null;


            try
            {
                SQLiteDataAdapter dtptTreeDocument = new SQLiteDataAdapter();
                SQLiteCommand cmdtTreeDocument = new SQLiteCommand();
                cmdtTreeDocument.CommandType = System.Data.CommandType.Text;
                cmdtTreeDocument.CommandText = "select * From tTreeDocument where RID=@RID";
                System.Data.SQLite.SQLiteParameterCollection cmdtTreeDocument_Parameters = cmdtTreeDocument.Parameters;
                SQLiteParameter sp_RID = new SQLiteParameter("RID", DbType.Int32);
                sp_RID.Value = RID;
                cmdtTreeDocument_Parameters.Add(sp_RID);

                dtptTreeDocument = new SQLiteDataAdapter();
                dtptTreeDocument.SelectCommand = cmdtTreeDocument;

                cmdtTreeDocument.Connection = conn;
                if (sqlTrans != null)
                {
                    cmdtTreeDocument.Transaction = sqlTrans;
                }
                if (cmdtTreeDocument.CommandTimeout != cmdTimeout)
                {
                    cmdtTreeDocument.CommandTimeout = cmdTimeout;
                }

                DataTable dtlTreeDocument = new DataTable();
                int dtTreeDocumentRet = dtptTreeDocument.Fill(dtlTreeDocument);
                return dtlTreeDocument;
            }
            catch (Exception ex)
            {
                if (sqlTrans != null)
                {
                    if (sqlTrans.Connection != null)
                    {
                        sqlTrans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }
		#endregion

        #region DataTable ExcuteTableSql(string sql)

        /// <summary>
        /// Runs the text exactly as given, with no parameters, and returns whatever columns the
        /// query yields. Fill opens and closes the new connection itself.
        /// </summary>
        public static DataTable ExcuteTableSql(string sql)
        {
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
            SQLiteCommand sqliteCmd = new SQLiteCommand();
            sqliteCmd.Connection = GetNewDbConnection();
            sqliteCmd.CommandType = CommandType.Text;
            sqliteCmd.CommandText = sql;
            dataAdapter.SelectCommand = sqliteCmd;
            DataTable dt = new DataTable();
            int ret = dataAdapter.Fill(dt);
            return dt;
        }

        #endregion

        #region void ExecuteNonQuery(string sql)
        /// <summary>
        /// Opens a fresh connection and closes it in finally even when the statement throws. The
        /// affected-row count is discarded.
        /// </summary>
        public static void ExecuteNonQuery(string sql)
        {
            SQLiteCommand sqliteCmd = new SQLiteCommand();
            sqliteCmd.Connection = GetNewDbConnection();
            sqliteCmd.CommandType = CommandType.Text;
            sqliteCmd.CommandText = sql;
            try
            {
                sqliteCmd.Connection.Open();
                sqliteCmd.ExecuteNonQuery();
            }
            finally
            {
                sqliteCmd.Connection.Close();
            }
        }
        #endregion

        #region void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        /// <summary>
        /// Runs on the caller's connection, which must be an SQLiteConnection (otherwise the cast
        /// throws InvalidCastException) and must already be open. The connection is neither opened
        /// nor closed here, so its lifetime belongs to the caller.
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(string sql,DbConnection connection)
        {
            SQLiteCommand sqliteCmd = new SQLiteCommand();
            sqliteCmd.Connection = (SQLiteConnection)connection;
            sqliteCmd.CommandType = CommandType.Text;
            sqliteCmd.CommandText = sql;
            sqliteCmd.ExecuteNonQuery();
        }
        #endregion

		#region DBVersion
		#region public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction,out string DBVersion)
		/// <summary>
		/// Reads the first row's first column, trimmed, into DBVersion. DBVersion is "" when the
		/// table is empty. On success the returned int is -1, because ret is never reassigned; the
		/// version itself arrives only through the out parameter.
		/// </summary>
		public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion) 
		{
            int ret = -1;
			Exception ex = null;
			DBVersion = "";

			lock(oDBVersion_Select)
			{
				try
				{
					if (dBVersionSelect == null) 
					{
						dBVersionSelect = new tDBVersion_Select();
					}
					DataTable dt = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);
					if (dt.Rows.Count > 0) 
					{
						DBVersion = dt.Rows[0][0].ToString().Trim();
					}
				}
				catch (Exception err) 
				{
					// The error is held and rethrown after the lock block exits.
					ex = err;
				}
			}
			if (ex == null) 
			{
				return ret;
			} 
			else 
			{
				throw ex;
			}
		}
		#endregion public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction,out string DBVersion)

		#region public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion)
		/// <summary>
		/// Inserts one version row and returns the affected count, 1 when the insert succeeds. The
		/// method takes oDBVersion_Add first and then the writer lock, releasing the writer lock in
		/// finally before the error, if any, is rethrown.
		/// </summary>
		public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion) 
		{
			int ret = -1;
			Exception ex = null;

			lock(oDBVersion_Add)
			{
				// Outside the try, a timed-out acquire throws before any release is attempted.
				// Once held, it excludes tTreeDocumentAdd and tDBVersionUpdate on other threads.
				readerWriterLock.AcquireWriterLock(10000);

				try
				{ 
					if(dBVersionAdd == null) 
					{
						dBVersionAdd  = new tDBVersion_Add();
					}
					ret = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction,DBVersion);
				}
				catch (Exception err) 
				{
					ex = err;
				}
				finally
				{
					readerWriterLock.ReleaseWriterLock();
				}
			}
			if (ex == null) 
			{
				return ret;
			} 
			else 
			{
				throw ex;
			}
		}
		#endregion public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion)

		#region public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion)
		/// <summary>
		/// Overwrites DBVersion in every row of tDBVersion and returns the affected count. If the
		/// table is empty the count is 0 and nothing is stored, so the row has to be created with
		/// tDBVersionAdd first.
		/// </summary>
		public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion) 
		{
			int ret = -1;
			Exception ex = null;

			lock(oDBVersion_Update)
			{
				readerWriterLock.AcquireWriterLock(10000);

				try
				{ 
					if (dBVersionUpdate == null) 
					{
						dBVersionUpdate = new tDBVersion_Update();
					}
					ret = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction,DBVersion);
				}
				catch (Exception err) 
				{
					ex = err;
				}
				finally
				{
					readerWriterLock.ReleaseWriterLock();
				}
			}
			if (ex == null) 
			{
				return ret;
			} 
			else 
			{
				throw ex;
			}
		}
		#endregion public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction,string DBVersion)
		#endregion

		#region DB操作

		/// <summary>
		/// Write-only. It must be set before the first GetNewDbConnection call, and a change
		/// affects only connections created after it.
		/// </summary>
		public static string ConnectionString
		{
			set
			{
				mConnectionString = value;
			}
		}
        
        /// <summary>
        /// Returns a new, unopened connection on each call; opening and closing it is up to the
        /// caller.
        /// </summary>
        public static SQLiteConnection GetNewDbConnection()
        {
            SQLiteConnection conn = new SQLiteConnection();
            conn.ConnectionString = mConnectionString;
            return conn;
        }

        /// <summary>
        /// Empties every SQLite connection pool, so connections made later are opened anew rather
        /// than reused.
        /// </summary>
        public static void ClearAllPools()
        {
            SQLiteConnection.ClearAllPools();
        }

		#endregion

	}
}
