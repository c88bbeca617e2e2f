/*
 * Creates and upgrades the tables of a SQLite document database and reads and writes a few of its
 * rows. UpdateDB runs a fixed chain of upgrade steps. Most steps check whether a table or column
 * exists, create or add it if not, and check again; a false result stops the remaining steps. The
 * row helpers each get a connection from DecsDocFileManager.GetNewDbConnection and bind values as
 * named parameters. Writers wrap their work in the manager's BeginTransaction(10000) and call
 * EndTransaction in a finally block. Column names chosen by callers are bracket-quoted through
 * QuoteSqlIdentifier.
 */
using Solrerex.EvneVan.Utility;
using System;
using System.Data;
using System.Data.SQLite;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        /// <summary>
        /// Inserts one tTreeColumnConfig row for each row of dt, giving every new row D1 =
        /// TreeExcelRootID and copying ColumnWidth, VisibleIndex, FieldName and AlignType from dt.
        /// dt must have these four columns, as the table returned by tTreeColumnConfigSelect0 does;
        /// a missing column makes the DataRow indexer throw. An empty dt commits a transaction that
        /// inserts nothing.
        /// </summary>
        private static void CopyTreeColumnConfig0ToTreeExcelRootID(DecsDocFileManager decsDocFileManager
            , System.Data.DataTable dt
            , int TreeExcelRootID)
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                // The manager's BeginTransaction is paired with the EndTransaction in the finally
                // block, so it is released on success and on every exception.
                decsDocFileManager.BeginTransaction(10000);
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                // All inserts share this SQLite transaction, so the copy is all-or-nothing: it
                // commits after the loop and rolls back in the catch block.
                sqliteTransaction = decsSQLiteConnection.BeginTransaction();
                {
                    SQLiteCommand sqliteCommand = new SQLiteCommand();
                    sqliteCommand.CommandType = CommandType.Text;
                    // D1 holds the target root id. The other four columns are filled from the
                    // current DataRow on each pass of the loop below.
                    sqliteCommand.CommandText = "Insert into tTreeColumnConfig(D1,FieldName,VisibleIndex,ColumnWidth,AlignType) Values (@TreeExcelRootID,@FieldName,@VisibleIndex,@ColumnWidth,@AlignType)";
                    SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                    SQLiteParameter sqliteParameterFieldName = new SQLiteParameter("FieldName", DbType.String, 25);
                    sqliteParameterCollection.Add(sqliteParameterFieldName);
                    SQLiteParameter sqliteParameterVisibleIndex = new SQLiteParameter("VisibleIndex", DbType.Byte);
                    sqliteParameterCollection.Add(sqliteParameterVisibleIndex);
                    SQLiteParameter sqliteParameterColumnWidth = new SQLiteParameter("ColumnWidth", DbType.Int16);
                    sqliteParameterCollection.Add(sqliteParameterColumnWidth);
                    SQLiteParameter sqliteParameterTreeExcelRootID = new SQLiteParameter("TreeExcelRootID", DbType.Int32);
                    sqliteParameterCollection.Add(sqliteParameterTreeExcelRootID);
                    SQLiteParameter sqliteParameterAlignType = new SQLiteParameter("AlignType", DbType.Byte);
                    sqliteParameterCollection.Add(sqliteParameterAlignType);
                    sqliteCommand.Connection = decsSQLiteConnection;
                    // The transaction opened above is attached here so that every insert in the
                    // loop belongs to it.
                    if (sqliteTransaction != null)
                    {
                        sqliteCommand.Transaction = sqliteTransaction;
                    }
                    // Command timeout is fixed at 30 seconds; the assignment is skipped when it
                    // already has that value.
                    if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                    {
                        sqliteCommand.CommandTimeout = DefaultTimeOut;
                    }
                    if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                    {
                        decsSQLiteConnection.Open();
                    }
                    // The root id is the same for every inserted row, so it is bound once, before
                    // the loop. Example: a dt of three rows with VisibleIndex 0, 1 and 2 runs
                    // three inserts, all with D1 = TreeExcelRootID.
                    sqliteParameterTreeExcelRootID.Value = TreeExcelRootID;
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // The same command object is reused; overwriting these four parameter
                        // values before each ExecuteNonQuery is what makes each insert carry the
                        // current row's data. A DBNull in dt is passed through as NULL.
                        sqliteParameterColumnWidth.Value = dr["ColumnWidth"];
                        sqliteParameterVisibleIndex.Value = dr["VisibleIndex"];
                        sqliteParameterFieldName.Value = dr["FieldName"];
                        sqliteParameterAlignType.Value = dr["AlignType"];
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
                // The commit is reached only after every row has been inserted; an exception on
                // any row skips it and goes to the rollback.
                sqliteTransaction.Commit();
            }
            catch (Exception exc)
            {
                // A rollback is attempted only if the SQLite transaction was started and still has
                // a connection; if the failure came earlier, for example while opening the
                // connection, there is nothing to roll back. The exception is then rethrown to the
                // caller.
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Returns every tTreeColumnConfig row whose D1 equals TreeExcelRootID, ordered by
        /// VisibleIndex, in a DataTable named "T0". The table is empty when no row matches. No
        /// manager transaction is taken because the method only reads.
        /// </summary>
        private static System.Data.DataTable tTreeColumnConfigSelect0(DecsDocFileManager decsDocFileManager
            , int TreeExcelRootID)
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                {
                    SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter();
                    SQLiteCommand sqliteCommand = new SQLiteCommand();
                    sqliteCommand.CommandType = CommandType.Text;
                    sqliteCommand.CommandText = "select * From tTreeColumnConfig where D1=@TreeExcelRootID order by VisibleIndex";
                    {
                        SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                        SQLiteParameter sqliteParameter = new SQLiteParameter("TreeExcelRootID", DbType.Int32);
                        sqliteParameter.Value = TreeExcelRootID;
                        sqliteParameterCollection.Add(sqliteParameter);
                    }
                    // This adapter is the one that runs the query through its SelectCommand.
                    SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                    dataAdapter.SelectCommand = sqliteCommand;
                    sqliteCommand.Connection = decsSQLiteConnection;
                    if (sqliteTransaction != null)
                    {
                        sqliteCommand.Transaction = sqliteTransaction;
                    }
                    if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                    {
                        sqliteCommand.CommandTimeout = DefaultTimeOut;
                    }
                    // DbDataAdapter.Fill opens a closed connection itself and closes it
                    // afterwards, which is why this method never calls Open.
                    DataTable table = new DataTable("T0");
                    dataAdapter.Fill(table);
                    return table;
                }
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
        }

        /// <summary>
        /// Returns Classification, ItemValue and ItemName for every tTreeDictionaries row with
        /// Rstatus = 1, in a DataTable named "T0". The query has no parameters and no ORDER BY, so
        /// the row order is whatever SQLite returns.
        /// </summary>
        public static System.Data.DataTable tTreeDictionariesSelect(DecsDocFileManager decsDocFileManager)
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                {
                    SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter();
                    SQLiteCommand sqliteCommand = new SQLiteCommand();
                    sqliteCommand.CommandType = CommandType.Text;
                    sqliteCommand.CommandText = "select Classification,ItemValue,ItemName From tTreeDictionaries where Rstatus=1";
                    {
                        SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                    }

                    SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
                    dataAdapter.SelectCommand = sqliteCommand;
                    sqliteCommand.Connection = decsSQLiteConnection;
                    if (sqliteTransaction != null)
                    {
                        sqliteCommand.Transaction = sqliteTransaction;
                    }
                    if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                    {
                        sqliteCommand.CommandTimeout = DefaultTimeOut;
                    }
                    DataTable table = new DataTable("T0");
                    dataAdapter.Fill(table);
                    return table;
                }
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any ']' inside it, so the name stays a
        /// single identifier inside the bracketed form. Example: a]b becomes [a]]b]. A null name
        /// becomes [].
        /// </summary>
        private static string QuoteSqlIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Sets one byte-valued column of the tTreeDocument row with the given RID, and in the same
        /// statement sets ModifyDate to the given value and RowVersion and Modifier to empty
        /// strings. Returns the number of rows the UPDATE changed, which is 0 when no row has that
        /// RID.
        /// </summary>
        public static int tTreeDocumentUpdateOneByteField(DecsDocFileManager decsDocFileManager
            , int RID
            , string ByteFieldName
            , byte Value
            , DateTime ModifyDate
            )
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                // The update is a single statement run on its own, without a SQLiteTransaction,
                // while the manager's BeginTransaction/EndTransaction pair is held around it.
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand sqliteCommand = new SQLiteCommand();
                sqliteCommand.CommandType = CommandType.Text;
                // A column name cannot be passed as a parameter, so it is spliced into the SQL
                // through QuoteSqlIdentifier, while the value itself is bound as @FieldValue.
                sqliteCommand.CommandText = "Update tTreeDocument Set " + QuoteSqlIdentifier(ByteFieldName) + "=@FieldValue,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";
                SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                SQLiteParameter sqliteParameterFieldValue = new SQLiteParameter("FieldValue", DbType.Byte);
                sqliteParameterFieldValue.Value = Value;
                sqliteParameterCollection.Add(sqliteParameterFieldValue);

                SQLiteParameter sqliteParameterRowVersion = new SQLiteParameter("RowVersion", DbType.String, 39);
                sqliteParameterRowVersion.Value = "";
                sqliteParameterCollection.Add(sqliteParameterRowVersion);

                SQLiteParameter sqliteParameterModifier = new SQLiteParameter("Modifier", DbType.String, 10);
                sqliteParameterModifier.Value = "";
                sqliteParameterCollection.Add(sqliteParameterModifier);
                SQLiteParameter sqliteParameterModifyDate = new SQLiteParameter("ModifyDate", DbType.DateTime);
                sqliteParameterModifyDate.Value = ModifyDate;
                sqliteParameterCollection.Add(sqliteParameterModifyDate);

                SQLiteParameter sqliteParameterRID = new SQLiteParameter("RID", System.Data.DbType.Int32);
                sqliteParameterRID.Value = RID;
                sqliteParameterCollection.Add(sqliteParameterRID);

                sqliteCommand.Connection = decsSQLiteConnection;
                if (sqliteTransaction != null)
                {
                    sqliteCommand.Transaction = sqliteTransaction;
                }
                if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                {
                    sqliteCommand.CommandTimeout = DefaultTimeOut;
                }
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                return sqliteCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Works like tTreeDocumentUpdateOneByteField, but the WHERE clause also requires the
        /// column to differ from Value. A row that already holds the value is left untouched, its
        /// ModifyDate, RowVersion and Modifier included, and the method returns 0. Example: column
        /// at 3 with Value 3 returns 0; Value 5 returns 1. Under SQL's comparison rules a NULL
        /// column makes the &lt;&gt; test not true, so such a row is also not updated.
        /// </summary>
        public static int tTreeDocumentUpdateOneByteField2022(DecsDocFileManager decsDocFileManager
            , int RID
            , string ByteFieldName
            , byte Value
            , DateTime ModifyDate
            )
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);

                SQLiteCommand sqliteCommand = new SQLiteCommand();
                sqliteCommand.CommandType = CommandType.Text;
                // @FieldValue appears twice in this statement, in SET and in WHERE, but one bound
                // parameter supplies both.
                sqliteCommand.CommandText = "Update tTreeDocument Set " + QuoteSqlIdentifier(ByteFieldName) + "=@FieldValue,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID and " + QuoteSqlIdentifier(ByteFieldName) + "<>@FieldValue";
                SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                SQLiteParameter sqliteParameterFieldValue = new SQLiteParameter("FieldValue", DbType.Byte);
                sqliteParameterFieldValue.Value = Value;
                sqliteParameterCollection.Add(sqliteParameterFieldValue);

                SQLiteParameter sqliteParameterRowVersion = new SQLiteParameter("RowVersion", DbType.String, 39);
                sqliteParameterRowVersion.Value = "";
                sqliteParameterCollection.Add(sqliteParameterRowVersion);

                SQLiteParameter sqliteParameterModifier = new SQLiteParameter("Modifier", DbType.String, 10);
                sqliteParameterModifier.Value = "";
                sqliteParameterCollection.Add(sqliteParameterModifier);
                SQLiteParameter sqliteParameterModifyDate = new SQLiteParameter("ModifyDate", DbType.DateTime);
                sqliteParameterModifyDate.Value = ModifyDate;
                sqliteParameterCollection.Add(sqliteParameterModifyDate);

                SQLiteParameter sqliteParameterRID = new SQLiteParameter("RID", System.Data.DbType.Int32);
                sqliteParameterRID.Value = RID;
                sqliteParameterCollection.Add(sqliteParameterRID);

                sqliteCommand.Connection = decsSQLiteConnection;
                if (sqliteTransaction != null)
                {
                    sqliteCommand.Transaction = sqliteTransaction;
                }
                if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                {
                    sqliteCommand.CommandTimeout = DefaultTimeOut;
                }
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                return sqliteCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// String counterpart of tTreeDocumentUpdateOneByteField. The value is bound as
        /// DbType.String with no declared size, and the column named by FieldName is quoted the
        /// same way. Returns the number of rows updated for the RID.
        /// </summary>
        public static int tTreeDocumentUpdateOneStringField(DecsDocFileManager decsDocFileManager
            , int RID
            , string FieldName
            , string Value
            , DateTime ModifyDate
            )
        {
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                SQLiteCommand sqliteCommand = new SQLiteCommand();
                sqliteCommand.CommandType = CommandType.Text;
                sqliteCommand.CommandText = "Update tTreeDocument Set " + QuoteSqlIdentifier(FieldName) + "=@FieldValue,RowVersion=@RowVersion,Modifier=@Modifier,ModifyDate=@ModifyDate where RID=@RID";
                SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                SQLiteParameter sqliteParameterFieldValue = new SQLiteParameter("FieldValue", DbType.String);
                sqliteParameterFieldValue.Value = Value;
                sqliteParameterCollection.Add(sqliteParameterFieldValue);
                SQLiteParameter sqliteParameterRowVersion = new SQLiteParameter("RowVersion", DbType.String, 39);
                sqliteParameterRowVersion.Value = "";
                sqliteParameterCollection.Add(sqliteParameterRowVersion);
                SQLiteParameter sqliteParameterModifier = new SQLiteParameter("Modifier", DbType.String, 10);
                sqliteParameterModifier.Value = "";
                sqliteParameterCollection.Add(sqliteParameterModifier);
                SQLiteParameter sqliteParameterModifyDate = new SQLiteParameter("ModifyDate", DbType.DateTime);
                sqliteParameterModifyDate.Value = ModifyDate;
                sqliteParameterCollection.Add(sqliteParameterModifyDate);
                SQLiteParameter sqliteParameterRID = new SQLiteParameter("RID", System.Data.DbType.Int32);
                sqliteParameterRID.Value = RID;
                sqliteParameterCollection.Add(sqliteParameterRID);

                sqliteCommand.Connection = decsSQLiteConnection;
                if (sqliteTransaction != null)
                {
                    sqliteCommand.Transaction = sqliteTransaction;
                }
                if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                {
                    sqliteCommand.CommandTimeout = DefaultTimeOut;
                }
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                return sqliteCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        #region 2018-11-13升级定制需求
        /// <summary>
        /// Runs the upgrade steps in a fixed order. Each later step runs only while every earlier
        /// one has returned true. Any exception is written with Logger.WriteAppErrorLog and not
        /// rethrown, so the caller gets no signal that the upgrade stopped part-way.
        /// </summary>
        internal static void UpdateDB(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            try
            {
                // Runs before AddTable_tRowMemoForTreeExcel because it may rename an RGUID-keyed
                // tRowMemo to tRowMemoForDiagram. That frees the name tRowMemo for the
                // NodeRID-keyed table created in the next step.
                IsTrue = AddTable_tRowMemoForDiagram(decsDocFileManager);
                if (IsTrue)
                {
                    IsTrue = AddTable_tRowMemoForTreeExcel(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tConfig(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tRowExcel(decsDocFileManager);
                }
                if (IsTrue)
                {
                    // Needs tConfig from the AddTable_tConfig step above, because it renames
                    // tConfig and copies its rows.
                    IsTrue = UpdatettConfig_TreeExcelRootID_Field(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = UpdatetRTFDocument(decsDocFileManager);
                }
                if (IsTrue)
                {
                    // At this point tRowMemo is the NodeRID-keyed table from the earlier step, or
                    // one that already existed under that name, and this step gives it an RTFFile2
                    // column.
                    IsTrue = UpdatetRowMemo(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tRowMemoForDiagram(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tConfigForExcelSheet(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tCellControlForExcelSheet(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tWorksheets(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tConfig2(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tRTFDocument2(decsDocFileManager);
                }
                if (IsTrue)
                {
                    // Placed after AddTable_tRowExcel, which runs earlier in this chain.
                    IsTrue = UpdatetRowExcel_IsDeleted_Field(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tVideos(decsDocFileManager);
                }
                if (IsTrue)
                {
                    IsTrue = AddTable_tVideoDatas(decsDocFileManager);
                }
            }
            catch (Exception exc)
            {
                // The error is only logged; UpdateDB returns normally.
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(exc);
            }
        }

        /// <summary>
        /// Returns true at once if tVideos exists. Otherwise it creates the table with a
        /// 24-character RGUID primary key using binary collation and an INT64 FileLength, and
        /// returns true only if AddTable succeeds and the table can then be found.
        /// </summary>
        internal static bool AddTable_tVideos(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tVideos";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE[" + TableName + @"]( [RGUID] CHAR(24) NOT NULL UNIQUE COLLATE BINARY, [FileLength] INT64 NOT NULL,  PRIMARY KEY([RGUID] COLLATE[BINARY]));";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Same pattern as AddTable_tVideos. It creates tVideoDatas with an RGUID key of the same
        /// 24-character width and a NOT NULL BLOB column named ExcelFile.
        /// </summary>
        internal static bool AddTable_tVideoDatas(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tVideoDatas";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE[" + TableName + @"]( [RGUID] CHAR(24) NOT NULL UNIQUE COLLATE BINARY,  [ExcelFile] BLOB NOT NULL,   PRIMARY KEY([RGUID] COLLATE[BINARY]));";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Adds a NOT NULL byte column IsDeleted to tRowExcel with default 0, and returns true when
        /// the column already exists or is present after the add. The default of 0 gives rows
        /// already in the table a value for the NOT NULL column.
        /// </summary>
        internal static bool UpdatetRowExcel_IsDeleted_Field(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            string TableName;
            string FieldName = "IsDeleted";
            TableName = "tRowExcel";
            if (!IsTableExistsColumn(decsDocFileManager, TableName, FieldName))
            {
                string sqlDataType = "BYTE NOT NULL";
                string sqlDefaultValue = "0";
                if (AddTableColumn(decsDocFileManager, TableName, FieldName, sqlDataType, sqlDefaultValue))
                {
                    if (IsTableExistsColumn(decsDocFileManager, TableName, FieldName))
                    {
                        IsTrue = true;
                    }
                }
            }
            else
            {
                IsTrue = true;
            }
            return IsTrue;
        }
        /// <summary>
        /// Creates tConfigForExcelSheet as a key/value table keyed by VKey alone, with no root-id
        /// column, and returns true if it already exists.
        /// </summary>
        internal static bool AddTable_tConfigForExcelSheet(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tConfigForExcelSheet";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"create table " + TableName + @"([VKey] NCHAR(30) NOT NULL,[KValue] NCHAR(100) NOT NULL, primary key(VKey))";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Creates tCellControlForExcelSheet and then an index on tRowExcelRID. RID is declared
        /// INTEGER PRIMARY KEY, which in SQLite makes it an alias for the rowid. Returns true if
        /// the table already exists.
        /// </summary>
        internal static bool AddTable_tCellControlForExcelSheet(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tCellControlForExcelSheet";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE[" + TableName + @"]([RID] INTEGER PRIMARY KEY NOT NULL COLLATE NOCASE,[tRowExcelRID] INT NOT NULL DEFAULT 0,[WorksheetID] SMALLINT NOT NULL,[ControlNo] SMALLINT NOT NULL DEFAULT 0,[CellArea] NCHAR(20) DEFAULT(''),[ControlType] SMALLINT NOT NULL DEFAULT(1),[XCorrection] INT NOT NULL DEFAULT 0,[YCorrection] INT NOT NULL DEFAULT 0,[ItemData] NTEXT NOT NULL DEFAULT '',[CellValue] NTEXT NOT NULL DEFAULT '',[P1] NCHAR NOT NULL DEFAULT '',[P2] INT NOT NULL DEFAULT 0,[Memo255] NCHAR(250) NOT NULL DEFAULT(''),[IsUseText] BOOLEAN DEFAULT False);";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
                // The index is built only right after a successful table creation. A table that
                // already existed is not given one, and the result of AddTableIndex does not
                // affect the return value.
                if (IsTrue)
                {
                    commandText = @"CREATE INDEX [idxttCellControlForExcelSheet_RowExcelRID] ON [tCellControlForExcelSheet]([tRowExcelRID]);";
                    AddTableIndex(decsDocFileManager, commandText);
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Creates tWorksheets, with an AUTOINCREMENT RID, plus a unique index, and returns true if
        /// the table already exists.
        /// </summary>
        internal static bool AddTable_tWorksheets(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tWorksheets";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE [" + TableName + @"]([RID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL COLLATE NOCASE,  [tRowExcelRID] INT NOT NULL DEFAULT 0,   [WorksheetName] NCHAR(250) NOT NULL COLLATE NOCASE);";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
                if (IsTrue)
                {
                    // Within one tRowExcelRID, worksheet names must be unique ignoring case.
                    // Example: Sheet1 and SHEET1 under the same tRowExcelRID would conflict; the
                    // same name under two different tRowExcelRID values would not.
                    commandText = @"CREATE UNIQUE INDEX [idxtWorksheets_tRowExcelRIDWorksheetName] ON [tWorksheets]([tRowExcelRID], [WorksheetName] COLLATE [NOCASE]);";
                    AddTableIndex(decsDocFileManager, commandText);
                }
            }
            return IsTrue;
        }

        /// <summary>
        /// Creates tRTFDocument2 and, only when it was just created, seeds it with one row through
        /// tRTFDocument2AddOne. The seed's row count is not checked, and an exception it throws
        /// reaches UpdateDB's catch.
        /// </summary>
        internal static bool AddTable_tRTFDocument2(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tRTFDocument2";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE [" + TableName + @"]([RTFFile] BLOB NOT NULL, RTFFile2 BLOB DEFAULT NULL);";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                        tRTFDocument2AddOne(decsDocFileManager);
                    }
                }
            }
            return IsTrue;
        }

        /// <summary>
        /// Inserts one tRTFDocument2 row whose RTFFile and RTFFile2 both hold an empty byte array.
        /// An empty array is a non-null value, so it meets RTFFile's NOT NULL. Returns the
        /// ExecuteNonQuery count, which is 1 for the single row inserted.
        /// </summary>
        public static int tRTFDocument2AddOne(DecsDocFileManager decsDocFileManager)
        {
            byte[] ba0 = new byte[0];
            SQLiteConnection decsSQLiteConnection = decsDocFileManager.GetNewDbConnection();
            int DefaultTimeOut = 30;
            SQLiteTransaction sqliteTransaction = null;
            try
            {
                decsDocFileManager.BeginTransaction(10000);
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                SQLiteCommand sqliteCommand = new SQLiteCommand();
                sqliteCommand.CommandType = CommandType.Text;
                // Both columns take their value from the one @RTFFile parameter.
                sqliteCommand.CommandText = "Insert into tRTFDocument2(RTFFile,RTFFile2) Values (@RTFFile,@RTFFile)";
                SQLiteParameterCollection sqliteParameterCollection = sqliteCommand.Parameters;
                SQLiteParameter sqliteParameterInspectionTemplateFile = new SQLiteParameter("@RTFFile", DbType.Binary);
                sqliteParameterInspectionTemplateFile.Size = int.MaxValue;
                sqliteParameterInspectionTemplateFile.Value = ba0;
                sqliteParameterCollection.Add(sqliteParameterInspectionTemplateFile);
                sqliteCommand.Connection = decsSQLiteConnection;
                if (sqliteTransaction != null)
                {
                    sqliteCommand.Transaction = sqliteTransaction;
                }
                if (sqliteCommand.CommandTimeout != DefaultTimeOut)
                {
                    sqliteCommand.CommandTimeout = DefaultTimeOut;
                }
                if (decsSQLiteConnection.State == System.Data.ConnectionState.Closed)
                {
                    decsSQLiteConnection.Open();
                }
                return sqliteCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if ((sqliteTransaction != null) && (sqliteTransaction.Connection != null))
                {
                    sqliteTransaction.Rollback();
                }
                throw exc;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }
        }

        /// <summary>
        /// Creates tConfig2 as a VKey-keyed key/value table with the same columns as the original
        /// tConfig layout, and returns true if it already exists.
        /// </summary>
        internal static bool AddTable_tConfig2(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tConfig2";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"CREATE TABLE [" + TableName + @"]([VKey] NCHAR(30) PRIMARY KEY NOT NULL, [KValue] NCHAR(100) NOT NULL);";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Adds a nullable BLOB column RTFFile2 to tRTFDocument if it is missing. Exceptions are
        /// caught and logged here and the method returns false, which stops UpdateDB's chain
        /// without reaching its catch.
        /// </summary>
        internal static bool UpdatetRTFDocument(DecsDocFileManager DecsDocFileManager1)
        {
            bool IsTrue = false;
            try
            {
                IsTrue = true;
                string TableName;
                string FieldName = "RTFFile2";
                TableName = "tRTFDocument";
                if (!IsTableExistsColumn(DecsDocFileManager1, TableName, FieldName))
                {
                    IsTrue = false;
                    string sqlDataType = "BLOB";
                    string sqlDefaultValue = "NULL";
                    if (AddTableColumn(DecsDocFileManager1, TableName, FieldName, sqlDataType, sqlDefaultValue))
                    {
                        if (IsTableExistsColumn(DecsDocFileManager1, TableName, FieldName))
                        {
                            IsTrue = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(exc);
            }
            return IsTrue;
        }
        /// <summary>
        /// Adds a nullable BLOB column RTFFile2 to tRowMemo if it is missing. Like
        /// UpdatetRTFDocument, it logs exceptions and returns false.
        /// </summary>
        internal static bool UpdatetRowMemo(DecsDocFileManager DecsDocFileManager1)
        {
            bool IsTrue = false;
            try
            {
                IsTrue = true;
                string TableName;
                string FieldName = "RTFFile2";
                TableName = "tRowMemo";
                if (!IsTableExistsColumn(DecsDocFileManager1, TableName, FieldName))
                {
                    IsTrue = false;
                    string sqlDataType = "BLOB";
                    string sqlDefaultValue = "NULL";
                    if (AddTableColumn(DecsDocFileManager1, TableName, FieldName, sqlDataType, sqlDefaultValue))
                    {
                        if (IsTableExistsColumn(DecsDocFileManager1, TableName, FieldName))
                        {
                            IsTrue = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(exc);
            }
            return IsTrue;
        }
        /// <summary>
        /// Rebuilds tConfig so that its primary key becomes (TreeExcelRootID, VKey). SQLite cannot
        /// change a table's primary key in place, so the method renames the table, creates the new
        /// one and copies the rows across. When the column already exists, the method does nothing.
        /// </summary>
        internal static bool UpdatettConfig_TreeExcelRootID_Field(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName;
            string FieldName = "TreeExcelRootID";
            TableName = "tConfig";
            if (!IsTableExistsColumn(decsDocFileManager, TableName, FieldName))
            {
                string TableName1 = TableName + "1";
                // The rename frees the name tConfig, so the new definition can be created under it
                // while the old rows stay readable in tConfig1.
                string commandText = @"ALTER TABLE " + TableName + " RENAME TO " + TableName1;
                ExecuteNonQuery(decsDocFileManager, commandText);
                //新建TableName
                commandText = @"create table " + TableName + @"(" + FieldName + " INTEGER NOT NULL  DEFAULT 0,[VKey] NCHAR(30) NOT NULL,[KValue] NCHAR(100) NOT NULL, primary key([" + FieldName + @"], [VKey]))";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
                // Every existing row is copied with TreeExcelRootID = 0. Example: (VKey "A",
                // KValue "x") becomes (0, "A", "x").
                commandText = @"INSERT INTO " + TableName + @" SELECT 0 as " + FieldName + ",VKey,KValue FROM " + TableName1;
                ExecuteNonQuery(decsDocFileManager, commandText);
                // The old table is dropped only after the copy above has run.
                commandText = @"DROP TABLE " + TableName1 + ";";
                ExecuteNonQuery(decsDocFileManager, commandText);
            }
            return IsTrue;
        }
        /// <summary>
        /// Adds a CHAR(6) NOT NULL column ColumnFieldName with an empty-string default to
        /// tCellControl if it is missing. It returns true when the column already exists or is
        /// present afterwards. This method is not among the steps in UpdateDB.
        /// </summary>
        internal static bool UpdatettCellControlAddame_NoUse(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName;
            string FieldName = "ColumnFieldName";
            TableName = "tCellControl";
            if (!IsTableExistsColumn(decsDocFileManager, TableName, FieldName))
            {
                IsTrue = false;
                string sqlDataType = "CHAR(6) NOT NULL";
                string sqlDefaultValue = "''";
                if (AddTableColumn(decsDocFileManager, TableName, FieldName, sqlDataType, sqlDefaultValue))
                {
                    if (IsTableExistsColumn(decsDocFileManager, TableName, FieldName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Creates tRowMemo keyed by an INTEGER NodeRID, holding the memo in RTFFile, only when no
        /// table of that name exists. SQLite accepts the type name BLOB_TEXT and assigns it a type
        /// affinity by its own naming rules.
        /// </summary>
        internal static bool AddTable_tRowMemoForTreeExcel(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tRowMemo";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"create table " + TableName + @"([NodeRID] INTEGER NOT NULL COLLATE NOCASE,[RTFFile] BLOB_TEXT NOT NULL, primary key(NodeRID))";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Makes sure tRowMemoForDiagram exists with an RTFFile2 column. It handles four cases. If
        /// neither that table nor tRowMemo exists, it creates the table. If tRowMemo exists with an
        /// RGUID column, it renames tRowMemo to this name. If tRowMemo exists without RGUID, it
        /// creates a new empty table and leaves tRowMemo alone. If the table already exists, it
        /// only adds RTFFile2 when that column is missing.
        /// </summary>
        internal static bool AddTable_tRowMemoForDiagram(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tRowMemoForDiagram";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                if (!IsExistsTable(decsDocFileManager, "tRowMemo"))
                {
                    IsTrue = false;
                    string commandText = @"create table " + TableName + @"([RGUID] CHAR(32) NOT NULL COLLATE NOCASE,[RTFFile] BLOB_TEXT NOT NULL, RTFFile2 BLOB DEFAULT NULL,PRIMARY KEY([RGUID] COLLATE[NOCASE]))";
                    if (AddTable(decsDocFileManager, commandText))
                    {
                        if (IsExistsTable(decsDocFileManager, TableName))
                        {
                            IsTrue = true;
                        }
                    }
                }
                else
                {
                    string FieldName = "RGUID";
                    // An RGUID column marks tRowMemo as a GUID-keyed memo table of this shape, so
                    // it is moved under the new name rather than copied.
                    if (IsTableExistsColumn(decsDocFileManager, "tRowMemo", FieldName))
                    {
                        string commandText = @"ALTER TABLE tRowMemo RENAME TO " + TableName;
                        ExecuteNonQuery(decsDocFileManager, commandText);
                        // A renamed table may lack RTFFile2, so the column is added here. When it
                        // already has the column, the step counts as done.
                        if (!IsTableExistsColumn(decsDocFileManager, TableName, "RTFFile2"))
                        {
                            IsTrue = false;
                            string sqlDataType = "BLOB";
                            string sqlDefaultValue = "NULL";
                            if (AddTableColumn(decsDocFileManager, TableName, "RTFFile2", sqlDataType, sqlDefaultValue))
                            {
                                if (IsTableExistsColumn(decsDocFileManager, TableName, "RTFFile2"))
                                {
                                    IsTrue = true;
                                }
                            }
                        }
                        else { IsTrue = true; }
                    }
                    else
                    {
                        IsTrue = false;
                        // tRowMemo here is keyed differently, without RGUID, and is left in place;
                        // a separate empty table is created with the same definition as in the
                        // first case.
                        string commandText = @"create table " + TableName + @"([RGUID] CHAR(32) NOT NULL COLLATE NOCASE,[RTFFile] BLOB_TEXT NOT NULL, RTFFile2 BLOB DEFAULT NULL,PRIMARY KEY([RGUID] COLLATE[NOCASE]))";
                        if (AddTable(decsDocFileManager, commandText))
                        {
                            if (IsExistsTable(decsDocFileManager, TableName))
                            {
                                IsTrue = true;
                            }
                        }
                    }
                }
            }
            else if (!IsTableExistsColumn(decsDocFileManager, TableName, "RTFFile2"))
            {
                // The table exists but without RTFFile2, so only that nullable BLOB column is
                // added.
                IsTrue = false;
                string sqlDataType = "BLOB";
                string sqlDefaultValue = "NULL";
                if (AddTableColumn(decsDocFileManager, TableName, "RTFFile2", sqlDataType, sqlDefaultValue))
                {
                    if (IsTableExistsColumn(decsDocFileManager, TableName, "RTFFile2"))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// Creates tConfig keyed by VKey alone, only when no tConfig exists. A later step in
        /// UpdateDB, UpdatettConfig_TreeExcelRootID_Field, rebuilds this table to add
        /// TreeExcelRootID.
        /// </summary>
        internal static bool AddTable_tConfig(DecsDocFileManager decsDocFileManager)
        {
            bool IsTrue = false;
            IsTrue = true;
            string TableName = "tConfig";
            if (!IsExistsTable(decsDocFileManager, TableName))
            {
                IsTrue = false;
                string commandText = @"create table " + TableName + @"([VKey] NCHAR(30) NOT NULL,[KValue] NCHAR(100) NOT NULL, primary key(VKey))";
                if (AddTable(decsDocFileManager, commandText))
                {
                    if (IsExistsTable(decsDocFileManager, TableName))
                    {
                        IsTrue = true;
                    }
                }
            }
            return IsTrue;
        }
        #endregion 2018-11-13升级定制需求
    }
}
