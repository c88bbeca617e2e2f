/*
 * Reads and writes the local SQLite production records: scan counter rows in tBottleTime, boxes in
 * tBoxTime, box‑to‑bottle barcode links in tBoxBottles and stack (grouped box) records in
 * tStackBoxs. Inserts come through write connections. Select methods on upload connections return
 * pending rows (Rstatus=0), and the matching update methods take those DataTables back and set
 * Rstatus=1 per key, so the expected order is insert, select, send, then mark. Every method that
 * changes data calls PinMESDAL.BeginTransaction first and PinMESDAL.EndTransaction in its finally
 * block. CalcBoxIDString parses 15‑character box IDs for the stack insert.
 */
using System;
using Solrerex.Data.Entity.TelsaTec;
using System.Data;


using System.Data.SQLite;

namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    /// <summary>
    ///本地业务逻辑层
    /// </summary>
    public class SQLiteDAL
    {
       
        #region 设备状态、产量


        /// <summary>
        /// 产品扫描计数
        /// </summary>
        /// <returns></returns>
        public static int tBottleTimeAdd()
        {
            // Starts at -1, but any failure rethrows, so the value a caller actually receives is
            // the ExecuteNonQuery row count.
            int val = -1;
            // Each call gets its own write connection, and the finally block closes it whether or
            // not the insert succeeds.
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                {
                    // Sits inside the try, so the EndTransaction call in finally runs even if this
                    // call or anything after it throws.
                    PinMESDAL.BeginTransaction();
                }
                // Every counter row is inserted with S00 = 0. Rstatus is not listed in the INSERT,
                // so its value comes from the tBottleTime column definition.
                Byte S00 = 0;
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Insert into tBottleTime(S00) Values (@S00)";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramS00 = new SQLiteParameter("S00", DbType.Byte); paramS00.Value = S00; paramCol.Add(paramS00);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                // The timeout is in seconds; a new SQLiteCommand is only changed when its value
                // differs from 30.
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                // The connection is opened here only if it is still closed, just before execution.
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                // For a single-row INSERT this is 1 on success.
                val = cmd.ExecuteNonQuery();
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                // The connection is closed before EndTransaction, so the pair is released in the
                // same order on success and failure.
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 产品扫描计数统计存在否
        /// </summary>
        /// <returns></returns>
        public static int tBottleTimeExists()
        {
            // Despite the name, the method returns the number of rows in tBottleTime rather than a
            // flag; zero means the table is empty.
            object val = null;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                // The connection is opened unconditionally here, unlike the insert methods that
                // check State first.
                conn.Open();
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // COUNT(*) always yields a single row, giving 0 for an empty table.
                cmd.CommandText = @"select count(*) From tBottleTime";
                SQLiteParameterCollection paramCol = cmd.Parameters;

                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                val = cmd.ExecuteScalar();
                // A DBNull scalar is treated as zero so Convert.ToInt32 never receives DBNull; the
                // Int64 that SQLite returns for COUNT is narrowed to int.
                if (val == DBNull.Value) val = 0;
                return Convert.ToInt32(val);
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 产品扫描次数输出更新
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="SValue"></param>
        /// <returns></returns>
        public static int tBottleTimeUpdate(String FieldName, Byte SValue)
        {
            int val = -1;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                {
                    PinMESDAL.BeginTransaction();
                }
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // The column name is spliced into the SQL as a double-quoted identifier, with
                // embedded quotes doubled. For example, FieldName a"b becomes Set "a""b"=@S00, and
                // null becomes the empty identifier "". There is no WHERE clause, so every
                // tBottleTime row gets the value. Rstatus is reset to 0, which makes
                // tBottleTimeSelect return those rows again.
                cmd.CommandText = "Update tBottleTime Set \"" + (FieldName ?? "").Replace("\"", "\"\"") + "\"=@S00,Rstatus=0";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                // Whatever column FieldName names, the value is bound through the single S00
                // parameter.
                SQLiteParameter paramS00 = new SQLiteParameter("S00", DbType.Byte); paramS00.Value = SValue; paramCol.Add(paramS00);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                val = cmd.ExecuteNonQuery();
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 产品扫描指令查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tBottleTimeSelect()
        {
            System.Data.DataTable val = null;
            // Reads go through the upload connection, not the write connection used by
            // tBottleTimeAdd.
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Only rows still flagged Rstatus=0 are returned, with no row limit, unlike the
                // box and stack queries.
                cmd.CommandText = @"select * From tBottleTime where Rstatus=@Rstatus";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramRstatus = new SQLiteParameter("Rstatus", DbType.Byte); paramRstatus.Value = 0; paramCol.Add(paramRstatus);
                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                // The result table is always named T0. If no rows are pending, it is returned
                // empty rather than null.
                val = new System.Data.DataTable("T0");
                // DataAdapter.Fill opens the closed connection itself and closes it again
                // afterwards, which is why no explicit Open appears here.
                int recordRow = da.Fill(val);
                return val;
            }
            catch (Exception ex)
            {
                
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 产品扫描数，更新状态
        /// </summary>
        /// <param name="Rstatus"></param>
        /// <returns></returns>
        public static int tBottleTimeUpdateStatus(Byte Rstatus)
        {
            int val = -1;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                {
                    PinMESDAL.BeginTransaction();
                }
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // There is no WHERE clause, so every row gets the same status and the return value
                // is the total row count. Passing 1 marks the counters as sent, and
                // tBottleTimeUpdate puts them back to 0.
                cmd.CommandText = "Update tBottleTime Set Rstatus=@Rstatus";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramRstatus = new SQLiteParameter("Rstatus", DbType.Byte); paramRstatus.Value = Rstatus; paramCol.Add(paramRstatus);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                val = cmd.ExecuteNonQuery();
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 箱体计数增加
        /// </summary>
        /// <param name="BoxSN"></param>
        /// <param name="PTime"></param>
        /// <param name="Rstatus"></param>
        /// <returns></returns>
        public static int tBoxTimeAdd(int BoxSN, DateTime PTime, Byte Rstatus)
        {
            int val = -1;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Rstatus is supplied by the caller. Only rows inserted with 0 become visible to
                // tBoxTimeSelect.
                cmd.CommandText = "Insert into tBoxTime(BoxSN,PTime,Rstatus) Values (@BoxSN,@PTime,@Rstatus)";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramBoxSN = new SQLiteParameter("BoxSN", DbType.Int32); paramBoxSN.Value = BoxSN;
                paramCol.Add(paramBoxSN);
                SQLiteParameter paramPTime = new SQLiteParameter("PTime", DbType.Date); paramPTime.Value = PTime;
                paramCol.Add(paramPTime);
                SQLiteParameter paramRstatus = new SQLiteParameter("Rstatus", DbType.Byte); paramRstatus.Value = Rstatus;
                paramCol.Add(paramRstatus);
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                val = cmd.ExecuteNonQuery();
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 箱体条码增加
        /// </summary>
        /// <param name="boxBottleEntity"></param>
        /// <returns></returns>
        public static int tBoxBottlesAdd(BoxBottleEntity boxBottleEntity)
        {
            int val = -1;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // RID is not supplied here, yet tBoxBottlesSelect reads it back and
                // tBoxBottlesUpdateStasu keys on it, so its value comes from the table itself.
                cmd.CommandText = "Insert into tBoxBottles(BoxSN,BottleSN,BSNDateOffset,Rstatus) Values (@BoxSN,@BottleSN,@BSNDateOffset,@Rstatus)";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramBoxSN = new SQLiteParameter("BoxSN", DbType.Int32); paramBoxSN.Value = boxBottleEntity.BoxSN;
                paramCol.Add(paramBoxSN);
                SQLiteParameter paramBottleSN = new SQLiteParameter("BottleSN", DbType.Int32); paramBottleSN.Value = boxBottleEntity.BottleSN;
                paramCol.Add(paramBottleSN);
                // BSNDateOffset is bound as a single byte from the entity.
                SQLiteParameter paramBSNDateOffset = new SQLiteParameter("BSNDateOffset", DbType.Byte); paramBSNDateOffset.Value = boxBottleEntity.BSNDateOffset;
                paramCol.Add(paramBSNDateOffset);
                SQLiteParameter paramRstatus = new SQLiteParameter("Rstatus", DbType.Byte); paramRstatus.Value = boxBottleEntity.Rstatus;
                paramCol.Add(paramRstatus);
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                val = cmd.ExecuteNonQuery();
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 箱体状态指令查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tBoxTimeSelect()
        {
            System.Data.DataTable val = null;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // LIMIT 0, 100 means offset 0 and at most 100 rows per call. With no ORDER BY,
                // SQLite chooses which pending rows are returned. The BoxSN column is what
                // tBoxTimeUpdate needs.
                cmd.CommandText = @"select BoxSN,PTime From tBoxTime where Rstatus=0  limit 0, 100";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                val = new System.Data.DataTable("T0");
                int recordRow = da.Fill(val);
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 箱体状态数，更新状态
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static int tBoxTimeUpdate(DataTable dtData)
        {
            // Counts dtData rows whose UPDATE touched at least one record, not the total number of
            // records changed.
            int val = 0;//需要更新的记录数；
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                // The connection must be open before conn.BeginTransaction can start the SQLite
                // transaction on it.
                conn.Open();
                // All per-row updates share this transaction, so the batch is committed or rolled
                // back as one unit.
                trans = conn.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // The update is keyed on BoxSN. If several tBoxTime rows share a BoxSN, one
                // execution marks them all but adds only 1 to the count.
                cmd.CommandText = "Update tBoxTime Set Rstatus=1 where BoxSN=@BoxSN";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramBoxSN = new SQLiteParameter("BoxSN", DbType.Int32); paramCol.Add(paramBoxSN);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }

                // dtData must be non-null and contain a BoxSN column, as tBoxTimeSelect returns.
                // An empty table commits nothing and returns 0. For example, with 3 rows where one
                // BoxSN no longer exists, the result is 2.
                foreach (DataRow row in dtData.Rows)
                {
                    // One prepared command is reused; only the parameter value changes per row.
                    paramBoxSN.Value = row["BoxSN"];
                    if (cmd.ExecuteNonQuery() > 0) val++;//有更新记录
                }
                if (trans != null)
                {
                    // The commit happens only after every row has executed, so a partial batch
                    // never becomes visible.
                    trans.Commit();
                }
                return val;
            }
            catch (Exception ex)
            {
                // Here trans was really started, so an exception on any row undoes every update
                // already made in this call.
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 箱体条码指令查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tBoxBottlesSelect()
        {
            System.Data.DataTable val = null;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // At most 60 pending rows are returned. RID is included because
                // tBoxBottlesUpdateStasu marks rows by that value.
                cmd.CommandText = @"select RID,BoxSN,BottleSN,BSNDateOffset From tBoxBottles  where Rstatus=0  limit 0, 60";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                val = new System.Data.DataTable("T0");
                int recordRow = da.Fill(val);
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 箱体条码指令状态批量更新
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static int tBoxBottlesUpdateStasu(DataTable dtData)
        {
            int val = 0;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                conn.Open();
                // As in tBoxTimeUpdate, the connection is opened first and one transaction covers
                // the whole batch.
                trans = conn.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Update tBoxBottles Set Rstatus=1 where RID=@RID";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramRID = new SQLiteParameter("RID", DbType.Int32); paramCol.Add(paramRID);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }

                foreach (DataRow row in dtData.Rows)
                {
                    // Each dtData row must carry an RID column; rows whose RID matches nothing
                    // leave the count unchanged.
                    paramRID.Value = row["RID"];
                    if (cmd.ExecuteNonQuery() > 0) val++;//有更新记录
                }
                if (trans != null)
                {
                    // Commit only after the loop, so the returned count reflects a fully applied
                    // batch.
                    trans.Commit();
                }
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }

        /// <summary>
        /// 箱体集合码增加
        /// </summary>
        /// <param name="stackYearMonthDate"></param>
        /// <param name="stackBoxSN"></param>
        /// <param name="aryStackBoxIDs"></param>
        public static void LogStackBoxDs_StackWorkStation(DateTime stackYearMonthDate, int stackBoxSN, string[] aryStackBoxIDs)
        {
            int val = -1;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Write();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                // The connection is opened and a transaction is started, so the stack row and all
                // of its box rows are stored together or not at all.
                conn.Open();
                trans = conn.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Rstatus is written as the literal 0, so every inserted row is pending for
                // tStackBoxsSelect.
                cmd.CommandText = "Insert into tStackBoxs(BoxIDDateTime,boxSN,stackBoxSN,StackIDDateOffset,Rstatus) Values (@BoxIDDateTime,@boxSN,@stackBoxSN,@StackIDDateOffset,0)";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramBoxIDDateTime = new SQLiteParameter("BoxIDDateTime", DbType.Int32);paramCol.Add(paramBoxIDDateTime);
                SQLiteParameter paramboxSN = new SQLiteParameter("boxSN", DbType.Int32);paramCol.Add(paramboxSN);
                SQLiteParameter paramstackBoxSN = new SQLiteParameter("stackBoxSN", DbType.Int32);paramCol.Add(paramstackBoxSN);
                SQLiteParameter paramStackIDDateOffset = new SQLiteParameter("StackIDDateOffset", DbType.Byte);paramCol.Add(paramStackIDDateOffset);
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                if (ConnectionState.Closed == conn.State)
                {
                    conn.Open();
                }
                // Element 0 of aryStackBoxIDs is never parsed. The first row is built from
                // stackYearMonthDate and stackBoxSN instead, and the loop below starts at index 1.
                int BoxIDRecordCount = aryStackBoxIDs.Length;
                DateTime YearMonthDate = stackYearMonthDate;
                // The date is stored as an integer in yyyyMMdd form, that is year × 10000 + month
                // × 100 + day.
                int BoxIDDateTime =Convert.ToInt32(YearMonthDate.ToString("yyyyMMdd"));
                int StackIDDateOffset=0;
                int BoxSN = stackBoxSN;
                paramBoxIDDateTime.Value = BoxIDDateTime;
                paramboxSN.Value = BoxSN;
                paramstackBoxSN.Value = stackBoxSN;
                paramStackIDDateOffset.Value = StackIDDateOffset;
                // The first row records the stack itself: boxSN and stackBoxSN are the same value,
                // and the date offset is 0.
                val = cmd.ExecuteNonQuery();//插入外箱集合包装条码记录

                // Each later ID is parsed by CalcBoxIDString. An ID that is not 15 characters, or
                // whose date or serial part does not convert, is skipped without inserting a row
                // or raising an error.
                for (int i = 1; i < BoxIDRecordCount; i++)
                {
                    string BoxID =aryStackBoxIDs[i];

                    if (CalcBoxIDString(BoxID, out YearMonthDate, out BoxSN))
                    {
                        // The offset is only a flag: 0 when the box date equals the stack date and
                        // 1 for any difference, however many days apart.
                        if (YearMonthDate == stackYearMonthDate)
                        { StackIDDateOffset = 0; }//产品生产日期相同?
                        else
                        { StackIDDateOffset = 1; }
                        // The BoxIDDateTime for this row comes from the parsed box date, not from
                        // the stack date.
                        BoxIDDateTime = Convert.ToInt32(YearMonthDate.ToString("yyyyMMdd"));
                        paramBoxIDDateTime.Value = BoxIDDateTime;
                        paramboxSN.Value = BoxSN;
                        paramstackBoxSN.Value = stackBoxSN;
                        paramStackIDDateOffset.Value = StackIDDateOffset;
                        val = cmd.ExecuteNonQuery();//插入外箱产品记录
                    }
                }
                if (trans != null)
                {
                    // Committing after the loop makes the stack and its boxes visible as one
                    // group.
                    trans.Commit();
                }
                return;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        // A failure on any insert rolls back the stack row and every box row
                        // written so far.
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 集合码指令状态批量更新
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static int tStackBoxsUpdate(DataTable dtData)
        {
            int val = 0;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                PinMESDAL.BeginTransaction();
                conn.Open();
                trans = conn.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Same batch pattern as tBoxBottlesUpdateStasu, keyed on the RID values returned
                // by tStackBoxsSelect.
                cmd.CommandText = "Update tStackBoxs Set Rstatus=1 where RID=@RID";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                SQLiteParameter paramRID = new SQLiteParameter("RID", DbType.Int32); paramCol.Add(paramRID);

                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }

                foreach (DataRow row in dtData.Rows)
                {
                    // Each dtData row must contain RID. Rows that match nothing are not counted.
                    paramRID.Value = row["RID"];
                    if (cmd.ExecuteNonQuery() > 0) val++;//有更新记录
                }
                if (trans != null)
                {
                    // All rows are committed together after the loop.
                    trans.Commit();
                }
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                conn.Close();
                PinMESDAL.EndTransaction();
            }
        }
        /// <summary>
        /// 集合码指令查询
        /// </summary>
        /// <returns></returns>
        public static DataTable tStackBoxsSelect()
        {
            System.Data.DataTable val = null;
            SQLiteConnection conn = PinMESDAL.GetNewDbConnection_Upload();
            int CommandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // At most 70 pending rows are returned, with the columns written by
                // LogStackBoxDs_StackWorkStation plus RID for the later status update.
                cmd.CommandText = @"select RID,BoxIDDateTime,boxSN,stackBoxSN,StackIDDateOffset From tStackBoxs where Rstatus=0 limit 0,70";
                SQLiteParameterCollection paramCol = cmd.Parameters;
                da = new SQLiteDataAdapter();
                da.SelectCommand = cmd;
                cmd.Connection = conn;
                if (trans != null) { cmd.Transaction = trans; }
                if (cmd.CommandTimeout != CommandTimeout) { cmd.CommandTimeout = CommandTimeout; }
                val = new System.Data.DataTable("T0");
                int recordRow = da.Fill(val);
                return val;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    if (trans.Connection != null)
                    {
                        trans.Rollback();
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
        #region 计算条码内嵌数据
       /// <summary>
       /// 计算BoxID（外标签条码）中的内嵌数据
       /// </summary>
       /// <param name="BoxID"></param>
       /// <param name="YearMonthDate"></param>
       /// <param name="BoxSN"></param>
       /// <returns></returns>
        public static bool CalcBoxIDString(String BoxID, out DateTime  YearMonthDate, out int BoxSN)
        {
            bool result = false;
            // These defaults, today's date and 0, are what the caller gets when parsing fails. The
            // caller should check the return value before using them.
            YearMonthDate = DateTime.Now.Date;
            BoxSN = 0;
            try
            {
                // Only a length of exactly 15 is accepted. Any other length, including the empty
                // string, returns false with the defaults.
                if (BoxID.Length == 15)//BoxID是15位数字
                {
                    // Characters 0–3, 4–5 and 6–7 are joined as year-month-day and parsed by
                    // Convert.ToDateTime. Characters 8–9 are not read. An invalid date throws and
                    // ends in the catch.
                    YearMonthDate = Convert.ToDateTime((BoxID.Substring(0, 4) + "-" + BoxID.Substring(4, 2) + "-" + BoxID.Substring(6, 2)));
                    // Characters 10–14 become the serial. For example, an ID ending in 00042 gives
                    // BoxSN 42.
                    BoxSN = Convert.ToInt32(BoxID.Substring(10));
                    result = true;
                }
                return result;
            }
            catch (Exception)
            {
                // Any exception, including a null BoxID or non-digit serial, returns false. If the
                // date parsed but the serial did not, YearMonthDate keeps the parsed date, not
                // today.
                return result;
            }
        }
        #endregion 
   }
}
