/*
 * Keeps a file helper's data in a SQLite database: browse history, auto-open document paths, items
 * to learn, key/value settings and a version record, plus a few schema helpers. Most public
 * methods build their own connection through GetNewDbConnection from the static connection string,
 * run one command and close it again, so ConnectionString must be set before the first call.
 * Methods that change data on their own connection first take a process-wide writer lock through
 * BeginTransaction and release it through EndTransaction in finally. Plain reads skip that lock.
 * Add-or-update methods run their existence check and their write on one open connection while
 * holding the lock. The version methods instead work on a connection and transaction supplied by
 * the caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Data.Common;
using Solrerex.Data.Entity.FileAssistant;
namespace Solrerex.Data.FileAssistant.SQLite
{
    /// <summary>
    /// FileAssistant数据访问组件
    /// </summary>
    public class FileAssistantDAL
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private static string mConnectionString = null;

        /// <summary>
        /// Shared by every method that calls BeginTransaction and by the version add and update
        /// methods. A thread that already holds the writer lock can acquire it again, so nested
        /// locked calls on one thread do not block themselves; other threads wait until every count
        /// is released.
        /// </summary>
        static ReaderWriterLock readerWriterLock = new ReaderWriterLock();



        /// <summary>
        /// 表版本－查询
        /// </summary>
        private static tDBVersion_Select dBVersionSelect = null;

        /// <summary>
        /// 表版本－新增
        /// </summary>
        private static tDBVersion_Add dBVersionAdd = null;

        /// <summary>
        /// 表版本－更新
        /// </summary>
        private static tDBVersion_Update dBVersionUpdate = null;

        #region //表 浏览历史 [tBrowseHistory]

        /// <summary>
        /// 表 浏览历史-新增
        /// [RID],[ModifyDate],[PageTitle],[URL]为空时不更新
        /// </summary>
        public static int tBrowseHistoryAdd(BrowseHistoryEntity browseHistoryEntity)
        {
            // Stays -1 in both the insert branch and the update branch, so a normal return always
            // gives -1 and never a row count; failures reach the caller as exceptions instead.
            int iReturn = -1;
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // Taken before the URL lookup so that the lookup and the following insert or
                // update form one step for other locked writers in this process; otherwise two
                // threads adding the same new URL could both find it missing and both insert it.
                FileAssistantDAL.BeginTransaction();

                // Opened here, ahead of the lookup, because tBrowseHistoryGetURLRID runs its query
                // on the connection it is given and never opens it itself.
                connection.Open();


                //1.判断 URL 是否存在？
                int RID = FileAssistantDAL.tBrowseHistoryGetURLRID(connection, browseHistoryEntity.URL);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;

                // The test uses RID < 1, so it covers both the 0 given for a missing URL and the
                // -1 given for a NULL RID.
                if (RID < 1)
                {
                    //2.不存在则新增
                    command.CommandText = "Insert into tBrowseHistory(ModifyDate,PageTitle,URL) Values (@ModifyDate,@PageTitle,@URL)";

                    // The three values are bound from the entity as given; ModifyDate is sent with
                    // DbType.Date, PageTitle with size 100 and URL with size 400.
                    SQLiteParameter parameterModifyDate = new SQLiteParameter("ModifyDate", DbType.Date);
                    parameterModifyDate.Value = browseHistoryEntity.ModifyDate;
                    oSQLiteParameterCollection.Add(parameterModifyDate);

                    SQLiteParameter parameterPageTitle = new SQLiteParameter("PageTitle", DbType.String, 100);
                    parameterPageTitle.Value = browseHistoryEntity.PageTitle;
                    oSQLiteParameterCollection.Add(parameterPageTitle);

                    SQLiteParameter parameterURL = new SQLiteParameter("URL", DbType.String, 400);
                    parameterURL.Value = browseHistoryEntity.URL;
                    oSQLiteParameterCollection.Add(parameterURL);



                }
                else
                {
                    //3.已存在则更新时间
                    command.CommandText = "update tBrowseHistory set ModifyDate=@ModifyDate where RID=@RID";
                    //ModifyDate
                    SQLiteParameter parameterModifyDate = new SQLiteParameter("ModifyDate", DbType.Date);
                    // In the update branch only ModifyDate changes: a new PageTitle carried by the
                    // entity is not written, and the stored title is kept.
                    parameterModifyDate.Value = browseHistoryEntity.ModifyDate;
                    oSQLiteParameterCollection.Add(parameterModifyDate);

                    SQLiteParameter parameterRID = new SQLiteParameter("RID", DbType.Int32);
                    // The RID found by the lookup, so the update targets exactly the row whose URL
                    // matched, never one found through a LIKE search.
                    parameterRID.Value = RID;
                    oSQLiteParameterCollection.Add(parameterRID);






                }



                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // Executes whichever statement the branch chose; the affected-row count it returns
                // is dropped.
                command.ExecuteNonQuery();


                return iReturn;

            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                // Any failure in the lookup or the write is passed to the caller; the finally
                // block still closes the connection and calls EndTransaction.
                throw ex;
            }

            finally
            {
                // Runs on every exit path, including exceptions. The connection is closed before
                // the lock is released, so the next locked writer starts only after this one has
                // let go of the database.
                connection.Close();
                // EndTransaction uses ReleaseLock, which drops every writer count this thread
                // holds, not only the one taken by this method.
                FileAssistantDAL.EndTransaction();

            }

        }


        /// <summary>
        /// 根据浏览历史URL获取浏览历史的RID
        /// </summary>
        /// <param name="URL">浏览历史URL</param>
        /// <returns>返回浏览历史的RID</returns>
        public static int tBrowseHistoryGetURLRID(SQLiteConnection connection, string URL)
        {
            // Stays -1 only when the query returns a row whose RID is SQL NULL, because
            // ExecuteScalar then gives DBNull and the conversion is skipped.
            int iReturn = -1;

            int commandTimeout = 30;
            // Needs an open connection from the caller; this method only builds and runs the
            // query. It takes no lock of its own and relies on tBrowseHistoryAdd holding the
            // writer lock around it.
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            // An exact match on URL; limit 1 keeps a single RID even if the same URL was stored
            // more than once.
            command.CommandText = "select RID  From tBrowseHistory where URL=@URL limit 1";
            SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
            SQLiteParameter parameterURL = new SQLiteParameter("URL", DbType.String, 400);
            parameterURL.Value = URL;
            oSQLiteParameterCollection.Add(parameterURL);
            command.Connection = connection;
            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }
            Object objResult;
            objResult = command.ExecuteScalar();
            // When no row matches, ExecuteScalar returns null, which passes this test, and
            // Convert.ToInt32(null) yields 0. So a missing URL gives 0, while a stored row gives
            // its RID, for example 12.
            if (objResult != DBNull.Value)
            {
                iReturn = Convert.ToInt32(objResult);
            }

            return iReturn;
        }


        /// <summary>
        /// 取1000条 浏览历史 表数据 
        /// </summary>
        /// <returns>浏览历史 表</returns>
        public static DataTable tBrowseHistorySelect()
        {

            // Not opened here: DataAdapter.Fill opens a closed connection itself and closes it
            // again once the table is filled.
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Newest first by ModifyDate; "limit 0,1000" means offset 0 and at most 1000 rows,
                // so the history beyond the latest thousand entries is not returned.
                command.CommandText = "select RID,ModifyDate,PageTitle,URL From tBrowseHistory order by ModifyDate desc  limit 0,1000";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                // The result table is named T0 and gets the four selected columns RID, ModifyDate,
                // PageTitle and URL.
                DataTable toReturn = new DataTable("T0");

                // Reads take no lock, so a fill may overlap a locked write made by another thread
                // on its own connection.
                dataAdapter.Fill(toReturn);


                return toReturn;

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
                // Still called when Fill has already closed the connection itself; it also covers
                // the exception path.
                connection.Close();

            }
        }

        /// <summary>
        /// 根据标题查找 浏览历史 表数据 
        /// </summary>
        /// <returns>浏览历史 表</returns>
        public static DataTable tBrowseHistorySelectWithPageTitle(string PageTitle)
        {

            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // Wraps the text in % for a substring match: "news" becomes "%news%". Any % or _
                // inside the search text also act as LIKE wildcards rather than literal
                // characters, and SQLite's LIKE ignores case for ASCII letters by default.
                PageTitle = "%" + PageTitle + "%";

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // No order and no limit, unlike tBrowseHistorySelect: every matching row is
                // returned in whatever order SQLite produces.
                command.CommandText = "select RID,ModifyDate,PageTitle,URL From tBrowseHistory where PageTitle like @PageTitle";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterPageTitle = new SQLiteParameter("PageTitle", DbType.String, 100);
                parameterPageTitle.Value = PageTitle;
                oSQLiteParameterCollection.Add(parameterPageTitle);

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable toReturn = new DataTable("T0");

                dataAdapter.Fill(toReturn);


                return toReturn;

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
                connection.Close();

            }
        }


        /// <summary>
        /// 更具URL查找 浏览历史 表数据 
        /// </summary>
        /// <returns>浏览历史 表</returns>
        public static DataTable tBrowseHistorySelectWithURL(string URL)
        {

            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // Same wrapping as the title search: "example.com" becomes "%example.com%", so any
                // URL containing the text matches.
                URL = "%" + URL + "%";

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Unlike tBrowseHistoryGetURLRID, which compares the whole URL with =, this
                // returns every row whose URL contains the text.
                command.CommandText = "select RID,ModifyDate,PageTitle,URL From tBrowseHistory where URL like @URL";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterURL = new SQLiteParameter("URL", DbType.String, 400);
                parameterURL.Value = URL;
                oSQLiteParameterCollection.Add(parameterURL);

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable toReturn = new DataTable("T0");

                dataAdapter.Fill(toReturn);


                return toReturn;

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
                connection.Close();

            }
        }


        /// <summary>
        /// 删除浏览历史数据
        /// </summary>
        /// <returns>返回影响记录数</returns>
        public static int tBrowseHistoryDelete()
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                // Taken even for a single statement so that the delete does not interleave with
                // the check-then-write sequences of other locked writers.
                FileAssistantDAL.BeginTransaction();


                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // No where clause: every history row is removed.
                command.CommandText = "Delete from tBrowseHistory";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // Returns the affected-row count, which is 0 when the table was already empty.
                return command.ExecuteNonQuery();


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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }
 
        #endregion //表 浏览历史 [tBrowseHistory] 


        #region //表 自动打开文档 [tAutoOpenDocument]

        /// <summary>
        /// 取出指定类型的自动打开文档。
        /// </summary>
        /// <param name="DocType">文档类型。</param>
        /// <returns>文档路径表。</returns>
        public static DataTable tAutoOpenDocumentSelectWithDocType(int DocType)
        {

            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                // Opened explicitly here; Fill leaves an already open connection open, so it is
                // the Close in finally that closes it.
                connection.Open();


                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Returns only the FullFileName column, one row for each stored path of the
                // requested type, in no set order.
                command.CommandText = "select FullFileName From tAutoOpenDocument where DocType=@DocType";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterDocType = new SQLiteParameter("@DocType", DbType.Int32);
                parameterDocType.Value = DocType;
                oSQLiteParameterCollection.Add(parameterDocType);


                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable toReturn = new DataTable("T0");

                dataAdapter.Fill(toReturn);


                return toReturn;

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
                connection.Close();

            }
        }


        /// <summary>
        /// 取出类型不为3的所有自动打开文档。
        /// </summary>
        /// <returns>文档路径表。</returns>
        public static DataTable tAutoOpenDocumentSelectWithDocType()
        {

            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                connection.Open();


                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Every path whose DocType is not 3; rows of type 3 are reached only through the
                // overload that takes a type.
                command.CommandText = "select FullFileName From tAutoOpenDocument where DocType<>3";


                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                DataTable toReturn = new DataTable("T0");

                dataAdapter.Fill(toReturn);


                return toReturn;

            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;            }
            finally
            {
                connection.Close();

            }
        }

        /// <summary>
        /// 插入一个自动打开文档的路径信息。
        /// </summary>
        /// <param name="DocType">文档类型</param>
        /// <param name="FullFileName">文档路径</param>
        /// <returns></returns>
        public static int tAutoOpenDocumentUpdate(int DocType, string FullFileName)
        {

            // Inserts the (DocType, FullFileName) pair only when it is missing; an existing pair
            // leaves the table unchanged.
            int iReturn = -1;
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                // The lock keeps the existence check and the insert together, so two threads
                // storing the same pair cannot both see it missing and insert it twice.
                FileAssistantDAL.BeginTransaction();

                connection.Open();

                // The check runs on the connection opened just above; it uses the same type and
                // the same exact path that the insert would write.
                bool bAutoOpenDocumentExits = tAutoOpenDocumentExitsFullFileName(connection, DocType, FullFileName);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                if (bAutoOpenDocumentExits)
                {
                    // This early return still passes through finally, so the connection is closed
                    // and the lock released. Its value 1 equals what the one-row insert reports,
                    // so callers cannot tell "already present" from "inserted".
                    return 1;
                }
                else
                {
                    command.CommandText = "Insert into tAutoOpenDocument(DocType,FullFileName) Values (@DocType,@FullFileName)";
                }


                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterDocType = new SQLiteParameter("@DocType", DbType.Int32);
                parameterDocType.Value = DocType;
                oSQLiteParameterCollection.Add(parameterDocType);
                SQLiteParameter parameterFullFileName = new SQLiteParameter("@FullFileName", DbType.String, 600);
                parameterFullFileName.Value = FullFileName;
                oSQLiteParameterCollection.Add(parameterFullFileName);
                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                // The insert adds one row, so on success this is 1.
                iReturn = command.ExecuteNonQuery();

                command.Connection = null;

                return iReturn;

            }
            catch (Exception ex)
            {
                iReturn = -1;
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }

            finally
            {
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }


        /// <summary>
        /// 从 自动打开文档路径表 [tAutoOpenDocument] 删除指定数据
        /// </summary>
        /// <returns>返回影响记录数</returns>
        public static int tAutoOpenDocumentDelete(int DocType, string FullFileName)
        {
            int iReturn = -1;
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                FileAssistantDAL.BeginTransaction();

                connection.Open();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Removes only rows where both the type and the exact path match; the same path
                // stored under another DocType stays.
                command.CommandText = "delete from tAutoOpenDocument where DocType=@DocType and FullFileName=@FullFileName";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterDocType = new SQLiteParameter("@DocType", DbType.Int32);
                parameterDocType.Value = DocType;
                oSQLiteParameterCollection.Add(parameterDocType);
                SQLiteParameter parameterFullFileName = new SQLiteParameter("@FullFileName", DbType.String, 600);
                parameterFullFileName.Value = FullFileName;
                oSQLiteParameterCollection.Add(parameterFullFileName);


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                // Returns 0 when no such pair is stored, otherwise the number of rows removed,
                // which exceeds 1 only if the pair had been stored more than once.
                iReturn = command.ExecuteNonQuery();
                command.Connection = null;

                return iReturn;

            }
            catch (Exception ex)
            {
                iReturn = -1;
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }

            finally
            {
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }


        /// <summary>
        /// 检查路径是否存在表tAutoOpenDocument中。
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DocType">文档类型</param>
        /// <param name="FullFileName">文档路径</param>
        /// <returns></returns>
        private static bool tAutoOpenDocumentExitsFullFileName(SQLiteConnection connection, int DocType, string FullFileName)
        {
            // Needs an open connection from the caller and sets neither a timeout nor a lock;
            // tAutoOpenDocumentUpdate calls it while holding the writer lock.
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();


            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tAutoOpenDocument where DocType=@DocType and FullFileName=@FullFileName";
            SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
            SQLiteParameter parameterDocType = new SQLiteParameter("@DocType", DbType.Int32);
            parameterDocType.Value = DocType;
            oSQLiteParameterCollection.Add(parameterDocType);

            SQLiteParameter parameterNearLearnDate = new SQLiteParameter("@FullFileName", DbType.String, 600);
            parameterNearLearnDate.Value = FullFileName;
            oSQLiteParameterCollection.Add(parameterNearLearnDate);

            command.Connection = connection;


            Object objResult;
            objResult = command.ExecuteScalar();

            // count(*) always returns exactly one row, so the result is a number; any count above
            // 0, for example 2 for a duplicated pair, counts as present.
            if (objResult != null && Convert.ToInt32(objResult) > 0)
            {
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Runs the same count query as tAutoOpenDocumentExitsFullFileName, but opens and closes
        /// its own connection and takes no lock, so it can be called from outside this class; it
        /// returns true when at least one row matches the type and path.
        /// </summary>
        public static bool tAutoOpenDocumentIsAutoOpenDocument(int DocType, string FullFileName)
        {
            bool bReturn = false;
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {

                connection.Open();


                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "select count(*) From tAutoOpenDocument where DocType=@DocType and FullFileName=@FullFileName";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterDocType = new SQLiteParameter("@DocType", DbType.Int32);
                parameterDocType.Value = DocType;
                oSQLiteParameterCollection.Add(parameterDocType);

                SQLiteParameter parameterNearLearnDate = new SQLiteParameter("@FullFileName", DbType.String, 600);
                parameterNearLearnDate.Value = FullFileName;
                oSQLiteParameterCollection.Add(parameterNearLearnDate);

                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                Object objResult;
                objResult = command.ExecuteScalar();

                if (objResult != null && Convert.ToInt32(objResult) > 0)
                {
                    bReturn = true;
                }

                return bReturn;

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
                connection.Close();

            }
        }

        #endregion //表 自动打开文档 [tAutoOpenDocument]

        #region //表 记忆性学习 [tLearnQA]

        /// <summary>
        /// 取出所有的学习文档。
        /// </summary>
        /// <returns>文档路径表。</returns>
        public static DataTable tLearnQASelect()
        {

            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {



                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Lists only rows with Status 0. tLearnQAUpdateDeleted sets Status to 1, which
                // drops a path from this list, and tLearnQAAdd sets it back to 0.
                command.CommandText = "select FullFilePath,NearLearnDate,NearWeekUseMinutes From tLearnQA where Status=0";



                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                // Columns of the result are FullFilePath, NearLearnDate and NearWeekUseMinutes, in
                // that order.
                DataTable toReturn = new DataTable("T0");

                dataAdapter.Fill(toReturn);


                return toReturn;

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
                connection.Close();

            }
        }


        /// <summary>
        /// 更新记忆性学习文档列表
        /// </summary>
        /// <param name="learnQAEntity">记忆性学习实体类对象</param>
        /// <returns>返回影响记录数</returns>
        public static int tLearnQAAdd(LearnQAEntity learnQAEntity)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {

                // Holds the writer lock across the existence check and the insert or update, so
                // concurrent adds of one path in this process yield a single row.
                FileAssistantDAL.BeginTransaction();

                connection.Open();

                //1.是否已存在，如已存在则更新。
                bool bLearnQAExits = tLearnQAExitsFullFileName(connection, learnQAEntity.FullFilePath);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;

                // For an existing path, Status is reset to 0 and NearLearnDate replaced, so a path
                // marked by tLearnQAUpdateDeleted appears in tLearnQASelect again; its CreateDate
                // is kept.
                if (bLearnQAExits)
                {
                    command.CommandText = "Update tLearnQA Set Status=0,NearLearnDate=@NearLearnDate where FullFilePath=@FullFilePath";
                }
                else
                {
                    // A new path is stored with Status 0 and with CreateDate taken from the
                    // parameter bound below.
                    command.CommandText = "Insert into tLearnQA(FullFilePath,NearLearnDate,CreateDate,Status) Values (@FullFilePath,@NearLearnDate,@CreateDate,0)";
                }

                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;

                SQLiteParameter parameterFullFileName = new SQLiteParameter("FullFilePath", DbType.String, 500);
                parameterFullFileName.Value = learnQAEntity.FullFilePath;
                oSQLiteParameterCollection.Add(parameterFullFileName);

                SQLiteParameter parameterNearLearnDate = new SQLiteParameter("NearLearnDate", DbType.Date);
                parameterNearLearnDate.Value = learnQAEntity.NearLearnDate;
                oSQLiteParameterCollection.Add(parameterNearLearnDate);

                SQLiteParameter parameterCreateDate = new SQLiteParameter("CreateDate", DbType.Date);
                // CreateDate comes from the local clock at call time, not from the entity; only
                // the insert statement refers to it.
                parameterCreateDate.Value = DateTime.Now;
                oSQLiteParameterCollection.Add(parameterCreateDate);

                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // Returns 1 after an insert, or the number of rows updated for an existing path.
                return command.ExecuteNonQuery();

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }


        }


        /// <summary>
        /// 检查路径是否存在 记忆性学习 表中。
        /// </summary>
        /// <param name="FullFileName"></param>
        /// <returns></returns>
        private static bool tLearnQAExitsFullFileName(SQLiteConnection connection, string FullFileName)
        {
            // Needs an open connection from the caller and takes no lock; tLearnQAAdd calls it
            // with the writer lock held. Any count above 0 means the path is stored.
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();


            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tLearnQA where FullFilePath=@FullFilePath";
            SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
            SQLiteParameter parameterFullFileName = new SQLiteParameter("@FullFilePath", DbType.String, 500);
            parameterFullFileName.Value = FullFileName;
            oSQLiteParameterCollection.Add(parameterFullFileName);

            command.Connection = connection;


            Object objResult;
            objResult = command.ExecuteScalar();

            if (objResult != null && Convert.ToInt32(objResult) > 0)
            {
                bReturn = true;
            }

            return bReturn;
        }


        /// <summary>
        /// 更新下次学习时间
        /// </summary>
        /// <returns>返回影响记录数</returns>
        public static int tLearnQAUpdateNearLearnDate(DateTime NearLearnDate, string FullFilePath)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;


            try
            {
                // The lock is taken while the connection is still closed; it is opened later, just
                // before the update runs.
                FileAssistantDAL.BeginTransaction();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Changes only NearLearnDate; Status is left as it is, and a path not in the table
                // gives 0 affected rows rather than a new row.
                command.CommandText = "Update tLearnQA Set NearLearnDate=@NearLearnDate where FullFilePath=@FullFilePath";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;

                SQLiteParameter parameterNearLearnDate = new SQLiteParameter("NearLearnDate", DbType.Date);
                parameterNearLearnDate.Value = NearLearnDate;
                oSQLiteParameterCollection.Add(parameterNearLearnDate);

                SQLiteParameter parameterFullFilePath = new SQLiteParameter("FullFilePath", DbType.String, 500);
                parameterFullFilePath.Value = FullFilePath;
                oSQLiteParameterCollection.Add(parameterFullFilePath);



                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // The affected-row count: 0 for an unknown path, otherwise the number of rows with
                // that path.
                return command.ExecuteNonQuery();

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }

        /// <summary>
        /// 更新已被删除文件标记
        /// </summary>
        /// <param name="FullFilePath"></param>
        /// <returns></returns>
        public static int tLearnQAUpdateDeleted(DateTime NearLearnDate, string FullFilePath)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                FileAssistantDAL.BeginTransaction();


                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Sets Status to 1 and stores the given date; the row itself stays, so
                // tLearnQASelect hides it and a later tLearnQAAdd of the same path resets Status
                // to 0.
                command.CommandText = "Update tLearnQA Set NearLearnDate=@NearLearnDate,Status=1 where FullFilePath=@FullFilePath";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterNearLearnDate = new SQLiteParameter("NearLearnDate", DbType.Date);
                parameterNearLearnDate.Value = NearLearnDate;
                oSQLiteParameterCollection.Add(parameterNearLearnDate);
                SQLiteParameter parameterFullFilePath = new SQLiteParameter("FullFilePath", DbType.String, 500);
                parameterFullFilePath.Value = FullFilePath;
                oSQLiteParameterCollection.Add(parameterFullFilePath);


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }

        #endregion //表 记忆性学习 [tLearnQA]

        #region //表 系统配置2 [tConfig2]

        /// <summary>
        /// 根据VKey查找 系统配置2 表数据 
        /// </summary>
        /// <returns></returns>
        public static String tConfig2SelectValueWithKey(string VKey)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                // The writer lock is taken even though this only reads, so the lookup waits for,
                // and then holds up, every other locked writer in the process while it runs.
                FileAssistantDAL.BeginTransaction();

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // limit 1 makes the lookup return one value even if the key happens to be stored
                // more than once.
                command.CommandText = "select KValue From tConfig2 where VKey=@VKey limit 1";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterVKey = new SQLiteParameter("@VKey", DbType.String);
                parameterVKey.Value = VKey;
                oSQLiteParameterCollection.Add(parameterVKey);


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // Stays as the default when no row matches, because ExecuteScalar then returns
                // null.
                String KValue = "";
                Object obj = command.ExecuteScalar();
                if (obj != null)
                {
                    // A row whose KValue is SQL NULL gives DBNull, and its ToString also returns
                    // an empty string, so that case and a missing key look alike to the caller.
                    KValue = obj.ToString();
                }

                return KValue;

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }

        /// <summary>
        /// Stores one setting: under the writer lock it checks for VKey on a single open
        /// connection, then updates KValue or inserts a new pair. Returns the affected-row count,
        /// so 1 after an insert, or the number of rows holding that key after an update.
        /// </summary>
        public static int tConfig2Update(string VKey, string KValue)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {

                FileAssistantDAL.BeginTransaction();

                // Must be open before tConfig2ExitsVKey runs, because that helper queries the
                // given connection without opening it.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }


                bool bConfig2Exits = tConfig2ExitsVKey(connection, VKey);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                if (bConfig2Exits)
                {
                    command.CommandText = "Update tConfig2 Set KValue=@KValue where VKey=@VKey";
                }
                else
                {
                    command.CommandText = "Insert into tConfig2(VKey,KValue) Values (@VKey,@KValue)";
                }
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                // The key is bound with size 30 and the value with size 100; both statements use
                // the same two parameters, so one binding serves either branch.
                SQLiteParameter parameterwID = new SQLiteParameter("@VKey", DbType.String, 30);
                parameterwID.Value = VKey;
                oSQLiteParameterCollection.Add(parameterwID);
                SQLiteParameter parameterUserName = new SQLiteParameter("@KValue", DbType.String, 100);
                parameterUserName.Value = KValue;
                oSQLiteParameterCollection.Add(parameterUserName);

                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }




                // The connection was opened before the existence check, so no second open check is
                // needed here.
                return command.ExecuteNonQuery();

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }


        /// <summary>
        /// Counts the rows holding this key on the caller's open connection and reports true for
        /// any count above 0. It takes no lock itself; tConfig2Update holds the writer lock around
        /// both the check and the write.
        /// </summary>
        private static bool tConfig2ExitsVKey(SQLiteConnection connection, string VKey)
        {
            bool bReturn = false;
            SQLiteCommand command = new SQLiteCommand();


            command.CommandType = CommandType.Text;
            command.CommandText = "select count(*) From tConfig2 where VKey=@VKey";
            SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
            SQLiteParameter parameterVKey = new SQLiteParameter("@VKey", DbType.String, 30);
            parameterVKey.Value = VKey;
            oSQLiteParameterCollection.Add(parameterVKey);

            command.Connection = connection;


            Object objResult;
            objResult = command.ExecuteScalar();

            if (objResult != null && Convert.ToInt32(objResult) > 0)
            {
                bReturn = true;
            }

            return bReturn;
        }

        #endregion //表 系统配置2 [tConfig2] 


        /// <summary>
        /// 启动事物。
        /// </summary>
        public static void BeginTransaction()
        {
            // Waits up to 10000 ms, that is 10 seconds, for the writer lock; ReaderWriterLock
            // throws ApplicationException if the wait times out. The lock only orders threads of
            // this process, not other programs opening the same database file.
            readerWriterLock.AcquireWriterLock(10000);
        }

        /// <summary>
        /// 完成事物。
        /// </summary>
        public static void EndTransaction()
        {
            // ReleaseLock frees the lock however many times this thread acquired it, so a single
            // call also undoes nested acquisitions. It must run on the same thread that called
            // BeginTransaction, because ReaderWriterLock tracks ownership per thread.
            readerWriterLock.ReleaseLock();
        }


        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            // Write-only. The value is read each time GetNewDbConnection builds a connection, so a
            // change affects only connections created afterwards, and callers need it set before
            // their first data call.
            set
            {
                mConnectionString = value;
            }
        }



        /// <summary>
        /// Returns a new, unopened connection built from the current connection string; the caller
        /// owns it and is responsible for opening and closing it.
        /// </summary>
        public static SQLiteConnection GetNewDbConnection()
        {
            SQLiteConnection connection = new SQLiteConnection();
            connection.ConnectionString = mConnectionString;
            return connection;
        }


        /// <summary>
        /// 关闭所有连接
        /// </summary>
        public static void ClearAllPools()
        {
            // Asks System.Data.SQLite to drop the pooled connections it keeps in this process, so
            // that idle pooled connections no longer hold the database open.
            SQLiteConnection.ClearAllPools();
        }



        /// <summary>
        /// 在指定连接上执行SQL语句
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(String sql, DbConnection connection)
        {
            // Runs the given SQL text on the caller's connection, which must already be open. The
            // cast throws InvalidCastException for any DbConnection that is not a
            // SQLiteConnection; no lock is taken and the command's Transaction is left unset.
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = (SQLiteConnection)connection;
            command.CommandType = CommandType.Text;
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        #region //表 [tDBVersion] 表版本=============

        /// <summary>
        /// 表版本 查询
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="commandTimeout">执行超时时间 单位秒；默认值为"30秒"</param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion">数据库版本。</param>
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out String DBVersion)
        {
            // Returns -1 after a successful read; the version itself comes back through DBVersion.
            int iReturn = -1;
            Exception exception = null;


            // Set before any work so that the out value is empty, not unassigned, when the version
            // table has no rows or the read fails.
            DBVersion = "";

            // Each version method has its own monitor object, so calls of the same kind are
            // serialized. The helper instance is created lazily inside that monitor and reused by
            // every later call.
            lock (oDBVersion_Select)
            {
                try
                {
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }

                    // Runs on the caller's connection and passes the caller's timeout and
                    // transaction straight through to the helper.
                    DataTable dataTableTemp = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);

                    if (dataTableTemp.Rows.Count > 0)
                    {
                        // Takes the first column of the first row and trims it: a stored " 1.2 "
                        // comes back as "1.2".
                        DBVersion = dataTableTemp.Rows[0][0].ToString().Trim();

                    }


                }
                catch (Exception ex)
                {
                    // Caught inside the monitor and thrown again after the lock block, so the
                    // caller sees the original exception object.
                    exception = ex;
                }
            }

            if (exception == null)
            {
                return iReturn;
            }
            else
            {
                throw exception;

            }





        }


        /// <summary>
        /// 表版本 新增
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="commandTimeout">执行超时时间 单位秒；默认值为"30秒"</param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion">数据库版本号</param>
        public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, String DBVersion)
        {
            int iReturn = -1;
            Exception exception = null;


            lock (oDBVersion_Add)
            {

                // Besides its own monitor it takes the shared writer lock, so the version write
                // waits for the other locked writers. Because a thread may reacquire a writer lock
                // it already holds, this also works when called between BeginTransaction and
                // EndTransaction on the same thread.
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionAdd == null)
                    {
                        dBVersionAdd = new tDBVersion_Add();
                    }
                    iReturn = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // ReleaseWriterLock removes only the single count taken above, so a writer
                    // lock the caller took beforehand stays held.
                    readerWriterLock.ReleaseWriterLock();
                }
            }

            if (exception == null)
            {
                return iReturn;
            }
            else
            {
                throw exception;

            }





        }


        /// <summary>
        /// 表版本 更新
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="commandTimeout">执行超时时间 单位秒；默认值为"30秒"</param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion">数据库版本号</param>
        public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, String DBVersion)
        {
            int iReturn = -1;
            Exception exception = null;


            // It uses a different monitor from the add method, but both take the shared writer
            // lock, so an add and an update of the version never run at the same time.
            lock (oDBVersion_Update)
            {

                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionUpdate == null)
                    {
                        dBVersionUpdate = new tDBVersion_Update();
                    }
                    iReturn = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // As in the add method, only this method's own writer count is released; any
                    // count held by the caller remains.
                    readerWriterLock.ReleaseWriterLock();
                }
            }

            if (exception == null)
            {
                return iReturn;
            }
            else
            {
                throw exception;

            }





        }

        #endregion //表 [tDBVersion] 表版本==========

        #region //SQL语句执行 表是否存在? 表是否有这个列？创建表语句 执行SQL语句====================

        /// <summary>
        /// 表是否存在？
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        public static bool IsExistsTable(string TableName)
        {
            bool bReturn = false;
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {


                // Opened explicitly because ExecuteScalar, unlike Fill, does not open the
                // connection on its own.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // Only entries of type 'table' in sqlite_master are counted, so a view or an index
                // with the same name gives false. The name is a bound parameter, not spliced into
                // the SQL text.
                command.CommandText = "select count(*)  from sqlite_master where type='table' and name = @TableName";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;
                SQLiteParameter parameterTableName = new SQLiteParameter("@TableName", DbType.String);
                parameterTableName.Value = TableName;
                oSQLiteParameterCollection.Add(parameterTableName);


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                Object objResult;
                objResult = command.ExecuteScalar();

                // count(*) always returns a row; any count above 0 means the table exists.
                if (objResult != null && Convert.ToInt32(objResult) > 0)
                {
                    bReturn = true;
                }

                return bReturn;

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
                connection.Close();

            }
        }

        /// <summary>
        /// 判断表是否有这个列？
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <param name="ColumnName">表列名</param>
        /// <returns></returns>
        public static bool IsTableExistsColumn(string TableName, string ColumnName)
        {
            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;
                // "limit 0" returns no rows but still carries the column list, so Fill builds only
                // the schema of the DataTable. The name is quoted, so a table that does not exist
                // makes the query throw rather than return false.
                command.CommandText = "select * From " + QuoteIdentifier(TableName) + " limit 0";
                SQLiteParameterCollection oSQLiteParameterCollection = command.Parameters;


                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                dataAdapter.SelectCommand = command;

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }


                DataTable toReturn = new DataTable("T0");
                dataAdapter.Fill(toReturn);

                // IndexOf gives -1 when no column has that name. For the history table, asking for
                // "URL" gives index 3 and therefore true.
                return (toReturn.Columns.IndexOf(ColumnName) >= 0);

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
        /// 创建表
        /// </summary>
        /// <param name="AddTableSQL">创建表语句</param>
        /// <returns></returns>
        public static bool AddTable(string AddTableSQL)
        {


            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                // The statement runs under the writer lock, so it does not interleave with the
                // check-then-write sequences of other locked writers.
                FileAssistantDAL.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;


                // The text is executed exactly as passed; any SQL statement is accepted, not only
                // CREATE TABLE, and the method returns true or throws.
                command.CommandText = AddTableSQL;


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                command.ExecuteNonQuery();

                return true;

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }


        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ColumnName">列名</param>
        /// <param name="DataType">列数据类型及长度</param>
        /// <param name="DefaultValue">列默认值</param>
        /// <returns></returns>
        public static bool AddTableColumn(string TableName, string ColumnName, string DataType, string DefaultValue)
        {


            SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            SQLiteTransaction transaction = null;

            try
            {
                FileAssistantDAL.BeginTransaction();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = CommandType.Text;


                // Only the table and column names are quoted; DataType and DefaultValue are
                // appended exactly as given and must already be valid SQL. For example,
                // ("tLearnQA", "Status", "INTEGER", "0") gives: ALTER TABLE "tLearnQA" ADD COLUMN
                // "Status" INTEGER DEFAULT 0.
                command.CommandText = "ALTER TABLE " + QuoteIdentifier(TableName) + " ADD COLUMN " + QuoteIdentifier(ColumnName) + " " + DataType + " DEFAULT " + DefaultValue;


                command.Connection = connection;

                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                //打开连接
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                command.ExecuteNonQuery();

                return true;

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
                connection.Close();
                FileAssistantDAL.EndTransaction();

            }
        }


        /// <summary>
        /// 为表名、列名加引号
        /// </summary>
        private static string QuoteIdentifier(string Identifier)
        {
            // Wraps the name in double quotes and doubles any quote inside it, so a name
            // containing a quote stays one identifier: my"tbl becomes "my""tbl".
            return "\"" + (Identifier ?? "").Replace("\"", "\"\"") + "\"";
        }


        private static readonly object oSqlite_LastInsertRowid = new object();
        /// <summary>
        /// One monitor for each of the three version methods: select, add and update.
        /// </summary>
        private static readonly object oDBVersion_Select = new object();
        private static readonly object oDBVersion_Add = new object();
        private static readonly object oDBVersion_Update = new object();

        #endregion //SQL语句执行 表是否存在? 表是否有这个列？创建表语句 执行SQL语句==================



    }
}
