/*
 * Wraps one reusable parameterized update command that writes a version value into every row of
 * table tDBVersion, since the statement has no WHERE clause.
 */
using System;
using Solrerex.Data.QUAVABEX;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.Data.QUAVABEX.MainMES
{
    public class tDBVersion_Update
    {

        SQLiteCommand cmdtDBVersion;

        public tDBVersion_Update() { InitDBVersion(); }
        public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction, object DBVersion)
        {
            cmdtDBVersion.Connection = cnntDBVersion;
            if ((transaction != null)) { cmdtDBVersion.Transaction = (SQLiteTransaction)transaction; }
            // The parameter value is replaced on each call; the timeout is written only when it
            // differs from the command's current one.
            if ((cmdtDBVersion.CommandTimeout != commandTimeout)) { cmdtDBVersion.CommandTimeout = commandTimeout; } ; ((SQLiteParameter)cmdtDBVersion.Parameters["@DBVersion"]).Value = DBVersion;
            // Leaves a connection it opened open for the caller to close.
            if ((ConnectionState.Closed == cnntDBVersion.State)) { cnntDBVersion.Open(); };

            int rowaffected = cmdtDBVersion.ExecuteNonQuery();

            return rowaffected;
        }
        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;

            // Without a WHERE clause every row is set; with no rows the statement changes nothing
            // and ChangetDBVersion returns 0.
            cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";

            SQLiteParameterCollection prms = cmdtDBVersion.Parameters;
            prms.Add(new SQLiteParameter("@DBVersion", DbType.String,5));
        }
    }
}
