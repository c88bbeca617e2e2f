/*
 * Static SQLite data-access routines for the tTreeDocument table (reordering siblings, moving,
 * deleting, updating the memo and DataSQL text, selecting rows), plus pool clearing, raw SQL
 * execution, VACUUM and database password changes. Most methods take a connection from
 * DecsDocFileManager.GetNewDbConnection, open it if it is closed, set a 30-second command timeout
 * and run one command. Methods that change data through the manager call BeginTransaction on it
 * first and EndTransaction in a finally block, so the pair always matches even when a statement
 * throws. Methods that take a raw SQLiteConnection leave opening, transactions and commit to the
 * caller. The two multi-row writes (swapping two display sorts, deleting a list of nodes) begin a
 * SQLiteTransaction on the connection, commit after the last statement and roll back in the catch
 * before rethrowing.
 */
using Solrerex.Data.Entity.ESAnalysis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    /// <summary>
    /// 数据库访问类:LTAnalysisDAL
    /// </summary>
    public partial class LTAnalysisDAL
    {

        #region tTreeDocument

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static int tTreeDocumentDeleteToGarbageWithRID(SQLiteConnection connection, Int32 RID, DateTime ModifyDate, Int32 GarbageNodeID)
        {
            // Thirty seconds is the command timeout used by every routine here that sets one.
            int commandTimeout = 30;

            #region SQL

            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            // The row is not removed: its ParentID becomes GarbageNodeID, which is formatted into
            // the SQL text as an integer, while RID and ModifyDate are bound as parameters. The
            // return value is the affected-row count, so 0 means no row has that RID.
            command.CommandText = "Update tTreeDocument Set ParentID=" + GarbageNodeID.ToString() + ",ModifyDate=@ModifyDate where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
            command.Parameters.Add(new SQLiteParameter("@ModifyDate", DbType.DateTime) { Value = ModifyDate });
            command.Connection = connection;

            // The assignment happens only when the value differs, but either way the command ends
            // up with the 30-second timeout.
            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }
            // The connection is opened only when closed and is never closed here, so the caller
            // owns its lifetime and an already open connection, with any transaction on it, is
            // reused as is.
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            return command.ExecuteNonQuery();

            #endregion
        }
        /// <summary>
        /// 修改一条数据的显示顺序
        /// </summary>
        public static int tTreeDocumentUpdateDisplaySortWithRID(SQLiteConnection connection, Int32 RID, Int32 DisplaySort)
        {
            int commandTimeout = 30;

            #region SQL

            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "Update tTreeDocument Set DisplaySort=@DisplaySort where RID=@RID";
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
            SQLiteParameter displaySortParameter = new SQLiteParameter("DisplaySort", DbType.Int32);
            // int.MaxValue is stored as 0; for example, DisplaySort = 2147483647 writes 0, while
            // any other value, such as 5, is written unchanged.
            if (DisplaySort == int.MaxValue)
            {
                DisplaySort = 0;
            }
            displaySortParameter.Value = DisplaySort;
            command.Parameters.Add(displaySortParameter);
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

            #endregion
        }
        /// <summary>
        /// Swaps the positions of two rows: RID1 gets DisplaySort2 and RID2 gets DisplaySort1, with
        /// int.MaxValue mapped to 0 as in the single-row update. The return value is the row count
        /// of the second update only, so 1 means RID2 existed, whatever happened to RID1.
        /// </summary>
        public static int tTreeDocumentUpdateExchangeDisplaySort(DecsDocFileManager decsDocFileManager, Int32 RID1, Int32 DisplaySort1, Int32 RID2, Int32 DisplaySort2)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // The manager's BeginTransaction comes before any database work, and the finally
                // block's EndTransaction runs whether the swap commits or throws.
                decsDocFileManager.BeginTransaction(10000);

                //在一个事务内
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The transaction is begun before either update, so Commit applies both together
                // and the catch block rolls back both if the second one fails.
                transaction = connection.BeginTransaction();

                #region SQL
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set  DisplaySort=@DisplaySort where RID=@RID";
                // A single command is reused for both updates: the parameters are created once,
                // and their values are reassigned before each ExecuteNonQuery.
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32));
                command.Parameters.Add(new SQLiteParameter("DisplaySort", DbType.Int32));
                command.Connection = connection;

                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                // Example: RID1 = 5 with sort 1 and RID2 = 9 with sort 3; the first update gives
                // row 5 sort 3, and the second gives row 9 sort 1.
                command.Parameters["RID"].Value = RID1;
                if (DisplaySort2 == int.MaxValue)
                {
                    DisplaySort2 = 0;
                }
                command.Parameters["DisplaySort"].Value = DisplaySort2;
                command.ExecuteNonQuery();

                command.Parameters["RID"].Value = RID2;
                if (DisplaySort1 == int.MaxValue)
                {
                    DisplaySort1 = 0;
                }
                command.Parameters["DisplaySort"].Value = DisplaySort1;
                int rtn = command.ExecuteNonQuery();

                //提交事务
                transaction.Commit();
                return rtn;

                #endregion
            }
            catch (Exception ex)
            {
                // A rollback happens only if a transaction was begun and still has its connection;
                // if the failure came before BeginTransaction, nothing is rolled back, and the
                // exception is rethrown either way.
                if (transaction != null && transaction.Connection != null)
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
        ///更新d所有相同父节点指定了大于等于DisplaySort值的节点的DisplaySort值，加上addValue值。
        /// </summary>
        public static int tTreeDocumentUpdateNextNodeDisplaySort(DecsDocFileManager decsDocFileManager, Object DisplaySort, Object ParentID, Object addValue)
        {
            // Shifts siblings: every row under ParentID whose DisplaySort is at or above the given
            // value gets addValue added. For example, with ParentID 4, DisplaySort 3 and addValue
            // 1, sorts 3, 4 and 7 become 4, 5 and 8, while sorts 1 and 2 stay put, leaving slot 3
            // free. The result is the number of rows shifted.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                #region SQL
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Update tTreeDocument Set DisplaySort=DisplaySort+@AddValue where ParentID=@ParentID and DisplaySort>=@DisplaySort";
                // The arguments arrive as object and are bound as they are, so the caller must
                // pass values SQLite can compare with the stored integers.
                command.Parameters.Add(new SQLiteParameter("@DisplaySort", DbType.Int32) { Value = DisplaySort });
                command.Parameters.Add(new SQLiteParameter("@ParentID", DbType.Int32) { Value = ParentID });
                // AddValue is declared as Int16, while DisplaySort and ParentID are declared as
                // Int32.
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
                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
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
        /// 删除多条数据
        /// </summary>
        public static int tTreeDocumentDelete(DecsDocFileManager decsDocFileManager, List<Int32> subNodeRIDs, bool IsNavigation)
        {
            // An empty list returns -1 without touching the manager or the database; otherwise the
            // result is the list's count after commit, not a count of deleted rows.
            int rtn = -1;
            if (subNodeRIDs.Count < 1)
            {
                return rtn;
            }
            // Here the manager's BeginTransaction runs before the connection is obtained, and the
            // finally block below pairs it with EndTransaction.
            decsDocFileManager.BeginTransaction(100000);
            #region SQL
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                transaction = connection.BeginTransaction();
                string fieldName = "NodeRID";
                string viewName = "tRowExcel";
                // Whether tRowExcel has a NodeRID column is checked once per call, and the answer
                // is passed to the private overload as isNoInDiagramDocument, which decides
                // whether related tRowExcel and tCellControlForExcelSheet rows are deleted too.
                bool isRowExcelTable = IsTableExistsColumn(decsDocFileManager, viewName, fieldName);

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select RGUID From tTreeDocument where RID=@RID limit 1";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32));
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = command;
                command.Connection = connection;
                foreach (Int32 subNodeRID in subNodeRIDs)
                {
                    command.Parameters["RID"].Value = subNodeRID;
                    // Each RID goes to the private overload on the same connection and
                    // transaction, so a failure on any entry rolls back every earlier one. Only
                    // the listed RIDs are handled, with no recursion into children, so child nodes
                    // must be in the list themselves.
                    tTreeDocumentDelete(subNodeRID, connection, transaction, commandTimeout, IsNavigation, isRowExcelTable);
                }
                // The commit happens only after every RID in the list has been processed without
                // an exception.
                transaction.Commit();
                rtn = subNodeRIDs.Count;
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            #endregion
            return rtn;
        }


        /// <summary>
        /// Sets the Memo255 column of the row with the given RID, with the string parameter
        /// declared at size 250. The result is the affected-row count, which is 0 for an unknown
        /// RID.
        /// </summary>
        public static int tTreeDocumentUpdateMemoWithRID(DecsDocFileManager decsDocFileManager, Object Memo255, Object RID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                #region SQL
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
                return command.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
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
        /// Sets the DataSQL column of the row with the given RID, with the string parameter
        /// declared at size 2048. The result is the affected-row count, which is 0 for an unknown
        /// RID.
        /// </summary>
        public static int tTreeDocumentUpdateDataSQLWithRID(DecsDocFileManager decsDocFileManager, Object DataSQL, Object RID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                #region SQL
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
                return command.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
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
        /// 删除一条数据
        /// </summary>
        private static void tTreeDocumentDelete(Int32 RID, SQLiteConnection connection, SQLiteTransaction transaction, Int32 commandTimeout, bool IsNavigation, bool isNoInDiagramDocument)
        {

            #region SQL

            // The statement is chosen by the flags. IsNavigation takes priority: it only moves the
            // row to ParentID 2147483640 and deletes nothing. Otherwise, a true
            // isNoInDiagramDocument deletes the tree row plus the matching tRowExcel and
            // tCellControlForExcelSheet rows, and a false one deletes only the tree row. No row
            // count is returned.
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            if (IsNavigation)
            {
                command.CommandText = "Update tTreeDocument set ParentID=2147483640 where RID=@RID";
            }
            else
            {
                if (isNoInDiagramDocument)
                {
                    // The three semicolon-separated statements run in order and share the single
                    // @RID parameter: the tRowExcel rows are matched on NodeRID and the cell rows
                    // on tRowExcelRID.
                    command.CommandText = "Delete from tTreeDocument where RID=@RID;" +
                   "Delete from tRowExcel where NodeRID=@RID;" +
                   "Delete from tCellControlForExcelSheet where tRowExcelRID=@RID";
                }
                else
                {
                    command.CommandText = "Delete from tTreeDocument where RID=@RID";

                }
            }
            command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

            command.Connection = connection;

            // Attaching the caller's transaction ties this statement to the caller's Commit or
            // Rollback, which is what lets a batch delete undo all of its rows at once.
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

            #endregion
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static int tTreeDocumentDeleteForDiagramDeleted(Int32 RID, SQLiteConnection connection, SQLiteTransaction transaction)
        {

            // The caller's connection must already be open, because there is no Open call here.
            // The tree row and its tRowMemo rows (NodeRID = RID) are deleted in one command text,
            // and commit or rollback is left to the caller's transaction.
            int commandTimeout = 30;
            try
            {
                #region SQL

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "Delete from tTreeDocument where RID=@RID;" +
                    "Delete from tRowMemo where NodeRID=@RID;";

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
                // The result is the affected-row count that ExecuteNonQuery reports for the
                // combined two-statement text.
                return command.ExecuteNonQuery();

                #endregion
            }
            catch (Exception ex)
            {
                // The exception is rethrown without a rollback, because the transaction belongs to
                // the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 得到符合单一条件的数据表
        /// </summary>
        public static DataTable tTreeDocumentSelect(DecsDocFileManager decsDocFileManager, int FolderType, string SQL0)
        {
            // Runs the caller's SQL0 text exactly as given and returns every row it selects in a
            // new DataTable.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                #region SQL

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = SQL0;

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = command;
                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                DataTable dataTable = new DataTable();
                // Fill opens a closed connection itself and closes it again afterwards, which is
                // why this method has no explicit Open; a connection that is already open is left
                // open.
                da.Fill(dataTable);
                return dataTable;

                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
        }
        /// <summary>
        /// 得到符合单一条件的数据表
        /// </summary>
        public static DataTable tTreeDocumentSelectWithRID(DecsDocFileManager decsDocFileManager, int RID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                #region SQL

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // An unknown RID yields an empty table, not null, so callers should check
                // Rows.Count.
                command.CommandText = "select * From tTreeDocument where RID=@RID";
                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = command;
                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                return dataTable;

                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
        }
        /// <summary>
        /// 得到符合单一条件的数据表
        /// </summary>
        public static DataTable tTreeDocumentSelectWithDisplaySort(DecsDocFileManager decsDocFileManager, int DisplaySort, Object ParentID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                #region SQL

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Uses the same ParentID and DisplaySort filter as
                // tTreeDocumentUpdateNextNodeDisplaySort, so it lists exactly the rows that a
                // shift with the same arguments would move. There is no ORDER BY, so rows come
                // back in whatever order SQLite produces.
                command.CommandText = "select RID,DisplaySort From tTreeDocument where  ParentID=@ParentID and DisplaySort>=@DisplaySort";
                command.Parameters.Add(new SQLiteParameter("DisplaySort", DbType.Int32) { Value = DisplaySort });
                command.Parameters.Add(new SQLiteParameter("@ParentID", DbType.Int32) { Value = ParentID });
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = command;
                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                return dataTable;

                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 得到符合单一条件的数据表
        /// </summary>
        public static DataTable tTreeDocumentSelectMemoAndSQLWithRID(DecsDocFileManager decsDocFileManager, int RID)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                #region SQL

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Only the DataSQL and Memo255 columns are read, matching the two single-column
                // update methods above.
                command.CommandText = "select DataSQL,Memo255 From tTreeDocument where RID=@RID";

                command.Parameters.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = command;
                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                return dataTable;

                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public static int tTreeDocumentChangeSQL(DecsDocFileManager decsDocFileManager, string DataSQL, string strWhere)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                #region SQL

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Overwrites DataSQL on every row whose current DataSql contains strWhere
                // anywhere. For example, strWhere "abc" becomes the pattern "%abc%". A % or _
                // inside strWhere also acts as a wildcard, and SQLite's default LIKE ignores case
                // for ASCII letters.
                command.CommandText = "Update tTreeDocument Set DataSQL=@DataSQL " + " Where DataSql like @WherePattern";
                command.Parameters.Add(new SQLiteParameter("DataSQL", DbType.String, 2048) { Value = DataSQL });
                command.Parameters.Add(new SQLiteParameter("@WherePattern", DbType.String) { Value = "%" + strWhere + "%" });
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
                // The result is the number of rows whose DataSQL was replaced.
                return command.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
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
        #endregion tTreeDocument

        /// <summary>
        /// 清空连接池
        /// </summary>
        public static void ClearAllPools()
        {
            // Clears every connection pool in the process, not just the one for this manager's
            // database.
            SQLiteConnection.ClearAllPools();
        }
        /// <summary>
        /// 清空当前连接池
        /// </summary>
        public static void ClearPool(DecsDocFileManager decsDocFileManager)
        {
            try
            {
                // The manager's BeginTransaction and EndTransaction also bracket pool clearing,
                // with EndTransaction in finally.
                decsDocFileManager.BeginTransaction(-1);

                // The connection is used only to identify its pool and is never opened.
                SQLiteConnection productConnection = decsDocFileManager.GetNewDbConnection();
                SQLiteConnection.ClearPool(productConnection);
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// 执行查询SQL语句，返回数据表
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>数据表</returns>
        public static DataTable ExcuteTableSql(DecsDocFileManager decsDocFileManager, string sql)
        {
            // This path has no manager bracketing and sets no timeout; Fill opens the connection
            // if it is closed and closes it afterwards.
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = decsDocFileManager.GetNewDbConnection();
            command.CommandType = CommandType.Text;
            command.CommandText = sql;
            da.SelectCommand = command;

            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public static void ExecuteNonQuery(DecsDocFileManager decsDocFileManager, string sql)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            try
            {
                // The manager's BeginTransaction brackets the caller's arbitrary SQL, and
                // EndTransaction in finally runs even if the statement throws.
                decsDocFileManager.BeginTransaction(100000);

                cmd.Connection = decsDocFileManager.GetNewDbConnection();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;

                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }
                // The affected-row count is discarded, and the connection opened here is left
                // open.
                cmd.ExecuteNonQuery();

            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        public static void VACUUM(DecsDocFileManager decsDocFileManager)
        {
            // Going through ExecuteNonQuery gives VACUUM the same manager bracketing; in SQLite,
            // VACUUM rebuilds the whole database file.
            ExecuteNonQuery(decsDocFileManager, "VACUUM");
        }

        /// <summary>
        /// 在指定连接上执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static void ExecuteNonQueryWithTransaction(string sql, System.Data.Common.DbConnection connection)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            // The cast throws InvalidCastException for any DbConnection that is not a
            // SQLiteConnection, and the connection must already be open because nothing opens it
            // here.
            cmd.Connection = (SQLiteConnection)connection;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();

        }

        #region 加密
        /// <summary>
        /// Opens the manager's connection and calls System.Data.SQLite's ChangePassword with
        /// HashPassword, which re-keys the open database. The method returns true on success; any
        /// failure surfaces as an exception, never as false.
        /// </summary>
        public static bool AddEncrypt(DecsDocFileManager decsDocFileManager, string HashPassword)
        {
            bool rtn = false;
            SQLiteConnection productConnection = decsDocFileManager.GetNewDbConnection();
            try
            {
                decsDocFileManager.BeginTransaction(-1);

                if (productConnection.State == System.Data.ConnectionState.Closed)
                {
                    productConnection.Open();
                }
                // ChangePassword works on an open connection, which is why the Open guard comes
                // immediately before it.
                productConnection.ChangePassword(HashPassword);
                rtn = true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            return rtn;
        }
        /// <summary>
        /// Re-keys the open database with NewHashPassword like AddEncrypt, then clears this
        /// connection's pool so that pooled connections opened before the change are not handed out
        /// again.
        /// </summary>
        public static bool ChangeEncrypt(DecsDocFileManager decsDocFileManager, string NewHashPassword)
        {
            bool rtn = false;
            SQLiteConnection productConnection = decsDocFileManager.GetNewDbConnection();
            try
            {
                decsDocFileManager.BeginTransaction(-1);

                if (productConnection.State == System.Data.ConnectionState.Closed)
                {
                    productConnection.Open();
                }
                productConnection.ChangePassword(NewHashPassword);

                // ClearPool runs only after ChangePassword has succeeded; if ChangePassword
                // throws, the pool is left as it was.
                SQLiteConnection.ClearPool(productConnection);
                rtn = true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            return rtn;
        }
        /// <summary>
        /// Relies on the manager's connection already being able to open the database; it then
        /// calls ChangePassword with an empty string and clears this connection's pool.
        /// </summary>
        public static bool RemoveEncrypt(DecsDocFileManager decsDocFileManager)
        {
            bool rtn = false;
            SQLiteConnection productConnection = decsDocFileManager.GetNewDbConnection();
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                if (productConnection.State == System.Data.ConnectionState.Closed)
                {
                    productConnection.Open();
                }
                productConnection.ChangePassword("");

                SQLiteConnection.ClearPool(productConnection);
                rtn = true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            return rtn;
        }
        /// <summary>
        /// SetPassword supplies HashPassword before the Open guard, so the key is set before the
        /// connection is opened. Unlike the one-argument overload, no ClearPool follows the
        /// ChangePassword call.
        /// </summary>
        public static bool RemoveEncrypt(DecsDocFileManager decsDocFileManager, string HashPassword)
        {
            bool rtn = false;
            SQLiteConnection productConnection = decsDocFileManager.GetNewDbConnection();
            try
            {
                decsDocFileManager.BeginTransaction(-1);
                // This call has to precede Open to take effect, which is why it comes before the
                // closed-state check instead of after it.
                productConnection.SetPassword(HashPassword);
                if (productConnection.State == System.Data.ConnectionState.Closed)
                {
                    productConnection.Open();
                }
                productConnection.ChangePassword("");
                rtn = true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
            return rtn;
        }
        #endregion 加密    
    }
}
