/*
 * Reads every DBVersion value from the version table into a new DataTable. One command and data
 * adapter pair is built in the constructor and reused on each call, with the caller's connection
 * and timeout.
 */
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Data.SqlTypes;
namespace Solrerex.Data.FileSync.SQLite
{
	public class tDBVersion_Select
	{
		private SQLiteDataAdapter dtptDBVersion;
		private SQLiteCommand cmdtDBVersion;
		public tDBVersion_Select()
		{
			this.InitDBVersion();
		}

		/// <summary>
		/// Only drops the references to the adapter and command; it does not dispose them.
		/// </summary>
		~tDBVersion_Select()
		{
			this.dtptDBVersion = null;
			this.cmdtDBVersion = null;
		}

		/// <summary>
		/// Returns an empty table when the version table holds no rows; each call produces a fresh
		/// DataTable.
		/// </summary>
		public DataTable GetData(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction)
		{
			this.cmdtDBVersion.Connection = cnntDBVersion;
			if (this.cmdtDBVersion.CommandTimeout != commandTimeout)
			{
				this.cmdtDBVersion.CommandTimeout = commandTimeout;
			}
			DataTable dataTable = new DataTable();
			// Fill opens a closed connection and closes it again afterward, but leaves an already
			// open connection open.
			int num = this.dtptDBVersion.Fill(dataTable);
			return dataTable;
		}

		private void InitDBVersion()
		{
			this.cmdtDBVersion = new SQLiteCommand();
			this.cmdtDBVersion.CommandType = CommandType.Text;
			this.cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";
			SQLiteParameterCollection parameters = this.cmdtDBVersion.Parameters;
			this.dtptDBVersion = new SQLiteDataAdapter();
			this.dtptDBVersion.SelectCommand = this.cmdtDBVersion;
		}
	}
}
