using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Xunit;

namespace Solrerex.Foundation.Tests
{
    public class LTDocumentTests
    {
        [Fact]
        public void Open_UpgradesTheTemplateDocument_AndCloses()
        {
            string path = Documents.NewFile();
            var doc = new DecsDocFileManager(path, "");
            foreach (string table in new[] { "tRowMemoForDiagram", "tConfigForExcelSheet", "tCellControlForExcelSheet", "tWorksheets", "tConfig2", "tRTFDocument2", "tVideos", "tVideoDatas" })
            {
                Assert.True(LTAnalysisDAL.IsExistsTable(doc, table), table);
            }
            Assert.True(LTAnalysisDAL.IsTableExistsColumn(doc, "tRTFDocument", "RTFFile2"));
            Assert.True(LTAnalysisDAL.IsTableExistsColumn(doc, "tConfig", "TreeExcelRootID"));
            Assert.True(LTAnalysisDAL.IsTableExistsColumn(doc, "tRowExcel", "IsDeleted"));
            Assert.True(doc.TestIsReadDBOK());
            doc.Close(true);

            var again = new DecsDocFileManager(path, "");
            Assert.Equal(1, LTAnalysisDAL.ExcuteTableSql(again, "select * From tRTFDocument2").Rows.Count);
            again.Close(false);
        }
    }
}
