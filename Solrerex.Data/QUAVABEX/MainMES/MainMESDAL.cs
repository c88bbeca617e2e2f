/*
 * Static data-access methods that read and change three SQLite tables, tWorkClass, tProducts and
 * tWorker, each through add, update, delete and select methods built on one pattern. Every method
 * takes a new connection from MainMES.GetNewDbConnection, builds a parameterized text command with
 * a 30-second timeout, runs it and closes the connection in finally. The add, update and delete
 * methods call MainMES.BeginTransaction first and MainMES.EndTransaction in finally, so both calls
 * run even when the command throws; selects make neither call. Adds return the new rowid, updates
 * and deletes the affected-row count, selects a filled DataTable.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Solrerex.Data.QUAVABEX.MainMES
{
    /// <summary>
    /// All members are static and keep no fields, so each call stands alone and shares nothing with
    /// other calls except what MainMES provides.
    /// </summary>
    public class MainMESDAL
    {
        #region 职位
        /// <summary>
        /// 新增职位信息
        /// 2020/5/6
        /// </summary>
        /// <param name="ClassName"></param>
        /// <returns></returns>
        public static int tWorkClassAdd(
            string ClassName
        )
        {
            // Result is the rowid of the inserted row; it stays 0 when the insert does not report
            // exactly one affected row.
            int retVal = 0;
            // The connection is created outside the try, so the finally block can always close it,
            // whichever later step throws.
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            // CommandTimeout is measured in seconds, so each command may run for up to 30 seconds
            // before the provider gives up.
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                // Paired with MainMES.EndTransaction in finally, so the end call runs on success
                // and on any exception thrown after this point.
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // ClassName travels as a bound parameter, not as text joined into the SQL, so
                // quotes or semicolons in a name stay part of the value.
                cmd.CommandText = @"Insert into tWorkClass(ClassName) Values (@ClassName)";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("ClassName", DbType.String, 5) { Value = ClassName});
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                // Opening a connection that is already open throws InvalidOperationException, so
                // Open is called only when the connection is still closed.
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // The rowid lookup runs only when the insert reports exactly one affected row;
                    // any other count leaves retVal at its initial value.
                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        // last_insert_rowid reports the most recent insert on the same database
                        // connection, so this command must use cn and must run before cn is closed
                        // in finally.
                        SQLiteCommand cmd1 = new SQLiteCommand();
                        cmd1.Connection = cn;
                        cmd1.CommandText = "select last_insert_rowid();";
                        object oj = cmd1.ExecuteScalar();
                        if (oj != null)
                        {
                            // SQLite returns the rowid as a 64-bit integer; for example 7 becomes
                            // 7, while a rowid above Int32.MaxValue makes Convert.ToInt32 throw
                            // OverflowException, which reaches the catch block.
                            retVal = System.Convert.ToInt32(oj);
                        }
                        else
                        {
                            retVal = 0;
                        }
                    }
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // The connection is closed before MainMES.EndTransaction, so the end call runs
                // after this method's database work is finished.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 职位信息更新
        /// 2020/5/6
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="ClassName"></param>
        /// <returns></returns>
        public static int tWorkClassUpdate(
            Int32 RID,
            string ClassName
        )
        {
            // Result is the number of rows ExecuteNonQuery reports as changed.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Only rows whose RID equals the argument change; an RID with no matching row
                // changes nothing and gives 0.
                cmd.CommandText = "Update tWorkClass Set ClassName=@ClassName where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("ClassName", DbType.String, 5) { Value = ClassName });
                // Each value is attached under a name that matches one placeholder in the SQL
                // text.
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // With one row whose RID is 3, calling with RID 3 returns 1 and calling with
                    // RID 99 returns 0.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Runs whether the update succeeded or threw, so no connection is left open after
                // the call.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 职位删除
        /// 2020/5/6
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tWorkClassDelete(
            Int32 RID
        )
        {
            // Result is the number of rows removed, 0 when no row has the given RID.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // The WHERE clause limits the delete to rows with the given RID.
                cmd.CommandText = "Delete from tWorkClass where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // ExecuteNonQuery returns the count of deleted rows, for example 1 when the
                    // RID exists and 0 when it does not.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 职位查询
        /// 2020/5/6
        /// </summary>
        /// <returns></returns>
        public static DataTable tWorkClassSelect()
        {
            // Reads every row of tWorkClass into a new table; an empty table still yields a
            // DataTable with zero rows.
            DataTable retVal = null;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Selecting * makes the returned columns follow whatever columns tWorkClass has.
                cmd.CommandText = "select * From tWorkClass";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                #endregion

                da = new SQLiteDataAdapter();
                // The adapter runs only its SelectCommand, so this command must be fully set up
                // before Fill is called.
                da.SelectCommand = cmd;

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }

                // Every select method names its result table T0.
                retVal = new DataTable("T0");
                // DbDataAdapter.Fill opens a closed connection itself and returns it to closed
                // afterwards, which is why this method never calls cn.Open.
                Int32 count = da.Fill(retVal);

                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // No MainMES.EndTransaction call here, matching the absence of a BeginTransaction
                // call in this select.
                cn.Close();
            }
        }

        #endregion


        #region 加工产品
        /// <summary>
        /// 加工产品新增
        /// 2020/5/6
        /// </summary>
        /// <param name="ProductName"></param>
        /// <param name="ProductDetail"></param>
        /// <returns></returns>
        public static int tProductsAdd(
            string ProductName,
            string ProductDetail
        )
        {
            // Unlike tWorkClassAdd, the result starts at -1, so an insert that does not report
            // exactly one affected row returns -1 here.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Both columns are filled in one statement, so a single row holds the name and the
                // detail together.
                cmd.CommandText = @"Insert into tProducts(ProductName,ProductDetail) Values (@ProductName,@ProductDetail)";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                // One parameter for each placeholder, both passed as strings.
                paramcolls.Add(new SQLiteParameter("ProductName", DbType.String, 10) { Value = ProductName });
                paramcolls.Add(new SQLiteParameter("ProductDetail", DbType.String, 12) { Value = ProductDetail });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // As in tWorkClassAdd, the rowid is looked up only after exactly one row is
                    // reported inserted.
                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        SQLiteCommand cmd1 = new SQLiteCommand();
                        cmd1.Connection = cn;
                        cmd1.CommandText = "select last_insert_rowid();";
                        // Runs on cn, the connection that did the insert, so it reports this
                        // insert's rowid and not another connection's.
                        object oj = cmd1.ExecuteScalar();
                        if (oj != null)
                        {
                            retVal = System.Convert.ToInt32(oj);
                        }
                        else
                        {
                            retVal = 0;
                        }
                    }
                }
                // A rowid of 12, for example, is returned as 12; a null scalar returns 0.
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Closes the connection and then ends the MainMES transaction call, on success and
                // on failure alike.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 加工产品更新
        /// 2020/5/6
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="ProductName"></param>
        /// <param name="ProductDetail"></param>
        /// <returns></returns>
        public static int tProductsUpdate(
            Int32 RID,
            string ProductName,
            string ProductDetail
        )
        {
            // Result is the count of changed rows, 0 when no row has the given RID.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Name and detail are both overwritten in the same statement, so passing only a
                // new name still replaces the detail with the given value.
                cmd.CommandText = "Update tProducts Set ProductName=@ProductName,ProductDetail=@ProductDetail where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("ProductName", DbType.String, 10) { Value = ProductName });
                paramcolls.Add(new SQLiteParameter("ProductDetail", DbType.String, 12) { Value = ProductDetail });
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // An RID that matches one row gives 1; an RID that matches none gives 0 and
                    // changes nothing.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Same order as the other write methods: close the connection, then call
                // MainMES.EndTransaction.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 加工产品删除
        /// 2020/5/6
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tProductsDelete(
            Int32 RID
        )
        {
            // Result is the number of product rows removed by the given RID.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Only rows with the matching RID are removed; other rows are left as they are.
                cmd.CommandText = "Delete from tProducts where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // Returns 0 when no row has that RID, so callers can tell a missing row from a
                    // removed one.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 加工产品查询
        /// 2020/5/6
        /// </summary>
        /// <returns></returns>
        public static DataTable tProductsSelect()
        {
            // Reads all products into a new DataTable named T0.
            DataTable retVal = null;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Lists its columns by name, so the result holds exactly RID, ProductName and
                // ProductDetail in that order, whatever other columns tProducts has.
                cmd.CommandText = "select RID,ProductName,ProductDetail From tProducts";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                #endregion

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }

                retVal = new DataTable("T0");
                // Fill opens and closes the connection itself; zero matching rows leave an empty
                // table, not null.
                Int32 count = da.Fill(retVal);

                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Runs even when Fill throws, so the connection is not left open.
                cn.Close();
            }
        }

        #endregion


        #region 人员表
        /// <summary>
        /// 人员添加
        /// 2020/5/6
        /// </summary>
        /// <param name="WorkName"></param>
        /// <returns></returns>
        public static int tWorkerAdd(
            string WorkName
        )
        {
            // Result starts at -1; it becomes the new rowid only when exactly one row is reported
            // inserted.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Only the WorkName column is given, so every other column of the new row takes
                // its table default.
                cmd.CommandText = @"Insert into tWorker(WorkName) Values (@WorkName)";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("WorkName", DbType.String, 3) { Value = WorkName });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // An insert that reports any count other than 1 skips the lookup and returns
                    // -1.
                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        SQLiteCommand cmd1 = new SQLiteCommand();
                        cmd1.Connection = cn;
                        cmd1.CommandText = "select last_insert_rowid();";
                        // Must run on cn before it closes, because last_insert_rowid is tracked
                        // per connection.
                        object oj = cmd1.ExecuteScalar();
                        if (oj != null)
                        {
                            retVal = System.Convert.ToInt32(oj);
                        }
                        else
                        {
                            retVal = 0;
                        }
                    }
                }
                // A returned rowid of 5, for example, is the value this method hands back.
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Ends with the same close-then-EndTransaction order as every other write method.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 人员修改
        /// 2020/5/6
        /// </summary>
        /// <param name="WorkName"></param>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tWorkerUpdate(
            Int32 RID,
            string WorkName
        )
        {
            // Result is the count of tWorker rows whose WorkName changed by RID.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // The WHERE clause on RID keeps the update to one worker row when RID values are
                // unique.
                cmd.CommandText = "Update tWorker Set WorkName=@WorkName where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("WorkName", DbType.String, 3) { Value = WorkName });
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // Returns 1 when the RID exists and 0 when it does not; errors are rethrown
                    // rather than returned.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Closes the connection and calls MainMES.EndTransaction whether the update
                // succeeded or threw.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 人员删除
        /// 2020/5/6
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tWorkerDelete(
            Int32 RID
        )
        {
            // Result is the number of tWorker rows removed for the given RID.
            int retVal = -1;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                MainMES.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Rows in other tables that hold this RID are left untouched by this statement.
                cmd.CommandText = "Delete from tWorker where RID=@RID";

                SQLiteParameterCollection paramcolls = cmd.Parameters;
                paramcolls.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });
                #endregion

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }
                if (ConnectionState.Closed == cn.State)
                {
                    cn.Open();
                }
                {
                    // For example, deleting an RID that was already removed returns 0.
                    retVal = cmd.ExecuteNonQuery();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Same cleanup as the other write methods, so each BeginTransaction call here has
                // a matching EndTransaction call.
                cn.Close();
                MainMES.EndTransaction();
            }
        }

        /// <summary>
        /// 人员查询
        /// 2020/5/6
        /// </summary>
        /// <returns></returns>
        public static DataTable tWorkerSelect()
        {
            // Reads every worker row into a new DataTable named T0, with no filter or order.
            DataTable retVal = null;
            SQLiteConnection cn = MainMES.GetNewDbConnection();
            Int32 timeout = 30;
            SQLiteTransaction SQLtransaction = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                #region 指令初始化区
                // Selecting * makes the result columns track the current columns of tWorker.
                cmd.CommandText = "select * From tWorker";
                SQLiteParameterCollection paramcolls = cmd.Parameters;
                #endregion

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;

                cmd.Connection = cn;
                if (SQLtransaction != null)
                {
                    cmd.Transaction = SQLtransaction;
                }
                if (cmd.CommandTimeout != timeout)
                {
                    cmd.CommandTimeout = timeout;
                }

                retVal = new DataTable("T0");
                // Fill returns the row count and loads the rows into retVal; with no workers the
                // table comes back empty.
                Int32 count = da.Fill(retVal);

                return retVal;
            }
            catch (Exception ex)
            {
                if (SQLtransaction != null)
                {
                    if (SQLtransaction.Connection != null)
                    {
                        SQLtransaction.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // Only the connection is closed here, because this select never called
                // MainMES.BeginTransaction.
                cn.Close();
            }
        }
        #endregion
    }
}
