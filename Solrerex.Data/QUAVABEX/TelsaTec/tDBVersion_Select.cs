/*
 * Reads the DBVersion column of every tDBVersion row into a new DataTable through a data adapter.
 * The adapter's select command is built once in the constructor. Each GetData call rebinds that
 * command to the given connection and timeout; the transaction argument is not assigned to the
 * command. The instance is meant to be reused, so callers sharing one must serialise access, as
 * PinMESDAL does.
 */
using System.Data.Common;
using System.Data;
using System.Data.SQLite;
namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    /// <summary>
    /// 查询数据库版本
    /// </summary>
    public class tDBVersion_Select
    {
        private SQLiteDataAdapter dtptDBVersion;
        private SQLiteCommand cmdtDBVersion;
        /// <summary>
        /// 构造函数
        /// </summary>
        public tDBVersion_Select()
        {
            InitDBVersion();
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~tDBVersion_Select()
        {
            // Only drops the references; neither object is disposed here.
            dtptDBVersion = null;
            cmdtDBVersion = null;
        }
        /// <summary>
        /// 查询数据库版本
        /// </summary>
        /// <param name="cnntDBVersion"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public DataTable GetData(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction)
        {
            cmdtDBVersion.Connection = cnntDBVersion;
            if (cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                cmdtDBVersion.CommandTimeout = commandTimeout;
            }
            DataTable value = new DataTable();
            // Fill opens a closed connection and closes it again afterwards, but leaves an
            // already-open connection open.
            int returnValue = dtptDBVersion.Fill(value);
            return value;
        }
        /// <summary>
        /// 变量初始化
        /// </summary>
        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;
            cmdtDBVersion.CommandText = @"select DBVersion From tDBVersion";
            SQLiteParameterCollection commandParameters;
            commandParameters = cmdtDBVersion.Parameters;
            dtptDBVersion = new SQLiteDataAdapter();
            dtptDBVersion.SelectCommand = cmdtDBVersion;
        }
    }
}
