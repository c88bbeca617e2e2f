/*
 * Reads and writes worksheet, worksheet cell-copy and cell control records in a SQLite database.
 * The public methods get a new connection from DecsDocFileManager and call its
 * BeginTransaction(10000) before touching data. They call EndTransaction in a finally block, so
 * the pair is kept on success and on failure. tCellControlAdd and tCellControlCopyColumnFormula
 * also start a SQLite transaction on that connection, which they commit at the end and roll back
 * in the catch before rethrowing. The private helpers take a connection from their caller:
 * tWorksheetsSelect0 backs tWorksheetsAdd, and tCellControlIsExists,
 * tCellControlSelectColumnFormulas and tCellControlDeleteColumnFormulas back the two cell-control
 * writers. Cell control rows are identified by the four values D1, NodeRID, ColumnIndex and
 * NodeType, and a count on those four decides between UPDATE and INSERT.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using Microsoft.Win32;
using System.Security.Cryptography;
using Solrerex.Data.Entity;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;
namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    /// <summary>
    /// 流通分析数据访问层
    /// </summary>
    public partial class LTAnalysisDAL
    {
        /// <summary>
        ///加入新项
        /// </summary>
        /// <returns></returns>
        private static int tWorksheetsAdd(int tRowExcelRID,string WorksheetName, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Returns the RID of the tWorksheets row for this tRowExcelRID and WorksheetName pair.
            // It returns an existing row's RID, or inserts a row and returns the new one. The
            // value -1 only comes from tWorksheetsSelect0 when no row is found. If the insert
            // reports a row count other than 1, that count is returned instead of an id. The
            // caller supplies the connection and, optionally, the transaction, so this method
            // neither commits nor rolls back anything.
            int xReturnValue = -1;
            // Command timeout in seconds, applied below only if the command's default differs.
            int xTimeOut = 30;

            try
            {
                SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                xSQLiteCommand.CommandType = CommandType.Text;

                // tWorksheetsSelect0 yields -1 when nothing matches, so the test "<= 0" treats
                // both -1 and a stored RID of 0 as "not present" and takes the insert path.
                if (tWorksheetsSelect0(connection, tRowExcelRID, WorksheetName) <= 0)
                {
                    xSQLiteCommand.CommandText = "Insert into tWorksheets (tRowExcelRID,WorksheetName) Values (@tRowExcelRID,@WorksheetName)";
                }
                else
                {
                    // Runs the same lookup a second time to return the RID already stored, so a
                    // name that already exists under this tRowExcelRID is never inserted twice
                    // through this method.
                    return tWorksheetsSelect0(connection, tRowExcelRID, WorksheetName);
                }
                SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                SQLiteParameter xSQLiteParameter = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                xSQLiteParameter.Value = tRowExcelRID;
                xSQLiteParameterCollection.Add(xSQLiteParameter);

                // The worksheet name parameter is declared with size 250, matching the size used
                // by the lookup and the rename methods.
                SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("WorksheetName", DbType.String,250);
                xSQLiteParameter2.Value = WorksheetName;
                xSQLiteParameterCollection.Add(xSQLiteParameter2);



                xSQLiteCommand.Connection = connection;
                // When the caller passes a transaction, the insert joins it, so a later rollback
                // by the caller also removes this row; with null the insert stands on its own.
                if (transaction != null)
                {
                    xSQLiteCommand.Transaction = transaction;
                }

                if (xSQLiteCommand.CommandTimeout != xTimeOut)
                {
                    xSQLiteCommand.CommandTimeout = xTimeOut;
                }

                // The lookup above fills through a data adapter, which opens a closed connection
                // and closes it again afterwards, so the connection may still be closed here and
                // has to be opened before ExecuteNonQuery.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }


                // ExecuteNonQuery returns the number of rows the INSERT affected, which is 1 for a
                // normal single-row insert.
                xReturnValue = xSQLiteCommand.ExecuteNonQuery();

                // Only on exactly one inserted row is the new key read. SQLite's
                // last_insert_rowid() reports the rowid of the latest insert made on the same
                // connection, so the second command must use this connection. For example, if the
                // inserted row got rowid 17, the method returns 17 instead of the row count 1.
                if (xReturnValue == 1)
                {
                    SQLiteCommand xSQLiteCommand2 = new SQLiteCommand { Connection = connection, CommandText = "select last_insert_rowid();" };
                    object t = xSQLiteCommand2.ExecuteScalar();
                    xReturnValue = Convert.ToInt32(t);
                }

                return xReturnValue;
            }
            catch (Exception ex)
            {
                xReturnValue = -1;
                throw ex;
            }
        }
        /// <summary>
        /// 获取RID
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tRowExcelRID"></param>
        /// <param name="WorksheetName"></param>
        /// <returns></returns>
        private static int tWorksheetsSelect0(SQLiteConnection connection,int tRowExcelRID, string WorksheetName)
        {
            // Looks up the RID of the tWorksheets row matching both the tRowExcelRID and the exact
            // WorksheetName. It returns -1 when there is no match.
            int xReturnValue = -1;
            int xTimeOut = 30;

            try
            {
                SQLiteDataAdapter xSQLiteDataAdapter = new SQLiteDataAdapter();

                SQLiteCommand xSQLiteCommand1 = new SQLiteCommand();
                xSQLiteCommand1.CommandType = System.Data.CommandType.Text;
                // "limit 1" keeps at most one row; with duplicate pairs and no ORDER BY, which RID
                // comes back is left to SQLite.
                xSQLiteCommand1.CommandText = "select RID From tWorksheets where tRowExcelRID=@tRowExcelRID and WorksheetName=@WorksheetName limit 1";

                SQLiteParameterCollection xParameters_SQLiteCommand1 = xSQLiteCommand1.Parameters;

                SQLiteParameter xSQLiteParameter_tRowExcelRID = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                xSQLiteParameter_tRowExcelRID.Value = tRowExcelRID;
                xParameters_SQLiteCommand1.Add(xSQLiteParameter_tRowExcelRID);

                SQLiteParameter xSQLiteParameter_WorksheetName = new SQLiteParameter("WorksheetName", DbType.String,250);
                xSQLiteParameter_WorksheetName.Value = WorksheetName;

                xParameters_SQLiteCommand1.Add(xSQLiteParameter_WorksheetName);


                xSQLiteDataAdapter.SelectCommand = xSQLiteCommand1;
                // The connection is attached but not opened here; DataAdapter.Fill opens a closed
                // connection for the query and closes it again, and leaves an already open one
                // open.
                xSQLiteCommand1.Connection = connection;

                if (xSQLiteCommand1.CommandTimeout != xTimeOut)
                {
                    xSQLiteCommand1.CommandTimeout = xTimeOut;
                }

                DataTable dtT0 = new DataTable("T0");
                xSQLiteDataAdapter.Fill(dtT0);

                // An empty result leaves the return value at -1, which tWorksheetsAdd reads as
                // "insert needed".
                if (dtT0.Rows.Count > 0)
                {
                    // Column 0 is RID, the only column selected.
                    xReturnValue = Convert.ToInt32(dtT0.Rows[0][0]);
                }

                // Detaches the command from the caller's connection once the table is filled.
                xSQLiteCommand1.Connection = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xReturnValue;
        }
        /// <summary>
        /// 刷新工作表数据
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="RID"></param>
        /// <param name="WorksheetId"></param>
        /// <returns></returns>
        public static int tWorksheetsUpdate(DecsDocFileManager decsDocFileManager,int RID, int WorksheetId)
        {
            // Sets the stored name of the worksheet row with this RID to the name that
            // GetWorkSheetIdName returns for WorksheetId. It returns the number of rows changed, 0
            // or 1 when RID is unique. The connection comes new from the manager and is opened
            // below if closed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int xTimeOut = 30;
            SQLiteTransaction tr = null;

            try
            {
                //打开保护
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                xSQLiteCommand.CommandType = CommandType.Text;

                // The extra condition WorksheetName<>@WorksheetName makes the statement skip a row
                // whose name already matches. Example: RID 5 already named as the target, so 0
                // rows change and 0 is returned; an unknown RID also yields 0.
                xSQLiteCommand.CommandText = "Update tWorksheets Set WorksheetName=@WorksheetName where RID=@RID and WorksheetName<>@WorksheetName";

                SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                SQLiteParameter xSQLiteParameter = new SQLiteParameter("WorksheetName", DbType.String,250);
                // The new name is not passed in; it is derived from WorksheetId through
                // GetWorkSheetIdName, so callers pass the id of the worksheet, not its text.
                xSQLiteParameter.Value = GetWorkSheetIdName(WorksheetId);
                xSQLiteParameterCollection.Add(xSQLiteParameter);


                SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("RID", DbType.Int32);
                xSQLiteParameter2.Value = RID;
                xSQLiteParameterCollection.Add(xSQLiteParameter2);

                xSQLiteCommand.Connection = connection;
                if (tr != null)
                {
                    xSQLiteCommand.Transaction = tr;
                }

                if (xSQLiteCommand.CommandTimeout != xTimeOut)
                {
                    xSQLiteCommand.CommandTimeout = xTimeOut;
                }

                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }


                // Returns rows affected: 1 when the name was changed, 0 when RID is absent or the
                // name was already current.
                return xSQLiteCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A rollback is attempted only when a transaction object exists and is still
                // attached to a connection; the exception is then rethrown to the caller.
                if (tr != null && tr.Connection != null)
                {
                    tr.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, so every BeginTransaction(10000) call made above
                // is matched by one EndTransaction.
                decsDocFileManager.EndTransaction();

            }

        }
        public static int tWorksheetsUpdateWorkSheetName(DecsDocFileManager decsDocFileManager, string OldWorksheetName, string NewWorksheetName)
        {
            // Renames every tWorksheets row whose name equals OldWorksheetName, whatever its
            // tRowExcelRID or RID. It returns how many rows were renamed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int xTimeOut = 30;
            SQLiteTransaction tr = null;

            try
            {
                //打开保护
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                xSQLiteCommand.CommandType = CommandType.Text;

                // The WHERE clause filters on the name alone. For example, if three workbooks each
                // hold a worksheet named the old name, all three are renamed and 3 is returned;
                // with no match, 0 is returned.
                xSQLiteCommand.CommandText = "Update tWorksheets Set WorksheetName=@NewWorksheetName where WorksheetName=@OldWorksheetName";

                SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                SQLiteParameter xSQLiteParameter = new SQLiteParameter("OldWorksheetName", DbType.String, 250);
                xSQLiteParameter.Value = OldWorksheetName;
                xSQLiteParameterCollection.Add(xSQLiteParameter);

                SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("NewWorksheetName", DbType.String, 250);
                xSQLiteParameter2.Value = NewWorksheetName;
                xSQLiteParameterCollection.Add(xSQLiteParameter2);

                xSQLiteCommand.Connection = connection;
                if (tr != null)
                {
                    xSQLiteCommand.Transaction = tr;
                }

                if (xSQLiteCommand.CommandTimeout != xTimeOut)
                {
                    xSQLiteCommand.CommandTimeout = xTimeOut;
                }

                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }


                // ExecuteNonQuery's count is returned directly; the finally block still runs
                // EndTransaction after this return.
                return xSQLiteCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (tr != null && tr.Connection != null)
                {
                    tr.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Pairs with the BeginTransaction(10000) call at the start of this method, whether
                // the update succeeded or threw.
                decsDocFileManager.EndTransaction();

            }

        }
        /// <summary>
        /// 复制工作表单元格操作记录
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="tRowExcelRID"></param>
        /// <param name="OldWorkSheetID"></param>
        /// <param name="NewWorkSheetID"></param>
        /// <returns></returns>
        public static int tWorksheetsCopyWorkSheetCellControlForExcelSheet(DecsDocFileManager decsDocFileManager,int tRowExcelRID, int OldWorkSheetID, int NewWorkSheetID)
        {
            // Both ids must be positive. Otherwise the method returns 0 without opening a
            // connection or calling BeginTransaction, so EndTransaction is not called either.
            if(OldWorkSheetID>0&& NewWorkSheetID>0)
            {
                // A new connection from the manager, opened below if it is closed.
                SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
                int xTimeOut = 30;
                SQLiteTransaction tr = null;

                try
                {
                    //打开保护
                    decsDocFileManager.BeginTransaction(10000);

                    SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                    xSQLiteCommand.CommandType = CommandType.Text;

                    // INSERT ... SELECT copies every tCellControlForExcelSheet row of the old
                    // worksheet in this tRowExcelRID into new rows. The copies keep all listed
                    // columns but take WorksheetID from @NewWorkSheetID. Rows already under the
                    // new worksheet are not deleted, so a second call with the same ids adds a
                    // second copy of each row.
                    xSQLiteCommand.CommandText = "INSERT INTO tCellControlForExcelSheet([tRowExcelRID],[ControlNo],[WorksheetID],[CellArea],[ControlType],[XCorrection],[YCorrection],[ItemData],[CellValue]"
                        + ",[P1],[P2],[Memo255]) select @tRowExcelRID,[ControlNo],@NewWorkSheetID as WorksheetID1,[CellArea],[ControlType],[XCorrection],[YCorrection],[ItemData],[CellValue],[P1],[P2],[Memo255] from tCellControlForExcelSheet where tRowExcelRID=@tRowExcelRID and WorksheetID = @OldWorkSheetID";

                    SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                    // tRowExcelRID is used twice in the statement: as the value written into the
                    // copies and as the filter on the source rows, so copies never cross to
                    // another tRowExcelRID.
                    SQLiteParameter xSQLiteParameter1 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                    xSQLiteParameter1.Value = tRowExcelRID;
                    xSQLiteParameterCollection.Add(xSQLiteParameter1);

                    SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("@OldWorkSheetID", DbType.Int32);
                    xSQLiteParameter2.Value = OldWorkSheetID;
                    xSQLiteParameterCollection.Add(xSQLiteParameter2);

                    SQLiteParameter xSQLiteParameter3 = new SQLiteParameter("@NewWorkSheetID", DbType.Int32);
                    xSQLiteParameter3.Value = NewWorkSheetID;
                    xSQLiteParameterCollection.Add(xSQLiteParameter3);


                    xSQLiteCommand.Connection = connection;
                    if (tr != null)
                    {
                        xSQLiteCommand.Transaction = tr;
                    }

                    if (xSQLiteCommand.CommandTimeout != xTimeOut)
                    {
                        xSQLiteCommand.CommandTimeout = xTimeOut;
                    }

                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }


                    // Returns the number of rows copied. For example, an old worksheet with 4
                    // cell-control rows yields 4, and one with none yields 0.
                    return xSQLiteCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (tr != null && tr.Connection != null)
                    {
                        tr.Rollback();
                    }
                    throw ex;
                }
                finally
                {
                    // EndTransaction runs here on every path that passed the id check, including
                    // when the insert throws.
                    decsDocFileManager.EndTransaction();

                }
            }
            return 0;
        }

        /// <summary>
        /// 单元格增加
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="cellControlEntity"></param>
        /// <returns></returns>
        public static int tCellControlAdd(DecsDocFileManager decsDocFileManager,CellControlEntity cellControlEntity)
        {
            // Inserts a tCellControl row or updates the existing one with the same D1, NodeRID,
            // ColumnIndex and NodeType. It works inside one SQLite transaction. After an insert it
            // writes the new key back into cellControlEntity.RID. It returns the UPDATE or INSERT
            // row count. The entity is adjusted in place before writing: ControlType 105 loses its
            // ItemContent, and ControlType 108 is forced to NodeType 2.
            if (cellControlEntity.ControlType == 105)
            {
                // For ControlType 105, an empty string is stored as ItemContent, and the caller's
                // entity is also left with it empty.
                cellControlEntity.ItemContent = "";
            }

            if (cellControlEntity.ControlType == 108)
            {
                //频次限定为当前文件
                if (cellControlEntity.NodeType != 2)
                {
                    // The NodeType change happens before the existence check, so a ControlType 108
                    // cell is always looked up and stored under NodeType 2, whatever NodeType the
                    // caller set.
                    cellControlEntity.NodeType = 2;
                }
            }
 
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int xTimeOut = 30;
            SQLiteTransaction tr = null;

            try
            {
                //打开保护
                decsDocFileManager.BeginTransaction(10000);

                // A SQLite transaction can only be started on an open connection, so the
                // connection is opened first.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                // The write below joins this transaction and is committed only after the new RID
                // has been read; any exception before that rolls it back in the catch.
                tr = connection.BeginTransaction();


                int D1= cellControlEntity.D1;



                SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                xSQLiteCommand.CommandType = CommandType.Text;

                // The four key values decide between UPDATE and INSERT. tCellControlIsExists
                // returns true only for exactly one matching row.
                bool xIsAlready = tCellControlIsExists(connection, cellControlEntity.ColumnIndex,
               cellControlEntity.NodeRID, cellControlEntity.NodeType, D1);

                if (xIsAlready == true)
                {

                    // The UPDATE rewrites every non-key column but leaves the row's RID and its
                    // four key columns as they are. It matches on the same four values used by the
                    // existence check.
                    xSQLiteCommand.CommandText = "Update tCellControl set ControlType=@ControlType,BaseControlType=@BaseControlType,ShowType=@ShowType,ItemContent=@ItemContent"
                        /// 内容指示
                        + ",S1=@S1"
                        /// 名称
                        + ",ControlName=@ControlName"
                        /// 备注
                        + ",Memo255=@Memo255"
                        /// 列1名称
                        + ",Column1Name=@Column1Name"
                        /// 列1数值
                        + ",Column1Value=@Column1Value"
                        /// 列2名称
                        + ",Column2Name=@Column2Name"
                        /// 列2数值
                        + ",Column2Value=@Column2Value"
                        + " where D1=@D1 and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and  NodeType=@NodeType";

                }
                else
                {

                    // The INSERT writes the four key columns plus all content columns. RID is left
                    // to SQLite and read back afterwards through last_insert_rowid().
                    xSQLiteCommand.CommandText = "Insert into tCellControl(ColumnIndex,NodeRID,ControlType,BaseControlType,NodeType,ShowType,ItemContent,D1"
                        /// 内容指示
                        + ",S1"
                        /// 名称
                        + ",ControlName"
                         /// 备注
                         + ",Memo255"
                        /// 列1名称
                        + ",Column1Name"
                        /// 列1数值
                        + ",Column1Value"
                        /// 列2名称
                        + ",Column2Name"
                        /// 列2数值
                        + ",Column2Value"
                        + ")"
                        + " Values (@ColumnIndex,@NodeRID,@ControlType,@BaseControlType,@NodeType,@ShowType,@ItemContent,@D1"
                        /// 内容指示
                        + ",@S1"
                        /// 名称
                        + ",@ControlName"
                         /// 备注
                         + ",@Memo255"
                        /// 列1名称
                        + ",@Column1Name"
                        /// 列1数值
                        + ",@Column1Value"
                        /// 列2名称
                        + ",@Column2Name"
                        /// 列2数值
                        + ",@Column2Value"
                        + ")";
                }
                SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                // ColumnIndex and NodeType are sent as Byte, so key values are expected in the
                // 0–255 range.
                SQLiteParameter xSQLiteParameter = new SQLiteParameter("ColumnIndex", DbType.Byte);
                xSQLiteParameter.Value = cellControlEntity.ColumnIndex;
                xSQLiteParameterCollection.Add(xSQLiteParameter);

                SQLiteParameter xSQLiteParameter1 = new SQLiteParameter("NodeRID", DbType.Int32);
                xSQLiteParameter1.Value = cellControlEntity.NodeRID;
                xSQLiteParameterCollection.Add(xSQLiteParameter1);

                SQLiteParameter xSQLiteParameter11 = new SQLiteParameter("ControlType", DbType.Int16);
                xSQLiteParameter11.Value = cellControlEntity.ControlType;
                xSQLiteParameterCollection.Add(xSQLiteParameter11);

                SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("BaseControlType", DbType.Int16);
                xSQLiteParameter2.Value = cellControlEntity.BaseControlType;
                xSQLiteParameterCollection.Add(xSQLiteParameter2);

                SQLiteParameter xSQLiteParameter3 = new SQLiteParameter("NodeType", DbType.Byte);
                xSQLiteParameter3.Value = cellControlEntity.NodeType;
                xSQLiteParameterCollection.Add(xSQLiteParameter3);

                SQLiteParameter xSQLiteParameter4 = new SQLiteParameter("ShowType", DbType.Byte);
                xSQLiteParameter4.Value = cellControlEntity.ShowType;
                xSQLiteParameterCollection.Add(xSQLiteParameter4);


                SQLiteParameter xSQLiteParameter5 = new SQLiteParameter("ItemContent", DbType.String,2000);
                // Compression is chosen by BaseControlType, not by ControlType. A ControlType 108
                // cell whose BaseControlType is something else is stored without compression.
                if (cellControlEntity.BaseControlType == 108)
                {
                    // For BaseControlType 108, ItemContent is stored as the text returned by
                    // Zip.BrotliCompress_Unicode_Base64 instead of the raw content. The parameter
                    // declares a size of 2000.
                    xSQLiteParameter5.Value = Zip.BrotliCompress_Unicode_Base64(cellControlEntity.ItemContent);
                }
                else {
                    xSQLiteParameter5.Value = cellControlEntity.ItemContent;
                }
     
                xSQLiteParameterCollection.Add(xSQLiteParameter5);

                SQLiteParameter xSQLiteParameter6 = new SQLiteParameter("D1", DbType.Int32);
                xSQLiteParameter6.Value = cellControlEntity.D1;
                xSQLiteParameterCollection.Add(xSQLiteParameter6);

                SQLiteParameter xSQLiteParameter7 = new SQLiteParameter("S1", DbType.String, 50);
                xSQLiteParameter7.Value = cellControlEntity.S1;
                xSQLiteParameterCollection.Add(xSQLiteParameter7);

                SQLiteParameter xSQLiteParameter8 = new SQLiteParameter("ControlName", DbType.String, 20);
                xSQLiteParameter8.Value = cellControlEntity.ControlName;
                xSQLiteParameterCollection.Add(xSQLiteParameter8);

                SQLiteParameter xSQLiteParameter9 = new SQLiteParameter("Memo255", DbType.String, 250);
                xSQLiteParameter9.Value = cellControlEntity.Memo255;
                xSQLiteParameterCollection.Add(xSQLiteParameter9);

                // Column1Name and Column2Name are declared with size 1, while the two value
                // columns use size 20.
                SQLiteParameter xSQLiteParameter10 = new SQLiteParameter("Column1Name", DbType.String, 1);
                xSQLiteParameter10.Value = cellControlEntity.Column1Name;
                xSQLiteParameterCollection.Add(xSQLiteParameter10);

                SQLiteParameter xSQLiteParameter12 = new SQLiteParameter("Column1Value", DbType.String, 20);
                xSQLiteParameter12.Value = cellControlEntity.Column1Value;
                xSQLiteParameterCollection.Add(xSQLiteParameter12);

                SQLiteParameter xSQLiteParameter13 = new SQLiteParameter("Column2Name", DbType.String, 1);
                xSQLiteParameter13.Value = cellControlEntity.Column2Name;
                xSQLiteParameterCollection.Add(xSQLiteParameter13);

                SQLiteParameter xSQLiteParameter14 = new SQLiteParameter("Column2Value", DbType.String, 20);
                xSQLiteParameter14.Value = cellControlEntity.Column2Value;
                xSQLiteParameterCollection.Add(xSQLiteParameter14);


                xSQLiteCommand.Connection = connection;
                if (tr != null)
                {
                    xSQLiteCommand.Transaction = tr;
                }

                if (xSQLiteCommand.CommandTimeout != xTimeOut)
                {
                    xSQLiteCommand.CommandTimeout = xTimeOut;
                }


                // Row count from the UPDATE or INSERT; it becomes the method's return value.
                int vReturn = xSQLiteCommand.ExecuteNonQuery();
                // Only a successful single-row insert sets RID, from last_insert_rowid() on this
                // connection. Example: the new row gets rowid 42, so RID becomes 42. An insert
                // that reports another count sets RID to -1, and an update leaves RID as the
                // caller had it.
                if (vReturn == 1 && !xIsAlready)
                {
                    object t = (new SQLiteCommand { Connection = connection, CommandText = "select last_insert_rowid();" }).ExecuteScalar();
                    cellControlEntity.RID = Convert.ToInt32(t);

                }
                else if (xIsAlready == false)
                {
                    cellControlEntity.RID = -1;
                }
                // The commit comes after the RID is read, so the returned count and RID describe
                // committed data unless Commit itself throws.
                tr.Commit();
                return vReturn;
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the failure came before the transaction was started,
                // because tr is still null then.
                if (tr != null && tr.Connection != null)
                {
                    tr.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs after commit or rollback, ending the BeginTransaction(10000) call made at
                // the start.
                decsDocFileManager.EndTransaction();

            }
        }
        /// <summary>
        /// 判断单元格是否已经存在
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="NodeRID"></param>
        /// <param name="NodeType"></param>
        /// <param name="TreeExcelRootID"></param>
        /// <returns></returns>
        private static bool tCellControlIsExists(SQLiteConnection connection, Byte ColumnIndex, int NodeRID, int NodeType, int TreeExcelRootID)
        {
            // Counts tCellControl rows with these four key values on the caller's connection. It
            // returns true only when the count is exactly 1. A count of 0 gives false, and a count
            // of 2 or more also gives false, which sends the callers down their INSERT path.
            int x = 0;

            try
            {
                SQLiteDataAdapter xSQLiteDataAdapter = new SQLiteDataAdapter();

                SQLiteCommand xSQLiteCommand1 = new SQLiteCommand();
                xSQLiteCommand1.CommandType = System.Data.CommandType.Text;

                // The D1 column is compared with the TreeExcelRootID argument; callers pass either
                // cellControlEntity.D1 or the root id of the column copy.
                xSQLiteCommand1.CommandText = "select count(*) From tCellControl where D1=@TreeExcelRootID and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and  NodeType=@NodeType";

                SQLiteParameterCollection xParameters_SQLiteCommand1 = xSQLiteCommand1.Parameters;



                SQLiteParameter xSQLiteParameter_ColumnIndex = new SQLiteParameter("ColumnIndex", DbType.Byte);
                xSQLiteParameter_ColumnIndex.Value = ColumnIndex;
                xParameters_SQLiteCommand1.Add(xSQLiteParameter_ColumnIndex);

                SQLiteParameter xSQLiteParameter_NodeRID = new SQLiteParameter("NodeRID", DbType.Int32);
                xSQLiteParameter_NodeRID.Value = NodeRID;
                xParameters_SQLiteCommand1.Add(xSQLiteParameter_NodeRID);

                SQLiteParameter xSQLiteParameter_NodeType = new SQLiteParameter("NodeType", DbType.Byte);
                xSQLiteParameter_NodeType.Value = NodeType;
                xParameters_SQLiteCommand1.Add(xSQLiteParameter_NodeType);

                SQLiteParameter xSQLiteParameter_TreeExcelRootID = new SQLiteParameter("TreeExcelRootID", DbType.Int32);
                xSQLiteParameter_TreeExcelRootID.Value = TreeExcelRootID;
                xParameters_SQLiteCommand1.Add(xSQLiteParameter_TreeExcelRootID);





                xSQLiteDataAdapter.SelectCommand = xSQLiteCommand1;
                // ExecuteScalar needs an open connection; both callers open it before the first
                // call.
                xSQLiteCommand1.Connection = connection;

                object ty = xSQLiteCommand1.ExecuteScalar();
                // count(*) returns a number even with no match, so the DBNull branch normally is
                // not reached; x stays 0 if it were.
                if (ty != System.DBNull.Value)
                {
                    x = Convert.ToInt32(ty);
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return x == 1 ? true : false;

        }

        /// <summary>
        /// 按列复制单元格公式
        /// </summary>
        /// <param name="TreeExcelRootID"></param>
        /// <param name="decsDocFileManager"></param>
        /// <param name="ColumnIndex_From"></param>
        /// <param name="ColumnIndex_To"></param>
        /// <returns></returns>
        public static int tCellControlCopyColumnFormula(int TreeExcelRootID, DecsDocFileManager decsDocFileManager, Byte ColumnIndex_From,Byte ColumnIndex_To)
        {
            // Copies all cell rows of one column to another column under the same D1 root inside
            // one SQLite transaction. It first deletes the target column, then writes one row per
            // source row. The counter starts at 1, so the result is 1 plus the rows affected. For
            // example, 3 source rows each inserted once give 4, and a source column with no rows
            // gives 1.
            int xReturnValue = 1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int xTimeOut = 30;
            SQLiteTransaction tr = null;

            try
            {
                //打开保护
                decsDocFileManager.BeginTransaction(10000);

                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                // The delete, the select and every per-row write share this connection, and this
                // transaction is committed once at the end; an exception rolls back the delete as
                // well.
                tr = connection.BeginTransaction();

                SQLiteCommand xSQLiteCommand = new SQLiteCommand();
                xSQLiteCommand.CommandType = CommandType.Text;

                // The parameters are created once and reused for every row. Only their values
                // change per row, and the UPDATE and INSERT texts name the same parameter set, so
                // switching CommandText keeps them valid.
                SQLiteParameterCollection xSQLiteParameterCollection = xSQLiteCommand.Parameters;

                SQLiteParameter xSQLiteParameter = new SQLiteParameter("ColumnIndex", DbType.Byte);
                xSQLiteParameterCollection.Add(xSQLiteParameter);

                SQLiteParameter xSQLiteParameter1 = new SQLiteParameter("NodeRID", DbType.Int32);
                xSQLiteParameterCollection.Add(xSQLiteParameter1);

                SQLiteParameter xSQLiteParameter2 = new SQLiteParameter("ControlType", DbType.Int16);
                xSQLiteParameterCollection.Add(xSQLiteParameter2);

                SQLiteParameter xSQLiteParameter3 = new SQLiteParameter("BaseControlType", DbType.Int16);
                xSQLiteParameterCollection.Add(xSQLiteParameter3);

                SQLiteParameter xSQLiteParameter4 = new SQLiteParameter("NodeType", DbType.Byte);
                xSQLiteParameterCollection.Add(xSQLiteParameter4);

                SQLiteParameter xSQLiteParameter5 = new SQLiteParameter("ShowType", DbType.Byte);
                xSQLiteParameterCollection.Add(xSQLiteParameter5);


                SQLiteParameter xSQLiteParameter7 = new SQLiteParameter("ItemContent", DbType.String, 2000);
                xSQLiteParameterCollection.Add(xSQLiteParameter7);

                SQLiteParameter xSQLiteParameter10 = new SQLiteParameter("D1", DbType.Int32);
                xSQLiteParameterCollection.Add(xSQLiteParameter10);




                SQLiteParameter xSQLiteParameter21 = new SQLiteParameter("S1", DbType.String, 50);
                xSQLiteParameterCollection.Add(xSQLiteParameter21);


                SQLiteParameter xSQLiteParameter28 = new SQLiteParameter("ControlName", DbType.String, 20);
                xSQLiteParameterCollection.Add(xSQLiteParameter28);

                SQLiteParameter xSQLiteParameter29 = new SQLiteParameter("Memo255", DbType.String, 250);
                xSQLiteParameterCollection.Add(xSQLiteParameter29);


                SQLiteParameter xSQLiteParameter36 = new SQLiteParameter("Column1Name", DbType.String, 1);
                xSQLiteParameterCollection.Add(xSQLiteParameter36);

                SQLiteParameter xSQLiteParameter37 = new SQLiteParameter("Column1Value", DbType.String, 20);
                xSQLiteParameterCollection.Add(xSQLiteParameter37);

                SQLiteParameter xSQLiteParameter38 = new SQLiteParameter("Column2Name", DbType.String, 1);
                xSQLiteParameterCollection.Add(xSQLiteParameter38);

                SQLiteParameter xSQLiteParameter39 = new SQLiteParameter("Column2Value", DbType.String, 20);
                xSQLiteParameterCollection.Add(xSQLiteParameter39);

                // One entity instance is reused for all rows; every field written to the database
                // is reassigned inside the loop, so no value carries over from the previous row.
                CellControlEntity cellControlEntity = new CellControlEntity();

                // The target column is cleared before the source is read. If ColumnIndex_From
                // equals ColumnIndex_To, this delete removes the source rows too, the select finds
                // nothing, and the method returns 1 with that column emptied.
                tCellControlDeleteColumnFormulas(connection, ColumnIndex_To, TreeExcelRootID);
                DataTable xDataTableCellControlEntity = tCellControlSelectColumnFormulas(connection, ColumnIndex_From, TreeExcelRootID);


                if (xDataTableCellControlEntity.Rows.Count > 0)
                {
                    // Every copied row takes the target column index; NodeRID and NodeType come
                    // from the source row.
                    cellControlEntity.ColumnIndex = ColumnIndex_To;

                    foreach (DataRow dr in xDataTableCellControlEntity.Rows)
                    {
                        cellControlEntity.NodeType = Convert.ToByte(dr["NodeType"]);
                        cellControlEntity.NodeRID = Convert.ToInt32(dr["NodeRID"]);
                        cellControlEntity.ShowType = Convert.ToByte(dr["ShowType"]);
                        cellControlEntity.ControlType = Convert.ToInt16(dr["ControlType"]);
                        // BaseControlType is set to the source row's ControlType, not copied from
                        // its own BaseControlType column.
                        cellControlEntity.BaseControlType = cellControlEntity.ControlType;
                        // ItemContent is copied as the stored text, with no compression step as in
                        // tCellControlAdd, so content already held in compressed form is carried
                        // over unchanged.
                        cellControlEntity.ItemContent = dr["ItemContent"].ToString();
                        cellControlEntity.ControlName = dr["ControlName"].ToString();
                        // Memo255, S1 and the four Column fields are not copied; the new rows get
                        // empty strings for them.
                        cellControlEntity.Memo255 = "";
                        cellControlEntity.Column1Name = "";
                        cellControlEntity.Column1Value = "";
                        cellControlEntity.Column2Name = "";
                        cellControlEntity.Column2Value = "";
                        // D1 is set to the root id the rows were read under, so copies stay under
                        // the same root.
                        cellControlEntity.D1 = TreeExcelRootID;
                        cellControlEntity.S1 = "";

                        // After the delete, this check finds a row only when an earlier source row
                        // had the same NodeRID and NodeType. That later row then updates the copy
                        // instead of inserting, so the last source row with a given key decides
                        // the stored values.
                        bool xIsAlready = tCellControlIsExists(connection, cellControlEntity.ColumnIndex,
                           cellControlEntity.NodeRID, cellControlEntity.NodeType, TreeExcelRootID);

                        if (xIsAlready == true)
                        {

                            xSQLiteCommand.CommandText = "Update tCellControl set ControlType=@ControlType,BaseControlType=@BaseControlType,ShowType=@ShowType,ItemContent=@ItemContent"
                                /// 内容指示
                                + ",S1=@S1"
                                /// 名称
                                + ",ControlName=@ControlName"
                                /// 备注
                                + ",Memo255=@Memo255"
                                /// 列1名称
                                + ",Column1Name=@Column1Name"
                                /// 列1数值
                                + ",Column1Value=@Column1Value"
                                /// 列2名称
                                + ",Column2Name=@Column2Name"
                                /// 列2数值
                                + ",Column2Value=@Column2Value"
                                + " where D1=@D1 and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and  NodeType=@NodeType";

                        }
                        else
                        {

                            xSQLiteCommand.CommandText = "Insert into tCellControl(ColumnIndex,NodeRID,ControlType,BaseControlType,NodeType,ShowType,ItemContent,D1"
                                /// 内容指示
                                + ",S1"
                                /// 名称
                                + ",ControlName"
                                 /// 备注
                                 + ",Memo255"
                                /// 列1名称
                                + ",Column1Name"
                                /// 列1数值
                                + ",Column1Value"
                                /// 列2名称
                                + ",Column2Name"
                                /// 列2数值
                                + ",Column2Value"
                                + ")"
                                + " Values (@ColumnIndex,@NodeRID,@ControlType,@BaseControlType,@NodeType,@ShowType,@ItemContent,@D1"
                                /// 内容指示
                                + ",@S1"
                                /// 名称
                                + ",@ControlName"
                                 /// 备注
                                 + ",@Memo255"
                                /// 列1名称
                                + ",@Column1Name"
                                /// 列1数值
                                + ",@Column1Value"
                                /// 列2名称
                                + ",@Column2Name"
                                /// 列2数值
                                + ",@Column2Value"
                                + ")";
                        }


                        xSQLiteParameter.Value = cellControlEntity.ColumnIndex;


                        xSQLiteParameter1.Value = cellControlEntity.NodeRID;


                        xSQLiteParameter2.Value = cellControlEntity.ControlType;


                        xSQLiteParameter3.Value = cellControlEntity.BaseControlType;


                        xSQLiteParameter4.Value = cellControlEntity.NodeType;


                        xSQLiteParameter5.Value = cellControlEntity.ShowType;


                        xSQLiteParameter7.Value = cellControlEntity.ItemContent;


                        xSQLiteParameter10.Value = cellControlEntity.D1;



                        xSQLiteParameter21.Value = cellControlEntity.S1;



                        xSQLiteParameter28.Value = cellControlEntity.ControlName;


                        xSQLiteParameter29.Value = cellControlEntity.Memo255;



                        xSQLiteParameter36.Value = cellControlEntity.Column1Name;


                        xSQLiteParameter37.Value = cellControlEntity.Column1Value;


                        xSQLiteParameter38.Value = cellControlEntity.Column2Name;


                        xSQLiteParameter39.Value = cellControlEntity.Column2Value;


                        xSQLiteCommand.Connection = connection;
                        if (tr != null)
                        {
                            xSQLiteCommand.Transaction = tr;
                        }

                        if (xSQLiteCommand.CommandTimeout != xTimeOut)
                        {
                            xSQLiteCommand.CommandTimeout = xTimeOut;
                        }

                        // Each write's row count is added to the running total, normally 1 per
                        // source row.
                        xReturnValue = xReturnValue + xSQLiteCommand.ExecuteNonQuery();

                    }

                }
                // Commits the delete and all writes together; nothing is visible to other
                // connections before this point.
                tr.Commit();
                return xReturnValue;
            }
            catch (Exception ex)
            {
                xReturnValue = -1;
                if (tr != null && tr.Connection != null)
                {
                    tr.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Ends the BeginTransaction(10000) call made at the start, after commit or
                // rollback.
                decsDocFileManager.EndTransaction();

            }
        }
        /// <summary>
        /// 查询某列的单元格
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="TreeExcelRootID"></param>
        /// <returns></returns>
        private static System.Data.DataTable tCellControlSelectColumnFormulas(SQLiteConnection connection, byte ColumnIndex, int TreeExcelRootID)
        {
            // Returns every column of the tCellControl rows in one column under one D1 root, as a
            // table named T0. The table is empty when there is no match. The caller's connection
            // is used as is.
            SQLiteDataAdapter xSQLiteDataAdapter = new SQLiteDataAdapter();

            SQLiteCommand xSQLiteCommand1 = new SQLiteCommand();
            xSQLiteCommand1.CommandType = System.Data.CommandType.Text;

            // "select *" is used because the caller reads NodeType, NodeRID, ShowType,
            // ControlType, ItemContent and ControlName by column name.
            xSQLiteCommand1.CommandText = "select * From tCellControl where D1=@TreeExcelRootID and ColumnIndex=@ColumnIndex";

            SQLiteParameterCollection xParameters_SQLiteCommand1 = xSQLiteCommand1.Parameters;



            SQLiteParameter xSQLiteParameter_ColumnIndex = new SQLiteParameter("ColumnIndex", DbType.Byte);
            xSQLiteParameter_ColumnIndex.Value = ColumnIndex;
            xParameters_SQLiteCommand1.Add(xSQLiteParameter_ColumnIndex);



            SQLiteParameter xSQLiteParameter_TreeExcelRootID = new SQLiteParameter("TreeExcelRootID", DbType.Int32);
            xSQLiteParameter_TreeExcelRootID.Value = TreeExcelRootID;
            xParameters_SQLiteCommand1.Add(xSQLiteParameter_TreeExcelRootID);




            xSQLiteDataAdapter.SelectCommand = xSQLiteCommand1;
            xSQLiteCommand1.Connection = connection;


            DataTable dtT0 = new DataTable("T0");
            // Fill reads the rows into the table; with no matching rows the table has zero rows,
            // and the copy loop is skipped.
            xSQLiteDataAdapter.Fill(dtT0);
            return dtT0;
        }

        /// <summary>
        ///删除某列的单元格
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="TreeExcelRootID"></param>
        private static void tCellControlDeleteColumnFormulas(SQLiteConnection connection, byte ColumnIndex, int TreeExcelRootID)
        {

            // Deletes every tCellControl row in one column under one D1 root, whatever its NodeRID
            // or NodeType. The caller's connection must already be open, because the statement
            // runs through ExecuteNonQuery.
            SQLiteDataAdapter xSQLiteDataAdapter = new SQLiteDataAdapter();

            SQLiteCommand xSQLiteCommand1 = new SQLiteCommand();
            xSQLiteCommand1.CommandType = System.Data.CommandType.Text;

            // Only the root and column filter the delete, so all node types and nodes in that
            // column are removed together.
            xSQLiteCommand1.CommandText = "delete From tCellControl where D1=@TreeExcelRootID  and ColumnIndex=@ColumnIndex";

            SQLiteParameterCollection xParameters_SQLiteCommand1 = xSQLiteCommand1.Parameters;



            SQLiteParameter xSQLiteParameter_ColumnIndex = new SQLiteParameter("ColumnIndex", DbType.Byte);
            xSQLiteParameter_ColumnIndex.Value = ColumnIndex;
            xParameters_SQLiteCommand1.Add(xSQLiteParameter_ColumnIndex);



            SQLiteParameter xSQLiteParameter_TreeExcelRootID = new SQLiteParameter("TreeExcelRootID", DbType.Int32);
            xSQLiteParameter_TreeExcelRootID.Value = TreeExcelRootID;
            xParameters_SQLiteCommand1.Add(xSQLiteParameter_TreeExcelRootID);




            xSQLiteDataAdapter.SelectCommand = xSQLiteCommand1;
            xSQLiteCommand1.Connection = connection;


            // The deleted row count is discarded; tCellControlCopyColumnFormula does not include
            // deletions in its total.
            xSQLiteCommand1.ExecuteNonQuery();

        }


    }
}
