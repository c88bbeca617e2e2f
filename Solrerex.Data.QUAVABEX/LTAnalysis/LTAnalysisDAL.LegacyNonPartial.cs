/*
 * Static data access for one SQLite database: it inserts, updates, deletes and reads tTreeDocument
 * rows, runs raw SQL text, and reads or writes the DBVersion value through helper objects that are
 * created lazily. The ConnectionString setter must run first, because GetNewDbConnection builds
 * every new connection from that shared static string. Most methods open a fresh connection, bind
 * named parameters, execute, and close the connection in finally. A static ReaderWriterLock
 * serializes tTreeDocumentAdd and the two DBVersion writers, and BeginTransaction/EndTransaction
 * let a caller hold that writer lock across several calls. The batch delete shares one connection
 * and transaction across its deletes, and the DBVersion methods use the caller's connection and
 * transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Solrerex.Data.Entity.LTAnalysis;
using System.Threading;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    /// <summary>
    /// All members are static, so every thread in the process shares the connection string, the
    /// lock objects, the lazily created DBVersion helpers and the reader/writer lock.
    /// </summary>
    public class LTAnalysisDAL
    {
       
        /// <summary>
        /// GetNewDbConnection reads this on every call, so changing it affects only connections
        /// created afterwards.
        /// </summary>
        private static string mConnectionString;

        //  Monitor.Enter Monitor.Exit 需要的 变量  
        private static readonly object oSqlite_LastInsertRowid = new object();

        /// <summary>
        /// Each DBVersion operation has its own lock object. That lock guards both the one-time
        /// creation of its helper and every call through it, so each of the three helpers is
        /// created at most once and then reused.
        /// </summary>
        private static readonly object oDBVersion_Select = new object();
        private static tDBVersion_Select dBVersionSelect = null;

        private static readonly object oDBVersion_Add = new object();
        private static tDBVersion_Add dBVersionAdd = null;

        private static readonly object oDBVersion_Update = new object();
        private static tDBVersion_Update dBVersionUpdate = null;

        //读写器锁，用于多并发处理来解决数据库锁定问题
        private static ReaderWriterLock readerWriterLock = new ReaderWriterLock();

        /// <summary>
        /// Takes the shared writer lock for the calling thread, waiting up to 10000 ms and throwing
        /// ApplicationException on timeout. The lock is reentrant for the thread that owns it, so
        /// tTreeDocumentAdd and the DBVersion writers still get through when called later on the
        /// same thread. Writers on other threads wait.
        /// </summary>
        public static void BeginTransaction()
        {
            readerWriterLock.AcquireWriterLock(10000);
        }
        /// <summary>
        /// Ownership of the writer lock is per thread, so pair this with BeginTransaction on the
        /// same thread.
        /// </summary>
        public static void EndTransaction()
        {
            // ReleaseLock drops every level of the lock this thread holds, including nested
            // acquisitions, not just one.
            readerWriterLock.ReleaseLock();
        }


        #region tTreeDocument
        /// <summary>
        /// Inserts one tTreeDocument row from the entity's fields, writes the new row id back into
        /// the entity's RID, and returns the affected-row count. The insert and the rowid read both
        /// run while the shared writer lock is held, and finally releases it.
        /// </summary>
        public static int tTreeDocumentAdd(Solrerex.Data.Entity.LTAnalysis.tTreeDocumentEntity treeDocumentEntity)
        {
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            // Command timeout in seconds; it is only assigned when it differs from the command's
            // current value.
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                // Waits up to 10000 ms for the writer lock; a timeout throws ApplicationException
                // from inside this try.
                readerWriterLock.AcquireWriterLock(10000);
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                // RID is not in the column list; the database assigns it, and the code reads it
                // back after the insert.
                command.CommandText = "Insert into tTreeDocument(ParentID,DisplaySort,topic,Rstatus,Memo255,CreateDate,ModifyDate,AttachCount,NodeType,IsHaveRTF) Values (@ParentID,@DisplaySort,@topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate,@AttachCount,@NodeType,@IsHaveRTF)";
                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;
                ///注意：添加参数时，一定要注意匹配数据库表中字段的类型（如果是sqlserver数据库类型时，pwd字段为text类型，此时添加charm等字符型时，系统会报异常），
                System.Data.SQLite.SQLiteParameter parameterParentID = new System.Data.SQLite.SQLiteParameter("ParentID", DbType.Int32);
                parameterParentID.Value = treeDocumentEntity.ParentID;
                parameters.Add(parameterParentID);
                System.Data.SQLite.SQLiteParameter parameterDisplaySort = new System.Data.SQLite.SQLiteParameter("DisplaySort", DbType.Int32);
                parameterDisplaySort.Value = treeDocumentEntity.DisplaySort;
                parameters.Add(parameterDisplaySort);
                System.Data.SQLite.SQLiteParameter parametertopic = new System.Data.SQLite.SQLiteParameter("topic", DbType.String, 100);
                parametertopic.Value = treeDocumentEntity.topic;
                parameters.Add(parametertopic);
                System.Data.SQLite.SQLiteParameter parameterRstatus = new System.Data.SQLite.SQLiteParameter("Rstatus", DbType.Byte);
                parameterRstatus.Value = treeDocumentEntity.Rstatus;
                parameters.Add(parameterRstatus);

                // The declared sizes, 100 for topic and 250 for Memo255, are the same ones the
                // single-field update methods use.
                System.Data.SQLite.SQLiteParameter parameterMemoAbrevite = new System.Data.SQLite.SQLiteParameter("Memo255", DbType.String, 250);
                parameterMemoAbrevite.Value = treeDocumentEntity.Memo255;
                parameters.Add(parameterMemoAbrevite);
                System.Data.SQLite.SQLiteParameter parameterCreateDate = new System.Data.SQLite.SQLiteParameter("CreateDate", DbType.Date);
                parameterCreateDate.Value = treeDocumentEntity.CreateDate;
                parameters.Add(parameterCreateDate);
                System.Data.SQLite.SQLiteParameter parameterModifyDate = new System.Data.SQLite.SQLiteParameter("ModifyDate", DbType.Date);
                parameterModifyDate.Value = treeDocumentEntity.ModifyDate;
                parameters.Add(parameterModifyDate);
                System.Data.SQLite.SQLiteParameter parameterAttachCount = new System.Data.SQLite.SQLiteParameter("AttachCount", DbType.Byte);
                parameterAttachCount.Value = treeDocumentEntity.AttachCount;
                parameters.Add(parameterAttachCount);
                System.Data.SQLite.SQLiteParameter parameterNodeType = new System.Data.SQLite.SQLiteParameter("NodeType", DbType.Byte);
                parameterNodeType.Value = treeDocumentEntity.NodeType;
                parameters.Add(parameterNodeType);
                System.Data.SQLite.SQLiteParameter parameterIsHaveRTF = new System.Data.SQLite.SQLiteParameter("IsHaveRTF", DbType.Byte);
                parameterIsHaveRTF.Value = treeDocumentEntity.IsHaveRTF;
                parameters.Add(parameterIsHaveRTF);

                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }

                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }

                // A new connection starts closed, so it is opened here; finally closes it again
                // whatever the outcome.
                if (System.Data.ConnectionState.Closed == connection.State)
                {
                    connection.Open();
                }

                // For this single-row VALUES insert, a successful call returns 1, which is the
                // condition checked next.
                effectCount = command.ExecuteNonQuery();
                //对模型对象的ID进行赋值，通过获取自动增量赋值
                if (effectCount == 1)
                {
                    //SQLITE没有提供获取自动增量值的函数方法，因此（在connection连接线程活着期间，最后一次插入的rowid总是新的总是正确的），
                    //方法原理：用“select last_insert_rowid();”方法获取最近一次的增量值（rowid作为“自动增量id”）。
                    System.Data.SQLite.SQLiteCommand commandRowID = new System.Data.SQLite.SQLiteCommand();
                    // The rowid query must run on the same connection and before that connection
                    // closes, because last_insert_rowid reports the last insert made through that
                    // connection. On a fresh connection it would return 0.
                    commandRowID.Connection = connection;
                    commandRowID.CommandText = "select last_insert_rowid();";
                    object lastInsertRowid = commandRowID.ExecuteScalar();
                    // The rowid comes back as a 64-bit integer and is narrowed with
                    // Convert.ToInt32. For example, a new rowid of 42 sets RID to 42, and a rowid
                    // above Int32.MaxValue would throw OverflowException.
                    treeDocumentEntity.RID = System.Convert.ToInt32(lastInsertRowid);
                }
                else
                {
                    //原则上应该抛出异常
                    treeDocumentEntity.RID = -1;
                }
                // The return sits inside try, so finally still closes the connection and releases
                // the writer lock before the caller gets the count.
                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                // The connection is closed before the writer lock is released, so the lock covers
                // the whole life of the connection.
                connection.Close();
                readerWriterLock.ReleaseWriterLock();
            }
        }
        /// <summary>
        /// 根据RID更改文档标题名称
        /// </summary>		
        public static int tTreeDocumentUpdateTopicWithRID(string topic, int RID)
        {
            // Sets topic for the given RID and returns the number of rows changed, which is 0 when
            // no row has that RID. Unlike tTreeDocumentAdd, it does not take the writer lock.
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set topic=@topic where RID=@RID";
                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;
                // Declared size 100, the same as topic in tTreeDocumentAdd.
                System.Data.SQLite.SQLiteParameter parametertopic = new System.Data.SQLite.SQLiteParameter("topic", DbType.String, 100);
                parametertopic.Value = topic;
                parameters.Add(parametertopic);
                System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
                parameterRID.Value = RID;
                parameters.Add(parameterRID);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (System.Data.ConnectionState.Closed == connection.State)
                {
                    connection.Open();
                }
                effectCount = command.ExecuteNonQuery();
                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }                
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }


        //更新当前指定父类（ParentID）下面的子节点的DisplaySort记录
        public static int tTreeDocumentUpdateNextNodeDisplaySort(object DisplaySort, object ParentID, object addValue)
        {
            // Adds addValue to DisplaySort for every row under ParentID whose DisplaySort is at
            // least the given value, and returns how many rows moved. For example, siblings at 1,
            // 2 and 3 under ParentID 7, called with DisplaySort 2 and addValue 1, end at 1, 3 and
            // 4, which leaves position 2 free. An addValue of -1 shifts them back down.
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                //（进行数学计算时，只有一个数遇到空值，该表达式的结果仍然是NULL。所以使用空值的地方，提供一个默认值，避免空值问题。）
                command.CommandText = "Update tTreeDocument Set DisplaySort=DisplaySort+@AddValue where ParentID=@ParentID and DisplaySort>=@DisplaySort";
                // Rows whose DisplaySort is NULL fail the >= test and are left unchanged.
                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;


                System.Data.SQLite.SQLiteParameter parameterDisplaySort = new System.Data.SQLite.SQLiteParameter("@DisplaySort", DbType.Int16);
                parameterDisplaySort.Value = DisplaySort;
                parameters.Add(parameterDisplaySort);
                System.Data.SQLite.SQLiteParameter parameterParentID = new System.Data.SQLite.SQLiteParameter("@ParentID", DbType.Int32);
                parameterParentID.Value = ParentID;
                parameters.Add(parameterParentID);
                System.Data.SQLite.SQLiteParameter parameterAddValue = new System.Data.SQLite.SQLiteParameter("@AddValue", DbType.Int16);
                parameterAddValue.Value = addValue;
                parameters.Add(parameterAddValue);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (System.Data.ConnectionState.Closed == connection.State)
                {
                    connection.Open();

                }
                // The count is 0 when no sibling sits at or after the given position.
                effectCount = command.ExecuteNonQuery();


                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }


        /// <summary>
        /// 根据RID删除指定记录，并之下的子记录
        /// </summary>		
        public static int tTreeDocumentDelete(List<int> subNodeRIDs)
        {

            // Deletes only the rows whose RIDs are listed, all in one transaction on one
            // connection. A child row is removed only if its own RID is in the list.
            int effectCount = -1;
            // An empty list returns -1 without opening a connection; a null list throws
            // NullReferenceException here.
            if (subNodeRIDs.Count < 1)
            {
                return effectCount;
            }
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection.
            connection.Open();
            System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction();
            try
            {
                foreach (int RID in subNodeRIDs)
                {
                    // Every delete goes through the private overload with this same connection and
                    // transaction. Either all listed rows are removed at commit, or, if any delete
                    // throws, the rollback below leaves them all in place.
                    tTreeDocumentDelete(RID, connection, transaction, commandTimeout);
                }
                if (transaction != null)
                {
                    transaction.Commit();
                    // The result is the number of RIDs requested, not the number of rows actually
                    // removed. A RID with no row, or a RID listed twice, still counts, so [5, 5,
                    // 9] returns 3.
                    effectCount = subNodeRIDs.Count;
                }
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }                
                throw e;
            }
            finally
            {
                connection.Close();
            }
            return effectCount;
        }

        /// <summary>
        /// Sets Memo255 for one RID and returns the number of rows changed. Both arguments are
        /// object and are bound as passed, so DBNull.Value writes NULL.
        /// </summary>
        public static int tTreeDocumentUpdateMemoWithRID(object Memo255, object RID)
        {
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set Memo255=@Memo255 where RID=@RID";

                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;

                System.Data.SQLite.SQLiteParameter parameterMemo255 = new System.Data.SQLite.SQLiteParameter("Memo255", DbType.String, 250);
                parameterMemo255.Value = Memo255;
                parameters.Add(parameterMemo255);
                System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
                parameterRID.Value = RID;
                parameters.Add(parameterRID);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (System.Data.ConnectionState.Closed == connection.State)
                {
                    connection.Open();
                }
                effectCount = command.ExecuteNonQuery();


                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sets the DataSQL text of one RID and returns the number of rows changed.
        /// </summary>
        public static int tTreeDocumentUpdateDataSQLWithRID(object DataSQL, object RID)
        {
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set DataSQL=@DataSQL where RID=@RID";

                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;
                // Declared size 2048, the same as in tTreeDocumentChangeSQL.
                System.Data.SQLite.SQLiteParameter parameterDataSQL = new System.Data.SQLite.SQLiteParameter("DataSQL", DbType.String, 2048);
                parameterDataSQL.Value = DataSQL;
                parameters.Add(parameterDataSQL);
                System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
                parameterRID.Value = RID;
                parameters.Add(parameterRID);
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (System.Data.ConnectionState.Closed == connection.State)
                {
                    connection.Open();

                }
                effectCount = command.ExecuteNonQuery();


                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Deletes a single row by RID on the caller's connection and transaction. It neither
        /// commits nor closes, leaving both to the caller, and opens the connection only if it is
        /// still closed.
        /// </summary>
        private static void tTreeDocumentDelete(int RID, System.Data.SQLite.SQLiteConnection connection, System.Data.SQLite.SQLiteTransaction transaction, int commandTimeout)
        {

            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
            command.CommandType = System.Data.CommandType.Text;
            //注意：当DataSQL不为空时，原则上，就应该先把关联的附件删除后，再去删除当前节点。
            command.CommandText = "Delete from tTreeDocument where RID=@RID";
            System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;
            System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
            parameterRID.Value = RID;
            parameters.Add(parameterRID);
            command.Connection = connection;
            if (transaction != null)
            {
                command.Transaction = transaction;
            }
            if (command.CommandTimeout != commandTimeout)
            {
                command.CommandTimeout = commandTimeout;
            }
            if (System.Data.ConnectionState.Closed == connection.State)
            {
                connection.Open();
            }
            // The affected-row count is discarded, so a RID with no row passes without error.
            command.ExecuteNonQuery();


        }

        /// <summary>
        /// Returns every row and column of tTreeDocument in a new DataTable, which is empty when
        /// the table has no rows.
        /// </summary>
        public static System.Data.DataTable tTreeDocumentSelect()
        {
            System.Data.DataTable dataTable = null;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter();
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "select * From tTreeDocument";
                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;

                adapter = new System.Data.SQLite.SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                dataTable = new System.Data.DataTable();
                // Fill opens the closed connection for the read and closes it again itself, which
                // is why no Open call comes before it.
                int rows = adapter.Fill(dataTable);
                return dataTable;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the row with the given RID, with all columns, as a DataTable that has zero rows
        /// when the RID does not exist.
        /// </summary>
        public static System.Data.DataTable tTreeDocumentSelectWithRID(int RID)
        {
            System.Data.DataTable dataTable = null;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter();
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "select * From tTreeDocument where RID=@RID";
                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;

                //sqlite由于支持类型匹配，在使用select *  from 成功后，使用（where和参数匹配）可以更加快速的缩少结果集
                System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
                parameterRID.Value = RID;
                parameters.Add(parameterRID);

                adapter = new System.Data.SQLite.SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                dataTable = new System.Data.DataTable();
                int rows = adapter.Fill(dataTable);
                return dataTable;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
                
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns only the DataSQL and Memo255 columns, in that order, for the given RID.
        /// </summary>
        public static System.Data.DataTable tTreeDocumentSelectMemoAndSQLWithRID(int RID)
        {
            System.Data.DataTable dataTable = null;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter();
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "select DataSQL,Memo255 From tTreeDocument where RID=@RID";
                System.Data.SQLite.SQLiteParameterCollection parameters=command.Parameters;


                System.Data.SQLite.SQLiteParameter parameterRID = new System.Data.SQLite.SQLiteParameter("RID", DbType.Int32);
                parameterRID.Value = RID;
                parameters.Add(parameterRID);

                adapter = new System.Data.SQLite.SQLiteDataAdapter();
                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                dataTable = new System.Data.DataTable();
                int rows = adapter.Fill(dataTable);
                return dataTable;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }               
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// 更改当前包含的(DataSQL)的字符
        /// </summary>		
        public static int tTreeDocumentChangeSQL(string DataSQL, string strWhere)
        {
            // Replaces the whole DataSQL value with the new text, not just the matching part, in
            // every row whose DataSql contains strWhere. Returns how many rows changed.
            int effectCount = -1;
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            int commandTimeout = 30;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text ;
                command.CommandText = "Update tTreeDocument Set DataSQL=@DataSQL  Where DataSql like @strWhere";

                System.Data.SQLite.SQLiteParameterCollection parameters = command.Parameters;

                System.Data.SQLite.SQLiteParameter parameterDataSQL = new System.Data.SQLite.SQLiteParameter("DataSQL", DbType.String, 2048);
                parameterDataSQL.Value = DataSQL;
                parameters.Add(parameterDataSQL);
                System.Data.SQLite.SQLiteParameter parameterWhere = new System.Data.SQLite.SQLiteParameter("strWhere", DbType.String);
                // The search text is wrapped in % so it matches anywhere: "abc" becomes "%abc%".
                // Any % or _ inside strWhere also act as wildcards. Rows with NULL DataSql never
                // match, and SQLite's LIKE ignores case for ASCII letters by default.
                parameterWhere.Value = "%" + strWhere + "%";
                parameters.Add(parameterWhere);
                command.Connection =  connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != commandTimeout)
                {
                    command.CommandTimeout = commandTimeout;
                }
                if (System.Data.ConnectionState.Closed ==  connection.State)
                {
                    connection.Open();

                }
                effectCount = command.ExecuteNonQuery();


                return effectCount;
            }
            catch (System.Exception e)
            {
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }                
                throw e;
            }
            finally
            {
                connection.Close();
            }
        }


        #endregion

        #region 基础支持函数

        /// <summary>
        /// Write-only: there is no getter, so callers cannot read the stored string back.
        /// </summary>
        public static string ConnectionString
        {
            set
            {
                mConnectionString = value;
            }
        }

        /// <summary>
        /// Returns a new, unopened connection built from the stored connection string; the caller
        /// opens it and must close it.
        /// </summary>
        public static System.Data.SQLite.SQLiteConnection GetNewDbConnection()
        {
            System.Data.SQLite.SQLiteConnection sqliteConnection = new System.Data.SQLite.SQLiteConnection();
            sqliteConnection.ConnectionString = mConnectionString;
            return sqliteConnection;
        }

        /// <summary>
        /// Clears the provider's connection pools for every connection string, so later connections
        /// are opened afresh.
        /// </summary>
        public static void ClearAllPools()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
        }

        /// <summary>
        /// Runs any SQL text as given, with no parameters, and returns its result set; Fill opens
        /// and closes the connection itself.
        /// </summary>
        public static DataTable ExcuteTableSql(string sql)
        {
            SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter();
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = GetNewDbConnection();
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            sqliteDataAdapter.SelectCommand = command;
            DataTable da = new DataTable();
            int rows = sqliteDataAdapter.Fill(da);

            return da;
        }
        /// <summary>
        /// Opens a new connection, runs the SQL text as given, and closes the connection even if
        /// the statement throws. Any result rows are discarded.
        /// </summary>
        public static void ExecuteNonQuery(string sql)
        {
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = GetNewDbConnection();
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            try
            {
                command.Connection.Open();
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
            }
        }
        /// <summary>
        /// Runs SQL text on a connection the caller owns and neither opens nor closes it, so the
        /// connection must already be open. It must also be a SQLiteConnection, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static void ExecuteNonQueryWithTransaction(string sql, DbConnection connection)
        {
            SQLiteCommand command = new SQLiteCommand();
            command.Connection = (SQLiteConnection)connection;
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        #endregion
        #region tDBVersion 库版本



        /// <summary>
        /// 查询是否存在版本字段（DBVersion获取数据库自身的DBVersion值）
        /// </summary>		
        public static int tDBVersionSelect(DbConnection connection, int commandTimeout, DbTransaction transaction, out string DBVersion)
        {
            // Reads the stored version into DBVersion through the shared select helper. DBVersion
            // stays empty when the query returns no rows, and the method returns -1 whenever no
            // exception occurs.
            int effectCount = -1;
            Exception exception = null;
            DBVersion = "";
            // The lock lets only one thread at a time create and use the single shared select
            // helper. Any error is caught inside and rethrown only after the lock is left.
            lock (oDBVersion_Select)
            {
                try
                {
                    //延迟加载，实例化一次即可
                    if (dBVersionSelect == null)
                    {
                        dBVersionSelect = new tDBVersion_Select();
                    }
                    DataTable dbVersionDataTable = dBVersionSelect.GetData((SQLiteConnection)connection, commandTimeout, transaction);                    
                    // Only the first column of the first row is read, trimmed of surrounding
                    // whitespace; further rows are ignored.
                    if (dbVersionDataTable.Rows.Count > 0)
                    {
                        DBVersion = dbVersionDataTable.Rows[0][0].ToString().Trim();
                    }
                }
                catch (System.Exception e)
                {
                    exception = e;
                }
            }
            if (exception == null)
            {
                return effectCount;
            }
            else
            {
                throw exception;
            }
        }



        /// <summary>
        /// 修改字段DBVersion的值
        /// </summary>		
        public static int tDBVersionAdd(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            // Writes the version through the shared add helper and returns its count. Two locks
            // are taken in order: first this operation's own lock object, then the shared writer
            // lock for up to 10000 ms.
            int effectCount = -1;
            Exception exception = null;

            // The writer-lock wait happens before the try, so a timeout's ApplicationException
            // leaves the lock block directly instead of being caught below.
            lock (oDBVersion_Add)
            {
                //读写锁
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    //延时加载
                    if (dBVersionAdd == null)
                    {
                        dBVersionAdd = new tDBVersion_Add();
                    }
                    // The connection is cast to SQLiteConnection, so any other DbConnection type
                    // throws InvalidCastException, which is caught and rethrown after the locks
                    // are released.
                    effectCount = dBVersionAdd.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (System.Exception e)
                {
                    exception = e;
                }
                finally
                {
                    // The writer lock is released in finally before the lock statement ends, so a
                    // failing write does not leave it held.
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            if (exception == null)
            {
                return effectCount;
            }
            else
            {
                throw exception;
            }
        }



        /// <summary>
        /// 修改字段DBVersion的值
        /// </summary>		
        public static int tDBVersionUpdate(DbConnection connection, int commandTimeout, DbTransaction transaction, string DBVersion)
        {
            // Same flow as tDBVersionAdd, but through the update helper and its own lock object.
            // An add and an update can therefore block each other only at the shared writer lock.
            int effectCount = -1;
            Exception exception = null;

            lock (oDBVersion_Update)
            {
                // Acquired outside the try, so a timeout throws straight out of the lock block
                // without reaching the finally below.
                readerWriterLock.AcquireWriterLock(10000);
                try
                {
                    if (dBVersionUpdate == null)
                    {
                        dBVersionUpdate = new tDBVersion_Update();
                    }
                    effectCount = dBVersionUpdate.ChangetDBVersion((SQLiteConnection)connection, commandTimeout, transaction, DBVersion);
                }
                catch (System.Exception e)
                {
                    exception = e;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            if (exception == null)
            {
                return effectCount;
            }
            else
            {
                // The exception is rethrown here, outside both locks, so neither the lock object
                // nor the writer lock is held while it propagates.
                throw exception;
            }
        }
        #endregion
    }
}
