/*
 * Schema-maintenance helpers and SQL text for a SQLite database reached through a
 * DecsDocFileManager. Each of the six methods that run SQL gets a fresh connection from
 * GetNewDbConnection. It opens that connection when needed, runs one command with a 30-second
 * timeout and rethrows any exception. IsExistsTable and the two column checks only read schema
 * information. AddTable, AddTableIndex and AddTableColumn run DDL between the manager's
 * BeginTransaction(-1) and an EndTransaction in a finally block. AddTable_tRowExcel combines them:
 * it checks for tRowExcel, creates it through AddTable when missing, then checks again.
 */
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;


namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public partial class LTAnalysisDAL
    {
        static readonly object oSqlite_LastInsertRowid = new object();

        /// <summary>
        /// 202304月份文档全文文本
        /// </summary>
        public static string mString2023_04 = "Insert into tEvnevanSharp(RGUID,SharpType) Values (@RGUID,@SharpType)";

        /// <summary>
        /// 202305月份文档全文文本
        /// </summary>
        public static string mString2023_05 = "Update tEvnevanSharp Set Data1=@Data1 where RGUID=@RGUID";

        /// <summary>
        /// Reads RTFFile from every row of tRTFDocument2, with no filter.
        /// </summary>
        public static string mString2023_02 = "select RTFFile From tRTFDocument2";

        public static string mString2023_03 = "Update tRTFDocument2 Set RTFFile=@RTFFile";

        /// <summary>
        ///202306月份文档全文文本
        /// </summary>
        public static string mString2023_06 = "select * From tCellControl where D1=@TreeExcelRootID";



        /// <summary>
        /// Same insert as mString2024_08 except that IsHaveAttach is fixed to 1; the other ten
        /// columns come from parameters of the same names.
        /// </summary>
        public static string mString2024_07 = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,Rstatus,Memo255,CreateDate,ModifyDate,Creator,IsHaveAttach) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate,@Creator,1)";

        /// <summary>
        /// Counterpart of mString2024_07 with IsHaveAttach fixed to 0.
        /// </summary>
        public static string mString2024_08 = "Insert into tTreeDocument(ParentID,RGUID,RowVersion,DisplaySort,Topic,Rstatus,Memo255,CreateDate,ModifyDate,Creator,IsHaveAttach) Values (@ParentID,@RGUID,@RowVersion,@DisplaySort,@Topic,@Rstatus,@Memo255,@CreateDate,@ModifyDate,@Creator,0)";



        public static string mString2023_01 = "";

        public static string TestCommandText = "";

        /// <summary>
        /// 创建增量文件披露表tRowExcel
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <returns></returns>
        internal static bool AddTable_tRowExcel(DecsDocFileManager decsDocFileManager)
        {
            bool rt = false;
            rt = true;
            string tableName = "tRowExcel";

            //确认表是否存在，
            //不存在才创建
            //存在跳过，
            if (IsExistsTable(decsDocFileManager, tableName) == false)
            {
                // The result is true when the table already exists, or when it was created and
                // then confirmed. AddTable throws rather than returning false, so a failed create
                // surfaces as an exception. False comes only from the second IsExistsTable finding
                // nothing.
                rt = false;
                // NodeRID is declared INTEGER PRIMARY KEY, so SQLite makes it an alias of the
                // rowid; ExcelFile is a BLOB that cannot be NULL.
                string SqlString = "create table " + tableName + "([NodeRID]  INTEGER PRIMARY KEY NOT NULL UNIQUE,[ExcelFile] BLOB NOT NULL)";

                // The table is re-checked after creation, so success means sqlite_master actually
                // lists it; && skips the re-check if AddTable returns false.
                if (LTAnalysisDAL.AddTable(decsDocFileManager, SqlString) && IsExistsTable(decsDocFileManager, tableName))
                {
                    rt = true;
                }
            }
            else
            {
                rt = true;
            }

            return rt;
        }


        /// <summary>
        /// 判断是否存在某个表
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        public static bool IsExistsTable(DecsDocFileManager decsDocFileManager, string TableName)
        {
            bool rt = false;


            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            // CommandTimeout is in seconds; every method here uses this same 30-second value.
            int DbCommandTimeout = 30;

            // Each call obtains its own connection from the manager, and this method opens it only
            // when it is not already open.
            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction dbTransaction = null;
            try
            {

                if (DbConnectionLocal.State != ConnectionState.Open)
                {
                    DbConnectionLocal.Open();
                }

                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // sqlite_master has one row per schema object, so filtering on type='table'
                // ignores indexes, views and triggers that share the name. The name is bound as a
                // parameter, and = uses SQLite's default binary collation, so its case must match.
                cmd.CommandText = "select count(*)  from sqlite_master where type='table' and name = @TableName";


                SQLiteParameterCollection spc = cmd.Parameters;
                spc.AddWithValue("@TableName", TableName);
                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }

                // count(*) yields one row, and any count above zero gives true; for example 1 for
                // an existing table, while 0 for a missing one leaves false.
                object o = cmd.ExecuteScalar();
                if (o != null)
                {
                    if (Convert.ToInt32(o) > 0)
                    {
                        rt = true;
                    }
                }

                return rt;
            }
            catch (Exception e)
            {
                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
                    }


                }

                throw e;
            }

        }

        /// <summary>
        /// 判断数据表中是否存在指定列
        /// </summary>
        /// <returns></returns>
        public static bool IsTableExistsColumn(DecsDocFileManager decsDocFileManager,string TableName, string ColumnName)
        {
            bool rt = false;
                        
            

            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            int DbCommandTimeout = 30;

            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction dbTransaction = null;
            try
            {
                SQLiteDataAdapter myAdapter = new SQLiteDataAdapter();
                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = " PRAGMA table_info(" + TableName + ")";


                SQLiteParameterCollection spc = cmd.Parameters;

                SQLiteDataAdapter sqlDA = new SQLiteDataAdapter();
                sqlDA.SelectCommand = cmd;
                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                // Fill opens the connection itself when it is closed, which is why no explicit
                // Open appears in this method.
                sqlDA.Fill(dt);


                //假如存在判断对应列名称的字段
                foreach (DataRow dbrow in dt.Rows)
                {
                    // The comparison is ordinal and case-sensitive: for a column stored as
                    // NodeRID, asking for noderid returns false.
                    if (dbrow["name"].ToString() == ColumnName)
                    {
                        rt = true;
                        break;
                    }
                }

                return rt;
            }
            catch (Exception e)
            {
                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
                    }


                }

                throw e;
            }

        }

        /// <summary>
        /// 判断数据表中是否存在指定列 方法2
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public static bool IsTableExistsColumn2(DecsDocFileManager decsDocFileManager, string TableName, string ColumnName)
        {
            bool rt = false;



            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            int DbCommandTimeout = 30;

            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();
            SQLiteTransaction dbTransaction = null;
            try
            {
                SQLiteDataAdapter myAdapter = new SQLiteDataAdapter();
                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "select * From " + TableName + " limit 0";


                SQLiteParameterCollection spc = cmd.Parameters;

                SQLiteDataAdapter sqlDA = new SQLiteDataAdapter();
                sqlDA.SelectCommand = cmd;
                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }


                DataTable dt = new DataTable("T0");
                sqlDA.Fill(dt);


                //假如存在判断对应列名称的字段
                foreach (DataColumn column in dt.Columns)
                {
                    if (column.ColumnName == ColumnName)
                    {
                        rt = true;
                        break;
                    }
                }

                return rt;
            }
            catch (Exception e)
            {
                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
                    }


                }

                throw e;
            }

        }


        /// <summary>
        /// 增加表格
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="AddTableSQL"></param>
        /// <returns></returns>
        public static bool AddTable(DecsDocFileManager decsDocFileManager,
            string AddTableSQL
            )
        {


            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            int DbCommandTimeout = 30;

            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();

            SQLiteTransaction dbTransaction = null;

            try
            {

                // BeginTransaction(-1) on the manager is paired with EndTransaction in the finally
                // block, so it is ended whether ExecuteNonQuery succeeds or throws.
                decsDocFileManager.BeginTransaction(-1);

                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // AddTableSQL runs exactly as given, so the caller supplies the complete
                // statement. A plain CREATE TABLE for a table that already exists makes SQLite
                // raise an error.
                cmd.CommandText = AddTableSQL;

                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }


                if (DbConnectionLocal.State == ConnectionState.Closed)
                {
                    DbConnectionLocal.Open();
                }

                cmd.ExecuteNonQuery();

                // True is the only value returned; every failure leaves through the rethrow.
                return true;
            }
            catch (Exception e)
            {

                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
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
        /// 增加索引
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="AddTableSQL"></param>
        /// <returns></returns>
        public static bool AddTableIndex(DecsDocFileManager decsDocFileManager,
            string AddTableSQL
            )
        {


            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            int DbCommandTimeout = 30;

            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();

            SQLiteTransaction dbTransaction = null;

            try
            {

                decsDocFileManager.BeginTransaction(-1);

                // Same steps as AddTable: the caller's complete statement runs between the
                // manager's BeginTransaction(-1) and EndTransaction.
                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = AddTableSQL;

                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }


                if (DbConnectionLocal.State == ConnectionState.Closed)
                {
                    DbConnectionLocal.Open();
                }

                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {

                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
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
        /// 增加表格列
        /// </summary>
        /// <param name="decsDocFileManager"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static bool AddTableColumn(DecsDocFileManager decsDocFileManager, string TableName, string ColumnName, string DataType, string DefaultValue)
        {


            SQLiteConnection DbConnectionLocal;
            SQLiteCommand cmd;

            int DbCommandTimeout = 30;

            DbConnectionLocal = decsDocFileManager.GetNewDbConnection();

            SQLiteTransaction dbTransaction = null;

            try
            {

                decsDocFileManager.BeginTransaction(-1);

                // The statement is built by plain concatenation. For example, TableName tRowExcel,
                // ColumnName Memo, DataType TEXT and DefaultValue 'x' give ALTER TABLE tRowExcel
                // ADD COLUMN Memo TEXT DEFAULT 'x'. DefaultValue is inserted verbatim, so text
                // defaults need their own quotes. An empty DefaultValue leaves DEFAULT with
                // nothing after it, which SQLite rejects.
                cmd = new SQLiteCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                //如：DictTableName 为String类型
                cmd.CommandText = "ALTER TABLE " + TableName + " ADD COLUMN " + ColumnName + " " + DataType + " DEFAULT " + DefaultValue;

                cmd.Connection = DbConnectionLocal;

                if (dbTransaction != null)
                {
                    cmd.Transaction = dbTransaction;
                }
                if (cmd.CommandTimeout != DbCommandTimeout)
                {
                    cmd.CommandTimeout = DbCommandTimeout;
                }


                // The connection is opened only after the command is fully built, and only when it
                // is closed.
                if (DbConnectionLocal.State == ConnectionState.Closed)
                {
                    DbConnectionLocal.Open();
                }

                // Adding a column that already exists makes SQLite raise a duplicate-column error,
                // which is rethrown; IsTableExistsColumn can be used to check first.
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {

                if (dbTransaction != null)
                {
                    if (dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
                    }


                }
                throw e;
            }
            finally
            {
                decsDocFileManager.EndTransaction();
            }

        }


    }

}
