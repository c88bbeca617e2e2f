/*
 * Reads and writes two SQLite tables: tCourseKnowlege, whose rows are grouped by CatalogGUID, and
 * tKnowlegeQA, whose rows are grouped by KnowlegeID. Every method takes a connection from
 * PinCourseDAL.GetNewDbConnection, builds one parameterized text command, runs it and closes the
 * connection in finally, so no connection is kept between calls. Each insert, update and delete
 * wraps its work in PinCourseDAL.BeginTransaction and EndTransaction. Only the two four-argument
 * reorder overloads open a real SQLite transaction, so both of their DSort writes commit or roll
 * back together. Inserts write the new rowid back into the entity, and the Max-DSort readers
 * return 0 for a group with no rows.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Solrerex.Data.Entity.PinCourse;

namespace Solrerex.Data.QUAVABEX.PinCourse
{
    /// <summary>
    /// 主入口课程数据访问
    /// </summary>
    public class CourseDAL
    {

        #region tCourseKnowlege
        /// <summary>
        /// 插入知识点记录
        /// </summary>
        /// <param name="courseKnowlegeEntity">课程知识点实体</param>
        /// <returns>返回 插入行数，若为 -1则操作失败</returns>
        public static int tCourseKnowlegeAdd(CourseKnowlegeEntity courseKnowlegeEntity)
        {
            // iRes stays -1 only until ExecuteNonQuery assigns it. Any failure leaves through the
            // rethrown exception instead, so a normal return carries the affected row count, which
            // is 1 for a successful insert.
            int iRes = -1;

            // The connection is closed in the finally block on every path, including when the
            // insert throws.
            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            // trans is never assigned in this method, so the insert runs in SQLite's autocommit
            // mode and the trans checks below have no effect.
            SQLiteTransaction trans = null;
            try
            {
                // This call is paired with the EndTransaction call in finally, which runs whether
                // the insert succeeds or throws.
                PinCourseDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // RID is not in the column list because SQLite assigns it; it is read back below.
                // DSort is stored exactly as the entity gives it, and this method does not compute
                // a next position.
                cmd.CommandText = @"Insert into tCourseKnowlege(CatalogGUID,KnowlegeTitle,KnowlegeHTML,DSort,Rstatus,CreateDate,ModifyDate) Values (@CatalogGUID,@KnowlegeTitle,@KnowlegeHTML,@DSort,@Rstatus,@CreateDate,@ModifyDate)";

                SQLiteParameterCollection pms = cmd.Parameters;

                pms.Add(new SQLiteParameter("CatalogGUID", DbType.String, 24) { Value = courseKnowlegeEntity.CatalogGUID });
                pms.Add(new SQLiteParameter("KnowlegeTitle", DbType.String, 35) { Value = courseKnowlegeEntity.KnowlegeTitle });
                pms.Add(new SQLiteParameter("KnowlegeHTML", DbType.String, 150) { Value = courseKnowlegeEntity.KnowlegeHTML });
                pms.Add(new SQLiteParameter("DSort", DbType.Int16) { Value = courseKnowlegeEntity.DSort });

                pms.Add(new SQLiteParameter("Rstatus", DbType.Byte) { Value = courseKnowlegeEntity.Rstatus });
                // Both timestamps come from the local clock at insert time. Any CreateDate or
                // ModifyDate already set on the entity is ignored.
                pms.Add(new SQLiteParameter("CreateDate", DbType.Date) { Value = System.DateTime.Now });
                pms.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = System.DateTime.Now });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                // The timeout is set to 30 seconds only when the command's current value differs.
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                // The connection must still be open after the insert, because the
                // last_insert_rowid query below runs on it.
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                iRes = cmd.ExecuteNonQuery();
                //添加完后记录最近插入ID
                if (iRes == 1)
                {
                    // last_insert_rowid() is tracked per connection, so this query has to reuse
                    // conn before it is closed. On a connection with no successful insert it
                    // returns 0.
                    SQLiteCommand cmdGetID = new SQLiteCommand();
                    cmdGetID.Connection = conn;
                    cmdGetID.CommandText = "select last_insert_rowid();";
                    object oGetID = cmdGetID.ExecuteScalar();
                    // SQLite returns the rowid as a 64-bit integer. Convert.ToInt32 throws
                    // OverflowException if the ID is above Int32.MaxValue, and that exception
                    // propagates like any other.
                    courseKnowlegeEntity.RID = Convert.ToInt32(oGetID);
                }
                else
                {
                    // When the insert did not report exactly one row, the entity's RID is set to
                    // -1 instead of a real ID.
                    courseKnowlegeEntity.RID = -1;
                }
            }
            catch (Exception ex)
            {
                // Rollback only happens when a transaction exists and still has a connection. Here
                // trans stays null, so the exception is simply rethrown.
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                // This runs after the ID read, so the connection is released before the caller
                // receives either the result or the exception.
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 更新知识点实体
        /// </summary>
        /// <param name="courseKnowlegeEntity">课程知识点实体</param>
        /// <returns>返回 更新行数，若为 -1则操作失败</returns>
        public static int tCourseKnowlegeUpdate(CourseKnowlegeEntity courseKnowlegeEntity)
        {
            // The result is the number of rows matched by RID: 1 on success, 0 when no row has
            // that RID. Errors arrive as exceptions rather than as -1.
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Only the title, the HTML and ModifyDate change. CatalogGUID, DSort and Rstatus
                // keep their stored values, and DSort changes go through the four-argument
                // overload.
                cmd.CommandText = @"Update tCourseKnowlege Set KnowlegeTitle=@KnowlegeTitle,KnowlegeHTML=@KnowlegeHTML,ModifyDate=@ModifyDate where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;

                pms.Add(new SQLiteParameter("KnowlegeTitle", DbType.String, 35) { Value = courseKnowlegeEntity.KnowlegeTitle });
                pms.Add(new SQLiteParameter("KnowlegeHTML", DbType.String, 150) { Value = courseKnowlegeEntity.KnowlegeHTML });
                // Unlike the insert, ModifyDate comes from the entity, so the caller has to set it
                // before calling.
                pms.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = courseKnowlegeEntity.ModifyDate });
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = courseKnowlegeEntity.RID });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                // Here too trans is null, so the update commits on its own as soon as it executes.
                iRes = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 更新知识点顺序
        /// </summary>
        /// <param name="RID1"></param>
        /// <param name="DSort1"></param>
        /// <param name="RID2"></param>
        /// <param name="DSort2"></param>
        /// <returns></returns>
        public static int tCourseKnowlegeUpdate(int RID1, int DSort1, int RID2, int DSort2)
        {
            // iRes ends as the sum of both updates: 2 when both RIDs exist, and 1 if one RID is
            // missing. The transaction is committed in either case.
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();

                // The connection is opened explicitly because a SQLiteTransaction can only begin
                // on an open connection. The later state check then skips a second Open.
                conn.Open();
                // Both DSort writes share this transaction, so a reorder never leaves only one of
                // the two rows changed.
                trans = conn.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // One command is reused for both rows; only the parameter values change between
                // the two executions.
                cmd.CommandText = @"Update tCourseKnowlege Set DSort=@DSort where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;
                // The parameters are created without values and are filled in before each
                // execution below.
                pms.Add(new SQLiteParameter("DSort", DbType.Int16));
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();

                // Example: row 5 at DSort 2 and row 8 at DSort 3 are swapped by calling (5, 3, 8,
                // 2). This first execution moves row 5 to 3, and the second moves row 8 to 2.
                pms["DSort"].Value = DSort1;
                pms["RID"].Value = RID1;

                iRes = cmd.ExecuteNonQuery();

                // The same parameter objects are rebound for the second row, and the statement
                // runs again with the new values.
                pms["DSort"].Value = DSort2;
                pms["RID"].Value = RID2;
                iRes += cmd.ExecuteNonQuery();

                // 写入数据库，并提升事务状态  
                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // If either update throws before Commit, this rollback also undoes the first
                // update, so neither row changes.
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                // The transaction is already committed or rolled back by the time the connection
                // is closed here.
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 删除课程知识点
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tCourseKnowlegeDelete(int RID)
        {
            // The result is 1 when the row was removed and 0 when no row had that RID.
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Only the tCourseKnowlege row is deleted. tKnowlegeQA rows whose KnowlegeID holds
                // this RID are not touched by this statement.
                cmd.CommandText = @"Delete from tCourseKnowlege where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                iRes = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 查询指定课程目录下知识点
        /// </summary>
        /// <param name="CatalogGUID">课程目录GUID</param>
        /// <returns>课程知识点数据集</returns>
        public static DataTable tCourseKnowlegeSelect(string CatalogGUID)
        {
            DataTable dt = null;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                // The connection is never opened here. SQLiteDataAdapter.Fill opens a closed
                // connection for the fill and closes it again, so the Close in finally normally
                // finds it already closed.
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Rows come back sorted by DSort, the column the four-argument update rewrites.
                // CatalogGUID itself is not among the returned columns.
                cmd.CommandText = @"select RID,KnowlegeTitle,KnowlegeHTML,DSort,Rstatus,CreateDate,ModifyDate From tCourseKnowlege where CatalogGUID=@CatalogGUID order by DSort";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("CatalogGUID", DbType.String, 24) { Value = CatalogGUID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;

                // The table name T0 is fixed. An unknown CatalogGUID yields an empty table, not
                // null.
                dt = new DataTable("T0");
                int iRow = da.Fill(dt);

                // dt is returned from inside try, and the finally block still closes the
                // connection before control reaches the caller.
                return dt;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 获取指定知识点目录下最大Dsort
        /// </summary>
        /// <param name="CatalogGUID"></param>
        /// <returns></returns>
        public static int tCourseKnowlegeGetMaxDSortWithCatalogGUID(string CatalogGUID)
        {
            // The result is the highest DSort in the catalog, or 0 when the catalog has no rows.
            // For example, rows at DSort 1, 2 and 4 give 4.
            int intRes = 0;
            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                // The connection is opened directly because ExecuteScalar, unlike Fill, does not
                // open it.
                conn.Open();

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"select Max(DSort) From tCourseKnowlege where CatalogGUID=@CatalogGUID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("CatalogGUID", DbType.String, 24) { Value = CatalogGUID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                // An aggregate without GROUP BY always returns exactly one row. For an empty
                // group, ExecuteScalar therefore yields DBNull rather than null.
                object o = cmd.ExecuteScalar();

                if (o == System.DBNull.Value)
                {
                    intRes = 0;
                }
                else
                {
                    // SQLite hands back a 64-bit integer, which Convert.ToInt32 narrows. A value
                    // above Int32.MaxValue would throw OverflowException.
                    intRes = Convert.ToInt32(o);
                }
                return intRes;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 查询指定主键课程知识点记录
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static DataTable tCourseKnowlegeSelectWithRID(int RID)
        {
            DataTable dt = null;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // limit 0,1 means offset 0 and count 1, so the table holds at most one row.
                // Neither RID nor CatalogGUID is in the column list.
                cmd.CommandText = @"select KnowlegeTitle,KnowlegeHTML,Rstatus,DSort,ModifyDate,CreateDate From tCourseKnowlege where RID=@RID limit 0,1";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;

                // A missing RID gives an empty T0 table rather than null, so reading Rows[0] needs
                // a Rows.Count check first.
                dt = new DataTable("T0");
                int iRow = da.Fill(dt);

                return dt;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion


        #region tKnowlegeQA

        /// <summary>
        /// Inserts one tKnowlegeQA row under the entity's KnowlegeID and returns the affected row
        /// count. When exactly one row was written, it copies SQLite's new rowid into
        /// knowlegeQAEntity.RID on the same connection; otherwise RID is set to -1. Any failure is
        /// rethrown after the connection is closed.
        /// </summary>
        public static int tKnowlegeQAAdd(KnowlegeQAEntity knowlegeQAEntity)
        {
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Rstatus is not written by this insert, although both QA selects read it.
                cmd.CommandText = @"Insert into tKnowlegeQA(KnowlegeID,QATarget,QAType,Q,A,Dsort,CreateDate,ModifyDate) Values (@KnowlegeID,@QATarget,@QAType,@Q,@A,@Dsort,@CreateDate,@ModifyDate)";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("KnowlegeID", DbType.Int32) { Value = knowlegeQAEntity.KnowlegeID });
                pms.Add(new SQLiteParameter("QATarget", DbType.String, 30) { Value = knowlegeQAEntity.QATarget });
                pms.Add(new SQLiteParameter("QAType", DbType.Byte) { Value = knowlegeQAEntity.QAType });
                pms.Add(new SQLiteParameter("Q", DbType.String, 200) { Value = knowlegeQAEntity.Q });
                pms.Add(new SQLiteParameter("A", DbType.String, 200) { Value = knowlegeQAEntity.A });
                pms.Add(new SQLiteParameter("Dsort", DbType.Int16) { Value = knowlegeQAEntity.Dsort });
                // As with tCourseKnowlege, both timestamps take the local time of the insert, not
                // values from the entity.
                pms.Add(new SQLiteParameter("CreateDate", DbType.Date) { Value = System.DateTime.Now });
                pms.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = System.DateTime.Now });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                // trans is null in this method, so the insert commits immediately in autocommit
                // mode.
                iRes = cmd.ExecuteNonQuery();

                //添加完后记录最近插入ID
                if (iRes == 1)
                {
                    // This query runs on the same connection as the insert, which
                    // last_insert_rowid() requires.
                    SQLiteCommand cmdGetID = new SQLiteCommand();
                    cmdGetID.Connection = conn;
                    cmdGetID.CommandText = "select last_insert_rowid();";
                    object oGetID = cmdGetID.ExecuteScalar();
                    // Convert.ToInt32 narrows the 64-bit rowid and throws OverflowException above
                    // Int32.MaxValue.
                    knowlegeQAEntity.RID = Convert.ToInt32(oGetID);
                }
                else
                {
                    // A row count other than 1 marks the entity with -1 instead of a real ID.
                    knowlegeQAEntity.RID = -1;
                }
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// Rewrites the target, type, question, answer and ModifyDate of the row with the entity's
        /// RID, while KnowlegeID and Dsort keep their stored values. Returns 1 when a row matches
        /// and 0 when no row has that RID. Dsort changes go through the four-argument overload.
        /// </summary>
        public static int tKnowlegeQAUpdate(KnowlegeQAEntity knowlegeQAEntity)
        {
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"Update tKnowlegeQA Set QATarget=@QATarget,QAType=@QAType,Q=@Q,A=@A,ModifyDate=@ModifyDate where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;
                // Parameters are bound by name, so adding RID first does not need to match its
                // position at the end of the SQL.
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = knowlegeQAEntity.RID });
                pms.Add(new SQLiteParameter("QATarget", DbType.String, 30) { Value = knowlegeQAEntity.QATarget });
                pms.Add(new SQLiteParameter("QAType", DbType.Byte) { Value = knowlegeQAEntity.QAType });
                pms.Add(new SQLiteParameter("Q", DbType.String, 200) { Value = knowlegeQAEntity.Q });
                pms.Add(new SQLiteParameter("A", DbType.String, 200) { Value = knowlegeQAEntity.A });
                // ModifyDate is taken from the entity, not from the clock, so the caller must set
                // it.
                pms.Add(new SQLiteParameter("ModifyDate", DbType.Date) { Value = knowlegeQAEntity.ModifyDate });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                iRes = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 更新问答顺序
        /// </summary>
        /// <param name="RID1"></param>
        /// <param name="DSort1"></param>
        /// <param name="RID2"></param>
        /// <param name="DSort2"></param>
        /// <returns></returns>
        public static int tKnowlegeQAUpdate(int RID1, int DSort1, int RID2, int DSort2)
        {
            // The result is the sum of the two row counts, as in the tCourseKnowlege reorder: 2
            // when both RIDs exist.
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();

                conn.Open();
                // One transaction covers both writes, so a failure in the second update rolls back
                // the first.
                trans = conn.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // The SQL names the column DSort while the insert writes Dsort. SQLite column
                // names are case-insensitive, so both refer to the same column.
                cmd.CommandText = @"Update tKnowlegeQA  Set DSort=@DSort where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("DSort", DbType.Int16));
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();

                // Example: calling (12, 1, 15, 2) puts row 12 at position 1 and row 15 at position
                // 2. The method does not check that the two rows share one KnowlegeID.
                pms["DSort"].Value = DSort1;
                pms["RID"].Value = RID1;

                iRes = cmd.ExecuteNonQuery();

                pms["DSort"].Value = DSort2;
                pms["RID"].Value = RID2;
                iRes += cmd.ExecuteNonQuery();

                // 写入数据库，并提升事务状态  
                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // Any exception before Commit lands here while trans still holds its connection,
                // so the first Dsort write is undone.
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 删除问答记录
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public static int tKnowlegeQADelete(int RID)
        {
            // The result is 1 when the QA row was removed and 0 when no row matched RID.
            int iRes = -1;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinCourseDAL.BeginTransaction();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"Delete from tKnowlegeQA where RID=@RID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                if (ConnectionState.Closed == conn.State)
                    conn.Open();
                iRes = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
                //事务嵌套计数  
                PinCourseDAL.EndTransaction();
            }

            return iRes;
        }

        /// <summary>
        /// 获取指定知识点问答最大排序值
        /// </summary>
        /// <param name="KnowlegeID"></param>
        /// <returns></returns>
        public static int tKnowlegeQAGetMaxDSortWithKnowlegeID(int KnowlegeID)
        {
            // The result is 0 when the KnowlegeID has no QA rows and otherwise the largest DSort.
            // For example, rows at 1 and 3 give 3.
            int intRes = 0;
            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                // The connection is opened explicitly because ExecuteScalar needs an open
                // connection.
                conn.Open();

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"select Max(DSort) From tKnowlegeQA where KnowlegeID=@KnowlegeID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("KnowlegeID", DbType.Int32) { Value = KnowlegeID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;
                object o = cmd.ExecuteScalar();

                // MAX over no rows yields SQL NULL, which arrives as DBNull.Value and is mapped to
                // 0.
                if (o == System.DBNull.Value)
                {
                    intRes = 0;
                }
                else
                {
                    intRes = Convert.ToInt32(o);
                }
                return intRes;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Reads at most one tKnowlegeQA row by RID through a data adapter, which opens and closes
        /// the connection itself during Fill. A missing RID gives an empty table named T0 rather
        /// than null, and exceptions are rethrown after the connection is closed.
        /// </summary>
        public static DataTable tKnowlegeQASelectWithRID(int RID)
        {
            DataTable dt = null;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Unlike tKnowlegeQASelect, RID is not among the returned columns, so the caller
                // keeps the ID it passed in.
                cmd.CommandText = @"select KnowlegeID,QATarget,QAType,Q,A,Dsort,Rstatus,CreateDate,ModifyDate From tKnowlegeQA where RID=@RID limit 0,1";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("RID", DbType.Int32) { Value = RID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;

                dt = new DataTable("T0");
                int iRow = da.Fill(dt);

                return dt;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 获取知识点下的问答题
        /// </summary>
        /// <param name="KnowlegeID"></param>
        /// <returns></returns>
        public static DataTable tKnowlegeQASelect(int KnowlegeID)
        {
            DataTable dt = null;

            SQLiteConnection conn = PinCourseDAL.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // There is no ORDER BY, so rows are not sorted by Dsort. The order is whatever
                // SQLite produces, unlike tCourseKnowlegeSelect, which sorts by DSort.
                cmd.CommandText = @"select RID,KnowlegeID,QATarget,QAType,Q,A,Dsort,Rstatus,CreateDate,ModifyDate From tKnowlegeQA where KnowlegeID=@KnowlegeID";

                SQLiteParameterCollection pms = cmd.Parameters;
                pms.Add(new SQLiteParameter("KnowlegeID", DbType.Int32) { Value = KnowlegeID });

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null)
                    cmd.Transaction = trans;
                if (CommandTimeout != cmd.CommandTimeout)
                    cmd.CommandTimeout = CommandTimeout;

                // Each call builds a new table, and an unknown KnowlegeID gives zero rows.
                dt = new DataTable("T0");
                int iRow = da.Fill(dt);

                return dt;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    //当前事务回滚 
                    trans.Rollback();
                }
                //抢异常抛出 
                throw ex;
            }
            finally
            {
                // Fill has already closed the connection it opened, so this Close only matters if
                // an exception left the connection open.
                conn.Close();
            }
        }


        #endregion

    }
}
