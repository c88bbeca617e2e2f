/*
 * Static data-access methods that insert, update, look up and delete rows of
 * tCellControlForExcelSheet in the SQLite database reached through a DecsDocFileManager, plus one
 * method that clears tEvnevanSharp. The public methods get a connection from GetNewDbConnection,
 * and the ones that write call BeginTransaction on the manager before any SQL and EndTransaction
 * in a finally block, so the two calls stay paired even when a command throws. The bulk insert and
 * batch update methods also open a SQLiteTransaction on that connection, so their many statements
 * commit or roll back as one unit. The two private update helpers take an open connection and
 * transaction from their caller and leave commit and rollback to it. Every statement is
 * parameterized, and the public methods set a 30-second command timeout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    /// <summary>
    /// 包含专门针对“LTAnalysis”的功能的公共静态方法。
    /// </summary>	
    public partial class LTAnalysisDAL
    {
        /// <summary>
        ///  删除表tEvnevanSharp 项目下的所有数据
        /// </summary>
        public static int tEvnevanSharpDelete_ForDiagramPublish(DecsDocFileManager decsDocFileManager)
        {
            // The DELETE has no WHERE clause, so it removes every row of tEvnevanSharp, and the
            // returned value is how many rows it removed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            try
            {
                // The manager's BeginTransaction runs before the command is built, and the finally
                // block below is what ends it.
                decsDocFileManager.BeginTransaction(10 * 1000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = @"Delete from tEvnevanSharp;";
                command.Connection = connection;
                // CommandTimeout is in seconds, so a statement that runs longer than 30 seconds
                // throws and goes through the catch block.
                command.CommandTimeout = Timeout;
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // This runs whether the delete succeeded or threw. It is the only call in this
                // class that passes true to EndTransaction; the others use the parameterless form.
                decsDocFileManager.EndTransaction(true);
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet下增加 200行数据  
        /// </summary>
        public static int tCellControlForExcelSheetAdd200Row(DecsDocFileManager decsDocFileManager, int tRowExcelRID, int WorksheetID)
        {
            // The fresh entity supplies only its default ControlType, and that value is written
            // into all 200 rows.
            Entity.ESAnalysis.CellControlEntity cellControlEntity = new Entity.ESAnalysis.CellControlEntity();
            // Stays -1 only if the catch block runs. On success it holds the result of the last
            // insert.
            int res = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // The manager's BeginTransaction comes before the connection is opened, so
                // EndTransaction in finally runs even if opening fails.
                decsDocFileManager.BeginTransaction(10 * 1000);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                // A local SQLite transaction wraps all 200 inserts, so either every row is
                // committed or none is.
                transaction = connection.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Each row gets the caller's tRowExcelRID and WorksheetID, empty CellArea and
                // Memo255, and the default ControlType. Only ControlNo changes from one row to the
                // next.
                command.CommandText = @"Insert into tCellControlForExcelSheet(tRowExcelRID,WorksheetID,ControlNo,CellArea,ControlType,Memo255) Values (@tRowExcelRID,@WorksheetID,@ControlNo,@CellArea,@ControlType,@Memo255)";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter tRowExcelRID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                tRowExcelRID_SQLiteParameter.Value = cellControlEntity.RID;
                parameters.Add(tRowExcelRID_SQLiteParameter);
                SQLiteParameter tRowExcelRID_SQLiteParameter2 = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                tRowExcelRID_SQLiteParameter2.Value = tRowExcelRID;
                parameters.Add(tRowExcelRID_SQLiteParameter2);
                SQLiteParameter WorksheetID_SQLiteParameter2 = new SQLiteParameter("WorksheetID", DbType.Int32);
                WorksheetID_SQLiteParameter2.Value = WorksheetID;
                parameters.Add(WorksheetID_SQLiteParameter2);
                SQLiteParameter ControlNo_SQLiteParameter = new SQLiteParameter("ControlNo", DbType.Int32);
                parameters.Add(ControlNo_SQLiteParameter);
                SQLiteParameter CellArea_SQLiteParameter = new SQLiteParameter("CellArea", DbType.String, 200);
                CellArea_SQLiteParameter.Value = "";
                parameters.Add(CellArea_SQLiteParameter);
                SQLiteParameter ControlType_SQLiteParameter = new SQLiteParameter("ControlType", DbType.Int16);
                ControlType_SQLiteParameter.Value = cellControlEntity.ControlType;
                parameters.Add(ControlType_SQLiteParameter);
                SQLiteParameter Memo255_SQLiteParameter = new SQLiteParameter("Memo255", DbType.String, 250);
                Memo255_SQLiteParameter.Value = "";
                parameters.Add(Memo255_SQLiteParameter);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // The one command is executed again with only ControlNo rebound. For example,
                // tRowExcelRID 7 and WorksheetID 3 yield rows (7,3,1) through (7,3,200).
                for (int i = 1; i <= 200; i++)
                {
                    ControlNo_SQLiteParameter.Value = i;
                    res = command.ExecuteNonQuery();
                }
                transaction.Commit();
                // The result is the rows affected by the 200th insert alone (normally 1), not the
                // total of 200.
                return res;
            }
            catch (Exception ex)
            {
                res = -1;
                // Rollback is attempted only while the transaction still has a connection. The
                // exception is then rethrown to the caller.
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Ends the manager's transaction on both the success path and the failure path.
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet下增加数据 
        /// </summary>
        public static int tCellControlForExcelSheetAdd(DecsDocFileManager decsDocFileManager, int tRowExcelRID, DataTable dtCellControl, DataTable dtWorksheets)
        {
            // The entity gives ControlType a starting value, but each inserted row overwrites it
            // from its source DataRow.
            Entity.ESAnalysis.CellControlEntity cellControlEntity = new Entity.ESAnalysis.CellControlEntity();
            // Stays -1 when no cell-control row is inserted, for example when dtCellControl is
            // empty or none of its WorksheetIDs appear in dtWorksheets.
            int res = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10 * 1000);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                // One SQLite transaction covers both the worksheet inserts and the cell-control
                // inserts, so a failure in either undoes both.
                transaction = connection.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = @"Insert into tCellControlForExcelSheet(tRowExcelRID,WorksheetID,ControlNo,CellArea,ControlType,XCorrection,YCorrection,ItemData,CellValue,P1,P2,Memo255,IsUseText) Values (@tRowExcelRID,@WorksheetID,@ControlNo,@CellArea,@ControlType,@XCorrection,@YCorrection,@ItemData,@CellValue,@P1,@P2,@Memo255,@IsUseText)";
                SQLiteParameterCollection parameters = command.Parameters;
                // All thirteen parameters are created once. The loop below only changes their
                // values, so the same command is executed for every row.
                SQLiteParameter tRowExcelRID_SQLiteParameter = new SQLiteParameter("tRowExcelRID", DbType.Int32);
                tRowExcelRID_SQLiteParameter.Value = tRowExcelRID;
                parameters.Add(tRowExcelRID_SQLiteParameter);
                SQLiteParameter WorksheetID_SQLiteParameter = new SQLiteParameter("WorksheetID", DbType.Int32);
                parameters.Add(WorksheetID_SQLiteParameter);
                SQLiteParameter ControlNo_SQLiteParameter = new SQLiteParameter("ControlNo", DbType.Int32);
                parameters.Add(ControlNo_SQLiteParameter);
                SQLiteParameter CellArea_SQLiteParameter = new SQLiteParameter("CellArea", DbType.String, 200);
                CellArea_SQLiteParameter.Value = "";
                parameters.Add(CellArea_SQLiteParameter);
                SQLiteParameter ControlType_SQLiteParameter = new SQLiteParameter("ControlType", DbType.Int16);
                ControlType_SQLiteParameter.Value = cellControlEntity.ControlType;
                parameters.Add(ControlType_SQLiteParameter);
                SQLiteParameter XCorrection_SQLiteParameter = new SQLiteParameter("XCorrection", DbType.Int32);
                parameters.Add(XCorrection_SQLiteParameter);
                SQLiteParameter YCorrection_SQLiteParameter = new SQLiteParameter("YCorrection", DbType.Int32);
                parameters.Add(YCorrection_SQLiteParameter);
                SQLiteParameter ItemData_SQLiteParameter = new SQLiteParameter("ItemData", DbType.String, 65536);
                ItemData_SQLiteParameter.Value = "";
                parameters.Add(ItemData_SQLiteParameter);
                SQLiteParameter CellValue_SQLiteParameter = new SQLiteParameter("CellValue", DbType.String, 65536);
                CellValue_SQLiteParameter.Value = "";
                parameters.Add(CellValue_SQLiteParameter);
                SQLiteParameter P1_SQLiteParameter = new SQLiteParameter("P1", DbType.String, 250);
                P1_SQLiteParameter.Value = "";
                parameters.Add(P1_SQLiteParameter);
                SQLiteParameter P2_SQLiteParameter = new SQLiteParameter("P2", DbType.Int32);
                parameters.Add(P2_SQLiteParameter);
                SQLiteParameter IsUseText_SQLiteParameter = new SQLiteParameter("IsUseText", DbType.Boolean);
                parameters.Add(IsUseText_SQLiteParameter);
                SQLiteParameter Memo255_SQLiteParameter = new SQLiteParameter("Memo255", DbType.String, 250);
                Memo255_SQLiteParameter.Value = "";
                parameters.Add(Memo255_SQLiteParameter);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // 首先建立WorksheetID的关系表
                int oldWorksheetID;
                int newWorksheetID;
                string WorksheetName;
                // Maps each worksheet RID from dtWorksheets to the id returned for its newly
                // inserted copy.
                Dictionary<int, int> dicws = new();
                foreach (DataRow wsRow in dtWorksheets.Rows)
                {
                    // The value goes through ToString before conversion, so a DBNull RID becomes
                    // an empty string and Convert.ToInt32 throws a FormatException, which rolls
                    // everything back.
                    oldWorksheetID = Convert.ToInt32(wsRow["RID"].ToString());
                    WorksheetName = wsRow["WorksheetName"].ToString();
                    // Passes this method's connection and transaction, so the new worksheet rows
                    // commit or roll back together with the cell controls.
                    newWorksheetID = tWorksheetsAdd(tRowExcelRID, WorksheetName, connection, transaction);
                    // Dictionary.Add throws if dtWorksheets holds the same RID twice, and that
                    // aborts and rolls back the whole import.
                    dicws.Add(oldWorksheetID, newWorksheetID);
                }
                // 保存每一行数据
                foreach (DataRow drCellControl in dtCellControl.Rows)
                {
                    // Each cell-control row still points to its worksheet by the old id taken from
                    // the source data.
                    oldWorksheetID = Convert.ToInt32(drCellControl["WorksheetID"].ToString());
                    // A row whose WorksheetID has no entry in the map is skipped without any
                    // error.
                    if (dicws.ContainsKey(oldWorksheetID))
                    {
                        // Worked example: worksheets with RIDs 5 and 7 come back as 12 and 13. A
                        // control row with WorksheetID 7 is then stored with 13, and one with
                        // WorksheetID 9 is skipped.
                        WorksheetID_SQLiteParameter.Value = dicws[oldWorksheetID];
                        // The remaining columns are copied from the DataRow as they are, so a
                        // DBNull there is bound as a database NULL.
                        ControlNo_SQLiteParameter.Value = drCellControl["ControlNo"];
                        CellArea_SQLiteParameter.Value = drCellControl["CellArea"];
                        ControlType_SQLiteParameter.Value = drCellControl["ControlType"];
                        XCorrection_SQLiteParameter.Value = drCellControl["XCorrection"];
                        YCorrection_SQLiteParameter.Value = drCellControl["YCorrection"];
                        ItemData_SQLiteParameter.Value = drCellControl["ItemData"];
                        CellValue_SQLiteParameter.Value = drCellControl["CellValue"];
                        P1_SQLiteParameter.Value = drCellControl["P1"];
                        P2_SQLiteParameter.Value = drCellControl["P2"];
                        IsUseText_SQLiteParameter.Value = drCellControl["IsUseText"];
                        Memo255_SQLiteParameter.Value = drCellControl["Memo255"];
                        // Only the last insert's rows-affected count is kept in res.
                        res = command.ExecuteNonQuery();
                    }
                }
                // Commits the worksheet rows and the cell-control rows in one step.
                transaction.Commit();
                return res;
            }
            catch (Exception ex)
            {
                res = -1;
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 表tCellControlForExcelSheet下修改指定属性的数据的内容
        /// </summary>
        public static int tCellControlForExcelSheetUpdate(DecsDocFileManager decsDocFileManager, Entity.ESAnalysis.CellControlEntity cellControlEntity)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // The manager's BeginTransaction runs before the connection is opened, and the
                // finally block always ends it.
                decsDocFileManager.BeginTransaction(10 * 1000);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Overwrites seven columns of the single row chosen by RID. CellValue, P1, P2 and
                // ControlNo are not changed.
                command.CommandText = @"Update tCellControlForExcelSheet set CellArea=@CellArea,ControlType=@ControlType,XCorrection=@XCorrection,YCorrection=@YCorrection,ItemData=@ItemData,Memo255=@Memo255,IsUseText=@IsUseText where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter RID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                // The entity's RID picks the row to change and is not itself updated.
                RID_SQLiteParameter.Value = cellControlEntity.RID;
                parameters.Add(RID_SQLiteParameter);

                SQLiteParameter CellArea_SQLiteParameter = new SQLiteParameter("CellArea", DbType.String, 200);
                CellArea_SQLiteParameter.Value = cellControlEntity.CellArea;
                parameters.Add(CellArea_SQLiteParameter);

                SQLiteParameter ControlType_SQLiteParameter = new SQLiteParameter("ControlType", DbType.Int16);
                ControlType_SQLiteParameter.Value = cellControlEntity.ControlType;
                parameters.Add(ControlType_SQLiteParameter);

                SQLiteParameter XCorrection_SQLiteParameter = new SQLiteParameter("XCorrection", DbType.Int32);
                XCorrection_SQLiteParameter.Value = cellControlEntity.XCorrection;
                parameters.Add(XCorrection_SQLiteParameter);

                SQLiteParameter YCorrection_SQLiteParameter = new SQLiteParameter("YCorrection", DbType.Int32);
                YCorrection_SQLiteParameter.Value = cellControlEntity.YCorrection;
                parameters.Add(YCorrection_SQLiteParameter);

                SQLiteParameter ItemData_SQLiteParameter = new SQLiteParameter("ItemData", DbType.String, 200);
                ItemData_SQLiteParameter.Value = cellControlEntity.ItemData;
                parameters.Add(ItemData_SQLiteParameter);

                SQLiteParameter Memo255_SQLiteParameter = new SQLiteParameter("Memo255", DbType.String, 250);
                Memo255_SQLiteParameter.Value = cellControlEntity.Memo255;
                parameters.Add(Memo255_SQLiteParameter);

                SQLiteParameter IsUseText_SQLiteParameter = new SQLiteParameter("IsUseText", DbType.Int32);
                IsUseText_SQLiteParameter.Value = cellControlEntity.IsUseText;
                parameters.Add(IsUseText_SQLiteParameter);

                command.Connection = connection;
                // The local transaction variable is still null at this point, so the command is
                // not enlisted and the update commits on its own.
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // Returns the rows affected, which is 0 when no row has that RID.
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet下修改指定属性的数据的内容
        /// </summary>
        public static int tCellControlForExcelSheetUpdateItemData(DecsDocFileManager decsDocFileManager, int RID, string ItemData)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10 * 1000);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Changes only ItemData for one row, and the ItemData parameter has a size of
                // 2000.
                command.CommandText = @"Update tCellControlForExcelSheet set ItemData=@ItemData where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter RID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                RID_SQLiteParameter.Value = RID;
                parameters.Add(RID_SQLiteParameter);

                SQLiteParameter ItemData_SQLiteParameter = new SQLiteParameter("ItemData", DbType.String, 2000);
                ItemData_SQLiteParameter.Value = ItemData;
                parameters.Add(ItemData_SQLiteParameter);

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // Returns 0 when the RID matches no row.
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet下修改指定属性的数据的CellValue
        /// </summary>
        public static int tCellControlForExcelSheetUpdateCellValue(DecsDocFileManager decsDocFileManager, int RID, string CellValue)
        {
            // Set to -1 in the catch block before the exception is rethrown.
            int res = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10 * 1000);
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Changes only CellValue for one row, and the CellValue parameter has a size of
                // 500.
                command.CommandText = @"Update tCellControlForExcelSheet set CellValue=@CellValue where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter RID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                RID_SQLiteParameter.Value = RID;
                parameters.Add(RID_SQLiteParameter);
                SQLiteParameter CellValue_SQLiteParameter = new SQLiteParameter("CellValue", DbType.String, 500);
                CellValue_SQLiteParameter.Value = CellValue;
                parameters.Add(CellValue_SQLiteParameter);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                res = command.ExecuteNonQuery();
                // Detaches the command from the connection once the update has run.
                command.Connection = null;
                return res;
            }
            catch (Exception ex)
            {
                res = -1;
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                // Rethrows as a plain Exception that carries only the original message, so callers
                // see neither the original exception type nor its inner exception.
                throw (new Exception(ex.Message));
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet 下的CellArea
        /// </summary>
        public static void tCellControlForExcelSheetUpdate(DecsDocFileManager decsDocFileManager, Dictionary<int, string> dicRIDCellArea, Dictionary<int, string> dicRIDItemData)
        {
            // Nothing runs when dicRIDCellArea is empty, even if dicRIDItemData holds entries.
            if (dicRIDCellArea.Count > 0)
            {
                SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
                // Passes 20 * 1000, twice the value the single-row methods use. The call sits
                // outside the try block, so EndTransaction in finally runs only once this call has
                // returned.
                decsDocFileManager.BeginTransaction(20 * 1000);
                SQLiteTransaction transaction = null;
                try
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    // Both loops share this one transaction, so all CellArea and ItemData changes
                    // commit together or none do.
                    transaction = connection.BeginTransaction();
                    // Each dictionary key is a row RID and each value is the new CellArea for that
                    // row.
                    foreach (var item in dicRIDCellArea)
                    {
                        tCellControlForExcelSheetUpdateWithRID_CellArea(connection, transaction, item.Value, item.Key);
                    }
                    // ItemData updates run after all CellArea updates. For example, {3:"A1:B2"}
                    // together with {3:"x"} sets both columns on row 3 in the same commit.
                    foreach (var item in dicRIDItemData)
                    {
                        tCellControlForExcelSheetUpdateWithRID_ItemData(connection, transaction, item.Value, item.Key);
                    }
                    transaction.Commit();
                    transaction.Dispose();
                }
                catch (Exception ex)
                {
                    // Any helper failure reaches this catch block, which rolls back the changes
                    // already made in either loop before rethrowing.
                    if (transaction != null
                        && transaction.Connection != null)
                    {
                        transaction.Rollback();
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
        /// 表tCellControlForExcelSheet 下的CellArea
        /// </summary>
        private static int tCellControlForExcelSheetUpdateWithRID_CellArea(SQLiteConnection connection, SQLiteTransaction transaction, string CellArea, int RID)
        {
            // Returns the rows affected by one CellArea update. Commit and rollback are left to
            // the caller that owns the transaction.
            int res = -1;
            int Timeout = 30;
            try
            {
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = @"Update tCellControlForExcelSheet set CellArea=@CellArea where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter RID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                RID_SQLiteParameter.Value = RID;
                parameters.Add(RID_SQLiteParameter);
                SQLiteParameter CellArea_SQLiteParameter = new SQLiteParameter("CellArea", DbType.String, 200);
                CellArea_SQLiteParameter.Value = CellArea;
                parameters.Add(CellArea_SQLiteParameter);
                // The caller's connection is used as it is, so it must already be open.
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                res = command.ExecuteNonQuery();
                // Detaches the command once the update has run. The caller's connection and
                // transaction stay open for the next call.
                command.Connection = null;
                return res;
            }
            catch (Exception ex)
            {
                res = -1;
                throw ex;
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet 下的ItemData
        /// </summary>
        private static int tCellControlForExcelSheetUpdateWithRID_ItemData(SQLiteConnection connection, SQLiteTransaction transaction, string CellArea, int RID)
        {
            // Same pattern as the CellArea helper, but it writes the string argument into ItemData
            // with a parameter size of 200.
            int res = -1;
            int Timeout = 30;
            try
            {
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = @"Update tCellControlForExcelSheet set ItemData=@ItemData where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter RID_SQLiteParameter = new SQLiteParameter("RID", DbType.Int32);
                RID_SQLiteParameter.Value = RID;
                parameters.Add(RID_SQLiteParameter);
                SQLiteParameter CellArea_SQLiteParameter = new SQLiteParameter("ItemData", DbType.String, 200);
                CellArea_SQLiteParameter.Value = CellArea;
                parameters.Add(CellArea_SQLiteParameter);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                res = command.ExecuteNonQuery();
                command.Connection = null;
                return res;
            }
            catch (Exception ex)
            {
                res = -1;
                throw ex;
            }
        }
        /// <summary>
        /// 表tCellControlForExcelSheet下是否存在数据
        /// </summary>
        private static bool tCellControlForExcelSheetIsExists(SQLiteConnection connection, byte ColumnIndex, int NodeRID, int NodeType)
        {
            // Expects an open connection from the caller, because this method never opens one.
            int res = 0;
            SQLiteDataAdapter baseDataAdapter = new SQLiteDataAdapter();
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            // Counts the rows that match all three keys: NodeRID, ColumnIndex and NodeType.
            command.CommandText = @"select count(*) From tCellControlForExcelSheet where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and  NodeType=@NodeType";
            SQLiteParameterCollection parameters = command.Parameters;
            SQLiteParameter ColumnIndex_SQLiteParameter = new SQLiteParameter("ColumnIndex", DbType.Byte);
            ColumnIndex_SQLiteParameter.Value = ColumnIndex;
            parameters.Add(ColumnIndex_SQLiteParameter);
            SQLiteParameter NodeRID_SQLiteParameter = new SQLiteParameter("NodeRID", DbType.Int32);
            NodeRID_SQLiteParameter.Value = NodeRID;
            parameters.Add(NodeRID_SQLiteParameter);
            SQLiteParameter NodeType_SQLiteParameter = new SQLiteParameter("NodeType", DbType.Byte);
            NodeType_SQLiteParameter.Value = NodeType;
            parameters.Add(NodeType_SQLiteParameter);
            baseDataAdapter.SelectCommand = command;
            command.Connection = connection;
            object objResult = command.ExecuteScalar();
            if (objResult != System.DBNull.Value)
            {
                res = Convert.ToInt32(objResult);
            }
            // Returns true only when exactly one row matches. A count of 0 or of 2 or more gives
            // false.
            return (res == 1);
        }
        /// <summary>
        /// 获得指定记录的RID 
        /// </summary>
        public static int tCellControlForExcelSheetGetRID(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType)
        {
            // Returned unchanged when nothing matches, so 0 means no matching row.
            int res = 0;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                SQLiteDataAdapter baseDataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // MIN picks the lowest RID when several rows share the three keys. Over no rows it
                // yields NULL, which comes back as DBNull.
                command.CommandText = @"select Min(RID) From tCellControlForExcelSheet where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter NodeRID_SQLiteParameter = new SQLiteParameter("NodeRID", DbType.Int32);
                NodeRID_SQLiteParameter.Value = NodeRID;
                parameters.Add(NodeRID_SQLiteParameter);
                SQLiteParameter ColumnIndex_SQLiteParameter = new SQLiteParameter("ColumnIndex", DbType.Byte);
                ColumnIndex_SQLiteParameter.Value = ColumnIndex;
                parameters.Add(ColumnIndex_SQLiteParameter);
                SQLiteParameter NodeType_SQLiteParameter = new SQLiteParameter("NodeType", DbType.Byte);
                NodeType_SQLiteParameter.Value = NodeType;
                parameters.Add(NodeType_SQLiteParameter);
                baseDataAdapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // The connection is opened only after the command is fully built and only if it is
                // closed. This method does not call the manager's BeginTransaction.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                object objResult = command.ExecuteScalar();
                // For example, matching rows with RIDs 14 and 9 return 9, and no matching rows
                // return 0.
                if (objResult != System.DBNull.Value)
                {
                    res = Convert.ToInt32(objResult);
                }
                return res;
            }
            catch (Exception ex)
            {
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 表tCellControlForExcelSheet下删除指定NodeRID、ColumnIndex和NodeType的数据
        /// </summary>
        public static int tCellControlForExcelSheetDelete(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int Timeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10 * 1000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Removes every row that matches all three keys, not only the lowest RID that
                // tCellControlForExcelSheetGetRID would return.
                command.CommandText = @"Delete from tCellControlForExcelSheet where NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter NodeRID_SQLiteParameter = new SQLiteParameter("NodeRID", DbType.Int32);
                NodeRID_SQLiteParameter.Value = NodeRID;
                parameters.Add(NodeRID_SQLiteParameter);
                SQLiteParameter ColumnIndex_SQLiteParameter = new SQLiteParameter("ColumnIndex", DbType.Byte);
                ColumnIndex_SQLiteParameter.Value = ColumnIndex;
                parameters.Add(ColumnIndex_SQLiteParameter);
                SQLiteParameter NodeType_SQLiteParameter = new SQLiteParameter("NodeType", DbType.Byte);
                NodeType_SQLiteParameter.Value = NodeType;
                parameters.Add(NodeType_SQLiteParameter);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                command.CommandTimeout = Timeout;
                // Opens the connection after the command is built, and only if it is closed.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                // Returns how many rows were deleted, which is 0 when none matched.
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (transaction != null
                    && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Ends the manager's transaction that was started at the top of this method.
                decsDocFileManager.EndTransaction();
            }
        }
    }
}
