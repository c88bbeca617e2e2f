/*
 * Sets DBVersion on every row of tDBVersion through one command built in the constructor and
 * reused by each ChangetDBVersion call, which binds the caller's connection, transaction, timeout
 * and value before running it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using Solrerex.Data.Entity.TelsaTec;

namespace Solrerex.Data.QUAVABEX.TelsaTec {
    public class tDBVersion_Update {
        private SQLiteCommand cmdtDBVersion;

        public tDBVersion_Update () {
            this.InitDBVersion();
        }

        /// <summary>
        /// Returns the number of rows the update changed. A closed connection is opened first, and
        /// a transaction that is not a SQLiteTransaction throws on the cast.
        /// </summary>
        public int ChangetDBVersion(SQLiteConnection cnntDBVersion, Int32 commandTimeout, DbTransaction transaction,object DBVersion) {
            cmdtDBVersion.Connection = cnntDBVersion;
            if (transaction != null) {
                cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
            }

            if (cmdtDBVersion.CommandTimeout != commandTimeout) {
                cmdtDBVersion.CommandTimeout = commandTimeout;
            }

			( (SQLiteParameter)cmdtDBVersion.Parameters["@DBVersion"] ).Value = DBVersion;

            if (ConnectionState.Closed == cnntDBVersion.State) {
              cnntDBVersion.Open();
            }

            int returnCode = cmdtDBVersion.ExecuteNonQuery();
            return returnCode;
        }

        private void InitDBVersion() {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;

            cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";

            // This name must match "@DBVersion" in the command text and the parameter lookup in
            // ChangetDBVersion.
            cmdtDBVersion.Parameters.Add(new SQLiteParameter("@DBVersion", DbType.String, 5));
        }
    }
}
