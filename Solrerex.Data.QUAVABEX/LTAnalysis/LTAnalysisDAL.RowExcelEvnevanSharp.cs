/*
 * Static data-access methods over a SQLite document database, covering three tables keyed by
 * RGUID: tRowExcel stores spreadsheet blobs that are compressed on write and decompressed on read,
 * tEvnevanSharp stores SharpType/Data1/Value1 records, and tRowMemoForDiagram stores RTF memo
 * data. Most methods get a fresh connection from DecsDocFileManager.GetNewDbConnection and run one
 * command. Readers return a DataTable named T0 filled by a data adapter, while writers open the
 * connection themselves and sit between the manager's BeginTransaction and EndTransaction calls.
 * In a publish-version document, tRowExcelUpdate writes nothing and blob lookups use a hashed
 * RGUID. The two delete methods run on a connection and transaction owned by the caller, so they
 * can join a larger operation.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Solrerex.EvneVan.Utility;
namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        #region tRowExcelSelectAllRGUID
        /// <summary>
        /// Returns one RGUID column listing every tRowExcel row not marked deleted. The connection
        /// is never opened here, because SQLiteDataAdapter.Fill opens a closed connection for the
        /// query and closes it again afterwards.
        /// </summary>
        public static DataTable tRowExcelSelectAllRGUID(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                // IsDeleted=0 hides rows soft-deleted by tRowExcelDelete, which sets IsDeleted to
                // 1.
                cmd.CommandText = "select RGUID From tRowExcel where IsDeleted=0";

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                // The table is named T0 and gets one column per selected field; an empty table
                // means no live rows.
                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                throw e0;
            }
        }
        #endregion


        #region tRowExcelSelectAllRGUIDAndRID
        /// <summary>
        /// Returns rowid and RGUID for every tRowExcel row, soft-deleted rows included, since there
        /// is no IsDeleted filter.
        /// </summary>
        public static DataTable tRowExcelSelectAllRGUIDAndRID(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                // Column order matters: rowid is column 0 and RGUID is column 1, the same layout
                // that tRowExcelUpdate_Publish reads through dr[0] and dr[1].
                cmd.CommandText = "select rowid,RGUID From tRowExcel";

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                throw e0;
            }
        }
        #endregion

        #region tRowExcelSelectExcelFileWithRGUID
        /// <summary>
        /// Returns the stored ExcelFile blob still compressed, in a table with zero rows when the
        /// RGUID is unknown and one row otherwise. tRowExcelSelectExcelFileWithRGUID2 runs the same
        /// query and also decompresses the result.
        /// </summary>
        public static DataTable tRowExcelSelectExcelFileWithRGUID(DecsDocFileManager decsDocFileManager, string RGUID)
        {
            if (decsDocFileManager.IsPublishVersion == true)
            {
                //如果是发布版，RGUID需要计算得到哈希值
                RGUID = DecsDocFileManager.GetRGUIDHash(decsDocFileManager.DocID1, RGUID);
            }

            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                // limit 1 keeps the result to a single row even if several rows share the RGUID.
                cmd.CommandText = "select ExcelFile From tRowExcel where RGUID=@RGUID limit 1";
                SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
        }
        #endregion

        #region tRowExcelSelectExcelFileWithRGUID2
        /// <summary>
        /// Looks up the blob the same way as tRowExcelSelectExcelFileWithRGUID, then returns the
        /// decompressed bytes, or null when no row matches.
        /// </summary>
        public static byte[]? tRowExcelSelectExcelFileWithRGUID2(DecsDocFileManager decsDocFileManager, string RGUID)
        {
            byte[]? bRet = null;
            if (decsDocFileManager.IsPublishVersion == true)
            {
                //如果是发布版，RGUID需要计算得到哈希值
                RGUID = DecsDocFileManager.GetRGUIDHash(decsDocFileManager.DocID1, RGUID);
            }

            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = "select ExcelFile From tRowExcel where RGUID=@RGUID limit 1";
                SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);
                // With zero rows the method skips decompression and bRet stays null, so callers
                // must handle a null result.
                if (dt.Rows.Count >= 1)
                {
                    // A NULL ExcelFile arrives as DBNull, and casting it to byte[] throws an
                    // InvalidCastException, which the catch block rethrows.
                    byte[] bBrotli = (byte[])dt.Rows[0]["ExcelFile"];
                    // BrotliOrZIPDecompress is given the stored bytes exactly as tRowExcelUpdate
                    // wrote them through Zip.BrotliCompress.
                    bRet = Zip.BrotliOrZIPDecompress(bBrotli);
                }
                return bRet;

            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
        }
        #endregion

        #region tRowExcelUpdate
        /// <summary>
        /// Inserts or replaces the compressed blob for RGUID. By default it returns the number of
        /// affected rows; when isNeedReturnRID is true it returns the row's rowid instead. A
        /// publish-version document is left unchanged and the method returns 0.
        /// </summary>
        public static int tRowExcelUpdate(DecsDocFileManager decsDocFileManager, string RGUID, byte[] ExcelFile, bool isNeedReturnRID = false)
        {
            if (decsDocFileManager.IsPublishVersion == true)
            {
                // Returns before any compression or database access, so publish-version documents
                // cannot be changed through this method.
                return 0;
            }
            //计算出数据的Brotli压缩
            byte[] aBrotli = Zip.BrotliCompress(ExcelFile);
            // Clearing the parameter means this method keeps no reference to the uncompressed
            // buffer; from here on only aBrotli is used.
            ExcelFile = null;

            int iRec = -1;//Insert返回的RID

            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                // Every BeginTransaction(10000) here is matched by EndTransaction(true) in the
                // finally block, on success and on failure alike.
                decsDocFileManager.BeginTransaction(10000);
                // Unlike Fill, ExecuteScalar and ExecuteNonQuery need an open connection, and the
                // existence check below runs on this same connection.
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }
                // Chooses the statement. The check and the write are two separate commands, so the
                // choice rests on what count(*) saw just before.
                bool isExits = tRowExcelExitsFieldName(m1, RGUID);
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                if (isExits == true)
                {
                    // The update path only replaces ExcelFile and leaves IsDeleted as it is, so a
                    // row already flagged as deleted stays out of tRowExcelSelectAllRGUID.
                    cmd.CommandText = "Update tRowExcel Set ExcelFile=@ExcelFile where RGUID=@RGUID";
                }
                else
                {
                    // New rows get only RGUID and ExcelFile; every other column takes its table
                    // default.
                    cmd.CommandText = "Insert into tRowExcel(RGUID,ExcelFile) Values (@RGUID,@ExcelFile)";
                }
                SQLiteParameter paramExcelFile = new SQLiteParameter("@ExcelFile", DbType.Binary);
                // Size is set to int.MaxValue so the parameter declares no length limit for the
                // compressed blob.
                paramExcelFile.Size = int.MaxValue;
                paramExcelFile.Value = aBrotli;
                cmd.Parameters.Add(paramExcelFile);
                SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
                // Size 32 matches the 32-character RGUID parameters used throughout this class.
                paramRGUID.Size = 32;
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);


                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }
                // iRec now holds the affected-row count, for example 1 after an insert or after
                // updating one matching row, and 0 if an update matched nothing.
                iRec = cmd.ExecuteNonQuery();
                // A rowid is returned only on request; otherwise the caller receives the
                // affected-row count from above.
                if (isNeedReturnRID == true)
                {
                    if (isExits == false)
                    {
                        cmd = new SQLiteCommand();
                        cmd.Connection = m1;
                        // last_insert_rowid() belongs to the connection, so it must run on the
                        // same connection that executed the insert in order to return that
                        // insert's rowid.
                        cmd.CommandText = "select last_insert_rowid();";
                        iRec = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    else
                    {
                        cmd = new SQLiteCommand();
                        cmd.Connection = m1;
                        // For an existing row the rowid is looked up by RGUID; ExecuteScalar
                        // returns the first matching row's rowid.
                        cmd.CommandText = "select rowid from tRowExcel where RGUID=@RGUID";
                        SQLiteParameter paramRGUID2 = new SQLiteParameter("@RGUID", DbType.String);
                        paramRGUID2.Size = 32;
                        paramRGUID2.Value = RGUID;
                        cmd.Parameters.Add(paramRGUID2);
                        // Convert.ToInt32 throws an OverflowException if the rowid is larger than
                        // int.MaxValue.
                        iRec = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return iRec;
            }
            catch (Exception e0)
            {
                iRec = -1;
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                // Runs on success and after the rethrow alike, so the manager's transaction
                // bracket is always closed.
                decsDocFileManager.EndTransaction(true);
            }
        }
        #endregion

        #region tRowExcelUpdate_Publish
        /// <summary>
        /// Renames RGUIDs by rowid inside one SQLite transaction. Each row of dtData gives the
        /// rowid in column 0 and the new RGUID in column 1, the layout returned by
        /// tRowExcelSelectAllRGUIDAndRID. Example: with three rows whose rowids all exist, three
        /// updates run, one commit follows, and the method returns 1, the count from the last row.
        /// </summary>
        public static int tRowExcelUpdate_Publish(DecsDocFileManager decsDocFileManager, DataTable dtData)
        {
            int iRec = -1;


            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }
                // A real SQLite transaction is started here, so the loop's updates are committed
                // together or, after any exception, rolled back together.
                tran = m1.BeginTransaction();



                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = "Update tRowExcel Set RGUID=@RGUID where rowid=@RID";
                // Both parameters are created once and reused for every row; only their values
                // change inside the loop.
                var paramString = new SQLiteParameter("@RGUID", DbType.String);
                paramString.Size = 32;
                cmd.Parameters.Add(paramString);
                var paramRID = new SQLiteParameter("@RID", DbType.Int32);
                cmd.Parameters.Add(paramRID);

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }

                // dr[0] is bound as the rowid and dr[1] as the new RGUID. A rowid that matches no
                // row yields a count of 0, not an error.
                foreach (DataRow dr in dtData.Rows)
                {
                    paramRID.Value = dr[0];
                    paramString.Value = dr[1];
                    iRec = cmd.ExecuteNonQuery();
                }
                // Nothing is committed until every row has been applied.
                tran.Commit();
                // iRec holds the count from the last row only. When dtData has no rows the loop
                // never runs and the initial -1 is returned after an empty commit.
                return iRec;

            }
            catch (Exception e0)
            {
                iRec = -1;
                // tran is non-null only once BeginTransaction has succeeded; if the failure came
                // earlier there is nothing to roll back.
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                decsDocFileManager.EndTransaction(true);
            }
        }
        #endregion

        #region tRowExcelExitsFieldName
        /// <summary>
        /// Reports whether any tRowExcel row has this RGUID, soft-deleted rows included. The
        /// connection must already be open, because ExecuteScalar runs on it directly.
        /// </summary>
        private static bool tRowExcelExitsFieldName(SQLiteConnection connection, string RGUID)
        {
            bool ret = false;
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "select count(*) From tRowExcel where RGUID=@RGUID";
            SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
            paramRGUID.Size = 32;
            paramRGUID.Value = RGUID;
            cmd.Parameters.Add(paramRGUID);

            cmd.Connection = connection;

            object objCmdResult = cmd.ExecuteScalar();
            // A null or zero count gives false; any count above zero, such as 2 for duplicate
            // rows, gives true.
            if (objCmdResult != null && Convert.ToInt32(objCmdResult) > 0)
            {
                ret = true;
            }
            return ret;
        }
        #endregion

        #region tRowExcelDelete
        /// <summary>
        /// Soft delete. The row stays in place but its blob is replaced with zero bytes and
        /// IsDeleted is set to 1. The caller owns the connection, must have opened it, and may pass
        /// null for transaction to run without one.
        /// </summary>
        public static int tRowExcelDelete(string RGUID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            int intCommandTimeout = 30;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = "update  tRowExcel  set ExcelFile=@ExcelFile,IsDeleted=1 where RGUID=@RGUID";
                // A zero-length array stores an empty blob rather than NULL in ExcelFile.
                byte[] arrayData = new byte[0];
                SQLiteParameter paramExcelFile = new SQLiteParameter("@ExcelFile", DbType.Binary);
                paramExcelFile.Value = arrayData;
                cmd.Parameters.Add(paramExcelFile);
                SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
                paramRGUID.Size = 32;
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                cmd.Connection = connection;

                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }

                // Returns the number of rows flagged, which is 0 when the RGUID is unknown.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                throw e0;
            }
        }
        #endregion


        #region tEvnevanSharpAdd
        /// <summary>
        /// Runs the statement held in mString2023_04, binding RGUID and SharpType, and returns its
        /// affected-row count.
        /// </summary>
        public static int tEvnevanSharpAdd(DecsDocFileManager decsDocFileManager, string RGUID, byte SharpType)
        {
            SQLiteConnection m1;
            m1 = decsDocFileManager.GetNewDbConnection();
            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = mString2023_04;

                SQLiteParameter paramRGUID = new SQLiteParameter("RGUID", DbType.String, 32);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);
                SQLiteParameter paramSharpType = new SQLiteParameter("SharpType", DbType.Byte);
                paramSharpType.Value = SharpType;
                cmd.Parameters.Add(paramSharpType);



                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }

                // The connection is opened only after the command is fully built, just before
                // execution, because ExecuteNonQuery needs it open.
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                // Closes the bracket opened by BeginTransaction(10000) whether the command
                // succeeded or threw.
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion
        #region tEvnevanSharpExitsRGUID
        /// <summary>
        /// Same count(*) test as tRowExcelExitsFieldName but against tEvnevanSharp; the connection
        /// must already be open.
        /// </summary>
        private static bool tEvnevanSharpExitsRGUID(SQLiteConnection connection, string RGUID)
        {
            bool ret = false;
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "select count(*) From tEvnevanSharp where RGUID=@RGUID";
            SQLiteParameter paramRGUID = new SQLiteParameter("RGUID", DbType.String, 32);
            paramRGUID.Value = RGUID;
            cmd.Parameters.Add(paramRGUID);

            cmd.Connection = connection;

            object objCmdResult = cmd.ExecuteScalar();
            if (objCmdResult != null && Convert.ToInt32(objCmdResult) > 0)
            {
                ret = true;
            }
            return ret;
        }
        #endregion

        #region tEvnevanSharpUpdateData
        /// <summary>
        /// Runs the statement held in mString2023_05, binding Data1 and RGUID, inside the manager's
        /// transaction bracket, and returns its affected-row count.
        /// </summary>
        public static int tEvnevanSharpUpdateData(DecsDocFileManager decsDocFileManager, string Data1, string RGUID)
        {
            SQLiteConnection m1;
            m1 = decsDocFileManager.GetNewDbConnection();
            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = mString2023_05;

                // Data1 is declared as a string with size 1000; RGUID below uses size 32, as
                // elsewhere in this class.
                SQLiteParameter paramData1 = new SQLiteParameter("Data1", DbType.String, 1000);
                paramData1.Value = Data1;
                cmd.Parameters.Add(paramData1);
                SQLiteParameter paramRGUID = new SQLiteParameter("RGUID", DbType.String, 32);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion
        #region tEvnevanSharpUpdateValue
        /// <summary>
        /// Sets Value1 on tEvnevanSharp rows with the given RGUID and returns the affected-row
        /// count, which is 0 when no row has that RGUID.
        /// </summary>
        public static int tEvnevanSharpUpdateValue(DecsDocFileManager decsDocFileManager, string Value1, string RGUID)
        {
            SQLiteConnection m1;
            m1 = decsDocFileManager.GetNewDbConnection();
            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Update tEvnevanSharp Set Value1=@Value1 where RGUID=@RGUID";

                SQLiteParameter paramValue1 = new SQLiteParameter("Value1", DbType.String, 1000);
                paramValue1.Value = Value1;
                cmd.Parameters.Add(paramValue1);
                SQLiteParameter paramRGUID = new SQLiteParameter("RGUID", DbType.String, 32);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion
        #region tEvnevanSharpClearSelectState
        /// <summary>
        /// Resets Value1 to an empty string across tEvnevanSharp for the selectable SharpTypes
        /// only. Returns how many rows were changed.
        /// </summary>
        public static int tEvnevanSharpClearSelectState(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection m1;
            m1 = decsDocFileManager.GetNewDbConnection();
            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;
                // Only SharpType 2, 3 and 4 are reset; rows of any other SharpType keep their
                // Value1.
                cmd.CommandText = "Update tEvnevanSharp Set Value1=@Value1 where SharpType=2 or SharpType=3 or SharpType=4";

                SQLiteParameter paramValue1 = new SQLiteParameter("Value1", DbType.String, 1000);
                paramValue1.Value = "";
                cmd.Parameters.Add(paramValue1);

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }
                if (m1.State == ConnectionState.Closed)
                {
                    m1.Open();
                }

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion

        #region tEvnevanSharpDelete
        /// <summary>
        /// Removes everything tied to an RGUID with one command: the tEvnevanSharp row and the
        /// tRowMemoForDiagram row are deleted, and the tRowExcel blob is emptied. The connection
        /// and optional transaction belong to the caller, who must have opened the connection.
        /// </summary>
        public static int tEvnevanSharpDelete(string RGUID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            int intCommandTimeout = 30;
            try
            {

                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                // The three statements share the single RGUID parameter. The tRowExcel row itself
                // is kept with an empty blob, and IsDeleted is not set here, unlike
                // tRowExcelDelete.
                cmd.CommandText = "Delete from tEvnevanSharp where RGUID=@RGUID;" +
                                  "update tRowExcel set ExcelFile=@ExcelFile where RGUID=@RGUID;"+
                                  "Delete from tRowMemoForDiagram where RGUID=@RGUID;";

                SQLiteParameter paramRGUID = new SQLiteParameter("RGUID", DbType.String, 32);
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);
                byte[] arrayData = new byte[0];
                SQLiteParameter paramExcelFile = new SQLiteParameter("@ExcelFile", DbType.Binary);
                paramExcelFile.Value = arrayData;
                cmd.Parameters.Add(paramExcelFile);
                cmd.Connection = connection;

                // When the caller passes a transaction, all three statements run inside it, so a
                // rollback by the caller undoes all of them together.
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e0)
            {
                throw e0;
            }
        }
        #endregion


        #region tEvnevanSharpSelect
        /// <summary>
        /// Returns every tEvnevanSharp row with columns RGUID, SharpType, Data1 and Value1,
        /// unfiltered, inside the manager's transaction bracket that the finally block closes.
        /// </summary>
        public static DataTable tEvnevanSharpSelect(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                // Fill opens and closes the connection itself, so only the manager bracket is
                // started here.
                decsDocFileManager.BeginTransaction(10000);

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = "select RGUID,SharpType,Data1,Value1 From tEvnevanSharp";
                var paramsList = cmd.Parameters;

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion

        #region tRowMemoSelectAllRGUID
        /// <summary>
        /// Returns the RGUID of every tRowMemoForDiagram row in a single-column table named T0.
        /// </summary>
        public static DataTable tRowMemoSelectAllRGUID(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = "select RGUID From tRowMemoForDiagram";

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                throw e0;
            }
        }
        #endregion

        #region tRowMemoSelectRTFFileWithRGUID
        /// <summary>
        /// Returns RTFFile and RTFFile2 for the RGUID in a table with at most one row. Unlike the
        /// ExcelFile lookups, the RGUID is used as given even in a publish-version document, and
        /// the columns are returned as stored.
        /// </summary>
        public static DataTable tRowMemoSelectRTFFileWithRGUID(DecsDocFileManager decsDocFileManager, string? RGUID)
        {
            SQLiteConnection m1;

            m1 = decsDocFileManager.GetNewDbConnection();


            int intCommandTimeout = 30;
            SQLiteTransaction tran = null;

            try
            {
                SQLiteDataAdapter da = new SQLiteDataAdapter();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandType = CommandType.Text;

                // limit 1 keeps the result to a single row; an unknown RGUID yields an empty
                // table.
                cmd.CommandText = "select RTFFile,RTFFile2 From tRowMemoForDiagram where RGUID=@RGUID limit 1";
                SQLiteParameter paramRGUID = new SQLiteParameter("@RGUID", DbType.String);
                paramRGUID.Size = 32;
                paramRGUID.Value = RGUID;
                cmd.Parameters.Add(paramRGUID);

                SQLiteDataAdapter da2 = new SQLiteDataAdapter();
                da2.SelectCommand = cmd;

                cmd.Connection = m1;


                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                if (cmd.CommandTimeout != intCommandTimeout)
                {
                    cmd.CommandTimeout = intCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                da2.Fill(dt);

                return dt;
            }
            catch (Exception e0)
            {
                if (tran != null)
                {
                    if (tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                }

                throw e0;
            }
        }
        #endregion

        #region tRowMemoUpdate_WillDelete
        /// <summary>
        /// Ignores all its arguments, never touches the database, and always returns 1.
        /// </summary>
        public static int tRowMemoUpdate_WillDelete(DecsDocFileManager decsDocFileManager, string RGUID, string RTFFile)
        {

            return 1;

        }
        #endregion

    }
}
