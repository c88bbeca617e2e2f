/*
 * Provides static SQLite data-access routines for four tables: cell controls and worksheets tied
 * to a tRowExcelRID, key/value settings, and tree column layout. Each method takes a fresh
 * connection from the DecsDocFileManager, builds a command with bound parameters, and either fills
 * a DataTable named T0 or runs a non-query. The delete and write methods, and the worksheet
 * lookup, wrap their work in BeginTransaction(10000) and close it with EndTransaction in a finally
 * block. The upserts first count matching rows on the same opened connection, then choose UPDATE
 * or INSERT. Worksheet resolution looks up an id-based name, then a plain name, and inserts a row
 * only when neither is found.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Solrerex.EvneVan.Utility;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        #region tCellControlForExcelSheet

        /// <summary>
        /// Deletes the tCellControlForExcelSheet rows and the tWorksheets rows whose tRowExcelRID
        /// matches the argument. Both statements run in one command and share the single
        /// tRowExcelRID parameter. The method returns whatever ExecuteNonQuery reports for that
        /// command.
        /// </summary>
        public static int tCellControlForExcelSheetDeleteWithNodeRID(DecsDocFileManager decsDocFileManager, int tRowExcelRID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            // The command timeout is in seconds, and every method in this class uses the same
            // 30-second value.
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                // BeginTransaction(10000) is paired with EndTransaction in the finally block, so
                // the manager's bracket is closed whether the delete returns or throws.
                decsDocFileManager.BeginTransaction(10000);

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText =
                        "Delete from tCellControlForExcelSheet where tRowExcelRID=@tRowExcelRID;delete from tWorksheets where tRowExcelRID=@tRowExcelRID;",
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                sParm1.Value = tRowExcelRID;
                parameters.Add(sParm1);


                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;
                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;
                // The connection is opened only if the manager returned it closed; an already open
                // connection is reused as it is.
                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 删除指定样品笔录，并返回该 tRowExcelRID
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="RGUID"></param>
        /// <returns></returns>
        public static int tCellControlForExcelSheetDeleteWithtRowExcelRID(DecsDocFileManager decsDocFileManager, string RGUID)
        {
            // Looks up the tRowExcel rowid for the given RGUID, then deletes that id's cell
            // controls and worksheets. The lookup and the delete share this one connection inside
            // a single BeginTransaction/EndTransaction bracket.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                var cmd1 = new SQLiteCommand()
                {
                    Connection = connection,
                    CommandText = @"select rowid from tRowExcel where RGUID=@RGUID"
                };

                var parameters1 = cmd1.Parameters;

                var p1Parm1 = new SQLiteParameter("@RGUID", DbType.String);
                p1Parm1.Size = 32;
                p1Parm1.Value = RGUID;
                parameters1.Add(p1Parm1);

                // Convert.ToInt32 turns a null scalar into 0. An RGUID with no tRowExcel row
                // therefore gives tRowExcelRID 0, the delete runs for id 0, and the method returns
                // 0.
                var tRowExcelRID = Convert.ToInt32(cmd1.ExecuteScalar());

                // The id is captured before the delete, so the caller receives the key of the
                // removed data rather than a row count.
                var result = tRowExcelRID;

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText =
                        "Delete from tCellControlForExcelSheet where tRowExcelRID=@tRowExcelRID;delete from tWorksheets where tRowExcelRID=@tRowExcelRID;",
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                sParm1.Value = tRowExcelRID;
                parameters.Add(sParm1);


                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;
                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;
                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                // The delete count is discarded; only the looked-up id is passed back to the
                // caller.
                cmd.ExecuteNonQuery();
                return result;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// Runs SQL text supplied by the caller and binds two values to it, tRowExcelRID and
        /// WorksheetID. All result rows come back in table T0. The SQL must refer to those
        /// parameter names for the values to apply. Unlike the deletes, this read runs without the
        /// manager's transaction bracket.
        /// </summary>
        public static DataTable tCellControlForExcelSheetSelect(DecsDocFileManager decsDocFileManager, int tRowExcelRID, int WorksheetID, string strSQL0)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = strSQL0,
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                sParm1.Value = tRowExcelRID;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("WorksheetID", DbType.Int32);
                sParm2.Value = WorksheetID;
                parameters.Add(sParm2);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                // DbDataAdapter.Fill opens a closed connection for the query and closes it again
                // afterwards, which is why no Open call is needed on this path.
                adapter.Fill(tTable);

                // The command's connection reference is cleared before returning; the filled
                // DataTable does not depend on it.
                cmd.Connection = null;
                return tTable;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// 仅查询当前的单元格
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="NodeRID"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="NodeType"></param>
        /// <returns></returns>
        public static DataTable tCellControlForExcelSheetSelectOne(DecsDocFileManager decsDocFileManager, int NodeRID,
            int ColumnIndex, int NodeType)
        {
            // Returns at most one row because of limit 1. The row holds the thirteen listed
            // columns for the cell control that matches the node, column and node type. An empty
            // table means there is no match.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = "select RID,ControlType,BaseControlType,ShowType,ItemContent,D1,S1,ControlName,Memo255," +
                                  "Column1Name,Column1Value,Column2Name,Column2Value From tCellControlForExcelSheet where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType limit 1"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("NodeRID", DbType.Int32);
                sParm1.Value = NodeRID;
                parameters.Add(sParm1);

                // ColumnIndex and NodeType arrive as int but are bound with DbType.Byte, and the
                // same Byte typing is used for ColumnIndex in the RID lookup below.
                var sParm2 = new SQLiteParameter("ColumnIndex", DbType.Byte);
                sParm2.Value = ColumnIndex;
                parameters.Add(sParm2);

                var sParm3 = new SQLiteParameter("NodeType", DbType.Byte);
                sParm3.Value = NodeType;
                parameters.Add(sParm3);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                adapter.Fill(tTable);

                return tTable;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
        }

        public static int tCellControlForExcelSheetGetRID(DecsDocFileManager decsDocFileManager, int ColumnIndex, int NodeRID)
        {
            // Holds the RID that is returned, or 0 when no row matches, so callers must treat 0 as
            // not found. This lookup filters only by ColumnIndex and NodeRID. It ignores NodeType,
            // unlike the select-one query above.
            int result = 0;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = "select RID From tCellControlForExcelSheet where ColumnIndex=@ColumnIndex and NodeRID=@NodeRID limit 1"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("ColumnIndex", DbType.Byte);
                sParm1.Value = ColumnIndex;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("NodeRID", DbType.Int32);
                sParm2.Value = NodeRID;
                parameters.Add(sParm2);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                adapter.Fill(tTable);

                // Because of limit 1 the table has either zero rows or one row, and only the
                // one-row case replaces the default of 0.
                if (tTable.Rows.Count == 1)
                {
                    result = Convert.ToInt32(tTable.Rows[0][0]);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region tConfigForExcelSheet
        /// <summary>
        /// 查询所有整体设置
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <returns></returns>
        public static DataTable tConfigForExcelSheetSelectAllKey(DecsDocFileManager decsDocFileManager)
        {
            // Returns every column of every tConfigForExcelSheet row as table T0. An empty table
            // means no settings are stored, and the rows come in no particular order because the
            // query has no ORDER BY.
            DataTable tTable = null;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = "select * From tConfigForExcelSheet"
                };

                var parameters = cmd.Parameters;

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                tTable = new DataTable("T0");
                adapter.Fill(tTable);

                cmd.Connection = null;
                return tTable;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Reads the single KValue stored for VKey, using limit 1 so that at most one row is
        /// considered.
        /// </summary>
        public static string tConfigForExcelSheetSelectValueWithKey(DecsDocFileManager decsDocFileManager, string VKey)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = "select KValue From tConfigForExcelSheet where VKey=@VKey limit 1"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("@VKey", DbType.String);
                sParm1.Value = VKey;
                parameters.Add(sParm1);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                adapter.Fill(tTable);

                // An empty string comes back both when the key is absent and when KValue is NULL,
                // because DBNull.ToString() yields an empty string. Callers cannot tell these two
                // cases apart.
                string result = "";
                if (tTable.Rows.Count == 1)
                {
                    result = tTable.Rows[0][0].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Upserts one setting: if VKey already exists its KValue is updated, otherwise a new row
        /// is inserted. The result is the ExecuteNonQuery count, for example 1 for a fresh insert,
        /// or the number of rows carrying that VKey when updating. The initial -1 is returned only
        /// if the value is never replaced.
        /// </summary>
        public static int tConfigForExcelSheetUpdate(DecsDocFileManager decsDocFileManager, string VKey, string KValue)
        {
            int result = -1;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                // The connection is opened before the existence check because
                // tConfigForExcelSheetExitsVKey runs its query directly on the connection it is
                // given and never opens it.
                if (connection.State == ConnectionState.Closed)
                    connection.Open();
                // The existence check and the following write run on this same connection inside
                // one BeginTransaction/EndTransaction bracket.
                bool bExits = tConfigForExcelSheetExitsVKey(connection, VKey);
                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                };

                if (bExits)
                {
                    cmd.CommandText =
                        "Update tConfigForExcelSheet Set KValue=@KValue where VKey=@VKey";
                }
                else
                {
                    cmd.CommandText =
                        "Insert into tConfigForExcelSheet(VKey,KValue) Values (@VKey,@KValue)";
                }

                SQLiteParameterCollection parameters = cmd.Parameters;
                // VKey is declared with size 30, matching the size used by the existence check,
                // and KValue with size 100.
                var sParm1 = new SQLiteParameter("@VKey", DbType.String, 30);
                sParm1.Value = VKey;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("@KValue", DbType.String, 100);
                sParm2.Value = KValue;
                parameters.Add(sParm2);

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                result = cmd.ExecuteNonQuery();

                cmd.Connection = null;
                return result;
            }
            catch (Exception ex)
            {
                result = -1;
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Requires an already open connection. It counts the tConfigForExcelSheet rows that carry
        /// this VKey and returns true for a count of 1 or more, and false for 0 or a null scalar.
        /// </summary>
        private static bool tConfigForExcelSheetExitsVKey(SQLiteConnection connection, string VKey)
        {
            bool result = false;
            var cmd = new SQLiteCommand()
            {
                CommandType = CommandType.Text,
                CommandText = "select count(*) From tConfigForExcelSheet where VKey=@VKey"
            };

            SQLiteParameterCollection parameters = cmd.Parameters;
            var sParm1 = new SQLiteParameter("@VKey", DbType.String, 30);
            sParm1.Value = VKey;
            parameters.Add(sParm1);

            cmd.Connection = connection;
            var cnt = cmd.ExecuteScalar();
            if (cnt != null)
            {
                if (Convert.ToInt32(cnt) > 0)
                    result = true;
            }
            return result;
        }

        #endregion

        #region tTreeColumnConfig
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="FieldName"></param>
        /// <param name="VisibleIndex"></param>
        /// <param name="ColumnWidth"></param>
        /// <returns></returns>
        public static int tTreeColumnConfigAdd(DecsDocFileManager decsDocFileManager, string FieldName, byte VisibleIndex, int ColumnWidth)
        {
            // Upserts the layout of one tree column keyed by FieldName. It updates VisibleIndex
            // and ColumnWidth when the field exists and otherwise inserts a row with both values,
            // then returns the ExecuteNonQuery count.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (connection.State == ConnectionState.Closed)
                    connection.Open();
                // As with the settings upsert, the check needs the connection already open and
                // runs inside the same transaction bracket as the write that follows.
                bool bExits = tTreeColumnConfigExitsFieldName(connection, FieldName);
                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                };

                if (bExits)
                {
                    cmd.CommandText =
                        "Update tTreeColumnConfig Set VisibleIndex=@VisibleIndex,ColumnWidth=@ColumnWidth where FieldName=@FieldName";
                }
                else
                {
                    cmd.CommandText =
                        "Insert into tTreeColumnConfig(FieldName,VisibleIndex,ColumnWidth) Values (@FieldName,@VisibleIndex,@ColumnWidth)";
                }

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("FieldName", DbType.String, 15);
                sParm1.Value = FieldName;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("VisibleIndex", DbType.Byte);
                sParm2.Value = VisibleIndex;
                parameters.Add(sParm2);

                // ColumnWidth is bound as Int16, whose largest value is 32767. Widths of 32767 or
                // more are replaced by 1000, so 40000 is stored as 1000 and 32767 itself also
                // becomes 1000. Smaller values, including negative ones, pass through unchanged.
                var sParm3 = new SQLiteParameter("ColumnWidth", DbType.Int16);
                if (ColumnWidth >= 32767)
                    ColumnWidth = 1000;
                sParm3.Value = ColumnWidth;
                parameters.Add(sParm3);

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Sets ColumnCaption only on rows that already exist for FieldName; no row is inserted. An
        /// unknown FieldName therefore returns 0 affected rows.
        /// </summary>
        public static int tTreeColumnConfigUpdateCaption(DecsDocFileManager decsDocFileManager, string ColumnCaption,
            string FieldName)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText =
                        "Update tTreeColumnConfig Set ColumnCaption=@ColumnCaption where FieldName=@FieldName"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                // The caption is declared with size 10 and FieldName with size 15, the same
                // FieldName size used by the add method and the existence check.
                var sParm1 = new SQLiteParameter("ColumnCaption", DbType.String, 10);
                sParm1.Value = ColumnCaption;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("FieldName", DbType.String, 15);
                sParm2.Value = FieldName;
                parameters.Add(sParm2);

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// Follows the same contract as the VKey check. It needs an open connection and returns
        /// true when at least one tTreeColumnConfig row has this FieldName.
        /// </summary>
        private static bool tTreeColumnConfigExitsFieldName(SQLiteConnection connection, string FieldName)
        {
            bool result = false;
            var cmd = new SQLiteCommand()
            {
                CommandType = CommandType.Text,
                CommandText = "select count(*) From tTreeColumnConfig where FieldName=@FieldName"
            };

            SQLiteParameterCollection parameters = cmd.Parameters;
            var sParm1 = new SQLiteParameter("FieldName", DbType.String, 15);
            sParm1.Value = FieldName;
            parameters.Add(sParm1);

            cmd.Connection = connection;
            var cnt = cmd.ExecuteScalar();
            if (cnt != null)
            {
                if (Convert.ToInt32(cnt) > 0)
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns every tree column row sorted by VisibleIndex in ascending order. Rows that share
        /// a VisibleIndex appear in whatever order SQLite produces.
        /// </summary>
        public static DataTable tTreeColumnConfigSelect(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText = "select * From tTreeColumnConfig order by VisibleIndex",
                };

                var parameters = cmd.Parameters;

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                adapter.Fill(tTable);

                return tTable;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
        }
        #endregion

        #region tWorksheets
        /// <summary>
        /// 获取工作簿的 RID
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="tRowExcelRID"></param>
        /// <param name="WorksheetName"></param>
        /// <param name="WorkSheet_Id"></param>
        /// <returns></returns>
        public static int tWorksheetsGetRID(DecsDocFileManager decsDocFileManager, int tRowExcelRID, string WorksheetName, int WorkSheet_Id)
        {
            // Resolves a worksheet RID in three steps. First it looks up the id-based name, so
            // WorkSheet_Id 42 searches "wsid000042". If that fails it looks up WorksheetName; on a
            // hit, tWorksheetsUpdate is called with that RID and WorkSheet_Id and the RID is
            // returned. If both lookups fail, a row is inserted under the id-based name, not
            // WorksheetName, and its new RID is returned.
            var worksheetName = GetWorkSheetIdName(WorkSheet_Id);
            var RID = tWorksheetsSelect0(decsDocFileManager, tRowExcelRID, worksheetName);
            // A result of 0 or less counts as not found, which covers the -1 that
            // tWorksheetsSelect0 returns when no row matches.
            if (RID <= 0)
            {
                RID = tWorksheetsSelect0(decsDocFileManager, tRowExcelRID, WorksheetName);
                if (RID <= 0)
                {
                    RID = tWorksheetsAdd(decsDocFileManager, tRowExcelRID, worksheetName);
                }
                else
                {
                    tWorksheetsUpdate(decsDocFileManager, RID, WorkSheet_Id);
                }
            }
            return RID;
        }

        /// <summary>
        /// Builds "wsid" followed by the id padded to at least six digits. For example, 42 becomes
        /// "wsid000042" and 1234567 becomes "wsid1234567", because the "000000" format pads but
        /// never truncates.
        /// </summary>
        private static string GetWorkSheetIdName(int WorkSheetID)
        {
            return "wsid" + WorkSheetID.ToString("000000");
        }

        /// <summary>
        /// Lookup-only variant: it searches only the id-based name and returns -1 when that name is
        /// absent. It never falls back to another name and never inserts a row.
        /// </summary>
        public static int tWorksheetsGetRIDWithWorksheetId(DecsDocFileManager decsDocFileManager, int tRowExcelRID, int WorkSheetId)
        {
            var worksheetName = GetWorkSheetIdName(WorkSheetId);
            var RID = tWorksheetsSelect0(decsDocFileManager, tRowExcelRID, worksheetName);
            return RID;
        }

        /// <summary>
        /// Returns the RID of the tWorksheets row that matches both tRowExcelRID and WorksheetName
        /// exactly, or -1 when no row matches. Although it only reads, it runs inside the manager's
        /// BeginTransaction/EndTransaction bracket like the write methods.
        /// </summary>
        private static int tWorksheetsSelect0(DecsDocFileManager decsDocFileManager, int tRowExcelRID, string WorksheetName)
        {
            int result = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText =
                        "select RID From tWorksheets where tRowExcelRID=@tRowExcelRID and WorksheetName=@WorksheetName"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                sParm1.Value = tRowExcelRID;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("WorksheetName", DbType.String, 250);
                sParm2.Value = WorksheetName;
                parameters.Add(sParm2);


                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                adapter.SelectCommand = cmd;

                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                DataTable tTable = new DataTable("T0");
                adapter.Fill(tTable);

                // When several rows match, the RID of the first returned row is used. The query
                // has no ORDER BY, so which row comes first is left to SQLite.
                if (tTable.Rows.Count > 0)
                {
                    result = Convert.ToInt32(tTable.Rows[0][0]);
                }
                cmd.Connection = null;
                return result;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Inserts a tWorksheets row for the tRowExcelRID and name, then returns the new rowid. It
        /// is the only method in this class that begins its own SQLiteTransaction on the
        /// connection, and it commits that transaction after reading the id.
        /// </summary>
        private static int tWorksheetsAdd(DecsDocFileManager decsDocFileManager, int tRowExcelRID, string WorksheetName)
        {
            int result = -1;

            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int commTimeOut = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                trans = connection.BeginTransaction();

                var cmd = new SQLiteCommand()
                {
                    CommandType = CommandType.Text,
                    CommandText =
                        "Insert into tWorksheets (tRowExcelRID,WorksheetName) Values (@tRowExcelRID,@WorksheetName)"
                };

                SQLiteParameterCollection parameters = cmd.Parameters;
                var sParm1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                sParm1.Value = tRowExcelRID;
                parameters.Add(sParm1);

                var sParm2 = new SQLiteParameter("WorksheetName", DbType.String, 250);
                sParm2.Value = WorksheetName;
                parameters.Add(sParm2);


                cmd.Connection = connection;
                if (trans != null)
                    cmd.Transaction = trans;

                if (cmd.CommandTimeout != commTimeOut)
                    cmd.CommandTimeout = commTimeOut;

                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                result = cmd.ExecuteNonQuery();
                // On a one-row insert, the count is replaced by last_insert_rowid(). SQLite tracks
                // that value per connection, so it is read on this same connection straight after
                // the insert. Any count other than 1 is returned as it is instead of a rowid.
                if (result == 1)
                {
                    SQLiteCommand cmdId = new SQLiteCommand()
                    {
                        Connection = connection,
                        CommandText = "select last_insert_rowid();"
                    };
                    result = Convert.ToInt32(cmdId.ExecuteScalar());
                }
                // The commit comes after the id has been read, so the insert and the id read
                // happen within the same transaction.
                trans.Commit();

                return result;
            }
            catch (Exception ex)
            {
                result = -1;
                // The rollback runs only when a transaction was begun here and is still attached
                // to its connection; the original exception is then rethrown to the caller.
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        #endregion     
    }
}
