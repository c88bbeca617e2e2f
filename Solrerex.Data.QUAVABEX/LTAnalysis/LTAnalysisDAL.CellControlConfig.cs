/*
 * Reads and writes two SQLite tables, tCellControl and tConfig, each scoped by a tree root id
 * (column D1 in tCellControl, TreeExcelRootID in tConfig), and reads single keys from tConfig2.
 * Each public method gets its connection from the DecsDocFileManager passed in, builds a
 * parameterized command with a 30-second timeout and runs it. The two list reads,
 * tCellControlSelect and tConfigSelectAllKey, seed a root that has no rows yet. They copy the rows
 * stored under root 0 into it inside one SQLite transaction, then read again. Every writing method
 * brackets its work with decsDocFileManager.BeginTransaction(10000) and an EndTransaction call in
 * finally, and tConfigUpdate picks UPDATE or INSERT after a count query on the same connection.
 */
using System;
using System.Data;

using Solrerex.Data.Entity.ESAnalysis;

using Solrerex.EvneVan.Utility;

using System.Data.SQLite;
using System.Data.Common;
using System.Linq.Expressions;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    /// <summary>
    /// LTAnalysisDAL 软件库
    /// 包含：
    ///tCellControlDelete,  tCellControl删除数据
    ///tCellControlSelect,  tCellControl查询对话框所有数据
    ///tCellControlSelectOne,  tCellControl查询对话框第一列数据
    ///tCellControlGetRID,  tCellControl获取删除的RID
    ///tConfigSelectAllKey  tConfig码表读取
    ///tConfigSelectValueWithKey  tConfig打开时加载
    ///tConfigUpdate，  tConfig码表更新（有EXITS）
    /// </summary>
    public partial class LTAnalysisDAL
    {
        #region //表内带D列的方法	
        /// <summary>
        /// Returns the smallest RID among tCellControl rows matching root, node, column and node
        /// type, or 0 when none match. MIN over an empty set still yields one row holding NULL,
        /// which ExecuteScalar hands back as DBNull.Value, so the check below leaves aRID at 0.
        /// </summary>
        public static int tCellControlGetRID(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType, int TreeExcelRootID)
        {
            int aRID = 0;
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            // Timeout in seconds; every command in this class is given the same 30.
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                // D1 is the column holding the tree root id in tCellControl; the copy routine
                // below overwrites exactly this column when seeding a root from root 0.
                selectCommand.CommandText = @"select Min(RID) From tCellControl where D1=@TreeExcelRootID and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                selectCommand.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                selectCommand.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                selectCommand.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                adapter.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                // ExecuteScalar needs an open connection, unlike the adapter Fill used by the
                // table reads, so a closed connection is opened here first.
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }
                var obj = selectCommand.ExecuteScalar();
                if (obj != DBNull.Value)
                {
                    aRID = Convert.ToInt32(obj);
                }

                return aRID;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every tCellControl row matching all four keys and returns how many were removed,
        /// so 0 means nothing matched. The delete sits between BeginTransaction(10000) and the
        /// EndTransaction in finally.
        /// </summary>
        public static int tCellControlDelete(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType, int TreeExcelRootID)
        {
            var Connection = decsDocFileManager.GetNewDbConnection();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand Command = new SQLiteCommand();
                Command.CommandType = System.Data.CommandType.Text;
                Command.CommandText = @"Delete from tCellControl where D1=@TreeExcelRootID and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType";
                Command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                Command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                Command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                Command.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                Command.Connection = Connection;
                if (null != sqlTrans)
                {
                    Command.Transaction = sqlTrans;
                }
                if (Command.CommandTimeout != nCommandTimeout)
                {
                    Command.CommandTimeout = nCommandTimeout;
                }

                // ExecuteNonQuery needs an open connection, so a closed one is opened before
                // running the delete.
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs whether the delete succeeds or throws, so each BeginTransaction(10000) call
                // made above is always matched by this call.
                decsDocFileManager.EndTransaction();
            }

        }

        /// <summary>
        /// Returns the cell-control rows for a root, seeding them from root 0 on first use. For
        /// example, asking for root 5 when no row has D1=5 while root 0 holds 3 rows copies those 3
        /// rows with D1 set to 5, reads again and returns 3 rows. A root id of 0 or less, or an
        /// empty root 0, returns the first result unchanged, which may be an empty table.
        /// </summary>
        public static DataTable tCellControlSelect(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
        {
            DataTable dt = tCellControlSelect0(decsDocFileManager, TreeExcelRootID);
            if (dt.Rows.Count == 0 && TreeExcelRootID > 0)
            {
                DataTable ConfigDT0 = tCellControlSelect0(decsDocFileManager, 0);
                if (ConfigDT0.Rows.Count > 0)
                {
                    CopyCellControl0ToTreeExcelRootID(decsDocFileManager, ConfigDT0, TreeExcelRootID);
                    // Read again rather than returning ConfigDT0, so the caller gets the rows now
                    // stored under TreeExcelRootID and not the root-0 rows they were copied from.
                    dt = tCellControlSelect0(decsDocFileManager, TreeExcelRootID);
                }
            }
            return dt;
        }

        /// <summary>
        /// Inserts one copy of each row of dt into tCellControl with D1 replaced by
        /// TreeExcelRootID. All inserts run in one SQLite transaction, so either every row is
        /// stored or, on error, none are. dt must contain every column the loop reads by name;
        /// tCellControlSelect passes the result of tCellControlSelect0 for root 0.
        /// </summary>
        private static void CopyCellControl0ToTreeExcelRootID(DecsDocFileManager decsDocFileManager, DataTable dt, int TreeExcelRootID)
        {

            var Connection = decsDocFileManager.GetNewDbConnection();

            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                // Paired with the EndTransaction call in finally, so the manager call is closed
                // even when an insert fails.
                decsDocFileManager.BeginTransaction(10000);
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }
                // BeginTransaction needs an open connection, which is why it follows the Open
                // check; all inserts below are bound to this transaction.
                sqlTrans = Connection.BeginTransaction();

                SQLiteCommand Command = new SQLiteCommand();
                Command.CommandType = System.Data.CommandType.Text;
                // RID is not in the column list, so the copies do not take over the source rows'
                // RID values.
                Command.CommandText = @"Insert into tCellControl(ColumnIndex,NodeRID,ControlType,BaseControlType,NodeType,ShowType,ItemContent,D1,S1,ControlName,Memo255,Column1Name,Column1Value,Column2Name,Column2Value) Values (@ColumnIndex,@NodeRID,@ControlType,@BaseControlType,@NodeType,@ShowType,@ItemContent,@D1,@S1,@ControlName,@Memo255,@Column1Name,@Column1Value,@Column2Name,@Column2Value)";
                // Parameters are declared once without values and refilled for each row below; the
                // names used in the loop's lookups must match these exactly.
                Command.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte));
                Command.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32));
                Command.Parameters.Add(new SQLiteParameter("ControlType", DbType.Int16));
                Command.Parameters.Add(new SQLiteParameter("BaseControlType", DbType.Int16));
                Command.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte));
                Command.Parameters.Add(new SQLiteParameter("ShowType", DbType.Byte));
                Command.Parameters.Add(new SQLiteParameter("ItemContent", DbType.String, 200));
                Command.Parameters.Add(new SQLiteParameter("D1", DbType.Int32));
                Command.Parameters.Add(new SQLiteParameter("S1", DbType.String, 50));
                Command.Parameters.Add(new SQLiteParameter("ControlName", DbType.String, 20));
                Command.Parameters.Add(new SQLiteParameter("Memo255", DbType.String, 250));
                Command.Parameters.Add(new SQLiteParameter("Column1Name", DbType.String, 1));
                Command.Parameters.Add(new SQLiteParameter("Column1Value", DbType.String, 20));
                Command.Parameters.Add(new SQLiteParameter("Column2Name", DbType.String, 1));
                Command.Parameters.Add(new SQLiteParameter("Column2Value", DbType.String, 20));

                Command.Connection = Connection;
                if (null != sqlTrans)
                {
                    Command.Transaction = sqlTrans;
                }
                if (Command.CommandTimeout != nCommandTimeout)
                {
                    Command.CommandTimeout = nCommandTimeout;
                }
                // The same command object is reused for every row; only the parameter values
                // change between executions.
                foreach (DataRow dr in dt.Rows)
                {
                    Command.Parameters["ColumnIndex"].Value = dr["ColumnIndex"];
                    Command.Parameters["NodeRID"].Value = dr["NodeRID"];
                    Command.Parameters["ControlType"].Value = dr["ControlType"];
                    Command.Parameters["BaseControlType"].Value = dr["BaseControlType"];
                    Command.Parameters["NodeType"].Value = dr["NodeType"];
                    Command.Parameters["ShowType"].Value = dr["ShowType"];
                    Command.Parameters["ItemContent"].Value = dr["ItemContent"];
                    // D1 is the only column not taken from the source row; it is set to the target
                    // root so the copies belong to it.
                    Command.Parameters["D1"].Value = TreeExcelRootID;
                    Command.Parameters["S1"].Value = dr["S1"];
                    Command.Parameters["ControlName"].Value = dr["ControlName"];
                    Command.Parameters["Memo255"].Value = dr["Memo255"];
                    Command.Parameters["Column1Name"].Value = dr["Column1Name"];
                    Command.Parameters["Column1Value"].Value = dr["Column1Value"];
                    Command.Parameters["Column2Name"].Value = dr["Column2Name"];
                    Command.Parameters["Column2Value"].Value = dr["Column2Value"];

                    Command.ExecuteNonQuery();
                }

                // Commit happens only after every row is inserted; an exception inside the loop
                // skips it and reaches the rollback below.
                sqlTrans.Commit();

            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    // Undoes the rows inserted before the failure, then the exception is rethrown
                    // to the caller.
                    sqlTrans.Rollback();
                }
                throw ex;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Reads the tCellControl rows for one root with the query text in mString2023_06, binding
        /// only TreeExcelRootID. DataAdapter.Fill opens a closed connection itself and closes it
        /// again afterwards, so no Open call is needed. Its result for root 0 feeds
        /// CopyCellControl0ToTreeExcelRootID, which reads named columns from each row.
        /// </summary>
        private static DataTable tCellControlSelect0(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
        {
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                selectCommand.CommandText = mString2023_06;
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                SQLiteDataAdapter adapter2 = new SQLiteDataAdapter();
                adapter2.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                // When nothing matches, the table is returned empty, which is what
                // tCellControlSelect tests to decide whether to seed.
                DataTable dt = new System.Data.DataTable("T0");
                adapter2.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Returns a table holding at most one tCellControl row matching all four keys, or an empty
        /// table when none match. With LIMIT 1 and no ORDER BY, the query does not fix which row
        /// comes back if several match.
        /// </summary>
        public static DataTable tCellControlSelectOne(DecsDocFileManager decsDocFileManager, int NodeRID, int ColumnIndex, int NodeType, int TreeExcelRootID)
        {
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                // NodeRID, ColumnIndex and NodeType act only as filters and are not among the
                // selected columns.
                selectCommand.CommandText = @"select RID,ControlType,BaseControlType,ShowType,ItemContent,D1,S1,ControlName,Memo255,Column1Name,Column1Value,Column2Name,Column2Value From tCellControl where D1=@TreeExcelRootID and NodeRID=@NodeRID and ColumnIndex=@ColumnIndex and NodeType=@NodeType limit 1";
                selectCommand.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                selectCommand.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                selectCommand.Parameters.Add(new SQLiteParameter("NodeType", DbType.Byte) { Value = NodeType });
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                SQLiteDataAdapter adapter2 = new SQLiteDataAdapter();
                adapter2.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                DataTable dt = new System.Data.DataTable("T0");
                adapter2.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Overload taking ColumnIndex before NodeRID and no NodeType. It returns the RID of one
        /// row matching root, column and node, whatever its NodeType, or 0 when there is none. Mind
        /// the argument order, which differs from the four-key overload.
        /// </summary>
        public static int tCellControlGetRID(DecsDocFileManager decsDocFileManager, int ColumnIndex, int NodeRID, int TreeExcelRootID)
        {
            int aRID = 0;
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                selectCommand.CommandText = @"select RID From tCellControl where D1=@TreeExcelRootID and ColumnIndex=@ColumnIndex and NodeRID=@NodeRID limit 1";
                selectCommand.Parameters.Add(new SQLiteParameter("ColumnIndex", DbType.Byte) { Value = ColumnIndex });
                selectCommand.Parameters.Add(new SQLiteParameter("NodeRID", DbType.Int32) { Value = NodeRID });
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                SQLiteDataAdapter adapter2 = new SQLiteDataAdapter();
                adapter2.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                DataTable dt = new System.Data.DataTable("T0");
                adapter2.Fill(dt);
                // LIMIT 1 keeps the count at 0 or 1; with no row aRID stays 0.
                if (dt.Rows.Count == 1)
                {
                    aRID = Convert.ToInt32(dt.Rows[0][0]);
                }

                return aRID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
			//tConfigSelectAllKey  tConfig码表读取
        public static DataTable tConfigSelectAllKey(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
        {
            // Same seed-on-first-read scheme as tCellControlSelect, applied to tConfig. A positive
            // root with no keys gets a copy of root 0's VKey and KValue pairs, and the table is
            // then read again. Root 0 itself, or a negative id, never triggers a copy.
            DataTable dt = tConfigSelectAllKey0(decsDocFileManager, TreeExcelRootID);
            if(dt.Rows.Count == 0 && TreeExcelRootID > 0)
            {
                DataTable ConfigDT0 = tConfigSelectAllKey0(decsDocFileManager, 0);
                if (ConfigDT0.Rows.Count > 0)
                {
                    CopytConfigToTreeExcelRootID(decsDocFileManager, ConfigDT0, TreeExcelRootID);
                    dt = tConfigSelectAllKey0(decsDocFileManager, TreeExcelRootID);
                }
            }
            return dt;

        }

        /// <summary>
        /// Returns the VKey and KValue columns of every tConfig row for the root, in a table named
        /// T0. An empty table means the root has no keys yet; Fill takes care of opening the
        /// connection.
        /// </summary>
        private static DataTable tConfigSelectAllKey0(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
        {
            DataTable aDataTable = null;
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                selectCommand.CommandText = @"select VKey,KValue From tConfig where TreeExcelRootID=@TreeExcelRootID";
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                SQLiteDataAdapter adapter2 = new SQLiteDataAdapter();
                adapter2.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                aDataTable = new System.Data.DataTable("T0");
                adapter2.Fill(aDataTable);
                return aDataTable;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }
        /// <summary>
        /// Copies each VKey and KValue pair of dt into tConfig under TreeExcelRootID inside one
        /// SQLite transaction, committing only after every insert has run. dt must have VKey and
        /// KValue columns, as the table from tConfigSelectAllKey0 does.
        /// </summary>
        private static void CopytConfigToTreeExcelRootID(DecsDocFileManager decsDocFileManager, DataTable dt, int TreeExcelRootID)
        {

            var Connection = decsDocFileManager.GetNewDbConnection();

            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }
                // The explicit transaction makes the whole copy atomic and needs the connection
                // opened just above.
                sqlTrans = Connection.BeginTransaction();

                SQLiteCommand Command = new SQLiteCommand();
                Command.CommandType = System.Data.CommandType.Text;
                Command.CommandText = @"Insert into tConfig(TreeExcelRootID,VKey,KValue) Values (@TreeExcelRootID,@VKey,@KValue)";
                // These two parameters are added with an @ prefix and must be looked up as "@VKey"
                // and "@KValue" below, while TreeExcelRootID is added and looked up without one.
                Command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@VKey", System.Data.DbType.String, 30));
                Command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@KValue", System.Data.DbType.String, 100));
                Command.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32));
                Command.Connection = Connection;
                if (null != sqlTrans)
                {
                    Command.Transaction = sqlTrans;
                }
                if (Command.CommandTimeout != nCommandTimeout)
                {
                    Command.CommandTimeout = nCommandTimeout;
                }
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }
                // The root id is the same for every copied row, so it is set once before the loop;
                // only key and value change per row.
                Command.Parameters["TreeExcelRootID"].Value = (object)TreeExcelRootID;
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    Command.Parameters["@VKey"].Value = row["VKey"];
                    Command.Parameters["@KValue"].Value = row["KValue"];
                    Command.ExecuteNonQuery();
                }
                // Reached only when every insert succeeded; a failure goes to the rollback,
                // leaving the target root without any copied keys.
                sqlTrans.Commit();

            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, keeping the BeginTransaction(10000) call above
                // paired.
                decsDocFileManager.EndTransaction();
            }
        }

        //tConfigSelectValueWithKey  tConfig打开时加载
        public static string tConfigSelectValueWithKey(DecsDocFileManager decsDocFileManager, string VKey, int TreeExcelRootID)
        {

            // Returns the KValue stored for VKey under the root, or an empty string when no such
            // row exists. A row whose KValue is NULL also yields an empty string, since DBNull's
            // ToString returns one. This read does not seed from root 0, so a root never loaded
            // through tConfigSelectAllKey or written by tConfigUpdate returns empty.
            var Connection = decsDocFileManager.GetNewDbConnection();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            SQLiteCommand selectCommand = new SQLiteCommand();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                selectCommand.CommandType = System.Data.CommandType.Text;
                selectCommand.CommandText = @"select KValue From tConfig where TreeExcelRootID=@TreeExcelRootID and VKey=@VKey limit 1";
                selectCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@VKey", System.Data.DbType.String) { Value = VKey });
                selectCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                SQLiteDataAdapter adapter2 = new SQLiteDataAdapter();
                adapter2.SelectCommand = selectCommand;
                selectCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    selectCommand.Transaction = sqlTrans;
                }
                if (selectCommand.CommandTimeout != nCommandTimeout)
                {
                    selectCommand.CommandTimeout = nCommandTimeout;
                }
                DataTable dt = new System.Data.DataTable("T0");
                adapter2.Fill(dt);
                string aValue = "";
                // LIMIT 1 keeps the count at 0 or 1, so the empty default covers the missing-key
                // case.
                if (dt.Rows.Count == 1)
                {
                    aValue = dt.Rows[0][0].ToString();
                }

                return aValue;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }

        //tConfigUpdate，  tConfig码表更新（有EXITS）
        public static int tConfigUpdate(DecsDocFileManager decsDocFileManager, string VKey, string KValue, int TreeExcelRootID)
        {
            // Writes one tConfig key as an upsert. If a row with this VKey already exists under
            // the root its KValue is overwritten, otherwise a new row is inserted. Returns the
            // affected row count: 1 for an insert, and for an update the number of matching rows,
            // which is above 1 only if the key is stored more than once for that root.
            var Connection = decsDocFileManager.GetNewDbConnection();

            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                // The connection must be open before tConfigExitsVKey runs, because that helper
                // executes on the connection it is given without opening it.
                if (Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                }
                //更新数据库
                bool aVKey = tConfigExitsVKey(Connection, VKey, TreeExcelRootID);

                SQLiteCommand myCommand = new SQLiteCommand();
                myCommand.CommandType = System.Data.CommandType.Text;
                // Both SQL texts name @TreeExcelRootID, @VKey and @KValue, so the same three
                // parameters below serve whichever branch is chosen.
                if (aVKey)
                    myCommand.CommandText = @"Update tConfig Set KValue=@KValue where TreeExcelRootID=@TreeExcelRootID and VKey=@VKey";
                else
                    myCommand.CommandText = @"Insert into tConfig(TreeExcelRootID,VKey,KValue) Values (@TreeExcelRootID,@VKey,@KValue)";

                myCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@VKey", System.Data.DbType.String, 30) { Value = VKey });
                myCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@KValue", System.Data.DbType.String, 100) { Value = KValue });
                myCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
                myCommand.Connection = Connection;
                if (null != sqlTrans)
                {
                    myCommand.Transaction = sqlTrans;
                }
                if (myCommand.CommandTimeout != nCommandTimeout)
                {
                    myCommand.CommandTimeout = nCommandTimeout;
                }

                // The existence check and this write are separate statements; the result is the
                // row count from whichever of UPDATE or INSERT was chosen.
                return myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, matching the BeginTransaction(10000) made at the
                // start of the upsert.
                decsDocFileManager.EndTransaction();
            }
        }
        /// <summary>
        /// Returns true when at least one tConfig row has this VKey under the root. COUNT(*) runs
        /// on the caller's connection, which must already be open. COUNT yields 0 for no match,
        /// which gives false.
        /// </summary>
        private static bool tConfigExitsVKey(SQLiteConnection connection, string VKey, int TreeExcelRootID)
        {
            bool bExits = false;
            SQLiteCommand myCommand = new SQLiteCommand()
            {
                CommandType = System.Data.CommandType.Text,
                CommandText = @"select count(*) From tConfig where TreeExcelRootID=@TreeExcelRootID and VKey=@VKey",
            };
            myCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@VKey", System.Data.DbType.String, 30) { Value = VKey });
            myCommand.Parameters.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
            myCommand.Connection = connection;
            object oRslt = myCommand.ExecuteScalar();
            if (oRslt != null && Convert.ToInt32(oRslt) > 0)
            {
                bExits = true;
            }
            return bExits;
        }
        /// <summary>
        /// Reads the KValue for VKey from tConfig2; the lookup takes no root id, so every caller
        /// gets the same value for a given key. ExecuteScalar returns null when no row matches,
        /// giving an empty string, and a NULL KValue comes back as DBNull.Value, whose ToString is
        /// also empty.
        /// </summary>
        public static string tConfig2SelectValueWithKey(DecsDocFileManager decsDocFileManager, string VKey)
        {

            var Connection = decsDocFileManager.GetNewDbConnection();
            var nCommandTimeout = 30;
            SQLiteTransaction sqlTrans = null;
            try
            {
                SQLiteCommand Command = new SQLiteCommand();
                Command.CommandType = System.Data.CommandType.Text;
                // LIMIT 1 means that if the key appears more than once, only one row's value is
                // returned.
                Command.CommandText = @"select KValue From tConfig2 where VKey=@VKey limit 1";
                Command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@VKey", System.Data.DbType.String) { Value = VKey });
                Command.Connection = Connection;
                if (null != sqlTrans)
                {
                    Command.Transaction = sqlTrans;
                }
                if (Command.CommandTimeout != nCommandTimeout)
                {
                    Command.CommandTimeout = nCommandTimeout;
                }
                string aValue = "";
                object oRslt= Command.ExecuteScalar();
                if (oRslt != null)
                {
                    aValue =oRslt.ToString();
                }
                return aValue;
            }
            catch (Exception ex)
            {
                //回滚事务
                if (sqlTrans != null && sqlTrans.Connection != null)
                {
                    sqlTrans.Rollback();
                }
                throw ex;
            }
        }

    }
}
