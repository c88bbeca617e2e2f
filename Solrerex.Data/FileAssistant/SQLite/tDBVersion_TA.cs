/*
 * Three classes each wrap one SQLite command on the tDBVersion table: one inserts a version row,
 * one reads all version rows into a DataTable, and one overwrites the version on every row. Each
 * builds its command once in its constructor and reuses it for every call. The caller passes the
 * connection, timeout and optional transaction on each call, and the command is rebound to them
 * before it runs. The insert and update paths open a closed connection themselves and do not close
 * it afterwards.
 */
using System;
using System.Data;
using System.Data.SQLite;


namespace Solrerex.Data.FileAssistant.SQLite
{
	/// <summary>
	/// TableAdapter for tDBVersion
	/// </summary>
	public class tDBVersion_Add
	{
		
		/// <summary>
		/// Built once by InitDBVersion and reused, so its connection, transaction and parameter
		/// value carry over from one ChangetDBVersion call to the next.
		/// </summary>
		private SQLiteCommand cmdtDBVersion;
		
		/// <summary>
		///      Constructor
		/// </summary>
		public tDBVersion_Add()
		{
			this.InitDBVersion();
		}

		/// <summary>
		///		Run Command
		/// </summary>
		/// <param name="cnntDBVersion">Connection</param>
		/// <param name="commandTimeout">Command timeout</param>
		/// <param name="transaction">Transaction</param>
		/// <param name="DBVersion">Version value</param>
		public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction, object DBVersion)
		{
            this.cmdtDBVersion.Connection = cnntDBVersion;

            // A null transaction leaves the command's current transaction unchanged, including one
            // set by an earlier call; a non-SQLite transaction makes the cast throw
            // InvalidCastException.
            if (transaction != null)
            {
                cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
            }
            if (this.cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                this.cmdtDBVersion.CommandTimeout = commandTimeout;
            }


            // Set by the exact name declared in InitDBVersion; the value is typed object, so null
            // or DBNull.Value pass straight through.
            this.cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;
            // Only the Closed state triggers Open; other states, such as Broken, are left as they
            // are.
            if (this.cmdtDBVersion.Connection.State == ConnectionState.Closed)
            {
                this.cmdtDBVersion.Connection.Open();
            }

            // Returns the number of rows inserted, normally 1.
            return cmdtDBVersion.ExecuteNonQuery();
		}

		/// <summary>
		///      Create the Inser tDBVersion Command
		/// </summary>
		private void InitDBVersion()
		{
			
			cmdtDBVersion = new SQLiteCommand();
			
			this.cmdtDBVersion.CommandType = System.Data.CommandType.Text;
			this.cmdtDBVersion.CommandText = "Insert into tDBVersion(DBVersion) Values (@DBVersion)";
			// Declared as a string parameter of size 5; both ChangetDBVersion methods look
			// parameters up by this name.
			this.cmdtDBVersion.Parameters.Add(new SQLiteParameter("@DBVersion", System.Data.DbType.String, 5));
		}
	}


	/// <summary>
	/// TableAdapter for tDBVersion
	/// </summary>
	public class tDBVersion_Select
	{
		
		private System.Data.SQLite.SQLiteDataAdapter dtptDBVersion;
		
		private SQLiteCommand cmdtDBVersion;
		
		/// <summary>
		///      Constructor
		/// </summary>
		public tDBVersion_Select()
		{
			this.InitDBVersion();
		}


		/// <summary>
		/// Only drops the references; neither the adapter nor the command is disposed here.
		/// </summary>
		~tDBVersion_Select()
		{
			this.dtptDBVersion = null;
			this.cmdtDBVersion = null;
		}

		/// <summary>
		///		Run Command
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetData(System.Data.SQLite.SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction)
		{
            this.cmdtDBVersion.Connection = cnntDBVersion;

            if (this.cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                this.cmdtDBVersion.CommandTimeout = commandTimeout;
            }

            System.Data.DataTable dataTable = new System.Data.DataTable();
            // Fill opens a closed connection for the query and closes it again afterwards; the
            // result has a DBVersion column and one row per stored row, or no rows if the table is
            // empty.
            this.dtptDBVersion.Fill(dataTable);
            return dataTable;
		}

		/// <summary>
		///      Create the Select tDBVersion Command
		/// </summary>
		private void InitDBVersion()
		{
			
			cmdtDBVersion = new SQLiteCommand();
			
			this.cmdtDBVersion.CommandType = System.Data.CommandType.Text;
			this.cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";
			

			this.dtptDBVersion = new SQLiteDataAdapter();
			this.dtptDBVersion.SelectCommand = cmdtDBVersion;
		}

	}

	/// <summary>
	/// TableAdapter for tDBVersion
	/// </summary>
	public class tDBVersion_Update
	{
		
		private SQLiteCommand cmdtDBVersion;
		
		/// <summary>
		///      Constructor
		/// </summary>
		public tDBVersion_Update()
		{
			this.InitDBVersion();
		}

		/// <summary>
		///		Run Command
		/// </summary>
		/// <param name="cnntDBVersion">Connection</param>
		/// <param name="commandTimeout">Command timeout</param>
		/// <param name="transaction">Transaction</param>
		/// <param name="DBVersion">Version value</param>
		public int ChangetDBVersion(SQLiteConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction, object DBVersion)
		{
            this.cmdtDBVersion.Connection = cnntDBVersion;

            if (transaction != null)
            {
                cmdtDBVersion.Transaction = (SQLiteTransaction)transaction;
            }
            if (this.cmdtDBVersion.CommandTimeout != commandTimeout)
            {
                this.cmdtDBVersion.CommandTimeout = commandTimeout;
            }


            this.cmdtDBVersion.Parameters["@DBVersion"].Value = DBVersion;
            if (this.cmdtDBVersion.Connection.State == ConnectionState.Closed)
            {
                this.cmdtDBVersion.Connection.Open();
            }

            // With no WHERE clause every row gets the new value; on an empty table this returns 0
            // and nothing is stored, so the insert class must create the first row.
            return this.cmdtDBVersion.ExecuteNonQuery();
		}

		/// <summary>
		///      Create the Update tDBVersion Command
		/// </summary>
		private void InitDBVersion()
		{
			
			cmdtDBVersion = new SQLiteCommand();
			
			this.cmdtDBVersion.CommandType = System.Data.CommandType.Text;
			this.cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";
			this.cmdtDBVersion.Parameters.Add(new SQLiteParameter("@DBVersion", System.Data.DbType.String, 5));
		}
	}
}
