/*
 * Stores and reads backup job settings, file-extension entries, key/value configuration and a
 * queue of VIP numbers in one SQLite file, through static methods only. DatabasePath builds the
 * shared connection string and has to be set before any other call, because each method makes its
 * own connection from that string and closes it before returning. One static reader-writer lock
 * serializes these operations against each other: the job insert that returns the new id, the
 * extension and config upserts, and the VIP add and take-one. The plain updates, deletes and
 * selects run without that lock. Each job row carries three numbered groups of settings and run
 * status, and the narrow update methods each change one group's status columns by RID.
 */
using System;
using System.Data;
using System.Threading;
using System.Data.SQLite;
using System.Transactions;
using System.IO;
using Solrerex.Data.Entity.AutoBackup;

namespace Solrerex.Data.AutoBackup.SQLite
{
	/// <summary>
	/// All state is static, so every caller in the process shares the same connection string and
	/// the same lock.
	/// </summary>
	public class AutoBackupDAL
	{
		/// <summary>
		/// Every method that takes the write lock uses this one instance, and DatabasePath replaces
		/// it with a new one. It keeps the default no-recursion policy, so a thread that holds the
		/// write lock must not call another locking method here, or it gets a
		/// LockRecursionException.
		/// </summary>
		private static ReaderWriterLockSlim mReaderWriterLockSlim = new ReaderWriterLockSlim();

		/// <summary>
		/// Empty until DatabasePath is assigned. GetNewDbConnection copies whatever string is here
		/// at the moment it is called.
		/// </summary>
		private static string mConnectionString = "";

		private static readonly object oSqlite_LastInsertRowid = new object();

		/// <summary>
		/// Inserts one job row built from every entity field and returns the new RID, which it also
		/// writes back into autoBackupConfigEntity.RID. The command is a batch: the INSERT runs
		/// first, then SELECT last_insert_rowid() returns the rowid of the most recent insert on
		/// this same connection. The write lock keeps the other locked writers from running in
		/// between. The DateTime fields are turned into integers by WyzCommon helpers before
		/// binding.
		/// </summary>
		public static int tAutoBackupConfigAdd(AutoBackupConfigEntity autoBackupConfigEntity)
		{
			int rid = -1;
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteTransaction transaction = null;
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Insert into tAutoBackupConfig(BackupName,SourceFolder,StoreFolder,EableSyncBackup1,BackupCycle1,BackupFileType1,NoBackupFileType1,NoBackupSubFolderName1,IsStopAutoBackup,ParameterCheckResult1,LastBackckSuccess1,StartBackupTime1,LastRunResult1,EableSyncBackup2,BackupCycle2,BackupFileType2,NoBackupFileType2,NoBackupSubFolderName2,ParameterCheckResult2,LastBackckSuccess2,StartBackupTime2,LastRunResult2,EableSyncBackup3,BackupCycle3,BackupFileType3,NoBackupFileType3,NoBackupSubFolderName3,ParameterCheckResult3,LastBackckSuccess3,StartBackupTime3,LastRunResult3,ModifyDate,S1,S2,S3,S4,S5) Values (@BackupName,@SourceFolder,@StoreFolder,@EableSyncBackup1,@BackupCycle1,@BackupFileType1,@NoBackupFileType1,@NoBackupSubFolderName1,@IsStopAutoBackup,@ParameterCheckResult1,@LastBackckSuccess1,@StartBackupTime1,@LastRunResult1,@EableSyncBackup2,@BackupCycle2,@BackupFileType2,@NoBackupFileType2,@NoBackupSubFolderName2,@ParameterCheckResult2,@LastBackckSuccess2,@StartBackupTime2,@LastRunResult2,@EableSyncBackup3,@BackupCycle3,@BackupFileType3,@NoBackupFileType3,@NoBackupSubFolderName3,@ParameterCheckResult3,@LastBackckSuccess3,@StartBackupTime3,@LastRunResult3,@ModifyDate,@S1,@S2,@S3,@S4,@S5);SELECT last_insert_rowid();"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("BackupName", DbType.String, 30)
			{
				Value = autoBackupConfigEntity.BackupName
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("SourceFolder", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.SourceFolder
			};
			parameters.Add(item2);
			SQLiteParameter item3 = new SQLiteParameter("StoreFolder", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.StoreFolder
			};
			parameters.Add(item3);
			SQLiteParameter item4 = new SQLiteParameter("EableSyncBackup1", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup1
			};
			parameters.Add(item4);
			SQLiteParameter item5 = new SQLiteParameter("BackupCycle1", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle1
			};
			parameters.Add(item5);
			SQLiteParameter item6 = new SQLiteParameter("BackupFileType1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType1
			};
			parameters.Add(item6);
			SQLiteParameter item7 = new SQLiteParameter("NoBackupFileType1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType1
			};
			parameters.Add(item7);
			SQLiteParameter item8 = new SQLiteParameter("NoBackupSubFolderName1", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName1
			};
			parameters.Add(item8);
			SQLiteParameter item9 = new SQLiteParameter("IsStopAutoBackup", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.IsStopAutoBackup
			};
			parameters.Add(item9);
			SQLiteParameter item10 = new SQLiteParameter("ParameterCheckResult1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult1
			};
			parameters.Add(item10);
			// Each group's last-success and start times are bound as Int64 values from
			// WyzCommon.GetSecondsForSecondFieldType. Groups 2 and 3 repeat this at item20/item21
			// and item29/item30.
			SQLiteParameter item11 = new SQLiteParameter("LastBackckSuccess1", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.LastBackckSuccess1)
			};
			parameters.Add(item11);
			SQLiteParameter item12 = new SQLiteParameter("StartBackupTime1", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.StartBackupTime1)
			};
			parameters.Add(item12);
			SQLiteParameter item13 = new SQLiteParameter("LastRunResult1", DbType.String, 200)
			{
				Value = autoBackupConfigEntity.LastRunResult1
			};
			parameters.Add(item13);
			SQLiteParameter item14 = new SQLiteParameter("EableSyncBackup2", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup2
			};
			parameters.Add(item14);
			SQLiteParameter item15 = new SQLiteParameter("BackupCycle2", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle2
			};
			parameters.Add(item15);
			SQLiteParameter item16 = new SQLiteParameter("BackupFileType2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType2
			};
			parameters.Add(item16);
			SQLiteParameter item17 = new SQLiteParameter("NoBackupFileType2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType2
			};
			parameters.Add(item17);
			SQLiteParameter item18 = new SQLiteParameter("NoBackupSubFolderName2", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName2
			};
			parameters.Add(item18);
			SQLiteParameter item19 = new SQLiteParameter("ParameterCheckResult2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult2
			};
			parameters.Add(item19);
			SQLiteParameter item20 = new SQLiteParameter("LastBackckSuccess2", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.LastBackckSuccess2)
			};
			parameters.Add(item20);
			SQLiteParameter item21 = new SQLiteParameter("StartBackupTime2", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.StartBackupTime2)
			};
			parameters.Add(item21);
			SQLiteParameter item22 = new SQLiteParameter("LastRunResult2", DbType.String, 200)
			{
				Value = autoBackupConfigEntity.LastRunResult2
			};
			parameters.Add(item22);
			SQLiteParameter item23 = new SQLiteParameter("EableSyncBackup3", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup3
			};
			parameters.Add(item23);
			SQLiteParameter item24 = new SQLiteParameter("BackupCycle3", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle3
			};
			parameters.Add(item24);
			SQLiteParameter item25 = new SQLiteParameter("BackupFileType3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType3
			};
			parameters.Add(item25);
			SQLiteParameter item26 = new SQLiteParameter("NoBackupFileType3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType3
			};
			parameters.Add(item26);
			SQLiteParameter item27 = new SQLiteParameter("NoBackupSubFolderName3", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName3
			};
			parameters.Add(item27);
			SQLiteParameter item28 = new SQLiteParameter("ParameterCheckResult3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult3
			};
			parameters.Add(item28);
			SQLiteParameter item29 = new SQLiteParameter("LastBackckSuccess3", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.LastBackckSuccess3)
			};
			parameters.Add(item29);
			SQLiteParameter item30 = new SQLiteParameter("StartBackupTime3", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(autoBackupConfigEntity.StartBackupTime3)
			};
			parameters.Add(item30);
			SQLiteParameter item31 = new SQLiteParameter("LastRunResult3", DbType.String, 200)
			{
				Value = autoBackupConfigEntity.LastRunResult3
			};
			parameters.Add(item31);
			// ModifyDate uses a different helper and Int32 instead of the Int64 of the per-group
			// times, so the two kinds of stored time values are not interchangeable when read
			// back.
			SQLiteParameter item32 = new SQLiteParameter("ModifyDate", DbType.Int32)
			{
				Value = WyzCommon.GetMinutesForDateTimeFieldType(autoBackupConfigEntity.ModifyDate)
			};
			parameters.Add(item32);
			SQLiteParameter item33 = new SQLiteParameter("S1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S1
			};
			parameters.Add(item33);
			SQLiteParameter item34 = new SQLiteParameter("S2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S2
			};
			parameters.Add(item34);
			SQLiteParameter item35 = new SQLiteParameter("S3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S3
			};
			parameters.Add(item35);
			SQLiteParameter item36 = new SQLiteParameter("S4", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S4
			};
			parameters.Add(item36);
			SQLiteParameter item37 = new SQLiteParameter("S5", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S5
			};
			parameters.Add(item37);
			command.Connection = connection;
			try
			{
				// Order is lock, open, begin, execute, commit. The finally block releases the
				// lock, so it must stay paired with this call for every path that reaches the try.
				EnterWriteLock();
				connection.Open();
				transaction = connection.BeginTransaction();
				command.Transaction = transaction;
				// The INSERT produces no result row, so the first row ExecuteScalar sees comes
				// from last_insert_rowid(). Convert.ToInt32 narrows that 64-bit rowid to int.
				rid = Convert.ToInt32(command.ExecuteScalar());
				// The entity receives the id before Commit runs.
				autoBackupConfigEntity.RID = rid;
				transaction.Commit();
				return rid;
			}
			catch (Exception ex)
			{
				// Rolls back so a failure after the insert leaves no new row, then passes the
				// exception to the caller.
				transaction.Rollback();
				throw ex;
			}
			finally
			{
				// The connection closes before the lock is released, so the next locked writer
				// never overlaps this connection.
				connection.Close();
				ExitWriteLock();
			}
		}

		/// <summary>
		/// Rewrites a job's settings by RID and returns the number of rows changed: 1 when the RID
		/// exists, 0 when it does not. No LastBackckSuccess, StartBackupTime or LastRunResult
		/// column of any group is in the SET list, so editing settings leaves the run status
		/// written by the narrower methods unchanged. It runs without the write lock and without a
		/// transaction.
		/// </summary>
		public static int tAutoBackupConfigUpdate(AutoBackupConfigEntity autoBackupConfigEntity)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set BackupName=@BackupName,SourceFolder=@SourceFolder,StoreFolder=@StoreFolder,EableSyncBackup1=@EableSyncBackup1,BackupCycle1=@BackupCycle1,BackupFileType1=@BackupFileType1,NoBackupFileType1=@NoBackupFileType1,NoBackupSubFolderName1=@NoBackupSubFolderName1,IsStopAutoBackup=@IsStopAutoBackup,ParameterCheckResult1=@ParameterCheckResult1,EableSyncBackup2=@EableSyncBackup2,BackupCycle2=@BackupCycle2,BackupFileType2=@BackupFileType2,NoBackupFileType2=@NoBackupFileType2,NoBackupSubFolderName2=@NoBackupSubFolderName2,ParameterCheckResult2=@ParameterCheckResult2,EableSyncBackup3=@EableSyncBackup3,BackupCycle3=@BackupCycle3,BackupFileType3=@BackupFileType3,NoBackupFileType3=@NoBackupFileType3,NoBackupSubFolderName3=@NoBackupSubFolderName3,ParameterCheckResult3=@ParameterCheckResult3,ModifyDate=@ModifyDate,S1=@S1,S2=@S2,S3=@S3,S4=@S4,S5=@S5 where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("BackupName", DbType.String, 50)
			{
				Value = autoBackupConfigEntity.BackupName
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("SourceFolder", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.SourceFolder
			};
			parameters.Add(item2);
			SQLiteParameter item3 = new SQLiteParameter("StoreFolder", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.StoreFolder
			};
			parameters.Add(item3);
			SQLiteParameter item4 = new SQLiteParameter("EableSyncBackup1", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup1
			};
			parameters.Add(item4);
			SQLiteParameter item5 = new SQLiteParameter("BackupCycle1", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle1
			};
			parameters.Add(item5);
			SQLiteParameter item6 = new SQLiteParameter("BackupFileType1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType1
			};
			parameters.Add(item6);
			SQLiteParameter item7 = new SQLiteParameter("NoBackupFileType1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType1
			};
			parameters.Add(item7);
			SQLiteParameter item8 = new SQLiteParameter("NoBackupSubFolderName1", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName1
			};
			parameters.Add(item8);
			SQLiteParameter item9 = new SQLiteParameter("IsStopAutoBackup", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.IsStopAutoBackup
			};
			parameters.Add(item9);
			SQLiteParameter item10 = new SQLiteParameter("ParameterCheckResult1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult1
			};
			parameters.Add(item10);
			SQLiteParameter item11 = new SQLiteParameter("EableSyncBackup2", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup2
			};
			parameters.Add(item11);
			SQLiteParameter item12 = new SQLiteParameter("BackupCycle2", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle2
			};
			parameters.Add(item12);
			SQLiteParameter item13 = new SQLiteParameter("BackupFileType2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType2
			};
			parameters.Add(item13);
			SQLiteParameter item14 = new SQLiteParameter("NoBackupFileType2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType2
			};
			parameters.Add(item14);
			SQLiteParameter item15 = new SQLiteParameter("NoBackupSubFolderName2", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName2
			};
			parameters.Add(item15);
			SQLiteParameter item16 = new SQLiteParameter("ParameterCheckResult2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult2
			};
			parameters.Add(item16);
			SQLiteParameter item17 = new SQLiteParameter("EableSyncBackup3", DbType.Boolean)
			{
				Value = autoBackupConfigEntity.EableSyncBackup3
			};
			parameters.Add(item17);
			SQLiteParameter item18 = new SQLiteParameter("BackupCycle3", DbType.Byte)
			{
				Value = autoBackupConfigEntity.BackupCycle3
			};
			parameters.Add(item18);
			SQLiteParameter item19 = new SQLiteParameter("BackupFileType3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.BackupFileType3
			};
			parameters.Add(item19);
			SQLiteParameter item20 = new SQLiteParameter("NoBackupFileType3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.NoBackupFileType3
			};
			parameters.Add(item20);
			SQLiteParameter item21 = new SQLiteParameter("NoBackupSubFolderName3", DbType.String, 2000)
			{
				Value = autoBackupConfigEntity.NoBackupSubFolderName3
			};
			parameters.Add(item21);
			SQLiteParameter item22 = new SQLiteParameter("ParameterCheckResult3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.ParameterCheckResult3
			};
			parameters.Add(item22);
			SQLiteParameter item23 = new SQLiteParameter("ModifyDate", DbType.Int32)
			{
				Value = WyzCommon.GetMinutesForDateTimeFieldType(autoBackupConfigEntity.ModifyDate)
			};
			parameters.Add(item23);
			SQLiteParameter item24 = new SQLiteParameter("S1", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S1
			};
			parameters.Add(item24);
			SQLiteParameter item25 = new SQLiteParameter("S2", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S2
			};
			parameters.Add(item25);
			SQLiteParameter item26 = new SQLiteParameter("S3", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S3
			};
			parameters.Add(item26);
			SQLiteParameter item27 = new SQLiteParameter("S4", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S4
			};
			parameters.Add(item27);
			SQLiteParameter item28 = new SQLiteParameter("S5", DbType.String, 500)
			{
				Value = autoBackupConfigEntity.S5
			};
			parameters.Add(item28);
			// Parameters are matched to @-placeholders by name, so adding RID last does not affect
			// which value the WHERE clause sees.
			SQLiteParameter item29 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = autoBackupConfigEntity.RID
			};
			parameters.Add(item29);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Records the outcome of a group 1 run by storing the status text and the success time
		/// (Int64 from the WyzCommon helper) for one RID. It returns the rows changed, 0 when there
		/// is no such RID. The group 2 and group 3 versions below have the same shape and differ
		/// only in the column suffix.
		/// </summary>
		public static int tAutoBackupConfig_UpdateSyncBackupLastBackckSuccessTime(string LastRunResult1, DateTime LastBackckSuccess1, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set LastRunResult1=@LastRunResult1,LastBackckSuccess1=@LastBackckSuccess1 where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("LastRunResult1", DbType.String, 200)
			{
				Value = LastRunResult1
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("LastBackckSuccess1", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(LastBackckSuccess1)
			};
			parameters.Add(item2);
			SQLiteParameter item3 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item3);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Group 2 counterpart of the method above, touching only LastRunResult2 and
		/// LastBackckSuccess2.
		/// </summary>
		public static int tAutoBackupConfig_UpdateCopyBackupLastBackckSuccessTime(string LastRunResult2, DateTime LastBackckSuccess2, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set LastRunResult2=@LastRunResult2,LastBackckSuccess2=@LastBackckSuccess2 where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("LastRunResult2", DbType.String, 200)
			{
				Value = LastRunResult2
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("LastBackckSuccess2", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(LastBackckSuccess2)
			};
			parameters.Add(item2);
			SQLiteParameter item3 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item3);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Group 3 counterpart. The SET list names the columns in the other order, which has no
		/// effect on the result.
		/// </summary>
		public static int tAutoBackupConfig_UpdateChangeBackupLastBackckSuccessTime(string LastRunResult3, DateTime LastBackckSuccess3, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set LastBackckSuccess3=@LastBackckSuccess3,LastRunResult3=@LastRunResult3 where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("LastBackckSuccess3", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(LastBackckSuccess3)
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("LastRunResult3", DbType.String, 200)
			{
				Value = LastRunResult3
			};
			parameters.Add(item2);
			SQLiteParameter item3 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item3);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Marks group 1 as started by storing the start time and overwriting LastRunResult1 with a
		/// fixed text written into the SQL itself. A later call to
		/// tAutoBackupConfig_UpdateSyncBackupLastBackckSuccessTime replaces that text with the
		/// run's real result.
		/// </summary>
		public static int tAutoBackupConfig_UpdateStartBackupTime1(DateTime StartBackupTime1, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set StartBackupTime1=@StartBackupTime1,LastRunResult1='开始备份' where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("StartBackupTime1", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(StartBackupTime1)
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item2);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// The parameter is named StartBackupTime1, but its value goes into the StartBackupTime2
		/// column. LastRunResult2 gets the same fixed text as group 1.
		/// </summary>
		public static int tAutoBackupConfig_UpdateStartBackupTime2(DateTime StartBackupTime1, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set StartBackupTime2=@StartBackupTime2,LastRunResult2='开始备份' where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("StartBackupTime2", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(StartBackupTime1)
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item2);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Same as the group 2 method, but it writes StartBackupTime3 and LastRunResult3.
		/// </summary>
		public static int tAutoBackupConfig_UpdateStartBackupTime3(DateTime StartBackupTime1, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set StartBackupTime3=@StartBackupTime3 ,LastRunResult3='开始备份' where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("StartBackupTime3", DbType.Int64)
			{
				Value = WyzCommon.GetSecondsForSecondFieldType(StartBackupTime1)
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item2);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Changes only group 3's status text and leaves its times as they are. It returns the rows
		/// changed, 0 for an unknown RID.
		/// </summary>
		public static int tAutoBackupConfig_UpdateLastRunResult3(string LastRunResult3, int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Update tAutoBackupConfig Set LastRunResult3=@LastRunResult3 where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("LastRunResult3", DbType.String, 200)
			{
				Value = LastRunResult3
			};
			parameters.Add(item);
			SQLiteParameter item2 = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item2);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Removes the job row and returns 1, or 0 when the RID is unknown. Only tAutoBackupConfig
		/// is touched.
		/// </summary>
		public static int tAutoBackupConfigDelete(int RID)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Delete from tAutoBackupConfig where RID=@RID"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Returns every column of every job row in a DataTable named T0. An empty table gives zero
		/// rows, not null. Fill opens the closed connection itself and returns it to the closed
		/// state when it finishes.
		/// </summary>
		public static DataTable tAutoBackupConfigSelect()
		{
			SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select * From tAutoBackupConfig"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			dataAdapter = new SQLiteDataAdapter(command);
			SQLiteConnection connection = GetNewDbConnection();
			try
			{
				command.Connection = connection;
				DataTable dataTable = new DataTable("T0");
				dataAdapter.Fill(dataTable);
				return dataTable;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Returns only the nine run-status columns of one job. "limit 1" caps the result at one
		/// row, and a missing RID gives zero rows. The time columns come back as the stored
		/// integers, not as DateTime values.
		/// </summary>
		public static DataTable tAutoBackupConfigSelect(int RID)
		{
			SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select LastBackckSuccess1,StartBackupTime1,LastRunResult1 ,LastBackckSuccess2,StartBackupTime2,LastRunResult2,LastBackckSuccess3,StartBackupTime3,LastRunResult3 From tAutoBackupConfig where RID=@RID limit 1"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("RID", DbType.Int32)
			{
				Value = RID
			};
			parameters.Add(item);
			dataAdapter = new SQLiteDataAdapter(command);
			SQLiteConnection connection = GetNewDbConnection();
			try
			{
				command.Connection = connection;
				DataTable dataTable = new DataTable("T0");
				dataAdapter.Fill(dataTable);
				return dataTable;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// count(*) always yields exactly one row, so the result is the row count, 0 for an empty
		/// table. The -1 start value survives only if the scalar were DBNull.
		/// </summary>
		public static int tAutoBackupConfigGetRowCount()
		{
			int result = -1;
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select count(*) From tAutoBackupConfig"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteConnection connection = GetNewDbConnection();
			try
			{
				command.Connection = connection;
				// A connection from GetNewDbConnection starts closed, so this check always leads
				// to Open.
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}
				object obj = command.ExecuteScalar();
				if (obj != DBNull.Value)
				{
					result = Convert.ToInt32(obj);
				}
				return result;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Blocks until no reader or writer holds the shared lock. Each caller pairs it with
		/// ExitWriteLock in a finally block on the same thread.
		/// </summary>
		internal static void EnterWriteLock()
		{
			mReaderWriterLockSlim.EnterWriteLock();
		}

		/// <summary>
		/// Must run on the thread that entered the write lock, otherwise ReaderWriterLockSlim
		/// throws SynchronizationLockException.
		/// </summary>
		internal static void ExitWriteLock()
		{
			mReaderWriterLockSlim.ExitWriteLock();
		}

		/// <summary>
		/// Read-side counterpart: readers block writers and each other's write requests, but not
		/// other readers. The exit has to be called on the same thread as the enter.
		/// </summary>
		internal static void EnterReadLock()
		{
			mReaderWriterLockSlim.EnterReadLock();
		}

		internal static void ExitReadLock()
		{
			mReaderWriterLockSlim.ExitReadLock();
		}

		/// <summary>
		/// Write-only. The value is a folder, and the database file is main.db inside it: setting
		/// it to C:\data gives the data source C:\data\main.db. Pooling is off, so each Close
		/// releases the file instead of parking the connection in a pool. Setting the path also
		/// installs a new lock, so set it before any locking method runs.
		/// </summary>
		public static string DatabasePath
		{
			set
			{
				SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
				string value2 = value;
				connectionStringBuilder.JournalMode = SQLiteJournalModeEnum.Default;
				// Ticks affects how the provider handles DateTime values bound as dates. The time
				// columns in this class are bound as integers produced by WyzCommon helpers
				// instead.
				connectionStringBuilder.DateTimeFormat = SQLiteDateFormats.Ticks;
				connectionStringBuilder.Pooling = false;
				connectionStringBuilder.DataSource = Path.Combine(value2, "main.db");
				mConnectionString = connectionStringBuilder.ToString();
				mReaderWriterLockSlim = new ReaderWriterLockSlim();
			}
		}

		/// <summary>
		/// Returns a new, unopened connection. The caller owns it and has to open and close it.
		/// </summary>
		internal static SQLiteConnection GetNewDbConnection()
		{
			return new SQLiteConnection
			{
				ConnectionString = mConnectionString
			};
		}

		/// <summary>
		/// Forwards to the provider's static pool clear, which acts on pooled SQLite connections
		/// process-wide, not just on those made here.
		/// </summary>
		public static void ClearAllPools()
		{
			SQLiteConnection.ClearAllPools();
		}

		/// <summary>
		/// Runs the given sql text on a caller-supplied connection, which must already be open. The
		/// cast throws InvalidCastException if the connection is not a SQLiteConnection. No result
		/// is returned, and any SQL error surfaces as an exception.
		/// </summary>
		internal static void ExecuteNonQueryWithTransaction(string sql, System.Data.Common.DbConnection connection)
		{
			SQLiteCommand command = new SQLiteCommand
			{
				Connection = (SQLiteConnection)connection,
				CommandType = CommandType.Text,
				CommandText = sql
			};
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Upserts a file extension. When no row has this FileExtension, it inserts the extension,
		/// type name and sort order. Otherwise it updates only the FileTypeName of the found RID,
		/// so DisplaySort keeps its stored value. It returns the rows affected, normally 1.
		/// </summary>
		public static int tFileExtensionsAdd(string FileExtension, string FileTypeName, int DisplaySort)
		{
			SQLiteConnection connection = GetNewDbConnection();
			// Opened here rather than inside the try, because the existence check below needs an
			// open connection before the command is built.
			connection.Open();
			SQLiteTransaction transaction = null;
			// No matching row makes ExecuteScalar return null, and Convert.ToInt32(null) is 0, so
			// 0 selects the insert branch. Any other value, including -1 from a NULL RID, selects
			// the update branch.
			int existingRID = tFileExtensionsExists(connection, FileExtension);
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text
			};
			SQLiteParameterCollection parameters = command.Parameters;
			if (existingRID == 0)
			{
				command.CommandText = "Insert into tFileExtensions(FileExtension,FileTypeName,DisplaySort) Values (@FileExtension,@FileTypeName,@DisplaySort)";
				SQLiteParameter item = new SQLiteParameter("FileExtension", DbType.String, 10)
				{
					Value = FileExtension
				};
				parameters.Add(item);
				SQLiteParameter item2 = new SQLiteParameter("FileTypeName", DbType.String, 20)
				{
					Value = FileTypeName
				};
				parameters.Add(item2);
				SQLiteParameter item3 = new SQLiteParameter("DisplaySort", DbType.Int16)
				{
					Value = DisplaySort
				};
				parameters.Add(item3);
			}
			else
			{
				command.CommandText = "Update tFileExtensions Set FileTypeName=@FileTypeName where RID=@RID";
				SQLiteParameter item4 = new SQLiteParameter("FileTypeName", DbType.String, 20)
				{
					Value = FileTypeName
				};
				parameters.Add(item4);
				SQLiteParameter item5 = new SQLiteParameter("RID", DbType.Int32)
				{
					Value = existingRID
				};
				parameters.Add(item5);
			}
			command.Connection = connection;
			try
			{
				// The lock and the transaction cover only this write. The lookup above already ran
				// on the same connection before either was taken.
				EnterWriteLock();
				transaction = connection.BeginTransaction();
				command.Transaction = transaction;
				int result = Convert.ToInt32(command.ExecuteNonQuery());
				transaction.Commit();
				return result;
			}
			catch (Exception ex)
			{
				transaction.Rollback();
				throw ex;
			}
			finally
			{
				connection.Close();
				ExitWriteLock();
			}
		}

		/// <summary>
		/// Uses the caller's open connection and neither opens nor closes it. When several rows
		/// share the extension, the RID of the first row returned is used. It returns 0 when
		/// nothing matches, as traced at the call in tFileExtensionsAdd.
		/// </summary>
		public static int tFileExtensionsExists(SQLiteConnection connection, string FileExtension)
		{
			int result = -1;
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select RID From tFileExtensions where FileExtension=@FileExtension"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("FileExtension", DbType.String, 10)
			{
				Value = FileExtension
			};
			parameters.Add(item);
			command.Connection = connection;
			object obj = command.ExecuteScalar();
			if (obj != DBNull.Value)
			{
				result = Convert.ToInt32(obj);
			}
			return result;
		}

		/// <summary>
		/// Deletes every row with that extension and returns the count, 0 when none match. It runs
		/// without the write lock.
		/// </summary>
		public static int tFileExtensionsDelete(string FileExtension)
		{
			SQLiteConnection connection = GetNewDbConnection();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Delete from tFileExtensions where FileExtension=@FileExtension"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("FileExtension", DbType.String, 10)
			{
				Value = FileExtension
			};
			parameters.Add(item);
			command.Connection = connection;
			try
			{
				connection.Open();
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Returns just the extension and type-name columns for every row, in whatever order SQLite
		/// yields. RID and DisplaySort are not included.
		/// </summary>
		public static DataTable tFileExtensionsSelect()
		{
			SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select FileExtension,FileTypeName From tFileExtensions"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			dataAdapter = new SQLiteDataAdapter(command);
			SQLiteConnection connection = GetNewDbConnection();
			try
			{
				command.Connection = connection;
				DataTable dataTable = new DataTable("T0");
				dataAdapter.Fill(dataTable);
				return dataTable;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Returns the KValue stored for the key, or an empty string when no row matches. A stored
		/// NULL also gives an empty string, because DBNull's ToString is empty. transaction is
		/// never assigned here, so the query runs without one and the rollback branch in the catch
		/// is never taken.
		/// </summary>
		public static string tConfigSelectValueWithKey(string VKey)
		{
			SQLiteConnection connection = GetNewDbConnection();
			int commandTimeOut = 30;
			SQLiteTransaction transaction = null;
			try
			{
				new SQLiteDataAdapter();
				SQLiteCommand command = new SQLiteCommand
				{
					CommandType = CommandType.Text,
					CommandText = "select KValue From tConfig where VKey=@VKey limit 1"
				};
				SQLiteParameterCollection parameters = command.Parameters;
				SQLiteParameter item = new SQLiteParameter("@VKey", DbType.String)
				{
					Value = VKey
				};
				parameters.Add(item);
				SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
				dataAdapter.SelectCommand = command;
				command.Connection = connection;
				if (transaction != null)
				{
					command.Transaction = transaction;
				}
				// CommandTimeout is in seconds, so this sets a 30-second limit only when the
				// current value differs.
				if (command.CommandTimeout != commandTimeOut)
				{
					command.CommandTimeout = commandTimeOut;
				}
				DataTable dataTable = new DataTable("T0");
				dataAdapter.Fill(dataTable);
				string result = "";
				if (dataTable.Rows.Count == 1)
				{
					result = dataTable.Rows[0][0].ToString();
				}
				return result;
			}
			catch (Exception ex)
			{
				if (transaction != null && transaction.Connection != null)
				{
					transaction.Rollback();
				}
				throw ex;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Upserts a config pair under the write lock. It first counts the rows with the key, then
		/// either updates KValue on all matching rows or inserts a new pair. It returns the rows
		/// affected: 1 on insert, or the number of matching rows on update. Because the check and
		/// the write share the lock and the connection, two locked callers cannot both decide to
		/// insert the same new key.
		/// </summary>
		public static int tConfigUpdate(string VKey, string KValue)
		{
			int result = -1;
			SQLiteConnection connection = GetNewDbConnection();
			int commandTimeOut = 30;
			SQLiteTransaction transaction = null;
			try
			{
				EnterWriteLock();
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}
				// Must run after the connection is open, since tConfigExitsVKey executes directly
				// on it.
				bool isKeyExists = tConfigExitsVKey(connection, VKey);
				SQLiteCommand command = new SQLiteCommand
				{
					CommandType = CommandType.Text
				};
				if (isKeyExists)
				{
					command.CommandText = "Update tConfig Set KValue=@KValue where VKey=@VKey";
				}
				else
				{
					command.CommandText = "Insert into tConfig(VKey,KValue) Values (@VKey,@KValue)";
				}
				SQLiteParameterCollection parameters = command.Parameters;
				SQLiteParameter item = new SQLiteParameter("@VKey", DbType.String, 30)
				{
					Value = VKey
				};
				parameters.Add(item);
				SQLiteParameter item2 = new SQLiteParameter("@KValue", DbType.String, 100)
				{
					Value = KValue
				};
				parameters.Add(item2);
				command.Connection = connection;
				if (transaction != null)
				{
					command.Transaction = transaction;
				}
				if (command.CommandTimeout != commandTimeOut)
				{
					command.CommandTimeout = commandTimeOut;
				}
				result = command.ExecuteNonQuery();
				command.Connection = null;
				return result;
			}
			catch (Exception ex)
			{
				result = -1;
				if (transaction != null && transaction.Connection != null)
				{
					transaction.Rollback();
				}
				throw ex;
			}
			finally
			{
				connection.Close();
				ExitWriteLock();
			}
		}

		/// <summary>
		/// count(*) always returns one row, so the result is true exactly when at least one row has
		/// the key. The caller supplies the open connection and keeps ownership of it.
		/// </summary>
		private static bool tConfigExitsVKey(SQLiteConnection connection, string VKey)
		{
			bool result = false;
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "select count(*) From tConfig where VKey=@VKey"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("@VKey", DbType.String, 30)
			{
				Value = VKey
			};
			parameters.Add(item);
			command.Connection = connection;
			object obj = command.ExecuteScalar();
			if (obj != null && Convert.ToInt32(obj) > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Adds one VIP number row under the write lock and returns 1 when the insert succeeds.
		/// transaction stays null, so the insert commits by itself and the rollback branch does not
		/// apply. The connection is opened after the command is set up and before execution.
		/// </summary>
		public static int tVIPNosAdd(string VIPNo)
		{
			SQLiteConnection connection = GetNewDbConnection();
			int commandTimeOut = 30;
			SQLiteTransaction transaction = null;
			try
			{
				EnterWriteLock();
				SQLiteCommand command = new SQLiteCommand
				{
					CommandType = CommandType.Text,
					CommandText = "Insert into tVIPNos(VIPNo) Values (@VIPNo)"
				};
				SQLiteParameterCollection parameters = command.Parameters;
				SQLiteParameter item = new SQLiteParameter("VIPNo", DbType.String, 39)
				{
					Value = VIPNo
				};
				parameters.Add(item);
				command.Connection = connection;
				if (transaction != null)
				{
					command.Transaction = transaction;
				}
				if (command.CommandTimeout != commandTimeOut)
				{
					command.CommandTimeout = commandTimeOut;
				}
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				if (transaction != null && transaction.Connection != null)
				{
					transaction.Rollback();
				}
				throw ex;
			}
			finally
			{
				connection.Close();
				ExitWriteLock();
			}
		}

		/// <summary>
		/// Takes one number off the table. Under the write lock and inside one transaction, it
		/// reads the first row's VIPNo and UserID, deletes the rows with that VIPNo, and commits,
		/// so locked callers never receive the same value twice. An empty table returns ("", 0)
		/// with nothing deleted. Which row counts as first is not fixed, because the query has no
		/// ORDER BY.
		/// </summary>
		public static (string, int) tVIPNosSelect()
		{
			string item = "";
			int item2 = 0;
			SQLiteConnection connection = GetNewDbConnection();
			int commandTimeOut = 30;
			SQLiteTransaction transaction = null;
			try
			{
				EnterWriteLock();
				connection.Open();
				transaction = connection.BeginTransaction();
				new SQLiteDataAdapter();
				SQLiteCommand command = new SQLiteCommand
				{
					CommandType = CommandType.Text,
					CommandText = "select VIPNo,UserID From tVIPNos limit 1"
				};
				SQLiteParameterCollection parameters = command.Parameters;
				SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter();
				dataAdapter.SelectCommand = command;
				command.Connection = connection;
				if (command.CommandTimeout != commandTimeOut)
				{
					command.CommandTimeout = commandTimeOut;
				}
				DataTable dataTable = new DataTable("T0");
				dataAdapter.Fill(dataTable);
				if (dataTable.Rows.Count == 1)
				{
					item = dataTable.Rows[0][0].ToString();
					// Convert.ToInt32 on a NULL UserID throws InvalidCastException, which sends
					// control to the catch and rolls the transaction back.
					item2 = Convert.ToInt32(dataTable.Rows[0][1]);
					// Fewer than one deleted row aborts with an exception whose message ends with
					// the number read. The catch rolls back, so the row stays in the table.
					if (tVIPNosDelete(item, connection, transaction) < 1)
					{
						throw new Exception("删除卡号时失败：" + item);
					}
				}
				transaction.Commit();
			}
			catch (Exception ex)
			{
				if (transaction != null && transaction.Connection != null)
				{
					transaction.Rollback();
				}
				throw ex;
			}
			finally
			{
				connection.Close();
				ExitWriteLock();
			}
			// Reached only after a successful commit. Every failure path rethrows from the catch
			// instead.
			return (item, item2);
		}

		/// <summary>
		/// Deletes by VIPNo on the caller's connection, using the caller's transaction when one is
		/// given. It does not open, commit or close anything. It returns the rows deleted, which
		/// exceeds 1 when the same number is stored more than once.
		/// </summary>
		public static int tVIPNosDelete(string VIPNo, SQLiteConnection connection, SQLiteTransaction transaction)
		{
			SQLiteCommand command = new SQLiteCommand
			{
				CommandType = CommandType.Text,
				CommandText = "Delete from tVIPNos where VIPNo=@VIPNo"
			};
			SQLiteParameterCollection parameters = command.Parameters;
			SQLiteParameter item = new SQLiteParameter("VIPNo", DbType.String, 39)
			{
				Value = VIPNo
			};
			parameters.Add(item);
			command.Connection = connection;
			if (transaction != null)
			{
				command.Transaction = transaction;
			}
			return command.ExecuteNonQuery();
		}
	}
}
