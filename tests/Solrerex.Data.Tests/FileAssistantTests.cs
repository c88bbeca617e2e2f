using System;
using System.Data;
using System.Linq;
using Solrerex.Data.Entity.FileAssistant;
using Solrerex.Data.FileAssistant.SQLite;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class FileAssistantTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("FileAssistant");

        public FileAssistantTests() { FileAssistantDAL.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        [Fact]
        public void BrowseHistory_AddRefreshSearch()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            FileAssistantDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day, PageTitle = "Plan", URL = "/docs/plan.docx" });
            FileAssistantDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day.AddHours(1), PageTitle = "Budget", URL = "/docs/budget.xlsx" });
            FileAssistantDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day.AddHours(2), PageTitle = "Plan again", URL = "/docs/plan.docx" });

            // Browse history keeps one row per URL. Re-adding "/docs/plan.docx" moved its date to
            // +2h but kept the first title "Plan", and the newest row comes first.
            DataTable all = FileAssistantDAL.tBrowseHistorySelect();
            Assert.Equal(2, all.Rows.Count);
            Assert.Equal(("Plan", day.AddHours(2)), ((string)all.Rows[0]["PageTitle"], (DateTime)all.Rows[0]["ModifyDate"]));
            // Title search matches substrings: "udg" finds "Budget".
            Assert.Single(FileAssistantDAL.tBrowseHistorySelectWithPageTitle("udg").Rows);
            // URL search matches part of a URL, so "/docs/" finds both files.
            Assert.Equal(2, FileAssistantDAL.tBrowseHistorySelectWithURL("/docs/").Rows.Count);
            Assert.Empty(FileAssistantDAL.tBrowseHistorySelectWithURL("/none/").Rows);
        }

        [Fact]
        public void AutoOpenDocuments()
        {
            Assert.Equal(1, FileAssistantDAL.tAutoOpenDocumentUpdate(1, "/docs/a.docx"));
            // Adding the same type and path again still returns 1 and creates no duplicate, as the
            // type 1 select shows.
            Assert.Equal(1, FileAssistantDAL.tAutoOpenDocumentUpdate(1, "/docs/a.docx"));
            FileAssistantDAL.tAutoOpenDocumentUpdate(2, "/docs/b.xlsx");
            FileAssistantDAL.tAutoOpenDocumentUpdate(3, "/docs/c.pdf");

            Assert.Single(FileAssistantDAL.tAutoOpenDocumentSelectWithDocType(1).Rows);
            // The call without arguments returns types 1 and 2 only; the type 3 path is left out.
            // Row order is not relied on, hence the sort.
            Assert.Equal(new[] { "/docs/a.docx", "/docs/b.xlsx" }, FileAssistantDAL.tAutoOpenDocumentSelectWithDocType().Rows.Cast<DataRow>().Select(r => (string)r[0]).OrderBy(s => s));
            Assert.True(FileAssistantDAL.tAutoOpenDocumentIsAutoOpenDocument(2, "/docs/b.xlsx"));
            // A match needs both the type and the path.
            Assert.False(FileAssistantDAL.tAutoOpenDocumentIsAutoOpenDocument(1, "/docs/b.xlsx"));

            Assert.Equal(1, FileAssistantDAL.tAutoOpenDocumentDelete(2, "/docs/b.xlsx"));
            Assert.False(FileAssistantDAL.tAutoOpenDocumentIsAutoOpenDocument(2, "/docs/b.xlsx"));
        }

        [Fact]
        public void SpacedLearning_And_Settings()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            FileAssistantDAL.tLearnQAAdd(new LearnQAEntity { FullFilePath = "/learn/a.md", NearLearnDate = day });
            FileAssistantDAL.tLearnQAAdd(new LearnQAEntity { FullFilePath = "/learn/b.md", NearLearnDate = day });
            Assert.Equal(1, FileAssistantDAL.tLearnQAUpdateNearLearnDate(day.AddDays(2), "/learn/a.md"));
            // A row marked deleted is hidden from tLearnQASelect.
            Assert.Equal(1, FileAssistantDAL.tLearnQAUpdateDeleted(day.AddDays(3), "/learn/b.md"));

            DataTable items = FileAssistantDAL.tLearnQASelect();
            Assert.Equal(("/learn/a.md", day.AddDays(2)), ((string)items.Rows[0]["FullFilePath"], (DateTime)items.Rows[0]["NearLearnDate"]));
            Assert.Single(items.Rows);

            // Adding a deleted path again makes it visible once more.
            FileAssistantDAL.tLearnQAAdd(new LearnQAEntity { FullFilePath = "/learn/b.md", NearLearnDate = day.AddDays(4) });
            Assert.Equal(2, FileAssistantDAL.tLearnQASelect().Rows.Count);

            // A missing key reads as an empty string.
            Assert.Equal("", FileAssistantDAL.tConfig2SelectValueWithKey("Folder"));
            FileAssistantDAL.tConfig2Update("Folder", "/learn");
            FileAssistantDAL.tConfig2Update("Folder", "/study");
            Assert.Equal("/study", FileAssistantDAL.tConfig2SelectValueWithKey("Folder"));
        }
    }
}
