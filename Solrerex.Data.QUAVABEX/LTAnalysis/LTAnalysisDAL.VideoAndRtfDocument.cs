/*
 * Reads and writes the SQLite tables that hold row memos, video records, video data blobs and RTF
 * documents through a DecsDocFileManager. Methods that take a DecsDocFileManager get their own
 * connection from GetNewDbConnection. The writing ones among them run their work between the
 * manager's BeginTransaction, given a busy timeout, and an EndTransaction call in a finally block.
 * Methods that take a SQLiteConnection and SQLiteTransaction run inside the caller's connection
 * and transaction instead. Blobs pass through the Zip helper on some paths: the memo and diagram
 * RTF writes Brotli-compress, the second Excel reader and the XML readers decompress with
 * BrotliOrZIPDecompress, and the publish RTF pair stores and returns bytes unchanged.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Solrerex.EvneVan.Utility;
using System.IO;

using Solrerex.Data.Entity.ESAnalysis;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        #region tRowMemoUpdate2


        /// <summary>
        /// Upserts the memo for one RGUID into tRowMemoForDiagram. The uncompressed RTF bytes are
        /// Brotli-compressed and written to RTFFile2, and RTFFile is set to an empty string on both
        /// the update and the insert path. Returns the row count from ExecuteNonQuery, for example
        /// 1 for a newly inserted row. The existence check and the write are two separate
        /// statements issued between the manager's BeginTransaction and EndTransaction.
        /// </summary>
        public static int tRowMemoUpdate2(DecsDocFileManager decsDocFileManager, string RGUID, byte[] UnCompressRtf)
        {
            // Compression runs before the try block, so a failure here throws before
            // BeginTransaction is reached, and the finally block's EndTransaction does not run for
            // it.
            var bf = Solrerex.EvneVan.Utility.Zip.BrotliCompress(UnCompressRtf);

            var DbConnection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                // Called before the connection is opened. The finally block pairs it with
                // EndTransaction() without an argument, unlike the publish writers, which pass
                // true. This 10000 busy timeout is half the 20000 used by the RTF document
                // writers.
                decsDocFileManager.BeginTransaction(BusyTimeout: 10000);

                // The connection is opened here if closed because tRowMemoExitsFieldName runs its
                // query without opening it.
                if (DbConnection.State == ConnectionState.Closed)
                {
                    DbConnection.Open();
                }

                // Chooses between UPDATE and INSERT by counting rows with this RGUID. Any count
                // above zero selects UPDATE, so every row already carrying the RGUID is
                // overwritten.
                bool exits = tRowMemoExitsFieldName(DbConnection, RGUID);

                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                if (exits)
                    sqlCommand.CommandText = "Update tRowMemoForDiagram Set RTFFile=@RTFFile,RTFFile2=@RTFFile2 where RGUID=@RGUID";
                else
                    sqlCommand.CommandText = "Insert into tRowMemoForDiagram(RGUID,RTFFile,RTFFile2) Values (@RGUID,@RTFFile,@RTFFile2)";

                // RTFFile is always written as an empty string, so the compressed content lives
                // only in RTFFile2.
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RTFFile", System.Data.DbType.String)
                {
                    Size = int.MaxValue,
                    Value = ""
                });

                sqlCommand.Parameters.Add(
new SQLiteParameter("@RTFFile2", System.Data.DbType.Binary)
{
    Size = int.MaxValue,
    Value = bf
});



                // RGUID is bound with Size 32 here and in the delete and existence-check queries.
                // tVideosAdd and tVideoDatasAdd use 24 for their own tables.
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Size = 32,
                    Value = RGUID
                }
                );
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                // Every method here applies the same 30-second command timeout, and the assignment
                // is skipped when the command already has that value.
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }

                if (DbConnection.State == ConnectionState.Closed)
                {
                    DbConnection.Open();
                }

                return sqlCommand.ExecuteNonQuery();


            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs whether the try block succeeds or throws, so the BeginTransaction call made
                // inside it is always matched.
                decsDocFileManager.EndTransaction();
            }
        }
        #endregion


        /// <summary>
        /// 目前不使用，为了兼容旧版本调用而设置
        /// </summary>
        public static int tRowMemoUpdateText_WillDelete(DecsDocFileManager decsDocFileManager, string RGUID, string RTFFile)
        {
            // Ignores all three arguments and returns 1 without touching the database, so a caller
            // sees the same value as one affected row.
            return 1;
        }



        #region tRowMemoDelete
        /// <summary>
        /// Deletes every tRowMemoForDiagram row with the given RGUID on the caller's connection,
        /// joining the caller's transaction when one is passed. The connection is not opened here,
        /// so it must already be open. Returns the number of rows removed, which is 0 when the
        /// RGUID has no memo.
        /// </summary>
        public static int tRowMemoDelete(string RGUID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            int commandTimeout = 30;
            try
            {

                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "delete from tRowMemoForDiagram where RGUID=@RGUID";
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Size = 32,
                    Value = RGUID
                }
                );
                sqlCommand.Connection = connection;
                if (transaction != null)
                {
                    sqlCommand.Transaction = transaction;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }

                return sqlCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion



        #region tRowMemoExitsFieldName

        /// <summary>
        /// Returns true when count(*) for the RGUID is at least one: a count of 2 gives true and 0
        /// gives false. The query runs on the given connection with no transaction or explicit
        /// timeout assigned, and the connection must already be open.
        /// </summary>
        private static bool tRowMemoExitsFieldName(SQLiteConnection connection, string RGUID)
        {
            bool isExits = false;
            var sqlCommand = new SQLiteCommand()
            {
                CommandType = CommandType.Text,
                CommandText = $@"select count(*) From tRowMemoForDiagram where RGUID=@RGUID"
            };
            sqlCommand.Parameters.Add(
                            new SQLiteParameter("@RGUID", System.Data.DbType.String)
                            {
                                Size = 32,
                                Value = RGUID
                            });
            sqlCommand.Connection = connection;
            object exists_count = sqlCommand.ExecuteScalar();
            if (exists_count != null && Convert.ToInt32(exists_count) > 0)
            {
                isExits = true;
            }
            return isExits;
        }
        #endregion



        #region tVideoDatasDeleteAll
        /// <summary>
        /// Empties both tVideos and tVideoDatas with one command holding two DELETE statements.
        /// When a transaction is given, both run under it, so a rollback restores both tables. The
        /// connection is not opened here and must already be open.
        /// </summary>
        public static int tVideoDatasDeleteAll(SQLiteConnection connection, SQLiteTransaction transaction)
        {
            int commandTimeout = 30;


            var sqlCommand = new SQLiteCommand();
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = $@"delete from tVideos;delete from tVideoDatas;";
            sqlCommand.Connection = connection;
            if (transaction != null)
            {
                sqlCommand.Transaction = transaction;
            }
            if (sqlCommand.CommandTimeout != commandTimeout)
            {
                sqlCommand.CommandTimeout = commandTimeout;
            }

            return sqlCommand.ExecuteNonQuery();

        }
        #endregion

        #region tVideosAdd
        /// <summary>
        /// Inserts one tVideos row pairing an RGUID with its file length. No existence check is
        /// made, so calling twice with one RGUID adds two rows unless the schema forbids it. Opens
        /// the caller's connection if it is closed, and returns the affected row count.
        /// </summary>
        public static int tVideosAdd(SQLiteConnection connection, SQLiteTransaction transaction, string RGUID, long fileLength)
        {

            int commandTimeout = 30;

            var sqlCommand = new SQLiteCommand();
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = "Insert into tVideos(RGUID,FileLength) Values (@RGUID,@FileLength)";
            sqlCommand.Parameters.Add(
                new SQLiteParameter("@FileLength", System.Data.DbType.Int64)
                {
                    Value = fileLength
                }
            );

            sqlCommand.Parameters.Add(
            new SQLiteParameter("@RGUID", System.Data.DbType.String)
            {
                Size = 24,
                Value = RGUID
            }
            );
            sqlCommand.Connection = connection;
            if (transaction != null)
            {
                sqlCommand.Transaction = transaction;
            }
            if (sqlCommand.CommandTimeout != commandTimeout)
            {
                sqlCommand.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return sqlCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Reads the FileLength stored for an RGUID on a connection fresh from the manager. When no
        /// row matches, ExecuteScalar returns null and Convert.ToInt64 turns that into 0, so a
        /// missing video and a zero-length one both yield 0. With several rows for one RGUID, limit
        /// 1 returns just one of them.
        /// </summary>
        public static long tVideosSelectFileLengthWithRGUID(DecsDocFileManager decsDocFileManager, string RGUID)
        {
            long fileLength = 0;
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select FileLength From tVideos where RGUID=@RGUID limit 1";
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Value = RGUID
                });
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }

                fileLength = Convert.ToInt64(sqlCommand.ExecuteScalar());
                return fileLength;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region tVideoDatasAdd
        /// <summary>
        /// Inserts an RGUID and its ExcelFile blob into tVideoDatas exactly as given, with no
        /// compression here. tVideoDatasSelectExcelFileWithRGUID2 later passes stored bytes through
        /// BrotliOrZIPDecompress, while tVideoDatasSelectExcelFileWithRGUID returns them unchanged.
        /// Opens the caller's connection if it is closed, and returns the affected row count.
        /// </summary>
        public static int tVideoDatasAdd(SQLiteConnection connection, SQLiteTransaction transaction, string RGUID, byte[] ExcelFile)
        {

            int commandTimeout = 30;

            var sqlCommand = new SQLiteCommand();
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = "Insert into tVideoDatas(RGUID,ExcelFile) Values (@RGUID,@ExcelFile)";
            sqlCommand.Parameters.Add(
                new SQLiteParameter("@ExcelFile", System.Data.DbType.Binary)
                {
                    Size = int.MaxValue,
                    Value = ExcelFile
                }
            );

            sqlCommand.Parameters.Add(
            new SQLiteParameter("@RGUID", System.Data.DbType.String)
            {
                Size = 24,
                Value = RGUID
            }
            );
            sqlCommand.Connection = connection;
            if (transaction != null)
            {
                sqlCommand.Transaction = transaction;
            }
            if (sqlCommand.CommandTimeout != commandTimeout)
            {
                sqlCommand.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return sqlCommand.ExecuteNonQuery();

        }
        #endregion


        #region tVideoDatasSelectExcelFileWithRGUID
        /// <summary>
        /// Returns the raw ExcelFile bytes for an RGUID on a new connection, or null when no row
        /// matches. Unlike tVideoDatasSelectExcelFileWithRGUID2, it neither hashes the RGUID for
        /// publish versions nor decompresses the blob.
        /// </summary>
        public static byte[] tVideoDatasSelectExcelFileWithRGUID(DecsDocFileManager decsDocFileManager, string RGUID)
        {

            byte[] ExcelFile = null;

            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {

                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select ExcelFile From tVideoDatas where RGUID=@RGUID limit 1";
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Value = RGUID
                });
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }

                // ExecuteScalar yields null when the query returns no row, and in that case the
                // method keeps its initial null result.
                object objExcelFile = sqlCommand.ExecuteScalar();
                if (objExcelFile != null)
                {
                    ExcelFile = (byte[])objExcelFile;
                }
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
            return ExcelFile;
        }
        #endregion


        #region tVideoDatasSelectAllRGUID

        /// <summary>
        /// Fills a DataTable named T0 with the single RGUID column of each tVideoDatas row whose
        /// IsDeleted equals 0. Rows with any other IsDeleted value, including NULL, are left out,
        /// because NULL never compares equal to 0 in SQL.
        /// </summary>
        public static DataTable tVideoDatasSelectAllRGUID(DecsDocFileManager decsDocFileManager)
        {
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select RGUID From tVideoDatas where IsDeleted=0";
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                // DbDataAdapter.Fill opens a closed connection for the query and closes it again
                // afterwards, which is why no explicit Open appears before it.
                al.Fill(dtnew);

                return dtnew;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Returns every tVideoDatas row, with no IsDeleted filter, as rowid in column 0 and RGUID
        /// in column 1. tVideoDatasUpdate_Publish reads its input by these same positions: vdr[0]
        /// as the rowid and vdr[1] as the new RGUID.
        /// </summary>
        public static DataTable tVideoDatasSelectAllRGUIDAndRID(DecsDocFileManager decsDocFileManager)
        {
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select rowid,RGUID From tVideoDatas";
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);

                return dtnew;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        #endregion



        #region tVideoDatasSelectExcelFileWithRGUID2
        /// <summary>
        /// Loads and decompresses the ExcelFile blob for an RGUID. When the manager is a publish
        /// version, the RGUID is first replaced by the result of GetRGUIDHash on DocID1 and the
        /// RGUID, so the lookup key differs from the value the caller passed. Returns null when no
        /// row matches.
        /// </summary>
        public static byte[] tVideoDatasSelectExcelFileWithRGUID2(DecsDocFileManager decsDocFileManager, string RGUID)
        {

            byte[] ExcelFile = null;
            if (decsDocFileManager.IsPublishVersion)
            {
                // The parameter itself is reassigned, so everything below, including the bound
                // query parameter, uses the hashed value.
                RGUID = DecsDocFileManager.GetRGUIDHash(decsDocFileManager.DocID1, RGUID);

            }

            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select ExcelFile From tVideoDatas where RGUID=@RGUID limit 1";
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Value = RGUID
                });
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);


                // Only the first row is used, and its stored bytes go to BrotliOrZIPDecompress as
                // they are.
                if (dtnew.Rows.Count >= 1)
                    ExcelFile = Solrerex.EvneVan.Utility.Zip.BrotliOrZIPDecompress((byte[])dtnew.Rows[0]["ExcelFile"]);

                return ExcelFile;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
        }
        #endregion



        #region tVideoDatasUpdate_Publish

        /// <summary>
        /// Rewrites RGUID values in tVideoDatas by rowid inside a real SQLite transaction. Each row
        /// of dtData supplies the rowid in column 0 and the new RGUID in column 1. All updates
        /// commit together, and an exception rolls them all back before being rethrown. Returns the
        /// count from the last update only: two rows that each match one record return 1, and an
        /// empty dtData commits nothing and returns -1.
        /// </summary>
        public static int tVideoDatasUpdate_Publish(DecsDocFileManager decsDocFileManager, DataTable dtData)
        {
            int result = -1;
            var DbConnection = decsDocFileManager.GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {

                decsDocFileManager.BeginTransaction(BusyTimeout: 10000);

                if (DbConnection.State == ConnectionState.Closed)
                {
                    DbConnection.Open();
                }
                // Unlike most methods here, this one creates an actual transaction on the
                // connection, which is why the catch block's Rollback can run.
                trans = DbConnection.BeginTransaction();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "Update tVideoDatas Set RGUID=@RGUID where rowid=@RID";

                // One command and its two parameters are reused for every row of dtData, and only
                // their values change inside the loop.
                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RGUID", System.Data.DbType.String)
                {
                    Size = 32
                });

                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RID", System.Data.DbType.Int32)
                {

                });

                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }

                foreach (DataRow vdr in dtData.Rows)
                {
                    sqlCommand.Parameters["@RID"].Value = vdr[0];


                    sqlCommand.Parameters["@RGUID"].Value = vdr[1];

                    // result is overwritten on each pass, so it holds the affected count of the
                    // last row rather than a total.
                    result = sqlCommand.ExecuteNonQuery();


                }

                // Committing only after the loop makes the whole batch all-or-nothing.
                trans.Commit();

                return result;
            }
            catch (Exception ex)
            {
                result = -1;
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Passes true to EndTransaction, as tRTFDocumentUpdate2_ForDiagramPublish does,
                // while the non-publish writers call it with no argument.
                decsDocFileManager.EndTransaction(true);
            }
        }

        #endregion

        #region tVideoDatasExitsFieldName

        /// <summary>
        /// Uses the same count-based test as tRowMemoExitsFieldName, but against tVideoDatas: it
        /// returns true when at least one row has the RGUID. The connection must already be open.
        /// </summary>
        private static bool tVideoDatasExitsFieldName(SQLiteConnection connection, string RGUID)
        {
            bool isExits = false;
            var sqlCommand = new SQLiteCommand()
            {
                CommandType = CommandType.Text,
                CommandText = $@"select count(*) From tVideoDatas where RGUID=@RGUID"
            };
            sqlCommand.Parameters.Add(
                            new SQLiteParameter("@RGUID", System.Data.DbType.String)
                            {
                                Size = 32,
                                Value = RGUID
                            });
            sqlCommand.Connection = connection;
            object exists_count = sqlCommand.ExecuteScalar();
            if (exists_count != null && Convert.ToInt32(exists_count) > 0)
            {
                isExits = true;
            }
            return isExits;
        }
        #endregion

        #region tRTFDocumentSelectAll


        /// <summary>
        /// 查询出所有RTF文档结果集
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <returns></returns>
        public static DataTable tRTFDocumentSelectAll(DecsDocFileManager decsDocFileManager)
        {
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                // select * returns every column of tRTFDocument, so the shape of the returned
                // table follows the schema rather than this code.
                sqlCommand.CommandText = $@"select * From tRTFDocument";
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);

                return dtnew;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        #endregion

        #region tRTFDocumentSelectXMLFile

        /// <summary>
        /// Runs the query held in mString2023_02 and decompresses the first column of its result
        /// with BrotliOrZIPDecompress. A result comes back only when the query returns exactly one
        /// row with a non-NULL first column. Zero rows, two or more rows, or a NULL value all give
        /// null.
        /// </summary>
        public static byte[] tRTFDocumentSelectXMLFile(DecsDocFileManager decsDocFileManager)
        {
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = mString2023_02;
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);
                byte[] result = null;
                if (dtnew.Rows.Count == 1)
                {
                    var dr = dtnew.Rows[0];
                    if (!Convert.IsDBNull(dr[0]))
                    {
                        result = Solrerex.EvneVan.Utility.Zip.BrotliOrZIPDecompress((byte[])dr[0]);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
        }





        /// <summary>
        /// Uses the same query and row rules as tRTFDocumentSelectXMLFile, but returns the
        /// decompressed content as the MemoryStream produced by BrotliOrZIPDecompress_MemoryStream,
        /// which then belongs to the caller. Returns null in the same cases.
        /// </summary>
        public static MemoryStream tRTFDocumentSelectXMLFile2(DecsDocFileManager decsDocFileManager)
        {
            MemoryStream result = null;
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = mString2023_02;
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);

                if (dtnew.Rows.Count == 1)
                {
                    var dr = dtnew.Rows[0];
                    if (!Convert.IsDBNull(dr[0]))
                    {
                        result = Solrerex.EvneVan.Utility.Zip.BrotliOrZIPDecompress_MemoryStream((byte[])dr[0]);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
        }
        #endregion

        #region tRTFDocumentUpdate_ForDiagram

        public static int tRTFDocumentUpdate_ForDiagram(DecsDocFileManager decsDocFileManager, byte[] RTFFile)
        {
            // The parameter is replaced by its compressed form, so the compressed bytes, not the
            // caller's array, reach the database. Like the memo writer, this runs before the try
            // block.
            RTFFile = Solrerex.EvneVan.Utility.Zip.BrotliCompress(RTFFile);

            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;

            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(BusyTimeout: 20000);
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = mString2023_03;

                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RTFFile", System.Data.DbType.Binary)
                {
                    Size = int.MaxValue,
                    Value = RTFFile
                }
                );

                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                if (DbConnection.State == ConnectionState.Closed)
                {
                    DbConnection.Open();
                }
                return sqlCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
            finally { decsDocFileManager.EndTransaction(); }

        }
        #endregion



        #region tRTFDocumentUpdate2_ForDiagramPublish

        /// <summary>
        /// Stores the given bytes unchanged in RTFFile2 of tRTFDocument2, with no compression, and
        /// tRTFDocumentSelect_ForDiagramPublish reads them back unchanged. The UPDATE has no WHERE
        /// clause, so every row of the table receives the same value. An empty table makes it
        /// return 0 with nothing stored.
        /// </summary>
        public static int tRTFDocumentUpdate2_ForDiagramPublish(DecsDocFileManager decsDocFileManager, byte[] RTFFile)
        {


            var DbConnection = decsDocFileManager.GetNewDbConnection();
            string strSql = "Update tRTFDocument2 Set RTFFile2=@RTFFile2";

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                decsDocFileManager.BeginTransaction(BusyTimeout: 20000);
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = strSql;

                sqlCommand.Parameters.Add(
                new SQLiteParameter("@RTFFile2", System.Data.DbType.Binary)
                {
                    Size = int.MaxValue,
                    Value = RTFFile
                }
                );

                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                if (DbConnection.State == ConnectionState.Closed)
                {
                    DbConnection.Open();
                }
                return sqlCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
            finally { decsDocFileManager.EndTransaction(true); }

        }
        #endregion

        #region tRTFDocumentSelect_ForDiagramPublish

        /// <summary>
        /// Returns the raw RTFFile2 value from tRTFDocument2 with no decompression. A value is
        /// returned only when the table yields exactly one row and that value is not NULL.
        /// Otherwise the result is null, for example when two rows exist.
        /// </summary>
        public static byte[] tRTFDocumentSelect_ForDiagramPublish(DecsDocFileManager decsDocFileManager)
        {
            byte[] RTFFile = null;
            var DbConnection = decsDocFileManager.GetNewDbConnection();

            int commandTimeout = 30;
            SQLiteTransaction trans = null;
            try
            {
                var dataAdapter = new SQLiteDataAdapter();
                var sqlCommand = new SQLiteCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select RTFFile2 From tRTFDocument2";
                var al = new SQLiteDataAdapter();
                al.SelectCommand = sqlCommand;
                sqlCommand.Connection = DbConnection;
                if (trans != null)
                {
                    sqlCommand.Transaction = trans;
                }
                if (sqlCommand.CommandTimeout != commandTimeout)
                {
                    sqlCommand.CommandTimeout = commandTimeout;
                }
                DataTable dtnew = new DataTable("T0");
                al.Fill(dtnew);
                if (dtnew.Rows.Count == 1)
                {
                    var dr = dtnew.Rows[0];
                    if (!Convert.IsDBNull(dr[0]))
                    {
                        RTFFile = (byte[])dr[0];
                    }
                }
                return RTFFile;
            }
            catch (Exception ex)
            {
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                throw ex;
            }
        }
        #endregion

    }
}
