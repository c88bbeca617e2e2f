/*
 * Inserts a version string into tDBVersion through one SQLiteCommand that the constructor
 * prepares. Each call rebinds that command to the supplied connection, optional transaction and
 * timeout, and sets its single parameter. It then opens the connection if it is closed and returns
 * the affected-row count. Because the command is reused, concurrent calls on one instance would
 * overwrite each other's settings, so PinMESDAL guards its shared instance with a lock.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Data.SQLite;
namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    /// <summary>
    /// 数据库版本数据表操作－添加版本
    /// </summary>
    public class tDBVersion_Add
    {
        private SQLiteCommand cmdtDBVersion;
        /// <summary>
        /// 构造函数
        /// </summary>
        public tDBVersion_Add()
        {
            InitDBVersion();
        }

        /// <summary>
        /// 添加数据库版本
        /// </summary>
        /// <param name="cnntDBVersion"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="transaction"></param>
        /// <param name="DBVersion"></param>
        /// <returns></returns>
        public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction, object DBVersion)
        {
            int value;
            cmdtDBVersion.Connection = cnntDBVersion;
            // A null transaction leaves in place whatever transaction an earlier call set on the
            // command.
            if (transaction != null)
            {
                cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
            }
            if (cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                cmdtDBVersion.CommandTimeout = commandTimeout;
            }
            cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;
            // The connection is opened here but not closed afterwards, so it remains open for the
            // caller.
            if (ConnectionState.Closed == cnntDBVersion.State)
            {
                cnntDBVersion.Open();
            }
            value = cmdtDBVersion.ExecuteNonQuery();
            return value;
        }
        /// <summary>
        /// 变量初始化
        /// </summary>
        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;
            cmdtDBVersion.CommandText = @"Insert into tDBVersion(DBVersion) Values (@DBVersion)";
            SQLiteParameterCollection commandParameters;
            commandParameters = cmdtDBVersion.Parameters;
            // The parameter name matches the @DBVersion placeholder, and ChangetDBVersion fills in
            // its value on each call.
            SQLiteParameter spDBVersion = new SQLiteParameter("@DBVersion", DbType.String, 5);
            commandParameters.Add(spDBVersion);
        }
    }

}
