using System;
using System.Data;
using Solrerex.Data.FileSync.SQLite;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class FileSyncTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("FileSync");

        public FileSyncTests() { FileSyncDAL.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        [Fact]
        public void Files_AddUpdateSelectDelete()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            // Despite the name, this table holds one row per synced file with its size and modify
            // time.
            Assert.Equal(1, FileSyncDAL.tBrowseHistoryAdd("/sync/a.txt", 100, day));
            FileSyncDAL.tBrowseHistoryAdd("/sync/b.txt", 200, day);
            Assert.Equal(1, FileSyncDAL.tBrowseHistoryUpdate("/sync/a.txt", 150, day.AddHours(1)));
            // Updating an unknown file returns 0 and does not insert it.
            Assert.Equal(0, FileSyncDAL.tBrowseHistoryUpdate("/sync/none.txt", 1, day));

            DataRow a = FileSyncDAL.tBrowseHistorySelectWithFileName("/sync/a.txt").Rows[0];
            // Convert.ToInt64 keeps the check independent of the CLR type SQLite returns for
            // FileSize.
            Assert.Equal((150L, day.AddHours(1)), (Convert.ToInt64(a["FileSize"]), (DateTime)a["ModifyDate"]));
            Assert.Empty(FileSyncDAL.tBrowseHistorySelectWithFileName("/sync/none.txt").Rows);
            Assert.Equal(2, FileSyncDAL.tBrowseHistorySelect().Rows.Count);

            // Delete without arguments clears every row and returns how many it removed.
            Assert.Equal(2, FileSyncDAL.tBrowseHistoryDelete());
            Assert.Empty(FileSyncDAL.tBrowseHistorySelect().Rows);
        }
    }
}
