using System;
using System.Data;
using System.Linq;
using Solrerex.Data.AutoBackup.SQLite;
using Solrerex.Data.Entity.AutoBackup;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class AutoBackupTests : IDisposable
    {
        /// <summary>
        /// AutoBackupDAL is given a folder rather than a connection string, and these tests rely on
        /// it finding the schema in main.db inside that folder.
        /// </summary>
        private readonly SchemaDb db = new SchemaDb("AutoBackup", "main.db");

        public AutoBackupTests() { AutoBackupDAL.DatabasePath = db.Folder; }

        public void Dispose() => db.Dispose();

        /// <summary>
        /// Slot times are stored as whole seconds counted from DateTime tick zero. One second is
        /// 10,000,000 ticks, so a stored 2 becomes 0001-01-01 00:00:02.
        /// </summary>
        private static DateTime Seconds(object v) => new DateTime(Convert.ToInt64(v) * TimeSpan.TicksPerSecond);

        [Fact]
        public void BackupJob_AddUpdateDeleteSelect_TimesRoundTrip()
        {
            var start = new DateTime(2024, 5, 6, 7, 8, 9);
            // The times carry whole seconds so they survive second-resolution storage exactly.
            // ModifyDate has zero seconds because it is kept in minutes.
            var job = new AutoBackupConfigEntity { BackupName = "docs", SourceFolder = "/src", StoreFolder = "/dst", EableSyncBackup1 = true, BackupCycle1 = 30, LastBackckSuccess1 = start, StartBackupTime2 = start.AddHours(1), ModifyDate = new DateTime(2024, 5, 6, 7, 8, 0) };
            int rid = AutoBackupDAL.tAutoBackupConfigAdd(job);
            int other = AutoBackupDAL.tAutoBackupConfigAdd(new AutoBackupConfigEntity { BackupName = "photos" });
            // Add returns the new RID and also writes it back into the entity.
            Assert.Equal(rid, job.RID);
            Assert.Equal(2, AutoBackupDAL.tAutoBackupConfigGetRowCount());

            DataRow times = AutoBackupDAL.tAutoBackupConfigSelect(rid).Rows[0];
            Assert.Equal(start, Seconds(times["LastBackckSuccess1"]));
            Assert.Equal(start.AddHours(1), Seconds(times["StartBackupTime2"]));

            job.BackupName = "documents";
            job.ModifyDate = new DateTime(2025, 1, 2, 3, 4, 0);
            Assert.Equal(1, AutoBackupDAL.tAutoBackupConfigUpdate(job));
            DataRow row = AutoBackupDAL.tAutoBackupConfigSelect().Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["RID"]) == rid);
            Assert.Equal("documents", row["BackupName"]);
            Assert.True((bool)row["EableSyncBackup1"]);
            // ModifyDate is stored in whole minutes, not seconds. Each stored unit is 600,000,000
            // ticks, so any seconds in the value would be lost.
            Assert.Equal(job.ModifyDate, new DateTime(Convert.ToInt64(row["ModifyDate"]) * TimeSpan.TicksPerMinute));

            Assert.Equal(1, AutoBackupDAL.tAutoBackupConfigDelete(other));
            // Deleting an RID that is already gone affects zero rows and does not throw.
            Assert.Equal(0, AutoBackupDAL.tAutoBackupConfigDelete(other));
            // Selecting a missing RID gives an empty table, not null.
            Assert.Empty(AutoBackupDAL.tAutoBackupConfigSelect(other).Rows);
            Assert.Equal(1, AutoBackupDAL.tAutoBackupConfigGetRowCount());
        }

        [Fact]
        public void PerSlot_ResultAndStartTimeUpdates()
        {
            int rid = AutoBackupDAL.tAutoBackupConfigAdd(new AutoBackupConfigEntity { BackupName = "docs" });
            AutoBackupDAL.tAutoBackupConfigAdd(new AutoBackupConfigEntity { BackupName = "photos" });
            var t = new DateTime(2024, 6, 1, 12, 0, 30);
            AutoBackupDAL.tAutoBackupConfig_UpdateStartBackupTime1(t, rid);
            AutoBackupDAL.tAutoBackupConfig_UpdateStartBackupTime2(t.AddMinutes(1), rid);
            AutoBackupDAL.tAutoBackupConfig_UpdateStartBackupTime3(t.AddMinutes(2), rid);
            // Setting slot 2's start time also overwrites that slot's result text with "开始备份".
            Assert.Equal("开始备份", AutoBackupDAL.tAutoBackupConfigSelect(rid).Rows[0]["LastRunResult2"]);

            AutoBackupDAL.tAutoBackupConfig_UpdateSyncBackupLastBackckSuccessTime("sync ok", t.AddHours(1), rid);
            AutoBackupDAL.tAutoBackupConfig_UpdateCopyBackupLastBackckSuccessTime("copy ok", t.AddHours(2), rid);
            AutoBackupDAL.tAutoBackupConfig_UpdateChangeBackupLastBackckSuccessTime("change ok", t.AddHours(3), rid);
            // This replaces the result text that the change-backup update just wrote, but leaves
            // LastBackckSuccess3 as it was.
            Assert.Equal(1, AutoBackupDAL.tAutoBackupConfig_UpdateLastRunResult3("change checked", rid));

            DataRow row = AutoBackupDAL.tAutoBackupConfigSelect(rid).Rows[0];
            Assert.Equal(t.AddMinutes(2), Seconds(row["StartBackupTime3"]));
            Assert.Equal(("sync ok", "copy ok", "change checked"), ((string)row["LastRunResult1"], (string)row["LastRunResult2"], (string)row["LastRunResult3"]));
            // Each success update writes only its own slot: sync goes to 1, copy to 2 and change
            // to 3.
            Assert.Equal(new[] { t.AddHours(1), t.AddHours(2), t.AddHours(3) }, new[] { row["LastBackckSuccess1"], row["LastBackckSuccess2"], row["LastBackckSuccess3"] }.Select(Seconds));
        }

        [Fact]
        public void FileTypes_Settings_VIPCards()
        {
            Assert.Equal(1, AutoBackupDAL.tFileExtensionsAdd(".docx", "Word", 1));
            AutoBackupDAL.tFileExtensionsAdd(".txt", "Text", 2);
            // Adding an extension that already exists returns 1 and renames it instead of adding a
            // second row.
            Assert.Equal(1, AutoBackupDAL.tFileExtensionsAdd(".docx", "Word 2007", 1));
            DataTable types = AutoBackupDAL.tFileExtensionsSelect();
            Assert.Equal(2, types.Rows.Count);
            Assert.Equal("Word 2007", types.Rows.Cast<DataRow>().Single(r => (string)r["FileExtension"] == ".docx")["FileTypeName"]);
            Assert.Equal(1, AutoBackupDAL.tFileExtensionsDelete(".txt"));
            Assert.Single(AutoBackupDAL.tFileExtensionsSelect().Rows);

            // A key that is not present reads as an empty string, not null.
            Assert.Equal("", AutoBackupDAL.tConfigSelectValueWithKey("Theme"));
            AutoBackupDAL.tConfigUpdate("Theme", "Dark");
            AutoBackupDAL.tConfigUpdate("Lang", "zh");
            // tConfigUpdate inserts a new key and overwrites an existing one.
            AutoBackupDAL.tConfigUpdate("Theme", "Light");
            Assert.Equal("Light", AutoBackupDAL.tConfigSelectValueWithKey("Theme"));

            AutoBackupDAL.tVIPNosAdd("VIP-0001");
            AutoBackupDAL.tVIPNosAdd("VIP-0002");
            // Each select hands out the oldest remaining number once. When none are left it
            // returns ("", 0).
            Assert.Equal(("VIP-0001", 0), AutoBackupDAL.tVIPNosSelect());
            Assert.Equal(("VIP-0002", 0), AutoBackupDAL.tVIPNosSelect());
            Assert.Equal(("", 0), AutoBackupDAL.tVIPNosSelect());
        }
    }
}
