/*
 * Overwrites the version value in every row of the version table. A single reusable SQLiteCommand
 * holds an UPDATE with no filter. Each call rebinds it to the caller's connection, transaction,
 * timeout and value.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Data.SqlTypes;
namespace Solrerex.Data.FileSync.SQLite
{
	public class tDBVersion_Update
	{
		/// <summary>
		/// Shared by all calls on this instance, so callers must not run ChangetDBVersion
		/// concurrently; FileSyncDAL guards it with a monitor.
		/// </summary>
		private SQLiteCommand cmdtDBVersion;
		public tDBVersion_Update()
		{
			this.InitDBVersion();
		}

		public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, DbTransaction transaction, object DBVersion)
		{
			this.cmdtDBVersion.Connection = cnntDBVersion;
			int result;
			if (transaction != null)
			{
				this.cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
			}
			if (this.cmdtDBVersion.CommandTimeout != commandTimeout)
			{
				this.cmdtDBVersion.CommandTimeout = commandTimeout;
			}
			((SQLiteParameter)this.cmdtDBVersion.Parameters["@DBVersion"]).Value = DBVersion;
			// Opens the connection only if it is closed and does not close it afterward.
			if (ConnectionState.Closed == cnntDBVersion.State)
			{
				cnntDBVersion.Open();
			}
			// Returns the number of rows changed, 0 when the table is empty; in that case no row
			// is created, and adding one takes tDBVersion_Add.
			result = this.cmdtDBVersion.ExecuteNonQuery();
			return result;
		}

		private void InitDBVersion()
		{
			this.cmdtDBVersion = new SQLiteCommand();
			this.cmdtDBVersion.CommandType = CommandType.Text;
			this.cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";
			SQLiteParameterCollection parameters = this.cmdtDBVersion.Parameters;
			SQLiteParameter value = new SQLiteParameter("@DBVersion", DbType.String, 5);
			parameters.Add(value);
		}
	}
}
