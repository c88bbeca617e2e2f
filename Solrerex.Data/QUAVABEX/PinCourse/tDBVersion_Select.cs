/*
 * Reads the DBVersion column of table tDBVersion into a DataTable through SQLite. The constructor
 * builds one text command and an adapter that wraps it. Each GetData call points that shared
 * command at the caller's connection and timeout, then fills a new table.
 */
using Solrerex.Data.Entity.PinCourse;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.Data.QUAVABEX.PinCourse
{
    public class tDBVersion_Select
    {
        private SQLiteDataAdapter dtptDBVersion;
        private SQLiteCommand cmdtDBVersion;

        public tDBVersion_Select()
        {
            InitDBVersion();
        }
        ~tDBVersion_Select()
        {
            dtptDBVersion = null;
            cmdtDBVersion = null;
        }
        public DataTable GetData(SQLiteConnection cnntDBVersion,
            int commandTimeout, DbTransaction transaction)
        {
            cmdtDBVersion.Connection = cnntDBVersion;
            // The timeout is only written when it differs, so the command keeps the last value
            // passed across calls.
            if (cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                cmdtDBVersion.CommandTimeout = commandTimeout;
            }

            DataTable dtDBVersion = new DataTable();
            int recorsAffected;
            // Fill opens the connection if it is closed and closes it again afterwards, while an
            // already open connection is left open.
            recorsAffected = dtptDBVersion.Fill(dtDBVersion);
            return dtDBVersion;
        }

        /// <summary>
        /// This must run before GetData, because GetData dereferences both fields.
        /// </summary>
        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;
            cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";
            SQLiteParameterCollection sqlParm = cmdtDBVersion.Parameters;
            dtptDBVersion = new SQLiteDataAdapter();
            dtptDBVersion.SelectCommand = cmdtDBVersion;
        }
    }
}
