/*
 * Builds one SELECT of the DBVersion column from tDBVersion, plus an adapter bound to it, once in
 * the constructor. GetData points the shared command at the caller's connection and timeout, then
 * fills a fresh DataTable, from which TDMSDAL reads the first row. Because the command is reused
 * and changed on every call, TDMSDAL guards its instance with a lock.
 */
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.TDMS.QUAVABEX
{
	public class tDBVersion_Select 
	{
		private System.Data.SQLite.SQLiteDataAdapter dtptDBVersion; 
		private System.Data.SQLite.SQLiteCommand cmdtDBVersion; 

		public tDBVersion_Select()
		{
			InitDBVersion();
		}

		~tDBVersion_Select()
		{
			dtptDBVersion = null;
			cmdtDBVersion = null;
		}


		/// <summary>
		/// Fill opens a closed connection and closes it again afterward, while an already open
		/// connection stays open. The result holds one row per stored version row.
		/// </summary>
		public DataTable GetData(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction)
		{
			cmdtDBVersion.Connection = cnntDBVersion;	
			if (cmdtDBVersion.CommandTimeout != commandTimeout)
			{
				cmdtDBVersion.CommandTimeout = commandTimeout;	
			}

			DataTable dtlDBVersion = new DataTable();
			int ret = dtptDBVersion.Fill(dtlDBVersion);
			return dtlDBVersion;
		}

		private void InitDBVersion()
		{
			this.cmdtDBVersion = new System.Data.SQLite.SQLiteCommand();

			this.cmdtDBVersion.CommandType = System.Data.CommandType.Text;
			this.cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";
			System.Data.SQLite.SQLiteParameterCollection cmdtDBVersion_Parameters = this.cmdtDBVersion.Parameters;
				
			this.dtptDBVersion = new System.Data.SQLite.SQLiteDataAdapter();
			this.dtptDBVersion.SelectCommand = this.cmdtDBVersion;

		}
	}
}
