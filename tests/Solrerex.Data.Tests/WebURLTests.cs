using System;
using System.Linq;
using Solrerex.Data.Entity.WebURL;
using Solrerex.Data.WebURL.SQLite;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class WebURLTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("WebURL");

        public WebURLTests() { WebURLDAL.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        [Fact]
        public void BrowseHistory_AddListSearchDelete()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, WebURLDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day, PageTitle = "Solrerex home", URL = "http://localhost/home" }));
            WebURLDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day.AddDays(1), PageTitle = "Docs", URL = "http://localhost/docs/index" });
            WebURLDAL.tBrowseHistoryAdd(new BrowseHistoryEntity { ModifyDate = day.AddDays(2), PageTitle = "Solrerex docs", URL = "http://example.test/a" });

            var newest = WebURLDAL.tBrowseHistorySelect();
            // The list is newest first by ModifyDate.
            Assert.Equal(new[] { "Solrerex docs", "Docs", "Solrerex home" }, newest.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["PageTitle"]));
            Assert.Equal(day, (DateTime)newest.Rows[2]["ModifyDate"]);

            // Title and URL searches match substrings: "Solrerex" hits two titles and "localhost"
            // two URLs.
            Assert.Equal(2, WebURLDAL.tBrowseHistorySelectWithPageTitle("Solrerex").Rows.Count);
            Assert.Equal(2, WebURLDAL.tBrowseHistorySelectWithURL("localhost").Rows.Count);
            Assert.Empty(WebURLDAL.tBrowseHistorySelectWithPageTitle("nowhere").Rows);

            // Delete without arguments clears all rows and returns the count.
            Assert.Equal(3, WebURLDAL.tBrowseHistoryDelete());
            Assert.Empty(WebURLDAL.tBrowseHistorySelect().Rows);
        }

        [Fact]
        public void DBVersion_SelectAddUpdate()
        {
            using var connection = db.Open();
            // With no version row the result is "", so Add must come before Update.
            WebURLDAL.tDBVersionSelect(connection, 30, null, out string version);
            Assert.Equal("", version);
            Assert.Equal(1, WebURLDAL.tDBVersionAdd(connection, 30, null, "1.0"));
            Assert.Equal(1, WebURLDAL.tDBVersionUpdate(connection, 30, null, "1.1"));
            WebURLDAL.tDBVersionSelect(connection, 30, null, out version);
            Assert.Equal("1.1", version);
        }
    }
}
