/*
 * Holds one reusable command and data adapter that load every DBVersion value from table
 * tDBVersion into a new DataTable on each call, and MainMES reads the first row of that table.
 */
using Solrerex.Data.QUAVABEX;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.Data.QUAVABEX.MainMES
{
    public class tDBVersion_Select
    {

        SQLiteDataAdapter dtptDBVersion;
        /// <summary>
        /// Shared with the adapter as its SelectCommand, so setting its connection and timeout in
        /// GetData changes what Fill uses.
        /// </summary>
        SQLiteCommand cmdtDBVersion;

        public tDBVersion_Select() { InitDBVersion(); }
        ~tDBVersion_Select() {
        
            dtptDBVersion = null;
            cmdtDBVersion = null;
        }

        public DataTable GetData(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction)
        {

            cmdtDBVersion.Connection = cnntDBVersion;
            if ((cmdtDBVersion.CommandTimeout != commandTimeout)) { cmdtDBVersion.CommandTimeout = commandTimeout; } 

            DataTable dataTable = new DataTable();
            // Fill opens a closed connection itself and closes it again afterwards; an already
            // open connection is left open.
            int rowcount = dtptDBVersion.Fill(dataTable);

            return dataTable;
        }

        private void InitDBVersion()
        {
            cmdtDBVersion = new SQLiteCommand();
            cmdtDBVersion.CommandType = CommandType.Text;

            cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";

            SQLiteParameterCollection prms = cmdtDBVersion.Parameters;
            dtptDBVersion = new SQLiteDataAdapter();
            dtptDBVersion.SelectCommand = cmdtDBVersion;

        }
    }
}
