/*
 * Static data-access routines that read and write one SQLite document database through
 * System.Data.SQLite: cell control rows, key–value configuration, a parent/child document tree,
 * worksheets, compressed Excel and RTF payloads, tree column settings, the database encryption key
 * and small schema upgrades. Public methods that take a DecsDocFileManager get their connection
 * from its GetNewDbConnection. The ones that write wrap their work between the manager's
 * BeginTransaction and EndTransaction, with EndTransaction in a finally block so it runs on
 * success and on failure. Reads mostly skip that bracket and rely on SQLiteDataAdapter.Fill, which
 * opens a closed connection for the fill and closes it again. Batch writes begin an
 * SQLiteTransaction on the connection and commit once, and private helpers that take an
 * SQLiteConnection expect it open already. On a file lacking the RTFFile2 or IsUseText columns,
 * the writes that use them fail until UpdateDB has added them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.Data.QUAVABEX.ESAnalysis
{
    /// <summary>
    /// Every member is static, so callers never create an instance; each method works through the
    /// DecsDocFileManager or SQLiteConnection passed to it, and every method that runs SQL builds
    /// its own SQLiteCommand, so no command or parameter object carries over from one call to the
    /// next.
    /// </summary>
    public class ESAnalysisDAL
    {
        #region 通用方法 Common methods

        #region Sqlite_LastInsertRowid
        private static readonly object oSqlite_LastInsertRowid = new object();
        #endregion

        /// <summary>
        /// Wraps a table or column name in double quotes so it can be spliced into SQL text where a
        /// parameter is not allowed, doubling any embedded double quote so the name cannot close
        /// the quoted identifier early. For example Judgement becomes "Judgement" and a"b becomes
        /// "a""b". A null name is treated as empty and yields just the two quote characters.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region tCellControl 单元格内容扩展属性表



        /// <summary>
        /// Inserts 200 placeholder rows into tCellControl for one worksheet, numbered by ControlNo
        /// 1 to 200, with empty CellArea and Memo255. All inserts run on one connection inside one
        /// SQLiteTransaction that is committed after the last row, so a failure part-way rolls the
        /// whole batch back instead of leaving a partial set. The whole sequence also sits inside
        /// the manager's BeginTransaction/EndTransaction bracket.
        /// </summary>
        public static int tCellControlAdd200Row(DecsDocFileManager decsDocFileManager, int WorksheetID)
        {
            // A freshly built entity serves only as a source of default values; every inserted row
            // takes its ControlType from it, so all 200 rows share whatever ControlType a new
            // CellControlEntity starts with.
            CellControlEntity cellControlEntity = new CellControlEntity();

            int iValue = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The SQLiteTransaction is begun only after the connection is open, since an
                // ADO.NET connection cannot begin a transaction while closed; it is then attached
                // to the command so each of the 200 inserts joins it.
                transaction = connection.BeginTransaction();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Insert into tCellControl(WorksheetID,ControlNo,CellArea,ControlType,Memo255) Values (@WorksheetID,@ControlNo,@CellArea,@ControlType,@Memo255)";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = cellControlEntity.RID });
                command.Parameters.Add(new SQLiteParameter("WorksheetID", DbType.Int32) { Value = WorksheetID });
                // ControlNo is added without a value; the loop assigns it before each execution,
                // so one command and one parameter set serve all 200 inserts and only this
                // parameter changes between them.
                command.Parameters.Add(new SQLiteParameter("ControlNo", DbType.Int32));
                command.Parameters.Add(new SQLiteParameter("CellArea", DbType.String, 200) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("ControlType", DbType.Int16) { Value = cellControlEntity.ControlType });
                command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250) { Value = "" });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                // Runs exactly 200 inserts; for WorksheetID 5 the table gains rows whose
                // WorksheetID and ControlNo pairs are (5,1), (5,2) and so on up to (5,200), all
                // with empty CellArea and Memo255.
                for (int i = 1; i <= 200; i++)
                {
                    command.Parameters["ControlNo"].Value = i;
                    iValue = command.ExecuteNonQuery();
                }
                transaction.Commit();
                // The value returned is the row count of the last insert only, normally 1, not the
                // 200 rows written in total, so a caller needing the total cannot read it from
                // here.
                return iValue;
            }
            catch (Exception ex)
            {
                iValue = -1;
              
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // EndTransaction sits in finally so the manager's bracket is closed whether the
                // batch commits or the exception above is rethrown.
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Rewrites CellArea, ControlType, XCorrection, YCorrection, ItemData, Memo255 and
        /// IsUseText of the single row whose RID matches the entity, leaving WorksheetID and
        /// ControlNo untouched. Returns the number of rows changed, so 0 means no row carries that
        /// RID.
        /// </summary>
        public static int tCellControlUpdate(DecsDocFileManager decsDocFileManager, CellControlEntity cellControlEntity)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tCellControl set CellArea=@CellArea,ControlType=@ControlType,XCorrection=@XCorrection,YCorrection=@YCorrection,ItemData=@ItemData,Memo255=@Memo255,IsUseText=@IsUseText where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = cellControlEntity.RID });
                command.Parameters.Add(new SQLiteParameter("CellArea", DbType.String, 200) { Value = cellControlEntity.CellArea });
                command.Parameters.Add(new SQLiteParameter("ControlType", DbType.Int16) { Value = cellControlEntity.ControlType });
                command.Parameters.Add(new SQLiteParameter("XCorrection", DbType.Int32) { Value = cellControlEntity.XCorrection });
                command.Parameters.Add(new SQLiteParameter("YCorrection", DbType.Int32) { Value = cellControlEntity.YCorrection });
                command.Parameters.Add(new SQLiteParameter("ItemData", DbType.String, 200) { Value = cellControlEntity.ItemData });
                command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250) { Value = cellControlEntity.Memo255 });
                // IsUseText is the column that UpdatettCellControlISUseText adds during the
                // upgrade; on a file that does not have it yet this update fails with an SQLite
                // error, which is rethrown to the caller.
                command.Parameters.Add(new SQLiteParameter("IsUseText", DbType.Int32) { Value = cellControlEntity.IsUseText });
                
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Replaces only the ItemData column of the row with the given RID and returns the count of
        /// changed rows, 0 when the RID does not exist; all other columns of the row stay as they
        /// are.
        /// </summary>
        public static int tCellControlUpdateItemData(DecsDocFileManager decsDocFileManager, int RID, string ItemData)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tCellControl set ItemData=@ItemData where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Parameters.Add(new SQLiteParameter("ItemData", DbType.String, 2000) { Value = ItemData });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// Replaces only the CellValue column of the row with the given RID and returns the number
        /// of rows changed, 0 when no row matches.
        /// </summary>
        public static int tCellControlUpdateCellValue(DecsDocFileManager decsDocFileManager, int RID, string CellValue)
        {
            int iValue = -1;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tCellControl set CellValue=@CellValue where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Parameters.Add(new SQLiteParameter("CellValue", DbType.String, 500) { Value = CellValue });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                iValue = command.ExecuteNonQuery();
                // The command is detached from the connection once it has run, so the command
                // object no longer refers to the manager's connection after the method returns.
                command.Connection = null;
                return iValue;
            }
            catch (Exception sqlliteex)
            {
                iValue = -1;

                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                // Any failure reaches the caller as a plain Exception carrying only the original
                // message, so code above cannot catch SQLiteException from this method or read the
                // original inner exception.
                throw new Exception(sqlliteex.Message);
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// Applies two batches of single-column updates keyed by RID: each CellArea entry writes
        /// tCellControl.CellArea and each ItemData entry writes tCellControl.ItemData for that RID.
        /// Both batches share one connection and one SQLiteTransaction, committed once after the
        /// last update, so either every listed row changes or, on an exception, none does. Rows
        /// whose RID does not exist are passed over, because an update that matches nothing is not
        /// an error.
        /// </summary>
        public static void tCellControlUpdate(DecsDocFileManager decsDocFileManager, Dictionary<int, string> dicRIDCellArea, Dictionary<int, string> dicRIDItemData)
        {
            // The whole method is gated on the CellArea dictionary alone: when it is empty nothing
            // is written, even if the ItemData dictionary has entries. A null ItemData dictionary
            // is only touched inside the try, where the resulting exception triggers the rollback
            // of the CellArea updates already made.
            if (dicRIDCellArea.Count > 0)
            {
                SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
         
                decsDocFileManager.BeginTransaction(20000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // The transaction is begun on the open connection and handed to both helpers,
                // which attach it to their commands, so every update from the two loops becomes
                // visible together at the commit.
                SQLiteTransaction transaction = connection.BeginTransaction();

                try
                {
                    foreach (var item in dicRIDCellArea)
                    {

                        // Each dictionary key is a RID and each value the new text, so the helper
                        // receives them in the order value, key.
                        tCellControlUpdateWithRID_CellArea(connection, transaction, item.Value, item.Key);

                    }

                    foreach (var item in dicRIDItemData)
                    {

                        tCellControlUpdateWithRID_ItemData(connection, transaction, item.Value, item.Key);

                    }

                    // A single commit covers every update from both loops.
                    transaction.Commit();
                    transaction.Dispose();

                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        if (transaction.Connection != null)
                        {
                            transaction.Rollback();
                        }
                    }

                    throw ex;
                }
                finally
                {
                    decsDocFileManager.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Updates CellArea of one row by RID on a connection the caller has already opened,
        /// joining the caller's transaction when one is passed. Returns the number of rows changed;
        /// exceptions are rethrown so the caller's rollback can run.
        /// </summary>
        private static int tCellControlUpdateWithRID_CellArea(SQLiteConnection connection, SQLiteTransaction transaction, string CellArea, int RID)
        {
            int iValue = -1;

            int commandTimeout = 30;

            try
            {

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tCellControl set CellArea=@CellArea where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Parameters.Add(new SQLiteParameter("CellArea", DbType.String, 200) { Value = CellArea });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                iValue = command.ExecuteNonQuery();
                command.Connection = null;
                return iValue;
            }
            catch (Exception ex)
            {   
                iValue = -1;
               
                throw ex;
            }
           
        }

        /// <summary>
        /// Same shape as the CellArea helper but writes the ItemData column: the third argument,
        /// named CellArea, carries the ItemData text. It needs an already-open connection and
        /// rethrows any failure so the enclosing batch can roll back.
        /// </summary>
        private static int tCellControlUpdateWithRID_ItemData(SQLiteConnection connection, SQLiteTransaction transaction, string CellArea, int RID)
        {
            int iValue = -1;

            int commandTimeout = 30;

            try
            {

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tCellControl set ItemData=@ItemData where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Parameters.Add(new SQLiteParameter("ItemData", DbType.String, 200) { Value = CellArea });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                iValue = command.ExecuteNonQuery();
                command.Connection = null;
                return iValue;
            }
            catch (Exception ex)
            {
                iValue = -1;

                throw ex;
            }

        }



        private static bool tCellControlIsExists(SQLiteConnection connection, byte ColumnIndex, int NodeRID, int NodeType)
        {
            int iValue = 0;
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tCellControl where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and  NodeType=@NodeType";
            command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
            command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
            command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
            adapter = new SQLiteDataAdapter();
            adapter.SelectCommand = command;
            command.Connection = connection;
            object objValue = command.ExecuteScalar();
            if (objValue != DBNull.Value)
            {
                iValue = Convert.ToInt32(objValue);
            }
            return (iValue == 1);
        }

        /// <summary>
        /// Finds the lowest RID among tCellControl rows matching NodeRID, ColumnIndex and NodeType,
        /// and returns 0 when none match. It only reads and does not take the manager's
        /// BeginTransaction bracket.
        /// </summary>
        public static int tCellControlGetRID(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType)
        {
            int iValue = 0;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Min always yields exactly one row; with no matching rows its value is NULL,
                // which arrives as DBNull. Several rows for the same key are tolerated by taking
                // the smallest RID, so matches with RIDs 12 and 40 give 12.
                command.CommandText = "select Min(RID) From tCellControl where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                // ExecuteScalar, unlike DataAdapter.Fill, does not open the connection itself, so
                // it is opened here when closed and is left open afterwards.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                object objValue = command.ExecuteScalar();
                // A DBNull from Min leaves the result at 0, so 0 is the not-found value and
                // callers cannot treat it as a real RID.
                if (objValue != DBNull.Value)
                {
                    iValue = Convert.ToInt32(objValue);
                }

                return iValue;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Deletes every tCellControl row matching NodeRID, ColumnIndex and NodeType and returns
        /// how many were removed, 0 when none matched. The connection is opened only after the
        /// command is fully built, just before it runs.
        /// </summary>
        public static int tCellControlDelete(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Delete from tCellControl where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        public static DataTable tCellControlSelect(DecsDocFileManager decsDocFileManager, int WorksheetID, string strSQL0)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = strSQL0;
                command.Parameters.Add(new SQLiteParameter("WorksheetID", DbType.Int32) { Value = WorksheetID });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                command.Connection = null;
                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Runs caller-supplied SELECT text with no parameters and returns the rows as a DataTable
        /// named T0, so any values the query needs must already be part of the text.
        /// </summary>
        public static DataTable tCellControlSelect(DecsDocFileManager decsDocFileManager, string strSQL0)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = strSQL0;
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                command.Connection = null;
                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Returns at most one tCellControl row for the NodeRID, ColumnIndex and NodeType key,
        /// carrying the listed control columns; an empty table means no row has that key.
        /// </summary>
        public static DataTable tCellControlSelectOne(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // With limit 1 and no ORDER BY, when several rows share the key SQLite does not
                // guarantee which one comes back.
                command.CommandText = "select RID,ControlType,BaseControlType,ShowType,ItemContent,D1,S1,ControlName,Memo255,Column1Name,Column1Value,Column2Name,Column2Value From tCellControl where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType limit 1";
                command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }


        /// <summary>
        /// Looks up a RID by ColumnIndex and NodeRID only, without NodeType, and returns 0 when
        /// nothing matches. The argument order differs from the three-key overload: ColumnIndex
        /// comes first here and NodeRID first there, and swapped integers still compile.
        /// </summary>
        public static int tCellControlGetRID(DecsDocFileManager decsDocFileManager, int ColumnIndex, int NodeRID)
        {
            int iValue = 0;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // With no ORDER BY and limit 1, the row chosen among several matches is whichever
                // SQLite returns first, not necessarily the lowest RID that the other overload
                // returns.
                command.CommandText = "select RID From tCellControl where ColumnIndex=@ColumnIndex and NodeRID=@NodeRID limit 1";
                command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                // The limit leaves the table with zero or one row; zero keeps the result at 0.
                if (dt0.Rows.Count == 1)
                {
                    iValue = Convert.ToInt32(dt0.Rows[0][0]);
                }

                return iValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region tConfig 实体配置表

        /// <summary>
        /// 获取所有配置表中内容
        /// </summary>
        /// <returns></returns>
        public static DataTable tConfigSelectAllKey(DecsDocFileManager decsDocFileManager)
        {
            // Returns every tConfig row with all its columns as a DataTable named T0, read through
            // Fill without the manager's bracket.
            DataTable dt0 = null;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * From tConfig";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                command.Connection = null;
                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }
        /// <summary>
        /// 通过键名，获取键值
        /// </summary>
        /// <returns></returns>
        public static string tConfigSelectValueWithKey(DecsDocFileManager decsDocFileManager, string VKey)
        {

            // Reads the KValue stored under one VKey. An empty string comes back both when the key
            // is missing and when its stored value is NULL, because DBNull.ToString() yields an
            // empty string, so callers cannot tell those cases from a stored empty value.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select KValue From tConfig where VKey=@VKey limit 1";
                command.Parameters.Add(new SQLiteParameter("@VKey", DbType.String) { Value = VKey });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                string strReturn = "";

                // The limit leaves zero or one row; zero keeps the empty-string default.
                if (dt0.Rows.Count == 1)
                {
                    strReturn = dt0.Rows[0][0].ToString();
                }

                return strReturn;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Stores a configuration value: updates KValue when VKey already exists, otherwise inserts
        /// a new pair, and returns the affected row count. The existence check and the write run
        /// one after the other on the same connection inside the manager's bracket.
        /// </summary>
        public static int tConfigUpdate(DecsDocFileManager decsDocFileManager, string VKey, string KValue)
        {
            int iValue = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The check runs through ExecuteScalar, which does not open the connection itself,
                // so the connection has to be opened just before it.
                bool bIsExists = tConfigExitsVKey(connection, VKey);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // If the key appears more than once, the update branch rewrites all rows with that
                // key and returns their count.
                if (bIsExists)
                {
                    command.CommandText = "Update tConfig Set KValue=@KValue where VKey=@VKey";
                }
                else
                {
                    command.CommandText = "Insert into tConfig(VKey,KValue) Values (@VKey,@KValue)";
                }
                command.Parameters.Add(new SQLiteParameter("@VKey", DbType.String, 30) { Value = VKey });
                command.Parameters.Add(new SQLiteParameter("@KValue", DbType.String, 100) { Value = KValue });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                iValue = command.ExecuteNonQuery();
                command.Connection = null;
                return iValue;
            }
            catch (Exception ex)
            {
                iValue = -1;
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Counts tConfig rows with the given VKey; any count above zero means the key is present.
        /// Requires an open connection, since ExecuteScalar does not open one.
        /// </summary>
        private static bool tConfigExitsVKey(SQLiteConnection connection, string VKey)
        {
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tConfig where VKey=@VKey";
            command.Parameters.Add(new SQLiteParameter("@VKey", DbType.String, 30) { Value = VKey });

            command.Connection = connection;

            object value = command.ExecuteScalar();
            if (value != null && Convert.ToInt32(value) > 0)
            {
                bReturn = true;
            }
            return bReturn;
        }

        #endregion

        #region tTreeDocument 目录树表

        /// <summary>
        /// 新增目录树表记录行
        /// </summary>
        /// <returns>影响的记录数</returns>
        public static int tTreeDocumentAdd(DecsDocFileManager decsDocFileManager, TreeDocumentEntity treeDocumentEntity)
        {
            // Inserts one tTreeDocument row from the entity and, on success, writes the new row's
            // RID back into the entity; on any outcome other than one inserted row the entity's
            // RID becomes -1. RGUID and RowVersion are stored as empty strings. Whether the insert
            // runs at all depends on Rstatus and on the RID the entity holds before the call.
            // Returns the insert count, 1, or -1 when no insert ran.
            int iValue = -1;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction transaction = null;
            try
            {

                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,Rstatus,Memo255,CreateDate,ModifyDate) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate)";
                command.Parameters.Add(new SQLiteParameter("ParentID", DbType.Int32) { Value = treeDocumentEntity.ParentID });

                bool isFolder = false;

                int m100Char = 16;
                // m250Char works out to 184 + 16 = 200.
                int m250Char = 184 + m100Char;

                command.Parameters.Add(new SQLiteParameter("RGUID", DbType.String, 39) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("RowVersion", DbType.String, 39) { Value = "" });

                // With m250Char at 200 the limits come to L0Document = 200 + 2 − 3 = 199, L1Folder
                // = 600 + 200 + 2 − 3 = 799 and L2RecycleBin = 1800 + 200 + 3 − 10 = 1993.
                int L0Document = m250Char + 2 - 3;
                int L1Folder = 600 + m250Char + 2 - 3;
                int L2RecycleBin = 1800 + m250Char + 3 - 10;

                command.Parameters.Add(new SQLiteParameter("DisplaySort", DbType.Int32) { Value = treeDocumentEntity.DisplaySort });
                command.Parameters.Add(new SQLiteParameter("Topic", DbType.String, 100) { Value = treeDocumentEntity.Topic });
                command.Parameters.Add(new SQLiteParameter("Rstatus", DbType.Byte) { Value = treeDocumentEntity.Rstatus });
                command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250) { Value = treeDocumentEntity.Memo255 });
                command.Parameters.Add(new SQLiteParameter("CreateDate", DbType.Date) { Value = treeDocumentEntity.CreateDate });
                command.Parameters.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = treeDocumentEntity.ModifyDate });

                // The insert is allowed only when the entity's current RID is at or below the
                // limit for its Rstatus: 199 for 0, 799 for 1, 1993 for 2, and with no limit for
                // 3. Rstatus values other than 0 to 3 leave isFolder false. For example Rstatus 1
                // with RID 500 inserts, while Rstatus 0 with RID 250 does not.
                switch (treeDocumentEntity.Rstatus)
                {
                    case 0:
                        if (treeDocumentEntity.RID <= L0Document)
                        {
                            isFolder = true;
                        }
                        else
                        {
                            isFolder = false;
                        }
                        break;
                    case 1:
                        if (treeDocumentEntity.RID <= L1Folder)
                        {
                            isFolder = true;
                        }
                        else
                        {
                            isFolder = false;
                        }
                        break;
                    case 2:
                        if (treeDocumentEntity.RID <= L2RecycleBin)
                        {
                            isFolder = true;
                        }
                        else
                        {
                            isFolder = false;
                        }
                        break;
                    case 3:
                        isFolder = true;
                        break;
                }
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // When the gate is closed no SQL runs, iValue stays -1, and the branch below sets
                // the entity's RID to -1.
                if (isFolder)
                {
                    iValue = command.ExecuteNonQuery();
                }

                if (iValue == 1)
                {
                    // SQLite tracks last_insert_rowid per connection, so this query has to run on
                    // the same connection as the insert to return the id of the row just added.
                    SQLiteCommand scope_CommandLastInsertRowid = new SQLiteCommand { Connection = connection, CommandText = "select last_insert_rowid();" };
                    object oRID = scope_CommandLastInsertRowid.ExecuteScalar();
                    treeDocumentEntity.RID = Convert.ToInt32(oRID);
                }
                else
                {
                    treeDocumentEntity.RID = -1;
                }
                return iValue;
            }
            catch (Exception ex)
            {

                iValue = -1;
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }

        }
        /// <summary>
        /// Same insert and same Rstatus/RID gate as the manager overload, but on a connection the
        /// caller supplies, with no BeginTransaction bracket and no transaction attached; the
        /// connection is opened here if closed and left open. The entity's RID again ends up as the
        /// new row id or -1.
        /// </summary>
        public static int tTreeDocumentAdd(SQLiteConnection connection, TreeDocumentEntity treeDocumentEntity)
        {
            int iValue = -1;

            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,Rstatus,Memo255,CreateDate,ModifyDate) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate)";
            command.Parameters.Add(new SQLiteParameter("ParentID", DbType.Int32) { Value = treeDocumentEntity.ParentID });

            bool isFolder = false;

            int m100Char = 16;
            int m250Char = 184 + m100Char;

            command.Parameters.Add(new SQLiteParameter("RGUID", DbType.String, 39) { Value = "" });
            command.Parameters.Add(new SQLiteParameter("RowVersion", DbType.String, 39) { Value = "" });

            int L0Document = m250Char + 2 - 3;
            int L1Folder = 600 + m250Char + 2 - 3;
            int L2RecycleBin = 1800 + m250Char + 3 - 10;

            command.Parameters.Add(new SQLiteParameter("DisplaySort", DbType.Int32) { Value = treeDocumentEntity.DisplaySort });
            command.Parameters.Add(new SQLiteParameter("Topic", DbType.String, 100) { Value = treeDocumentEntity.Topic });
            command.Parameters.Add(new SQLiteParameter("Rstatus", DbType.Byte) { Value = treeDocumentEntity.Rstatus });
            command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250) { Value = treeDocumentEntity.Memo255 });
            command.Parameters.Add(new SQLiteParameter("CreateDate", DbType.Date) { Value = treeDocumentEntity.CreateDate });
            command.Parameters.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = treeDocumentEntity.ModifyDate });

            switch (treeDocumentEntity.Rstatus)
            {
                case 0:
                    if (treeDocumentEntity.RID <= L0Document)
                    {
                        isFolder = true;
                    }
                    else
                    {
                        isFolder = false;
                    }
                    break;
                case 1:
                    if (treeDocumentEntity.RID <= L1Folder)
                    {
                        isFolder = true;
                    }
                    else
                    {
                        isFolder = false;
                    }
                    break;
                case 2:
                    if (treeDocumentEntity.RID <= L2RecycleBin)
                    {
                        isFolder = true;
                    }
                    else
                    {
                        isFolder = false;
                    }
                    break;
                case 3:
                    isFolder = true;
                    break;
            }
            command.Connection = connection;
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            if (isFolder)
            {
                iValue = command.ExecuteNonQuery();
            }

            if (iValue == 1)
            {
                // Runs on the caller's connection straight after the insert, so the id read is the
                // one this insert produced on that connection.
                SQLiteCommand scope_CommandLastInsertRowid = new SQLiteCommand { Connection = connection, CommandText = "select last_insert_rowid();" };
                object oRID = scope_CommandLastInsertRowid.ExecuteScalar();
                treeDocumentEntity.RID = Convert.ToInt32(oRID);
            }
            else
            {
                treeDocumentEntity.RID = -1;
            }
            return iValue;

        }
        /// <summary>
        /// 更新主题行
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tTreeDocumentUpdateTopicWithRID(DecsDocFileManager decsDocFileManager, string topic, int RID, DateTime ModifyDate)
        {
            // Sets the Topic, clears RowVersion and Modifier to empty strings and stamps
            // ModifyDate for the row with the given RID; returns the number of rows changed, 0
            // when the RID does not exist.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set topic=@topic,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("topic", DbType.String, 100) { Value = topic });
                command.Parameters.Add(new SQLiteParameter("RowVersion", DbType.String, 39) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("Modifier", DbType.String, 10) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("ModifyDate", DbType.DateTime) { Value = ModifyDate });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Moves a tree node under a new parent and sets its DisplaySort, returning the update
        /// count or -1 when the move is refused. It works on a caller-owned connection with no
        /// transaction of its own, so grouping several moves into one unit is up to the caller.
        /// </summary>
        public static int tTreeDocumentUpdateParentIDAndDisplaySortWithRID(SQLiteConnection connection, int RID, int ParentID, int DisplaySort)
        {
            int iValue = -1;

            int commandTimeout = 30;

            // For RID 7 with ParentID 7 nothing is written and -1 is returned.
            if (ParentID == RID)
            { //父节点不能等于当前子节点
                return iValue;
            }

            // A ParentID of 0 or below skips the lookup, so a move to the top level passes this
            // check.
            if (ParentID > 0)
            {
                SQLiteCommand command0 = new SQLiteCommand();
                command0.CommandType = CommandType.Text;
                // min() collapses the lookup to one value, the new parent's own ParentID. If
                // ParentID names no row, min gives NULL, which arrives as DBNull and makes
                // Convert.ToInt32 throw, so an unknown parent ends the call with an exception.
                command0.CommandText = "select min(ParentID) from  tTreeDocument  where RID=@ParentID";
                command0.Parameters.Add(new SQLiteParameter("ParentID", DbType.Int32) { Value = ParentID });
                command0.Connection = connection;

                if (command0.CommandTimeout != commandTimeout)
                {
                    command0.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                object oParentParentID = command0.ExecuteScalar();

                int ParentParentID = 0;

                if (oParentParentID != null)
                {
                    ParentParentID = Convert.ToInt32(oParentParentID);
                }

                // For RID 7 and ParentID 9, where row 9 already has ParentID 7, the method returns
                // -1 and writes nothing. Only this one level is compared; nodes further up the
                // chain are not looked at.
                if (ParentParentID == RID)
                {
                    return -1; //不能将父节点的父节点设置为父节点
                }

            }




            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "Update tTreeDocument Set ParentID=@ParentID,DisplaySort=@DisplaySort where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });


            command.Parameters.Add(new SQLiteParameter("ParentID", DbType.Int32) { Value = ParentID });
            SQLiteParameter parameterDisplaySort = new SQLiteParameter("DisplaySort", DbType.Int32);
            // A DisplaySort of int.MaxValue (2147483647) is stored as 0; all other values are
            // stored unchanged.
            if (DisplaySort == int.MaxValue)
            {
                DisplaySort = 0;
            }

            parameterDisplaySort.Value = DisplaySort;
            command.Parameters.Add(parameterDisplaySort);
            command.Connection = connection;

            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }

            iValue = command.ExecuteNonQuery();
            return iValue;
        }

        /// <summary>
        /// Moves a node under the fixed ParentID int.MaxValue and stamps ModifyDate, leaving the
        /// row itself in tTreeDocument, so queries filtered by an ordinary ParentID no longer
        /// return it. Works on the caller's connection, opening it if closed, and returns the
        /// number of rows changed.
        /// </summary>
        public static int tTreeDocumentDeleteToGarbageWithRID(SQLiteConnection connection, int RID, DateTime ModifyDate)
        {

            int commandTimeout = 30;

            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            // int.MaxValue goes into the SQL text as the literal 2147483647; only RID and
            // ModifyDate travel as parameters.
            command.CommandText = "Update tTreeDocument Set ParentID=" + int.MaxValue.ToString() + ",ModifyDate=@ModifyDate where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
            command.Parameters.Add(new SQLiteParameter("@ModifyDate", DbType.DateTime) { Value = ModifyDate });
            command.Connection = connection;

            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Sets DisplaySort for one row on the caller's connection, storing int.MaxValue as 0 in
        /// the same way as the move method, and returns the count of rows changed.
        /// </summary>
        public static int tTreeDocumentUpdateDisplaySortWithRID(SQLiteConnection connection, int RID, int DisplaySort)
        {

            int commandTimeout = 30;

            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "Update tTreeDocument Set DisplaySort=@DisplaySort where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
            SQLiteParameter parameterDisplaySort = new SQLiteParameter("DisplaySort", DbType.Int32);
            if (DisplaySort == int.MaxValue)
            {
                DisplaySort = 0;
            }

            parameterDisplaySort.Value = DisplaySort;
            command.Parameters.Add(parameterDisplaySort);
            command.Connection = connection;

            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 交换节点的显示排序号
        /// </summary>
        /// <param name="RID1">交换目标节点号1</param>
        /// <param name="DisplaySort1">交换目标节点号1的显示顺序</param>
        /// <param name="RID2">交换目标节点号2</param>
        /// <param name="DisplaySort2">交换目标节点号2的显示顺序</param>
        /// <returns></returns>
        public static int tTreeDocumentUpdateExchangeDisplaySort(DecsDocFileManager decsDocFileManager, int RID1, int DisplaySort1, int RID2, int DisplaySort2)
        {
            // Swaps the DisplaySort values of two tree rows: RID1 receives DisplaySort2 and RID2
            // receives DisplaySort1, each int.MaxValue turned into 0 first. Both updates run in
            // one SQLiteTransaction committed after the second, so a failure leaves both rows as
            // they were. Example: RID 4 at sort 2 and RID 9 at sort 5 end with RID 4 at 5 and RID
            // 9 at 2.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The transaction can only be begun on the open connection obtained just above.
                transaction = connection.BeginTransaction();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set  DisplaySort=@DisplaySort where RID=@RID";
                // One command with two parameter objects is reused for both rows; only the
                // parameter values change between the two executions.
                SQLiteParameter parameterRID = new SQLiteParameter("RID", DbType.Int32);
                command.Parameters.Add(parameterRID);
                SQLiteParameter DisplaySortPanameter = new SQLiteParameter("DisplaySort", DbType.Int32);
                command.Parameters.Add(DisplaySortPanameter);
                command.Connection = connection;

                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                #region 设置第一条记录的参数

                parameterRID.Value = RID1;
                if (DisplaySort2 == int.MaxValue)
                {
                    DisplaySort2 = 0;
                }

                DisplaySortPanameter.Value = DisplaySort2;
                command.ExecuteNonQuery();
                #endregion

                #region 设置第二条记录的参数

                parameterRID.Value = RID2;
                if (DisplaySort1 == int.MaxValue)
                {
                    DisplaySort1 = 0;
                }
                DisplaySortPanameter.Value = DisplaySort1;

                int int_val = command.ExecuteNonQuery();
                #endregion

                transaction.Commit();

                // The returned count comes from the second update only, so 1 means RID2 was found;
                // whether RID1 existed is not reported.
                return int_val;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 更新下一个父节点的儿子的显示次序，向前一位或向后一位
        /// </summary>
        /// <param name="DisplaySort">即本节点显示在工作表中的排序号</param>
        /// <param name="ParentID"></param>
        /// <param name="addValue"></param>
        /// <returns></returns>
        public static int tTreeDocumentUpdateNextNodeDisplaySort(DecsDocFileManager decsDocFileManager, object DisplaySort, object ParentID, object addValue)
        {
            // Shifts the DisplaySort of every sibling under ParentID whose DisplaySort is at or
            // above the given value by addValue. Example: siblings at 3, 4, 5 and 6 with
            // DisplaySort 4 and addValue 1 end at 3, 5, 6 and 7. Returns how many rows moved.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // The arithmetic happens inside SQLite in one statement, so no rows are read into
                // memory and all matching siblings shift together.
                command.CommandText = "Update tTreeDocument Set DisplaySort=DisplaySort+@AddValue where ParentID=@ParentID and DisplaySort>=@DisplaySort";
                command.Parameters.Add(new SQLiteParameter("@DisplaySort", DbType.Int32) { Value = DisplaySort });
                command.Parameters.Add(new SQLiteParameter("@ParentID", DbType.Int32) { Value = ParentID });
                command.Parameters.Add(new SQLiteParameter("@AddValue", DbType.Int16) { Value = addValue });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 删除文档目录中所有RID的记录
        /// </summary>
        /// <param name="subNodeRIDs"></param>
        public static int tTreeDocumentDelete(DecsDocFileManager decsDocFileManager, List<int> subNodeRIDs)
        {
            // Deletes the tTreeDocument rows whose RIDs are listed, inside one SQLiteTransaction,
            // and returns the length of the list. Only the listed RIDs are deleted; a child node
            // goes only if its own RID is in the list too.
            int iValue = -1;
            // An empty list returns -1 before the manager's bracket is taken or any connection is
            // touched.
            if (subNodeRIDs.Count < 1)
            {
                return iValue;
            }
            decsDocFileManager.BeginTransaction(100000);
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            // The transaction is begun before the loop and committed after it, so either every
            // listed row is deleted or, on an exception, the rollback restores them all.
            SQLiteTransaction transaction = connection.BeginTransaction();

            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RGUID From tTreeDocument where RID=@RID limit 1";
                SQLiteParameter parameterRID = new SQLiteParameter("RID", DbType.Int32);
                command.Parameters.Add(parameterRID);
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                DataTable dt0;
                // Each delete runs through the private helper on the shared connection and
                // transaction, one RID at a time.
                foreach (int RID in subNodeRIDs)
                {
                    parameterRID.Value = RID;
                    dt0 = new DataTable("T0");

                    if (adapter.Fill(dt0) >= 1)
                    {
                        string RGUID = dt0.Rows[0][0].ToString();
                    }

                    tTreeDocumentDelete(RID, connection, transaction, commandTimeout);
                }
                transaction.Commit();
                // The count returned is the number of RIDs asked for, not rows actually deleted:
                // for the list 4, 5, 99 where 99 has no row, the result is still 3.
                iValue = subNodeRIDs.Count;

            }
            catch (Exception ex)
            {

                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            return iValue;
        }


        /// <summary>
        /// 更新文档目录中memo内容
        /// </summary>
        public static int tTreeDocumentUpdateMemoWithRID(DecsDocFileManager decsDocFileManager, object Memo255, object RID)
        {
            // Replaces Memo255 for the row with the given RID; both arguments are typed object, so
            // the caller's values go to the parameters as they are. Returns the number of rows
            // changed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set Memo255=@Memo255 where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250) { Value = Memo255 });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                int iValue = command.ExecuteNonQuery();
                return iValue;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// 更新文档目录中SQL语句内容
        /// </summary>
        public static int tTreeDocumentUpdateDataSQLWithRID(DecsDocFileManager decsDocFileManager, object DataSQL, object RID)
        {
            // Replaces the DataSQL text stored on one tree row, by RID, and returns the number of
            // rows changed; the text is stored here, not run.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set DataSQL=@DataSQL where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("DataSQL", DbType.String, 2048) { Value = DataSQL });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                int iValue = command.ExecuteNonQuery();
                return iValue;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Deletes one tree row by RID on a connection and transaction supplied by the caller,
        /// opening the connection only if it is closed. The list delete calls it once per RID so
        /// every deletion joins the same transaction.
        /// </summary>
        private static void tTreeDocumentDelete(int RID, SQLiteConnection connection, SQLiteTransaction transaction, int commandTimeout)
        {
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "Delete from tTreeDocument where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
            command.Connection = connection;
            if (transaction != null)
            {
                command.Transaction = transaction;
            }
            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Reads every tTreeDocument row with a fixed column list ending in ParentID, including
        /// rows parked under ParentID int.MaxValue; sorting and building the tree are left to the
        /// caller.
        /// </summary>
        public static DataTable tTreeDocumentSelect(DecsDocFileManager decsDocFileManager, int FolderType)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RID,DisplaySort,Topic,DecisionStatus,DecisionStage,Judgement,ColA,ColB,ColC,ColD,ColE,ColF,ColG,ColH,ColI,ColJ,ColK,ColL,ColM,ColN,ColO,ColP,ColQ,ColR,ColS,ColT,ColU,ColV,ColW,ColX,ColY,ColZ,Memo255,CreateDate,ModifyDate,IsLockEdit,ParentID From tTreeDocument";

                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable();

                adapter.Fill(dt0);
                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }
        /// <summary>
        /// 按RID查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tTreeDocumentSelectWithRID(DecsDocFileManager decsDocFileManager, int RID)
        {

            // Returns all columns of the row with the given RID; an empty table means no such row.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * From tTreeDocument where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable();

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }
        /// <summary>
        /// 按层次查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tTreeDocumentSelectWithDisplaySort(DecsDocFileManager decsDocFileManager, int DisplaySort, object ParentID)
        {
            // Returns RID and DisplaySort of the children of ParentID whose DisplaySort is at or
            // above the given value, the same set of rows that the sibling-shift update would
            // move.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RID,DisplaySort From tTreeDocument where  ParentID=@ParentID and DisplaySort>=@DisplaySort";
                command.Parameters.Add(new SQLiteParameter("DisplaySort", DbType.Int32) { Value = DisplaySort });
                command.Parameters.Add(new SQLiteParameter("@ParentID", DbType.Int32) { Value = ParentID });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable();

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }
        /// <summary>
        /// 按RID查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tTreeDocumentSelectMemoAndSQLWithRID(DecsDocFileManager decsDocFileManager, int RID)
        {

            // Returns the DataSQL and Memo255 columns for one RID; the table is empty when the RID
            // is missing.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select DataSQL,Memo255 From tTreeDocument where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable();

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Replaces DataSQL with the given text on every tree row whose current DataSQL contains
        /// strWhere, and returns how many rows changed.
        /// </summary>
        public static int tTreeDocumentChangeSQL(DecsDocFileManager decsDocFileManager, string DataSQL, string strWhere)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // The pattern is built as '%' || @Where || '%', so strWhere is bound, not spliced.
                // SQLite's LIKE ignores ASCII case by default and treats % and _ inside strWhere
                // as wildcards. A null strWhere becomes "" and the pattern %% then matches every
                // row whose DataSQL is not NULL; rows with NULL DataSQL never match.
                command.CommandText = "Update tTreeDocument Set DataSQL=@DataSQL " +
                          " Where DataSql like '%' || @Where || '%'";
                command.Parameters.Add(new SQLiteParameter("DataSQL", DbType.String, 2048) { Value = DataSQL });
                command.Parameters.Add(new SQLiteParameter("Where", DbType.String) { Value = strWhere ?? "" });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                int iValue = command.ExecuteNonQuery();
                return iValue;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        #endregion

        #region SQL执行方法 SQL execution method

        /// <summary>
        /// 清除连接池
        /// </summary>
        public static void ClearAllPools()
        {
            // Clears System.Data.SQLite's connection pools for every database at once, so later
            // opens start from new connections.
            SQLiteConnection.ClearAllPools();
        }

        /// <summary>
        /// Clears the pool for the manager's connection only, inside the manager's bracket;
        /// ChangeEncrypt and RemoveEncrypt make the same ClearPool call after changing the key.
        /// </summary>
        public static void ClearPool(DecsDocFileManager decsDocFileManager)
        {
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                SQLiteConnection.ClearPool(decsDocFileManager.GetNewDbConnection());
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        ///  执行SQL语句，返回数据集
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public static DataTable ExcuteTableSql(DecsDocFileManager decsDocFileManager, string sql)
        {
            // Runs caller SQL and returns its rows, with no parameters and without the manager's
            // bracket; Fill opens the connection for the read and closes it afterwards.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = decsDocFileManager.GetNewDbConnection();
            command.CommandType = CommandType.Text;
            command.CommandText = sql;
            adapter.SelectCommand = command;
            DataTable table = new DataTable();
            adapter.Fill(table);
            return table;
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static void ExecuteNonQuery(DecsDocFileManager decsDocFileManager, string sql)
        {
            // Runs one caller SQL statement inside the manager's bracket, opening the connection
            // if closed. No SQLiteTransaction is begun on the connection, and the affected row
            // count is discarded.
            SQLiteCommand command = new SQLiteCommand();
            try
            {
                decsDocFileManager.BeginTransaction(100000);
                command.Connection = decsDocFileManager.GetNewDbConnection();
                command.CommandType = CommandType.Text;
                command.CommandText = sql;
                if (command.Connection.State == ConnectionState.Closed)
                {
                    command.Connection.Open();
                }
                command.ExecuteNonQuery();

            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 重建数据库
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        public static void VACUUM(DecsDocFileManager decsDocFileManager) 
        {
            // SQLite refuses VACUUM while a transaction is open on the connection, so it goes
            // through ExecuteNonQuery, which begins no SQLiteTransaction of its own. VACUUM
            // rebuilds the whole file, so its running time grows with the database size.
            ExecuteNonQuery(decsDocFileManager, "VACUUM");
        }


        /// <summary>
        /// 在指定连接上执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {
            // Runs SQL on a connection the caller owns. The connection must already be open,
            // because ExecuteNonQuery does not open it, and must be an SQLiteConnection or the
            // cast throws InvalidCastException. No transaction object is set on the command.
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = sql;

            command.Connection = (SQLiteConnection)connection;
            command.ExecuteNonQuery();
        }

        #endregion

        #region 工作簿加密方法 The workbook encryption method


        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="HashPassword"></param>
        /// <returns></returns>
        public static bool AddEncrypt( DecsDocFileManager decsDocFileManager, string HashPassword)
        {
            bool bRet = false;
            // Sets an encryption key on the database behind the manager's connection: the
            // connection is opened if closed, then ChangePassword re-encrypts the file with
            // HashPassword as given. Runs inside the manager's bracket with the bracket released
            // in finally, and rethrows any failure.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            #region 加密
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                if (connection.State == ConnectionState.Closed) 
                {
                    connection.Open();
                }
                connection.ChangePassword(HashPassword);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            
            #endregion
            return bRet;
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <returns></returns>
        public static bool ChangeEncrypt(DecsDocFileManager decsDocFileManager, string NewHashPassword)
        {
            bool bRet = false;
            // Re-keys an encrypted database with NewHashPassword. The current key is not set here,
            // so the connection from the manager must already be able to open the file. Returns
            // true on success and rethrows any failure.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            #region 修改密码
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                connection.ChangePassword(NewHashPassword);

                // Pooled connections for this database may still hold the old key; clearing the
                // pool makes later opens go through the new one.
                SQLiteConnection.ClearPool(connection);
                bRet = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            #endregion

            return bRet;
        }
        /// <summary>
        /// 去除加密
        /// </summary>
        /// <returns></returns>
        public static bool RemoveEncrypt(DecsDocFileManager decsDocFileManager)
        {
            bool bRet = false;
            // Removes encryption: ChangePassword with an empty string rewrites the file without a
            // key, then the pool is cleared so no pooled connection opened with the old key is
            // reused. Returns true on success.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            #region 去除密码
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                connection.ChangePassword("");
                SQLiteConnection.ClearPool(connection);
                bRet = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            #endregion
            return bRet;
        }
        /// <summary>
        /// 去除加密
        /// </summary>
        /// <param name="HashPassword"></param>
        /// <returns></returns>
        public static bool RemoveEncrypt(DecsDocFileManager decsDocFileManager, string HashPassword)
        {
            bool bRet = false;
            // Removes encryption from a database whose current key is HashPassword: the key is
            // handed to the connection first, then the connection is opened and ChangePassword
            // with an empty string rewrites the file without a key.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            #region 去除密码
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                // SetPassword is called while the connection may still be closed so the key is in
                // place when SQLite opens the file on the Open below.
                connection.SetPassword(HashPassword);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                connection.ChangePassword("");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            #endregion
            return bRet;
        }
        /// <summary>
        /// Probes whether the database can be read by selecting one row from tDBVersion. Returns
        /// true when the read succeeds and false on any SQLiteException, such as a wrong key, a
        /// file that is not a database or a missing table; any other exception is rethrown.
        /// </summary>
        public static bool TestIsReadDBOK(DecsDocFileManager decsDocFileManager)
        {
            bool bRet = false;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * from tDBVersion limit 1";

                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;

                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                DataTable dt0 = new DataTable();

                adapter.Fill(dt0);
                bRet = true;
            }
            catch (SQLiteException)
            {

            }
            catch (Exception ex)
            {

                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }

            // False can only reach here through the empty SQLiteException handler, since a
            // successful Fill has already set the result to true.
            return bRet;
        }


        /// <summary>
        /// SQLite 数据库加密密码生成函数：对明文两次取 SHA512 密文（中间取前 48 位），再在前面加入明文，最后取前 48 位
        /// </summary>
        /// <param name="password">明文</param>
        /// <returns>密文</returns>
        public static string GetPassword(string password)
        {
            // Depends only on its input, so the same password always yields the same 48-character
            // key string and the key can be rebuilt from the password alone, without anything
            // stored in the database.
            string plainPassword = password;

            // The first hash is taken over the plaintext as given; the helper returns its digits
            // as lowercase hex text.
            password = SHA512(password);

            // The helper's hex string is at least 64 characters long, since each of the 64 hash
            // bytes gives one or two digits, so taking 48 never runs past its end.
            password = password.Substring(0, 48);

            // The 48-character prefix is hashed again, giving a second hex string of 64 to 128
            // characters.
            password = SHA512(password);

            // The result is the plaintext followed by as many second-hash characters as fit in 48:
            // a 10-character password keeps 38 hash characters, and one of 48 characters or more
            // leaves none, the result then being its first 48 characters. An empty password gives
            // the first 48 characters of the second hash. A null password makes the hashing throw
            // ArgumentNullException.
            password = plainPassword + password;

            return password.Substring(0, 48);
        }

        /// <summary>
        /// 获取密码哈希值
        /// </summary>
        /// <param name="strPlain">明文</param>
        /// <returns>密文</returns>
        private static string SHA512(string strPlain)
        {
            // Hashes the UTF-16 little-endian bytes of the text, so the same characters taken as
            // UTF-8 bytes would give a different digest.
            SHA512Managed sha512 = new SHA512Managed();
            string strHash = string.Empty;

            byte[] hashBytes = sha512.ComputeHash(Encoding.Unicode.GetBytes(strPlain));

            // Each byte becomes lowercase hex with no leading zero, for example 0x0A gives "a" and
            // 0xFF gives "ff", so the string is 64 to 128 characters long. Changing this format
            // changes every key that GetPassword derives.
            for (int i = 0; i < hashBytes.Length; i++)
            {
                strHash += Convert.ToString(hashBytes[i], 16);
            }

            return strHash;
        }
        #endregion


        #region tRowExcel 主控文件表

        /// <summary>
        /// Reads the ExcelFile blob from the first tRowExcel row and returns it passed through
        /// Zip.BrotliOrZIPDecompress, or null when the table is empty or the column is NULL. No row
        /// filter is applied.
        /// </summary>
        public static byte[] tRowExcelSelectExcelFileWithNodeRID(DecsDocFileManager decsDocFileManager)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // limit 1 without ORDER BY: when the table holds several rows, SQLite does not
                // guarantee which one is read.
                command.CommandText = "select ExcelFile From tRowExcel limit 1";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                byte[] bt0 = null;
                if (dt0.Rows.Count == 1)
                {
                    DataRow dr = dt0.Rows[0];
                    if (!(Convert.IsDBNull(dr[0])))
                    {
                        // The stored bytes are the compressed form written by tRowExcelUpdate, so
                        // the compress call there and this decompress call have to stay paired.
                        bt0 = Zip.BrotliOrZIPDecompress((byte[])dr[0]);
                    }
                }
                command.Connection = null;
                return bt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }


        /// <summary>
        /// Compresses the workbook bytes with Zip.BrotliCompress and writes them into ExcelFile of
        /// tRowExcel inside the manager's bracket, returning the number of rows changed.
        /// </summary>
        public static int tRowExcelUpdate(DecsDocFileManager decsDocFileManager, int NodeRID, byte[] ExcelFile)
        {
            ExcelFile = Zip.BrotliCompress(ExcelFile);
            int iValue = -1;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // where 1=1 matches every row, so each row in tRowExcel receives the same blob; on
                // an empty table nothing is written and 0 is returned, because this statement only
                // updates and never inserts.
                command.CommandText = "Update tRowExcel Set ExcelFile=@ExcelFile where 1=1";
                command.Parameters.Add(new SQLiteParameter("@ExcelFile", DbType.Binary) { Size = int.MaxValue, Value = ExcelFile });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                iValue = command.ExecuteNonQuery();
                command.Connection = null;
                return iValue;
            }
            catch (Exception ex)
            {
                iValue = -1;
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        private static bool tRowExcelExitsFieldName(SQLiteConnection connection, int NodeRID)
        {
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tRowExcel ";
            command.Parameters.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });

            command.Connection = connection;

            object value = command.ExecuteScalar();
            if (value != null && Convert.ToInt32(value) > 0)
            {
                bReturn = true;
            }
            return bReturn;
        }

        #endregion


        #region tRowMemo



        /// <summary>
        /// Lists the NodeRID of every tRowMemo row, read through Fill without the manager's
        /// bracket.
        /// </summary>
        public static DataTable tRowMemoSelectAllNodeRID(DecsDocFileManager decsDocFileManager)
        {
            DataTable dt0 = null;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select NodeRID From tRowMemo";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                dt0 = new DataTable("T0");

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// Compresses the RTF bytes and stores them for one NodeRID in tRowMemo, updating that row
        /// when it exists and inserting it otherwise; returns the affected row count.
        /// </summary>
        public static int tRowMemoUpdate2(DecsDocFileManager decsDocFileManager, int NodeRID, byte[] RTFFile)
        {
            RTFFile = Zip.BrotliCompress(RTFFile);
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The existence check uses ExecuteScalar, so it relies on the connection opened
                // just above.
                bool bIsExists = tRowMemoExitsFieldName(connection, NodeRID);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                if (bIsExists)
                {
                    command.CommandText = "Update tRowMemo Set RTFFile=@RTFFile,RTFFile2=@RTFFile2 where NodeRID=@NodeRID";
                }
                else
                {
                    command.CommandText = "Insert into tRowMemo(NodeRID,RTFFile,RTFFile2) Values (@NodeRID,@RTFFile,@RTFFile2)";
                }
                // The RTFFile text column is always set to an empty string and the compressed
                // bytes go into RTFFile2 as a blob, so readers find the content only in RTFFile2.
                command.Parameters.Add(new SQLiteParameter("@RTFFile", DbType.String) { Size = int.MaxValue, Value = "" });
                command.Parameters.Add(new SQLiteParameter("@RTFFile2", DbType.Binary) { Size = int.MaxValue, Value = RTFFile });
                command.Parameters.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Counts tRowMemo rows for NodeRID; any count above zero means a row exists. Needs an open
        /// connection, since ExecuteScalar does not open one.
        /// </summary>
        private static bool tRowMemoExitsFieldName(SQLiteConnection connection, int NodeRID)
        {
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tRowMemo where NodeRID=@NodeRID";
            command.Parameters.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });

            command.Connection = connection;

            object value = command.ExecuteScalar();
            if (value != null && Convert.ToInt32(value) > 0)
            {
                bReturn = true;
            }
            return bReturn;
        }

        #endregion


        #region tRTFDocument RTF文本文件表

        /// <summary>
        /// Writes already-compressed RTF bytes into RTFFile2 of every tRTFDocument row and blanks
        /// RTFFile; no compression happens here, so the caller supplies the final bytes. Like the
        /// Excel update it never inserts and returns 0 on an empty table. It needs the RTFFile2
        /// column that UpdatetRTFDocument adds.
        /// </summary>
        public static int tRTFDocumentUpdate(DecsDocFileManager decsDocFileManager, byte[] RTFFile_Compressed)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;

                command.CommandText = "Update tRTFDocument Set RTFFile=@RTFFile,RTFFile2=@RTFFile2";
                command.Parameters.Add(new SQLiteParameter("RTFFile", DbType.String) { Size = 1, Value = "" });
                command.Parameters.Add(new SQLiteParameter("RTFFile2", DbType.Binary) { Size = int.MaxValue, Value = RTFFile_Compressed });

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Returns RTFFile and RTFFile2 for every tRTFDocument row; no decompression is applied, so
        /// RTFFile2 holds exactly the bytes the caller stored.
        /// </summary>
        public static DataTable tRTFDocumentSelectRTFFile(DecsDocFileManager decsDocFileManager)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RTFFile,RTFFile2 From tRTFDocument";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                command.Connection = null;
                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        #endregion


        #region tTreeColumnConfig 目录树表列配置表

        /// <summary>
        /// 新增目录树表列配置表记录行
        /// </summary>
        /// <param name="FieldName">对应代码列字段名</param>
        /// <param name="VisibleIndex"></param>
        /// <param name="ColumnWidth"></param>
        /// <returns></returns>
        public static int tTreeColumnConfigAdd(DecsDocFileManager decsDocFileManager,
            string FieldName, byte VisibleIndex, int ColumnWidth)
        {

            // Upserts one tTreeColumnConfig row keyed by FieldName: updates VisibleIndex and
            // ColumnWidth when the field exists, inserts a new row otherwise, and returns the
            // affected row count.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // ExecuteScalar runs the existence check, so the connection has to be open first.
                bool bIsExists = tTreeColumnConfigExitsFieldName(connection, FieldName);

                SQLiteCommand command = new SQLiteCommand();

                command.CommandType = CommandType.Text;

                if (bIsExists)
                {
                    command.CommandText = "Update tTreeColumnConfig Set VisibleIndex=@VisibleIndex,ColumnWidth=@ColumnWidth where FieldName=@FieldName";
                }
                else
                {
                    command.CommandText = "Insert into tTreeColumnConfig(FieldName,VisibleIndex,ColumnWidth) Values (@FieldName,@VisibleIndex,@ColumnWidth)";
                }
                command.Parameters.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
                command.Parameters.Add(new SQLiteParameter("VisibleIndex", DbType.Byte) { Value = VisibleIndex });
                SQLiteParameter parameterColumnWidth = new SQLiteParameter("ColumnWidth", DbType.Int16);
                // ColumnWidth travels as a 16-bit integer whose largest value is 32767, so any
                // width at or above that is replaced by 1000: a width of 40000 is stored as 1000,
                // while 32766 is stored as is.
                if (ColumnWidth >= 32767)
                {
                    ColumnWidth = 1000;
                }
                parameterColumnWidth.Value = ColumnWidth;
                command.Parameters.Add(parameterColumnWidth);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Sets ColumnCaption for the tTreeColumnConfig row with the given FieldName and returns
        /// rows changed; this method never inserts, so a field without a row gives 0.
        /// </summary>
        public static int tTreeColumnConfigUpdateCaption(DecsDocFileManager decsDocFileManager, string ColumnCaption, string FieldName)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeColumnConfig Set ColumnCaption=@ColumnCaption where FieldName=@FieldName";
                command.Parameters.Add(new SQLiteParameter("ColumnCaption", DbType.String, 10) { Value = ColumnCaption });
                command.Parameters.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Counts tTreeColumnConfig rows for FieldName; any count above zero means present. Needs
        /// an open connection.
        /// </summary>
        private static bool tTreeColumnConfigExitsFieldName(SQLiteConnection connection, string FieldName)
        {
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tTreeColumnConfig where FieldName=@FieldName";
            command.Parameters.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
            command.Connection = connection;

            object value = command.ExecuteScalar();
            if (value != null && Convert.ToInt32(value) > 0)
            {
                bReturn = true;
            }
            return bReturn;
        }

        /// <summary>
        /// Returns every tTreeColumnConfig row ordered by VisibleIndex, so callers can lay out the
        /// columns in that order directly.
        /// </summary>
        public static DataTable tTreeColumnConfigSelect(DecsDocFileManager decsDocFileManager)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * From tTreeColumnConfig order by VisibleIndex";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        #endregion


        #region tTreeDictionaries 目录树表常用词表                

        /// <summary>
        /// Returns Classification, ItemValue and ItemName of the tTreeDictionaries entries whose
        /// Rstatus is 1; entries with any other Rstatus are left out.
        /// </summary>
        public static DataTable tTreeDictionariesSelect(DecsDocFileManager decsDocFileManager)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select Classification,ItemValue,ItemName From tTreeDictionaries where Rstatus=1";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);

                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }


        #endregion

        #region 更新tTreeDocument为较小若干字节型值字段

        /// <summary>
        /// 更新目录树表较小若干字节型值字段，如 Judgement、Rstatus等
        /// </summary>
        public static int tTreeDocumentUpdateOneByteField(DecsDocFileManager decsDocFileManager, int RID, string ByteFieldName, byte Value, DateTime ModifyDate)
        {
            // Sets one small integer column of a tree row, chosen by name, to Value, and in the
            // same statement clears RowVersion and Modifier and stamps ModifyDate; returns rows
            // changed. Value is a byte, so only 0 to 255 can be written.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // A column name cannot be a parameter, so it is quoted with QuoteIdentifier and
                // spliced in; for ByteFieldName Judgement the text reads Set
                // "Judgement"=@FieldValue. A name that is not a column of tTreeDocument makes
                // SQLite fail, and the error is rethrown.
                command.CommandText = "Update tTreeDocument Set " + QuoteIdentifier(ByteFieldName) + "=@FieldValue,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("FieldValue", DbType.Byte) { Value = Value });
                command.Parameters.Add(new SQLiteParameter("RowVersion", DbType.String, 39) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("Modifier", DbType.String, 10) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("ModifyDate", DbType.DateTime) { Value = ModifyDate });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// 更新目录树表较小若干字符串字段
        /// </summary>
        public static int tTreeDocumentUpdateOneStringField(DecsDocFileManager decsDocFileManager, int RID, string FieldName, string Value, DateTime ModifyDate)
        {
            // Same as the byte-field update but for a text column, with the value bound as a
            // string; the named column, RowVersion, Modifier and ModifyDate change together in one
            // statement.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set " + QuoteIdentifier(FieldName) + "=@FieldValue,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("FieldValue", DbType.String) { Value = Value });
                command.Parameters.Add(new SQLiteParameter("RowVersion", DbType.String, 39) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("Modifier", DbType.String, 10) { Value = "" });
                command.Parameters.Add(new SQLiteParameter("ModifyDate", DbType.DateTime) { Value = ModifyDate });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion

        #region 判断表是否存在、ColumnName,是否存在

        /// <summary>
        /// 判断表是否存在
        /// </summary>
        public static bool IsExistsTable(DecsDocFileManager decsDocFileManager, string TableName)
        {
            // Reports whether a table with this name exists by counting matching sqlite_master
            // entries of type table; views and indexes do not count. Opens the connection itself
            // before the read.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // The = comparison is case-sensitive, so TCONFIG does not match a table created as
                // tConfig even though SQLite would accept either spelling in a query. A null name
                // is bound as an empty string and matches nothing.
                command.CommandText = "select count(*)  from sqlite_master where type='table' and name = @TableName";
                command.Parameters.Add(new SQLiteParameter("TableName", DbType.String) { Value = TableName ?? "" });

                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);


                // count(*) always returns exactly one row, so the first row is always there to
                // read.
                return Convert.ToInt32(dt0.Rows[0][0]) > 0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw ex;
            }
        }


        /// <summary>
        /// 判断指定表是否存在此字段
        /// </summary>
        public static bool IsTableExistsColumn(DecsDocFileManager decsDocFileManager, string TableName, string ColumnName)
        {
            // Reports whether a table has a column by reading its schema only: select * with limit
            // 0 returns no rows, but Fill still builds the DataTable's columns. A table that does
            // not exist makes SQLite throw, and that exception is rethrown instead of becoming
            // false.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * From " + QuoteIdentifier(TableName) + " limit 0";

                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);

                // DataColumnCollection.IndexOf falls back to a case-insensitive match when no
                // exact one exists, so isusetext finds IsUseText.
                return (dt0.Columns.IndexOf(ColumnName) >= 0);
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw ex;
            }
        }
        #endregion

        #region 增加表字段
        /// <summary>
        /// Runs caller DDL inside the manager's bracket; a failure throws instead of returning
        /// false, so true is the only value this method ever returns.
        /// </summary>
        public static bool AddTable(DecsDocFileManager decsDocFileManager, string AddTableSQL)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(-1);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = AddTableSQL;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 增加表字段
        /// </summary>
        public static bool AddTableColumn(DecsDocFileManager decsDocFileManager, string TableName, string ColumnName, string DataType, string DefaultValue)
        {
            // Adds a column with ALTER TABLE. Table and column names are quoted, but DataType and
            // DefaultValue go into the text as written: for tCellControl, IsUseText, BOOLEAN and
            // false the statement is ALTER TABLE "tCellControl" ADD COLUMN "IsUseText" BOOLEAN
            // DEFAULT false. Adding an existing column fails with an SQLite error, so callers test
            // with IsTableExistsColumn first, as the upgrade methods do.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(-1);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "ALTER TABLE " + QuoteIdentifier(TableName) + " ADD COLUMN " + QuoteIdentifier(ColumnName) + " " + DataType + " DEFAULT " + DefaultValue;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion

        #region tWorksheets 工作簿内工作表类别表

        /// <summary>
        /// 获取工作表记录行，如果无记录行则新增，并返回RID。
        /// </summary>
        /// <param name="WorksheetName">工作表名称</param>
        /// <returns>查询或新增的工作表RID</returns>
        public static int tWorksheetsGetRID(DecsDocFileManager decsDocFileManager, string WorksheetName, int WorkSheet_Id)
        {

            // Resolves a worksheet id to a tWorksheets RID in three steps: look up the id-based
            // name, such as wsid000042 for id 42; failing that, look up the display name and, if
            // found, rename that row to the id-based name; failing both, insert a new row under
            // the id-based name. Each step takes and releases the manager's bracket separately, so
            // the sequence as a whole is not one transaction.
            string WorksheetIdName = GetWorkSheetIdName(WorkSheet_Id);

            int iValue = tWorksheetsSelect0(decsDocFileManager, WorksheetIdName);//期待用ID存名
            // The lookups return -1 for no match, so any value of 0 or below counts as not found.
            if (iValue <= 0)
            {
                iValue = tWorksheetsSelect0(decsDocFileManager, WorksheetName); //老实，采用名称存储法，寻找兼容
                if (iValue <= 0)
                {
                    // The result is the new row's RID read from last_insert_rowid, so the next
                    // call finds this row on the first lookup.
                    iValue = tWorksheetsAdd(decsDocFileManager, WorksheetIdName); //增加工作表，原始不兼容，用Id+名称存储法存储数据
                }
                else
                {
                    // The rename keeps the RID found by display name, and that RID is returned;
                    // later calls then find the row on the first lookup. The rename's own row
                    // count is ignored.
                    tWorksheetsUpdate(decsDocFileManager, iValue, WorkSheet_Id); //更新名称为存储法为Id+名称,兼容原始工作表
                }
            }
            return iValue;
        }

        private static string GetWorkSheetIdName(int WorkSheetID) 
        {
            // The id is padded to six digits: 42 gives wsid000042 and 123456 gives wsid123456,
            // while 1234567 needs more digits and gives wsid1234567. A negative id keeps its sign,
            // so -5 gives wsid-000005.
            return ("wsid" + WorkSheetID.ToString("000000"));
        }

        /// <summary>
        /// Looks up a worksheet RID by its id-based name only, without the display-name fallback or
        /// the insert, and returns -1 when there is no such row.
        /// </summary>
        public static int tWorksheetsGetRIDWithWorksheetId(DecsDocFileManager decsDocFileManager, int WorkSheetId)
        {

            string WorksheetIdName = GetWorkSheetIdName(WorkSheetId);

            int iValue = tWorksheetsSelect0(decsDocFileManager, WorksheetIdName);//期待用ID存名

            return iValue;
        }

        /// <summary>
        /// 查询工作表记录行
        /// </summary>
        /// <returns></returns>
        private static int tWorksheetsSelect0(DecsDocFileManager decsDocFileManager, string WorksheetName)
        {
            // Returns the RID of the first tWorksheets row with this exact name, or -1 when none
            // exists; with several rows of the same name and no ORDER BY, which one is first is
            // not guaranteed. Unlike the other reads it runs inside the manager's bracket.
            int iValue = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RID From tWorksheets where WorksheetName=@WorksheetName";
                command.Parameters.Add(new SQLiteParameter("WorksheetName", DbType.String, 250) { Value = WorksheetName });
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);
                // With no row the result stays -1; the callers above rely on that value for their
                // not-found test.
                if (dt0.Rows.Count > 0)
                {
                    iValue = Convert.ToInt32(dt0.Rows[0][0]);
                }
                command.Connection = null;
                return iValue;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Returns every tWorksheets row with all columns, read through Fill without the manager's
        /// bracket.
        /// </summary>
        public static DataTable tWorksheetsSelect(DecsDocFileManager decsDocFileManager)
        {

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter;
                SQLiteCommand command;
                adapter = new SQLiteDataAdapter();

                command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select * From tWorksheets";
                adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable dt0 = new DataTable("T0");

                adapter.Fill(dt0);


                return dt0;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// 新增工作表记录行，返回新增的RID
        /// </summary>
        /// <returns></returns>
        private static int tWorksheetsAdd(DecsDocFileManager decsDocFileManager, string WorksheetName)
        {
            // Inserts a tWorksheets row with the given name and returns its new RID; if the insert
            // reports a count other than 1, that count is returned instead.
            int iValue = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Insert into tWorksheets (WorksheetName) Values (@WorksheetName)";
                command.Parameters.Add(new SQLiteParameter("WorksheetName", DbType.String, 250) { Value = WorksheetName });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                iValue = command.ExecuteNonQuery();

                if (iValue == 1)
                {
                    // last_insert_rowid is per connection in SQLite, so it is read on the
                    // connection that ran the insert.
                    SQLiteCommand scope_CommandLastInsertRowid = new SQLiteCommand { Connection = connection, CommandText = "select last_insert_rowid();" };
                    object oRID = scope_CommandLastInsertRowid.ExecuteScalar();
                    iValue = Convert.ToInt32(oRID);
                }

                return iValue;
            }
            catch (Exception ex)
            {

                iValue = -1;
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 用RID记录更新工作表为特定的ID
        /// </summary>
        /// <returns></returns>
        public static int tWorksheetsUpdate(DecsDocFileManager decsDocFileManager, int RID, int WorksheetId)
        {
            // Renames the row with this RID to the id-based name built by GetWorkSheetIdName. The
            // extra WorksheetName<>@WorksheetName condition turns the update into a no-op when the
            // name is already right, so the result is 0 in that case and 1 when the name changed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tWorksheets Set WorksheetName=@WorksheetName where RID=@RID and WorksheetName<>@WorksheetName";
                command.Parameters.Add(new SQLiteParameter("WorksheetName", DbType.String, 250) { Value = GetWorkSheetIdName(WorksheetId) });
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Renames every tWorksheets row named OldWorksheetName to NewWorksheetName and returns how
        /// many changed; names are compared exactly, and 0 means no row had the old name.
        /// </summary>
        public static int tWorksheetsUpdateWorkSheetName(DecsDocFileManager decsDocFileManager, string OldWorksheetName, string NewWorksheetName)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tWorksheets Set WorksheetName=@NewWorksheetName where WorksheetName=@OldWorksheetName";
                command.Parameters.Add(new SQLiteParameter("OldWorksheetName", DbType.String, 250) { Value = OldWorksheetName });
                command.Parameters.Add(new SQLiteParameter("NewWorksheetName", DbType.String, 250) { Value = NewWorksheetName });
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        #endregion

        #region tCellControl 拷贝单元格属性

  

        /// <summary>
        ///  拷贝单元格属性，120621增加
        /// </summary>
        public static int tWorksheetsCopyWorkSheetCellControl(DecsDocFileManager decsDocFileManager, int OldWorkSheetID, int NewWorkSheetID)
        {
            // Copies every tCellControl row of the old worksheet into new rows under the new
            // worksheet id and returns how many were inserted. Either id at 0 or below skips all
            // database work and returns 0.
            if (OldWorkSheetID > 0 && NewWorkSheetID > 0)
            {
                SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
                int commandTimeout = 30;
                SQLiteTransaction transaction = null;
                try
                {
                    decsDocFileManager.BeginTransaction(10000);

                    SQLiteCommand command = new SQLiteCommand();
                    command.CommandType = CommandType.Text;
                    //20171103,修改复制单元格属性语句，由RID+1改为ControlNo，因为200行以后的单元格属性在数据库RID排序可能前移
                    command.CommandText = "INSERT INTO tCellControl([ControlNo],[WorksheetID],[CellArea],[ControlType],[XCorrection],[YCorrection],[ItemData],[CellValue],[P1],[P2],[Memo255]) select[ControlNo],@NewWorkSheetID as WorksheetID1,[CellArea],[ControlType],[XCorrection],[YCorrection],[ItemData],[CellValue],[P1],[P2],[Memo255] from tCellControl where WorksheetID = @OldWorkSheetID";
                    // The INSERT … SELECT runs as one statement, so all rows are copied or none
                    // are. The copies keep ControlNo, CellArea, the control settings, ItemData,
                    // CellValue, P1, P2 and Memo255; RID is assigned anew, and any column not in
                    // the list, such as IsUseText, takes its default.
                    command.Parameters.Add(new SQLiteParameter("@OldWorkSheetID", DbType.Int32) { Value = OldWorkSheetID });
                    command.Parameters.Add(new SQLiteParameter("@NewWorkSheetID", DbType.Int32) { Value = NewWorkSheetID });
                    command.Connection = connection;
                    if (transaction != null)
                    {
                        command.Transaction = transaction;
                    }
                    if (command.CommandTimeout != commandTimeout)
                    {
                        command.CommandTimeout = commandTimeout;
                    }

                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    return command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        if (transaction.Connection != null)
                        {
                            transaction.Rollback();
                        }
                    }

                    throw ex;
                }
                finally
                {
                    decsDocFileManager.EndTransaction();
                }
            }
            return 0;
        }
        #endregion

        #region 如果升级数据库
        /// <summary>
        /// Runs the schema upgrades in order: the tRTFDocument RTFFile2 column first, and the
        /// tCellControl IsUseText column only when the first step reports success. Exceptions go to
        /// the application error log instead of propagating, so the caller carries on either way.
        /// </summary>
        internal static void UpdateDB(DecsDocFileManager DecsDocFileManager1)
        {
            try
            {
                if (UpdatetRTFDocument(DecsDocFileManager1))
                {
                    UpdatettCellControlISUseText(DecsDocFileManager1);
                }
            }
            catch (Exception ex)
            {
                // Only logs; a failed upgrade is not reported back to the caller.
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Makes sure tRTFDocument has the RTFFile2 BLOB column, adding it with default NULL when
        /// it is missing. Returns true when the column was already there, or when it was added and
        /// a second schema check confirms it, and false when the add did not take.
        /// </summary>
        internal static bool UpdatetRTFDocument(DecsDocFileManager DecsDocFileManager1)
        {
            bool bReturn = false;
            try
            {
                bReturn = true;
                string TableName = "tRTFDocument";
                string RTFFile2 = "RTFFile2";
                
                if (IsTableExistsColumn(DecsDocFileManager1, TableName, RTFFile2) == false) 
                {
                    bReturn = false;
                    string DataType = "BLOB";
                    string DefaultValue = "NULL";
                    bool b1 = AddTableColumn(DecsDocFileManager1, TableName, RTFFile2, DataType, DefaultValue);
                    bool b2 = IsTableExistsColumn(DecsDocFileManager1, TableName, RTFFile2);
                    // Both the add and a fresh schema check must succeed; the recheck confirms the
                    // new column is visible in the table's schema.
                    if (b1 && b2) 
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            return bReturn;
        }
        /// <summary>
        /// Same pattern for tCellControl.IsUseText, added as BOOLEAN with default false when
        /// missing; returns true when the column is present at the end.
        /// </summary>
        internal static bool UpdatettCellControlISUseText(DecsDocFileManager DecsDocFileManager1)
        {
            bool bReturn = false;
            try
            {
                bReturn = true;
                string TableName = "tCellControl";
                string IsUseText = "IsUseText";

                if (IsTableExistsColumn(DecsDocFileManager1, TableName, IsUseText) == false)
                {
                    bReturn = false;
                    string DataType = "BOOLEAN";
                    string DefaultValue = "false";
                    bool b1 = AddTableColumn(DecsDocFileManager1, TableName, IsUseText, DataType, DefaultValue);
                    bool b2 = IsTableExistsColumn(DecsDocFileManager1, TableName, IsUseText);
                    if (b1 && b2)
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            return bReturn;
        }
        #endregion
        /// <summary>
        /// 测试SQL
        /// </summary>
        public static string TestCommandText = "";

    }


}
