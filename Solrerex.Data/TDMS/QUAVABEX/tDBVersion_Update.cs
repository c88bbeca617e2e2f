/*
 * Holds one reusable UPDATE that sets DBVersion in tDBVersion, built with its @DBVersion parameter
 * in the constructor. ChangetDBVersion rebinds the connection, the optional transaction, the
 * timeout and the value on that shared command before running it. Calls on one instance must
 * therefore not overlap, and TDMSDAL enforces this with its own lock object.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solrerex.TDMS.QUAVABEX
{
	public class tDBVersion_Update 
	{
		private System.Data.SQLite.SQLiteCommand cmdtDBVersion; 

		public tDBVersion_Update()
		{
			InitDBVersion();
		}

		/// <summary>
		/// Opens a closed connection but leaves it open for the caller to close, and returns the
		/// number of rows updated.
		/// </summary>
		public int ChangetDBVersion(System.Data.SQLite.SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction,Object DBVersion)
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
			int ret = cmdtDBVersion.ExecuteNonQuery();
			return ret;
		}

		private void InitDBVersion()
		{
			this.cmdtDBVersion = new System.Data.SQLite.SQLiteCommand();

			this.cmdtDBVersion.CommandType = System.Data.CommandType.Text;
			// There is no WHERE clause, so every row receives the new value. On an empty table
			// nothing changes and the call returns 0.
			this.cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";
			System.Data.SQLite.SQLiteParameterCollection cmdtDBVersion_Parameters = this.cmdtDBVersion.Parameters;
				
			System.Data.SQLite.SQLiteParameter prm_DBVersion = new System.Data.SQLite.SQLiteParameter("@DBVersion", System.Data.DbType.String, 5);
			cmdtDBVersion_Parameters.Add(prm_DBVersion);
		}
	}
}
