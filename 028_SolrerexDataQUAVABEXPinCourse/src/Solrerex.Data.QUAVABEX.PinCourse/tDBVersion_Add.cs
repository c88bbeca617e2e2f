using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.Data.QUAVABEX.PinCourse
{
    public class tDBVersion_Add
    {
        private SQLiteCommand cmdtDBVersion;

        public tDBVersion_Add()
        {
            InitDBVersion();
        }

        public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction, object DBVersion)
        {
            cmdtDBVersion.Connection = cnntDBVersion;
            if (transaction != null)
            {
                cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
            }
            if (cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                cmdtDBVersion.CommandTimeout = commandTimeout;
            }
            cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;
            if (ConnectionState.Closed == cnntDBVersion.State)
            {
                cnntDBVersion.Open();
            }
            return cmdtDBVersion.ExecuteNonQuery();
        }

        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;
            cmdtDBVersion.CommandText = "Insert into tDBVersion(DBVersion) Values (@DBVersion)";
            SQLiteParameterCollection sqlParm = cmdtDBVersion.Parameters;
            sqlParm.Add(new SQLiteParameter("@DBVersion", DbType.String, 5));
        }
    }
}
