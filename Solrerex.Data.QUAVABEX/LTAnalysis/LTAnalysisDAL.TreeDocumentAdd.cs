/*
 * Static data-access helpers for a SQLite database: an insert-or-update on tConfig2, and inserts,
 * lookups and updates on the tTreeDocument tree table. Methods that take a DecsDocFileManager get
 * a connection from GetNewDbConnection and call BeginTransaction(10000) before any SQL. They call
 * EndTransaction in a finally block, so the pair is closed even when a statement throws. Methods
 * that take a SQLiteConnection leave that pairing, and the connection's lifetime, to the caller.
 * The insert paths read last_insert_rowid() on the same connection right after a one-row insert to
 * learn the new RID, and two of them insert only when the entity's Rstatus and RID pass fixed
 * thresholds. The move method walks the ancestor chain with a recursive query before rewriting
 * ParentID, and refuses to put a node under itself or under one of its descendants.
 */
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using TreeDocumentEntity = Solrerex.Data.Entity.LTAnalysis.TreeDocumentEntity;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        #region 配置  tConfig2

        /// <summary>
        /// 为表tConfig2新增一行数据或更新一行数据
        /// 
        /// </summary>
        /// <param name="decsDocFileManager">文件管理器，用 DecsDocFileManager.GetNewDbConnection 获得数据库连接。</param>
        /// <param name="VKey">对应tConfig2的列。</param>
        /// <param name="KValue">对应tConfig2的列。</param>
        /// <returns>新增或更新数据行数。</returns>
        public static int tConfig2Update(DecsDocFileManager decsDocFileManager, string VKey, string KValue)
        {
            // The connection comes from the manager on each call; it is opened below only if it is
            // still closed.
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            // CommandTimeout is in seconds, so the statement gets a 30-second limit.
            int CommandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // Paired with EndTransaction in the finally block, so every exit path, including
                // an exception from the SQL, ends the pair.
                decsDocFileManager.BeginTransaction(10000);
                // The connection must be open before the existence check, because
                // tConfig2ExitsVKey runs its query on it without opening it.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // Whether the key exists decides between UPDATE and INSERT, which makes this an
                // upsert keyed by VKey. For example, two calls with the same VKey insert on the
                // first call and only replace KValue on the second.
                bool hasVKey = tConfig2ExitsVKey(connection, VKey);

                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                
                if (hasVKey)
                {
                    command.CommandText = "Update tConfig2 Set KValue=@KValue where VKey=@VKey";
                }
                else
                {
                    command.CommandText = "Insert into tConfig2(VKey,KValue) Values (@VKey,@KValue)";
                }


                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                // Both SQL texts use the same @VKey and @KValue names, so one parameter set serves
                // either branch; sizes 30 and 100 are handed to the provider as declared.
                parameter = new SQLiteParameter("@VKey", DbType.String, 30);
                parameter.Value = VKey;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("@KValue", DbType.String, 100);
                parameter.Value = KValue;
                parameters.Add(parameter);


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                // Returns rows affected: 1 for a fresh insert, and for an update the number of
                // rows whose VKey matched.
                return command.ExecuteNonQuery();
            }
            catch (Exception e)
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
                // Runs after the return value has been produced as well as after a rethrow.
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 查询名为VKey的记录是否存在
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="VKey">关键字</param> 
        /// <returns>存在名称为VKey的行时为true</returns>
        private static bool tConfig2ExitsVKey(SQLiteConnection connection, string VKey)
        {
            bool result = false;
            // Counts rows with the given key on the caller's connection, which must already be
            // open; this method neither opens nor closes it and attaches no transaction.
            SQLiteCommand command = new SQLiteCommand()
            {
                CommandType = System.Data.CommandType.Text,
                CommandText = "select count(*) From tConfig2 where VKey=@VKey",
            };
            SQLiteParameterCollection parameters = command.Parameters;
            SQLiteParameter parameter;
            parameter = new SQLiteParameter("@VKey", DbType.String, 30);
            parameter.Value = VKey;
            parameters.Add(parameter);
            command.Connection = connection;

            object count = command.ExecuteScalar();
            // count(*) always yields exactly one row, so any positive count reads as true, e.g. 2
            // when two rows share the key, and 0 reads as false.
            if (count != null && Convert.ToInt32(count) > 0)
            {
                result = true;
            }
            return result;
        }

        #endregion 配置  tConfig2

        #region 树状文件 tTreeDocument
        /// <summary>
        /// Inserts one tTreeDocument row from the entity through the manager, but only when the
        /// entity's Rstatus and RID pass the gate below. It returns the number of rows inserted, or
        /// -1 when nothing was inserted, and overwrites treeDocumentEntity.RID with the new row id
        /// or -1.
        /// </summary>
        public static int tTreeDocumentAdd(DecsDocFileManager decsDocFileManager, TreeDocumentEntity treeDocumentEntity, bool isHaveAttach = true)
        {
            // Stays -1 whenever the Rstatus gate blocks the insert.
            int result = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                // isHaveAttach, true by default, selects between two SQL texts held in class
                // fields; the parameters bound below serve whichever text is chosen.
                if (isHaveAttach)
                {
                    command.CommandText = mString2024_07;
                }
                else
                {
                    command.CommandText = mString2024_08;
                }

                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("ParentID", DbType.Int32);
                parameter.Value = treeDocumentEntity.ParentID;
                parameters.Add(parameter);

                bool process = false;
                // Derived threshold: generateId 16 makes attack184 = 184 + 16 = 200, and attack176
                // below becomes 200 + 2 - 3 = 199.
                int generateId = 16;
                int attack184 = 184 + generateId;
                // RGUID and RowVersion are always bound as empty strings; nothing from the entity
                // is used for them.
                parameter = new SQLiteParameter("RGUID", DbType.String, 39);
                parameter.Value = "";
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RowVersion", DbType.String, 39);
                parameter.Value = "";
                parameters.Add(parameter);


                int attack176 = attack184 + 2 - 3;

                parameter = new SQLiteParameter("DisplaySort", DbType.Int32);
                parameter.Value = treeDocumentEntity.DisplaySort;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("Topic", DbType.String, 100);
                parameter.Value = treeDocumentEntity.Topic;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("Rstatus", DbType.Byte);
                parameter.Value = treeDocumentEntity.Rstatus;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("Memo255", DbType.String, 250);
                parameter.Value = treeDocumentEntity.Memo255;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("CreateDate", DbType.Date);
                parameter.Value = treeDocumentEntity.CreateDate;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("ModifyDate", DbType.Date);
                parameter.Value = treeDocumentEntity.ModifyDate;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("Creator", DbType.String, 100);
                // Only Creator gets this null-to-empty substitution; every other entity field is
                // bound as it stands.
                if (treeDocumentEntity.Creator != null)
                {
                    parameter.Value = treeDocumentEntity.Creator;
                }
                else
                {
                    parameter.Value = "";
                }
                parameters.Add(parameter);


                // Gate on Rstatus: 0 inserts only when the incoming RID is at most 199, so RID 150
                // inserts and RID 250 does not; 1, 2 and 3 always insert. Any other value leaves
                // process false, so no SQL runs and the method returns -1.
                switch (treeDocumentEntity.Rstatus)
                {
                    case 0:
                        if (treeDocumentEntity.RID <= attack176)
                        { process = true; }
                        else
                        { process = false; }
                        break;
                    case 1:
                    case 2:
                    case 3:
                        process = true;
                        break;
                }


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }

                // Opened only after the statement is built; a closed connection is opened here,
                // and an already open one is used as it is.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // When process is false the insert is skipped and result keeps its initial -1.
                if (process)
                {
                    result = command.ExecuteNonQuery();
                }


                // last_insert_rowid() is per connection in SQLite. It must run on this same
                // connection straight after the insert to return this row's id.
                if (result == 1)
                {
                    SQLiteCommand cmd = new SQLiteCommand
                    {
                        Connection = connection,
                        CommandText = "select last_insert_rowid();"
                    };

                    object id = cmd.ExecuteScalar();
                    // The entity carries the new key back to the caller; the incoming RID that the
                    // gate read is replaced.
                    treeDocumentEntity.RID = Convert.ToInt32(id);
                }
                else
                {
                    // -1 marks the entity as not stored, whether the gate blocked it or the insert
                    // reported a count other than 1.
                    treeDocumentEntity.RID = -1;
                }
                return result;
            }
            catch (Exception e)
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
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 用在树视图选项卡中新建导航菜单时使用
        /// </summary>
        public static int tTreeDocumentAddForNavigion(DecsDocFileManager decsDocFileManager, TreeDocumentEntity treeDocumentEntity)
        {
            int result = -1;
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                // Looks for a top-level row (ParentID 0) with the same Topic, whatever ParentID
                // the entity carries. A positive RID from that lookup is returned as is, and no
                // row is inserted.
                result = tTreeDocumentSelectRIDForNavigion(connection, treeDocumentEntity.Topic);
                // The lookup returns 0 when nothing matches, which sends control into the insert
                // branch.
                if (result < 1)
                {
                    SQLiteCommand command = new SQLiteCommand();
                    command.CommandType = System.Data.CommandType.Text;
                    // IsHaveAttach is fixed at 1 in the SQL text. Creator is not written, and
                    // unlike tTreeDocumentAdd there is no Rstatus gate here.
                    command.CommandText = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,Rstatus,Memo255,CreateDate,ModifyDate,IsHaveAttach) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate,1)";

                    SQLiteParameterCollection parameters = command.Parameters;
                    SQLiteParameter parameter;
                    parameter = new SQLiteParameter("ParentID", DbType.Int32);
                    parameter.Value = treeDocumentEntity.ParentID;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("RGUID", DbType.String, 39);
                    parameter.Value = "";
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("RowVersion", DbType.String, 39);
                    parameter.Value = "";
                    parameters.Add(parameter);

                    parameter = new SQLiteParameter("DisplaySort", DbType.Int32);
                    parameter.Value = treeDocumentEntity.DisplaySort;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("Topic", DbType.String, 100);
                    parameter.Value = treeDocumentEntity.Topic;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("Rstatus", DbType.Byte);
                    parameter.Value = treeDocumentEntity.Rstatus;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("Memo255", DbType.String, 250);
                    parameter.Value = treeDocumentEntity.Memo255;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("CreateDate", DbType.Date);
                    parameter.Value = treeDocumentEntity.CreateDate;
                    parameters.Add(parameter);
                    parameter = new SQLiteParameter("ModifyDate", DbType.Date);
                    parameter.Value = treeDocumentEntity.ModifyDate;
                    parameters.Add(parameter);


                    command.Connection = connection;
                    if (transaction != null)
                    {
                        command.Transaction = transaction;
                    }

                    // On a one-row insert this method returns the new row id rather than a row
                    // count, and it does not write the id back into the entity.
                    if (command.ExecuteNonQuery() == 1)
                    {
                        SQLiteCommand cmd = new SQLiteCommand
                        {
                            Connection = connection,
                            CommandText = "select last_insert_rowid();"
                        };
                        object id = cmd.ExecuteScalar();
                        result = Convert.ToInt32(id);
                    }
                    else
                    {
                        // -1 means the insert did not report exactly one row.
                        result = -1;
                    }
                }

                return result;
            }
            catch (Exception e)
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
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// Returns the RID of a top-level row (ParentID 0) whose Topic equals the argument, or 0
        /// when there is none. The caller supplies the connection, and no transaction is attached.
        /// </summary>
        public static int tTreeDocumentSelectRIDForNavigion(SQLiteConnection connection, string Topic)
        {
            int result = 0;
            int CommandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                // The result is loaded through a data adapter into a DataTable, and only the first
                // cell of the first row is read.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "select RID From tTreeDocument where ParentID=0 and Topic=@Topic";

                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("Topic", DbType.String);
                parameter.Value = Topic;
                parameter.Size = 50;
                parameters.Add(parameter);


                adapter.SelectCommand = command;
                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }

                DataTable dataTable = new DataTable();
                adapter.Fill(dataTable);
                // When several top-level rows share the topic, the first row the query returns is
                // used, since the SQL has no ORDER BY.
                if (dataTable.Rows.Count > 0)
                {
                    result = Convert.ToInt32(dataTable.Rows[0][0]);
                }
                return result;
            }
            catch (Exception e)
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
        }


        /// <summary>
        /// 为表tTreeDocument新增一行数据。
        /// </summary>
        /// <param name="connection">数据库连接。  可以用 DecsDocFileManager.GetNewDbConnection 获得。</param>
        /// <param name="treeDocumentEntity">文件树实体。</param>
        /// <returns>新增数据行数。</returns>
        public static int tTreeDocumentAdd(SQLiteConnection connection, TreeDocumentEntity treeDocumentEntity)
        {
            // Same insert-and-read-back flow as the manager overload, but on a caller-supplied
            // connection. There is no BeginTransaction/EndTransaction pairing and no try block, so
            // any exception reaches the caller directly.
            int result = -1;
            SQLiteCommand command = new SQLiteCommand();
            command.CommandType = CommandType.Text;
            // A root row (ParentID 0) is stored with IsHaveAttach 0 and any other row with 1; the
            // two SQL texts differ only in that literal.
            if (treeDocumentEntity.ParentID == 0)
            {
                command.CommandText = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,DecisionStatus,DecisionStage,Judgement,ColW,ColX,Rstatus,Memo255,CreateDate,ModifyDate,IsHaveAttach) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@DecisionStatus,@DecisionStage,@Judgement,@ColW,@ColX,@Rstatus,@Memo255,@CreateDate,@ModifyDate,0)";
            }
            else
            {
                command.CommandText = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,DecisionStatus,DecisionStage,Judgement,ColW,ColX,Rstatus,Memo255,CreateDate,ModifyDate,IsHaveAttach) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@DecisionStatus,@DecisionStage,@Judgement,@ColW,@ColX,@Rstatus,@Memo255,@CreateDate,@ModifyDate,1)";
            }

            SQLiteParameterCollection parameters = command.Parameters;
            SQLiteParameter parameter;
            parameter = new SQLiteParameter("ParentID", DbType.Int32);
            parameter.Value = treeDocumentEntity.ParentID;
            parameters.Add(parameter);

            bool process = false;
            int generateId = 16;
            int attack184 = 184 + generateId;
            parameter = new SQLiteParameter("RGUID", DbType.String, 39);
            parameter.Value = "";
            parameters.Add(parameter);
            parameter = new SQLiteParameter("RowVersion", DbType.String, 39);
            parameter.Value = "";
            parameters.Add(parameter);

            // With attack184 = 200: attack176 = 199, attack600 = 600 + 200 + 2 - 3 = 799, and
            // attack1800 = 1800 + 200 + 3 - 10 = 1993.
            int attack176 = attack184 + 2 - 3;
            int attack600 = 600 + attack184 + 2 - 3;
            int attack1800 = 1800 + attack184 + 3 - 10;

            parameter = new SQLiteParameter("DisplaySort", DbType.Int32);
            parameter.Value = treeDocumentEntity.DisplaySort;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("Topic", DbType.String, 100);
            parameter.Value = treeDocumentEntity.Topic;
            parameters.Add(parameter);
            // This overload also writes ColW, ColX, Judgement, DecisionStatus and DecisionStage,
            // and it does not write Creator.
            parameter = new SQLiteParameter("ColW", DbType.String, 20);
            parameter.Value = treeDocumentEntity.ColW;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("ColX", DbType.String, 20);
            parameter.Value = treeDocumentEntity.ColX;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("Judgement", DbType.Byte);
            parameter.Value = treeDocumentEntity.Judgement;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("DecisionStatus", DbType.Byte);
            parameter.Value = treeDocumentEntity.DecisionStatus;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("DecisionStage", DbType.Byte);
            parameter.Value = treeDocumentEntity.DecisionStage;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("Rstatus", DbType.Byte);
            parameter.Value = treeDocumentEntity.Rstatus;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("Memo255", DbType.String, 250);
            parameter.Value = treeDocumentEntity.Memo255;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("CreateDate", DbType.Date);
            parameter.Value = treeDocumentEntity.CreateDate;
            parameters.Add(parameter);
            parameter = new SQLiteParameter("ModifyDate", DbType.Date);
            parameter.Value = treeDocumentEntity.ModifyDate;
            parameters.Add(parameter);

            // RID ceilings per status: Rstatus 0 allows up to 199, 1 up to 799, 2 up to 1993, and
            // 3 has no limit. For example, Rstatus 1 with RID 800 fails the check, so nothing is
            // inserted, the method returns -1 and the entity's RID becomes -1. Any other Rstatus
            // value also inserts nothing.
            switch (treeDocumentEntity.Rstatus)
            {
                case 0:
                    if (treeDocumentEntity.RID <= attack176)
                    { process = true; }
                    else
                    { process = false; }
                    break;
                case 1:
                    if (treeDocumentEntity.RID <= attack600)
                    { process = true; }
                    else
                    { process = false; }
                    break;
                case 2:
                    if (treeDocumentEntity.RID <= attack1800)
                    { process = true; }
                    else
                    { process = false; }
                    break;
                case 3:
                    process = true;
                    break;
            }


            command.Connection = connection;

            // Opened here if closed; this method never closes it, so the connection stays open for
            // the caller.
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            if (process)
            {
                result = command.ExecuteNonQuery();
            }
            

            // Read back on the same connection straight after the insert, since
            // last_insert_rowid() reports the latest insert made on that connection.
            if (result == 1)
            {
                SQLiteCommand cmd = new SQLiteCommand
                {
                    Connection = connection,
                    CommandText = "select last_insert_rowid();"
                };

                object id = cmd.ExecuteScalar();
                treeDocumentEntity.RID = Convert.ToInt32(id);
            }
            else
            {
                treeDocumentEntity.RID = -1;
            }
            return result;
        }

        /// <summary>
        /// 用在树视图选项卡中，编辑目录名称时
        /// </summary>
        /// <param name="decsDocFileManager">文件管理器，用 DecsDocFileManager.GetNewDbConnection 获得数据库连接。</param>
        /// <param name="topic">文件树名称。</param> 
        /// <param name="RID">流水号。</param> 
        /// <param name="ModifyDate">编辑时间。</param>
        /// <returns>影响数据行数。</returns>
        public static int tTreeDocumentUpdateTopicWithRID(DecsDocFileManager decsDocFileManager, string topic, int RID, DateTime ModifyDate)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                // Renames one row by RID and stamps ModifyDate; RowVersion and Modifier are always
                // reset to empty strings, whatever they held before.
                command.CommandText = "Update tTreeDocument Set topic=@topic,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";


                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("topic", DbType.String, 100);
                parameter.Value = topic;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RowVersion", DbType.String, 39);
                parameter.Value = "";
                parameters.Add(parameter);
                parameter = new SQLiteParameter("Modifier", DbType.String, 10);
                parameter.Value = "";
                parameters.Add(parameter);
                // ModifyDate is bound as DbType.DateTime here, while the insert methods bind it as
                // DbType.Date.
                parameter = new SQLiteParameter("ModifyDate", DbType.DateTime);
                parameter.Value = ModifyDate;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RID", DbType.Int32);
                parameter.Value = RID;
                parameters.Add(parameter);


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                // Returns rows affected, which is 0 when no row has this RID.
                return command.ExecuteNonQuery();
            }
            catch (Exception e)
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
                decsDocFileManager.EndTransaction();
            }
        }


        /// <summary>
        /// Writes only the IsAlarm column of the row with this RID, as byte 1 or 0, inside the
        /// manager's begin/end pairing, and returns rows affected (0 when RID matches nothing).
        /// </summary>
        public static int tTreeDocumentUpdateInheritRowMemoWithRID(DecsDocFileManager decsDocFileManager, int RID, bool IsAlarm)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set IsAlarm=@IsAlarm  where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("IsAlarm", DbType.Byte);
                parameter.Value = IsAlarm ? (byte)1 : (byte)0;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RID", DbType.Int32);
                parameter.Value = RID;
                parameters.Add(parameter);


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();
            }
            catch (Exception e)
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
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Writes only the IsHaveAttach column of the row with this RID, as byte 1 or 0, inside the
        /// manager's begin/end pairing, and returns rows affected (0 when RID matches nothing).
        /// </summary>
        public static int tTreeDocumentUpdateInheritExcelWithRID(DecsDocFileManager decsDocFileManager, int RID, bool IsHaveAttach)
        {
            SQLiteConnection connection = decsDocFileManager.GetNewDbConnection();
            int CommandTimeout = 30;
            SQLiteTransaction transaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set IsHaveAttach=@IsHaveAttach  where RID=@RID";
                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("IsHaveAttach", DbType.Byte);
                parameter.Value = IsHaveAttach ? (byte)1 : (byte)0;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RID", DbType.Int32);
                parameter.Value = RID;
                parameters.Add(parameter);


                command.Connection = connection;
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                return command.ExecuteNonQuery();
            }
            catch (Exception e)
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
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// 用在“树视图”选项卡中编辑目录或拖动目录时
        /// </summary>
        /// <param name="connection">数据库连接。  可以用 DecsDocFileManager.GetNewDbConnection 获得。</param>
        /// <param name="RID">流水号。</param>
        /// <param name="ParentID">父目录ID。</param>
        /// <param name="DisplaySort">排序值。int.MaxValue则保存为0</param> 
        /// <returns>影响数据行数。</returns>

        public static int tTreeDocumentUpdateParentIDAndDisplaySortWithRID(SQLiteConnection connection, int RID, int ParentID, int DisplaySort)
        {
            // A refused move returns -1; otherwise the method returns the UPDATE's affected-row
            // count.
            int result = -1;
            int CommandTimeout = 30;
            //判断本目录的父目录不是本目录
            if (ParentID == RID)
            { return result; }

            // A ParentID of 0 or below skips the cycle check, so this check never refuses a move
            // to the top level. For a positive ParentID, the query starts at the new parent's own
            // ParentID and climbs through each ancestor; the earlier ParentID == RID test covers
            // the new parent itself.
            if (ParentID > 0)
            {
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                // min(id) over the ancestors equal to @RID is RID when the node being moved is an
                // ancestor of its new parent, and NULL otherwise. Example: 9's parent is 5, 5's
                // parent is 1 and 1's parent is 0, so moving RID 1 under ParentID 9 collects 5, 1
                // and 0, finds 1, and refuses the move. UNION drops repeated ids, so the climb
                // ends even if the stored links already loop.
                command.CommandText = "with recursive anc(id) as (select ParentID from tTreeDocument where RID=@ParentID union select t.ParentID from tTreeDocument t join anc on t.RID=anc.id) select min(id) from anc where id=@RID";


                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("ParentID", DbType.Int32);
                parameter.Value = ParentID;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("RID", DbType.Int32);
                parameter.Value = RID;
                parameters.Add(parameter);


                command.Connection = connection;
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                object parentTopId1 = command.ExecuteScalar();
                int parentTopId = 0;
                // A NULL result arrives as DBNull.Value; both it and null leave parentTopId at 0.
                if (parentTopId1 != null && parentTopId1 != DBNull.Value)
                {
                    parentTopId = Convert.ToInt32(parentTopId1);
                }
                // Refusing here keeps the tree free of loops: otherwise the moved node would
                // become its own ancestor.
                if (parentTopId == RID)
                {
                    return -1;
                }
            }
            {
                // A bare block scopes a second command variable; it runs for every move not
                // refused above, including moves to ParentID 0 or below.
                SQLiteCommand command = new SQLiteCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Update tTreeDocument Set ParentID=@ParentID,DisplaySort=@DisplaySort where RID=@RID";

                SQLiteParameterCollection parameters = command.Parameters;
                SQLiteParameter parameter;
                parameter = new SQLiteParameter("RID", DbType.Int32);
                parameter.Value = RID;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("ParentID", DbType.Int32);
                parameter.Value = ParentID;
                parameters.Add(parameter);
                parameter = new SQLiteParameter("DisplaySort", DbType.Int32);
                // The adjustment changes only the local copy of DisplaySort, just before it is
                // bound.
                if (DisplaySort == int.MaxValue)
                {
                    DisplaySort = 0;
                }
                parameter.Value = DisplaySort;
                parameters.Add(parameter);



                command.Connection = connection;
                if (command.CommandTimeout != CommandTimeout)
                {
                    command.CommandTimeout = CommandTimeout;
                }
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // No transaction is attached, so the ancestor check and this update run as
                // separate statements on the caller's connection.
                result = command.ExecuteNonQuery();
            }
            return result;
        }
        #endregion 树状文件 tTreeDocument
    }
}
