/*
 * Stores and reads per-node data in a SQLite document database: compressed spreadsheet bytes in
 * tRowExcel, RTF payloads in tRowMemo and tRTFDocument, and per-root column layout rows in
 * tTreeColumnConfig. It also provides a database read check and a password derivation helper. Most
 * public methods get a fresh connection from the DecsDocFileManager. The methods that issue
 * INSERT, UPDATE or DELETE themselves bracket that work with the manager's BeginTransaction and
 * EndTransaction, and call EndTransaction in a finally block so it runs on failure too. Upserts
 * first count matching rows on the opened connection, then choose UPDATE or INSERT. Layout rows
 * under D1=0 act as a default set that tTreeColumnConfigSelect copies to an empty root and that
 * tTreeColumnConfigSetDefaultColumnOrder replaces.
 */
using System;
using System.Data;
using Solrerex.EvneVan.Utility;
using Solrerex.Data.Entity.ESAnalysis;
using System.Data.SQLite;
using System.Security.Cryptography;

namespace Solrerex.Data.QUAVABEX.LTAnalysis;

public partial class LTAnalysisDAL
{
    /// <summary>
    /// Reports whether the database can be read by running one select against tDBVersion. It
    /// returns true whenever that query runs, even if the table has no rows. A SQLiteException,
    /// such as one for a missing table, turns into false, while any other exception is rethrown to
    /// the caller.
    /// </summary>
    public static bool TestIsReadDBOK(DecsDocFileManager decsDocFileManager)
    {
        bool isTestOk = false;

        var connection = decsDocFileManager.GetNewDbConnection();
        SQLiteTransaction transaction = null;
        try
        {
            SQLiteDataAdapter adap = new SQLiteDataAdapter();
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "select * from tDBVersion limit 1";


            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            comm.Connection = connection;
            if (connection.State == ConnectionState.Closed)
            {
                // Opened explicitly here, although Fill would also open a closed connection on its
                // own and close it again afterwards.
                connection.Open();
            }

            DataTable table = new DataTable();
            da.Fill(table);
            isTestOk = true;
        }
        catch (SQLiteException)
        {
            isTestOk = false;
        }
        catch (Exception ex)
        {
            if (transaction != null && transaction.Connection != null)
            {
                transaction.Rollback();
            }
            throw ex;
        }
        return isTestOk;
    }
    /// <summary>
    /// Derives a 48-character string from the plain text. It hashes the text, keeps the first 48
    /// hex characters, hashes those again, then prepends the plain text and cuts the result to 48
    /// characters. For a 3-character input such as "abc", the result is "abc" followed by the first
    /// 45 characters of the second hash. An input of 48 or more characters comes back as just its
    /// first 48 characters. Each hash string is at least 64 characters long, so both Substring
    /// calls always have enough to cut. A null input throws from Encoding.GetBytes.
    /// </summary>
    public static string GetPassword(string password)
    {
        string strPlain = password;
        password = SHA512(password);
        password = password.Substring(0, 48);
        password = SHA512(password);
        password = strPlain + password;
        return password.Substring(0, 48);
    }
    /// <summary>
    /// Hashes the UTF-16 little-endian bytes of the text with SHA-512 and writes each of the 64
    /// hash bytes as lowercase hex without padding, so 0x0A gives "a" and 0xFF gives "ff". The
    /// returned string is therefore between 64 and 128 characters long, and its length depends on
    /// the hash value.
    /// </summary>
    static private string SHA512(string strPlain)
    {
        SHA512Managed sha512 = new SHA512Managed();
        string strHash = string.Empty;
        byte[] hash = sha512.ComputeHash(System.Text.Encoding.Unicode.GetBytes(strPlain));
        for (int i = 0; i < hash.Length; i++)
        {
            strHash += Convert.ToString(hash[i], 16);
        }
        return strHash;
    }
    /// <summary>
    /// Returns the decompressed spreadsheet bytes stored for the node, or null when no row matches
    /// or its ExcelFile column is NULL. The matching writer, tRowExcelUpdate, stores the column
    /// through Zip.BrotliCompress, and this read passes the stored bytes through
    /// Zip.BrotliOrZIPDecompress.
    /// </summary>
    public static byte[] tRowExcelSelectExcelFileWithNodeRID(DecsDocFileManager decsDocFileManager, int NodeRID)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            SQLiteDataAdapter adap = new SQLiteDataAdapter();
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            // With limit 1, if several rows share a NodeRID, only the first row SQLite returns is
            // used.
            comm.CommandText = "select ExcelFile From tRowExcel where NodeRID=@NodeRID limit 1";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            DataTable table = new DataTable("T0");
            // Fill opens the connection if it is closed and closes it again when done, so no
            // explicit Open is needed here.
            da.Fill(table);
            byte[] ExcelFile=null;
            if (table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];
                // A NULL column arrives as DBNull.Value, and casting that to byte[] would throw,
                // so it is checked first.
                if(!Convert.IsDBNull(row[0]))
                {
                    ExcelFile = (byte[])row[0];
                    ExcelFile = Zip.BrotliOrZIPDecompress(ExcelFile);
                }
            }
            return ExcelFile;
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
    /// Compresses the bytes, then inserts or updates the tRowExcel row for NodeRID. It returns
    /// NodeRID itself rather than a row count, whichever branch ran.
    /// </summary>
    public static int tRowExcelUpdate(DecsDocFileManager decsDocFileManager, int NodeRID, byte[] ExcelFile, bool isNeedReturnRID = false)
    {
        ExcelFile=Zip.BrotliCompress(ExcelFile);

        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            if (connection.State == ConnectionState.Closed)
            {
                // The existence check below runs ExecuteScalar on this connection, which requires
                // the connection to be open already.
                connection.Open();
            }
            // Choosing UPDATE or INSERT from a prior count keeps one row per NodeRID as long as
            // writes go through this path. If several rows already exist, the UPDATE changes all
            // of them.
            bool isExistsField = tRowExcelExitsFieldName(connection, NodeRID);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            if (isExistsField)
            {
                comm.CommandText = "Update tRowExcel Set ExcelFile=@ExcelFile where NodeRID=@NodeRID";
            }
            else
            {
                comm.CommandText = "Insert into tRowExcel(NodeRID,ExcelFile) Values (@NodeRID,@ExcelFile)";
            }
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("@ExcelFile", DbType.Binary) { Size = Int32.MaxValue, Value = ExcelFile });
            collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
             comm.ExecuteNonQuery();
             return NodeRID;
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
            // This is the only write method here that passes true to EndTransaction.
            decsDocFileManager.EndTransaction(true);
        }
    }
    /// <summary>
    /// Counts tRowExcel rows for the node and reports whether there is at least one. The caller
    /// must pass an already open connection.
    /// </summary>
    private static bool tRowExcelExitsFieldName(SQLiteConnection connection, int NodeRID)
    {
        bool isExitsFileldName = false;
        SQLiteCommand comm = new SQLiteCommand();
        comm.CommandType = CommandType.Text;
        comm.CommandText = "select count(*) From tRowExcel where NodeRID=@NodeRID";
        SQLiteParameterCollection collection = comm.Parameters;
        collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
        comm.Connection = connection;
        var result = comm.ExecuteScalar();
        if (result != null && Convert.ToInt32(result) > 0)
        {
            isExitsFileldName = true;
        }
        return isExitsFileldName;
    }
    /// <summary>
    /// Returns a one-column table of every NodeRID in tRowMemo, in the order SQLite yields them.
    /// The table is empty, not null, when tRowMemo has no rows.
    /// </summary>
    public static DataTable tRowMemoSelectAllNodeRID(DecsDocFileManager decsDocFileManager)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        DataTable table = null;
       
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            SQLiteDataAdapter adap = new SQLiteDataAdapter();
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "select NodeRID From tRowMemo";
            SQLiteParameterCollection collection = comm.Parameters;
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            table = new DataTable("T0");
            da.Fill(table);
            return table;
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
    /// Returns a table named T0 holding the RTFFile and RTFFile2 columns of at most one tRowMemo
    /// row for the node. Unlike the spreadsheet read, no decompression happens here, and the bytes
    /// come back exactly as stored. When no row matches, the table is empty.
    /// </summary>
    public static DataTable tRowMemoSelectRTFFileWithNodeRID(DecsDocFileManager decsDocFileManager, int NodeRID)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            SQLiteDataAdapter adap = new SQLiteDataAdapter();
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "select RTFFile,RTFFile2 From tRowMemo where NodeRID=@NodeRID limit 1";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            DataTable table = new DataTable("T0");
            da.Fill(table);
            return table;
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
    /// Does not touch the database; it ignores its arguments and always returns 1.
    /// </summary>
    public static int tRowMemoUpdate_WillDelete(DecsDocFileManager decsDocFileManager, int NodeRID, string RTFFile)
    {
        return 1;
    }

    /// <summary>
    /// Upserts the memo row for the node: RTFFile is set to an empty string and the caller's
    /// already compressed bytes go into RTFFile2. It returns the affected row count from
    /// ExecuteNonQuery. That count is normally 1, or more when the UPDATE hits several rows sharing
    /// the NodeRID.
    /// </summary>
    public static int tRowMemoUpdate2(DecsDocFileManager decsDocFileManager, int NodeRID, byte[] CompressedRTFFile)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            // Relies on the connection opened just above, since ExecuteScalar does not open it.
            bool isExistsField = tRowMemoExitsFieldName(connection, NodeRID);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            if (isExistsField)
            {
                comm.CommandText = "Update tRowMemo Set RTFFile=@RTFFile,RTFFile2=@RTFFile2 where NodeRID=@NodeRID";
            }
            else
            {
                comm.CommandText = "Insert into tRowMemo(NodeRID,RTFFile,RTFFile2) Values (@NodeRID,@RTFFile,@RTFFile2)";
            }
            SQLiteParameterCollection collection = comm.Parameters;
            // The text column is cleared on every write, so readers of this row find the content
            // only in RTFFile2.
            collection.Add(new SQLiteParameter("@RTFFile", DbType.String) { Size = 1, Value = "" });
            collection.Add(new SQLiteParameter("@RTFFile2", DbType.Binary) { Size = Int32.MaxValue, Value = CompressedRTFFile });
            collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Deletes every tRowMemo row for the node and returns how many were removed. The count is 0
    /// when there were none; deleting an absent node is not an error.
    /// </summary>
    public static int tRowMemoDelete(DecsDocFileManager decsDocFileManager, int NodeRID)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "delete from tRowMemo where NodeRID=@NodeRID";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Same count-based check as for tRowExcel, used by tRowMemoUpdate2 to pick UPDATE or INSERT.
    /// It needs an open connection.
    /// </summary>
    private static bool tRowMemoExitsFieldName(SQLiteConnection connection, int NodeRID)
    {
        bool isExitsFileldName = false;
        SQLiteCommand comm = new SQLiteCommand();
        comm.CommandType = CommandType.Text;
        comm.CommandText = "select count(*) From tRowMemo where NodeRID=@NodeRID";
        SQLiteParameterCollection collection = comm.Parameters;
        collection.Add(new SQLiteParameter("@NodeRID", DbType.Int32) { Value = NodeRID });
        comm.Connection = connection;
        var result = comm.ExecuteScalar();
        if (result != null && Convert.ToInt32(result) > 0)
        {
            isExitsFileldName = true;
        }
        return isExitsFileldName;
    }
    /// <summary>
    /// Writes the bytes into RTFFile2 and clears RTFFile on every row of tRTFDocument, because the
    /// UPDATE has no WHERE clause. Nothing is inserted, so on an empty table it returns 0 and the
    /// bytes are not stored.
    /// </summary>
    public static int tRTFDocumentUpdate(DecsDocFileManager decsDocFileManager, byte[] RTFFile)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "Update tRTFDocument Set RTFFile=@RTFFile,RTFFile2=@RTFFile2";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("RTFFile", DbType.String) { Size = 1, Value = "" });
            collection.Add(new SQLiteParameter("RTFFile2", DbType.Binary) { Size = Int32.MaxValue, Value = RTFFile });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Like tRowMemoUpdate_WillDelete, it does no database access and always returns 1.
    /// </summary>
    public static int tRTFDocumentUpdate_WillDelete(DecsDocFileManager decsDocFileManager, string RTFFile)
    {
        return 1;
    }
    /// <summary>
    /// Returns RTFFile and RTFFile2 from every tRTFDocument row, exactly as stored. An empty table
    /// means no document row exists.
    /// </summary>
    public static DataTable tRTFDocumentSelectRTFFile(DecsDocFileManager decsDocFileManager)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            SQLiteDataAdapter adap = new SQLiteDataAdapter();
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "select RTFFile,RTFFile2 From tRTFDocument";
            SQLiteParameterCollection collection = comm.Parameters;
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            DataTable table = new DataTable("T0");
            da.Fill(table);
            // The filled table already holds the selected values, so the command can be detached
            // from the connection before returning.
            comm.Connection = null;
            return table;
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
    /// Inserts or updates the layout row for one column of one root, keyed by D1 (holding
    /// TreeExcelRootID) and FieldName. It returns the affected row count.
    /// </summary>
    public static int tTreeColumnConfigAdd(DecsDocFileManager decsDocFileManager, string FieldName, byte VisibleIndex, Int32 ColumnWidth,int TreeExcelRootID,byte AlignType)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            // This check runs before the width clamp and before the parameters are built, so the
            // choice of SQL depends only on FieldName and the root ID.
            bool isExistsField=tTreeColumnConfigExitsFieldName(connection,FieldName,TreeExcelRootID);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            if(isExistsField)
            {
                comm.CommandText = "Update tTreeColumnConfig Set VisibleIndex=@VisibleIndex,ColumnWidth=@ColumnWidth,AlignType=@AlignType where D1=@TreeExcelRootID and FieldName=@FieldName";
            }
            else
            {
                comm.CommandText = "Insert into tTreeColumnConfig(D1,FieldName,VisibleIndex,ColumnWidth,AlignType) Values (@TreeExcelRootID,@FieldName,@VisibleIndex,@ColumnWidth,@AlignType)";
            }
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
            collection.Add(new SQLiteParameter("VisibleIndex", DbType.Byte) { Value = VisibleIndex });
            // Widths of 32767 or more are replaced with 1000 before being bound as a 16-bit value.
            // For example, 40000 and 32767 both become 1000, while 32766 is stored unchanged.
            // Negative widths are not adjusted.
            if(ColumnWidth>=Int16.MaxValue)
            {
                ColumnWidth = 1000;
            }
            collection.Add(new SQLiteParameter("ColumnWidth", DbType.Int16) { Value = ColumnWidth });
            collection.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
            collection.Add(new SQLiteParameter("AlignType", DbType.Byte) { Value = AlignType });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Sets the caption of an existing column row only; there is no INSERT branch. It returns 0 and
    /// changes nothing when the root has no row for that FieldName, for example before
    /// tTreeColumnConfigAdd or the default-set copy in tTreeColumnConfigSelect has created one.
    /// </summary>
    public static int tTreeColumnConfigUpdateCaption(DecsDocFileManager decsDocFileManager, string ColumnCaption, string FieldName,int TreeExcelRootID)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "Update tTreeColumnConfig Set ColumnCaption=@ColumnCaption where D1=@TreeExcelRootID and FieldName=@FieldName";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("ColumnCaption", DbType.String, 10) { Value = ColumnCaption });
            collection.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
            collection.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Follows the same update-only pattern as tTreeColumnConfigUpdateCaption, but writes the S1
    /// column. It returns 0 when no row matches the root and field.
    /// </summary>
    public static int tTreeColumnConfigUpdateS1(DecsDocFileManager decsDocFileManager, string S1Value, string FieldName, int TreeExcelRootID)
    {
        var connection = decsDocFileManager.GetNewDbConnection();
        int commandTimeout = 30;
        SQLiteTransaction transaction = null;
        try
        {
            decsDocFileManager.BeginTransaction(10000);
            SQLiteCommand comm = new SQLiteCommand();
            comm.CommandType = CommandType.Text;
            comm.CommandText = "Update tTreeColumnConfig Set S1=@S1 where D1=@TreeExcelRootID and FieldName=@FieldName";
            SQLiteParameterCollection collection = comm.Parameters;
            collection.Add(new SQLiteParameter("S1", DbType.String, 40) { Value = S1Value });
            collection.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
            collection.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
            comm.Connection = connection;
            if (transaction != null)
            {
                comm.Transaction = transaction;
            }
            if (comm.CommandTimeout != commandTimeout)
            {
                comm.CommandTimeout = commandTimeout;
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return comm.ExecuteNonQuery();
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
            decsDocFileManager.EndTransaction();
        }
    }
    /// <summary>
    /// Reports whether any layout row exists for the pair of root ID and field name. The connection
    /// must already be open.
    /// </summary>
    private static bool tTreeColumnConfigExitsFieldName(SQLiteConnection connection, string FieldName, int TreeExcelRootID)
    {
        bool isExitsFileldName = false;
        SQLiteCommand comm = new SQLiteCommand();
        comm.CommandType = CommandType.Text;
        comm.CommandText = "select count(*) From tTreeColumnConfig where D1=@TreeExcelRootID and FieldName=@FieldName";
        SQLiteParameterCollection collection = comm.Parameters;
        collection.Add(new SQLiteParameter("FieldName", DbType.String, 15) { Value = FieldName });
        collection.Add(new SQLiteParameter("TreeExcelRootID", DbType.Int32) { Value = TreeExcelRootID });
        comm.Connection = connection;
        var result = comm.ExecuteScalar();
        if (result != null && Convert.ToInt32(result) > 0)
        {
            isExitsFileldName = true;
        }
        return isExitsFileldName;
    }
    /// <summary>
    /// Reads the column layout for the root. When the root has none and the ID is positive, it
    /// seeds the layout from the rows stored under D1=0. For example, if root 7 has no rows and
    /// there are five rows under 0, those five are handed to CopyTreeColumnConfig0ToTreeExcelRootID
    /// with target 7, and root 7 is read again. If the default set is also empty, or the ID is 0 or
    /// negative, the empty result is returned as is.
    /// </summary>
    public static DataTable tTreeColumnConfigSelect(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
    {
        DataTable table = tTreeColumnConfigSelect0(decsDocFileManager, TreeExcelRootID);
        if (table.Rows.Count == 0 && TreeExcelRootID > 0)
        {
            DataTable table0 = tTreeColumnConfigSelect0(decsDocFileManager, 0);
            if (table0.Rows.Count > 0)
            {
                CopyTreeColumnConfig0ToTreeExcelRootID(decsDocFileManager, table0, TreeExcelRootID);
                // Re-read so the caller gets the rows as now stored under the root ID, rather than
                // the default rows read into table0.
                table = tTreeColumnConfigSelect0(decsDocFileManager, TreeExcelRootID);
            }
        }
        return table;
    }
    /// <summary>
    /// Makes the given root's current layout the new default. It deletes all D1=0 rows, then passes
    /// the root's rows to CopyTreeColumnConfig0ToTreeExcelRootID with target 0. When the root has
    /// no rows, it returns false and leaves the default set untouched.
    /// </summary>
    public static bool tTreeColumnConfigSetDefaultColumnOrder(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
    {
        bool isCopyOk = false;
        DataTable table0 = tTreeColumnConfigSelect0(decsDocFileManager, TreeExcelRootID);
        if (table0.Rows.Count > 0)
        {
            // The delete runs before the copy, so the old default rows are gone before the new
            // ones are handed over. When TreeExcelRootID is 0, its rows were already read into
            // table0 above, so they survive this delete in memory and are passed back to the copy.
            string sql = "delete from tTreeColumnConfig where D1=0";
            ExcuteTableSql(decsDocFileManager, sql);
            CopyTreeColumnConfig0ToTreeExcelRootID(decsDocFileManager, table0, 0);
            isCopyOk = true;
        }

        return isCopyOk;
    }

}
