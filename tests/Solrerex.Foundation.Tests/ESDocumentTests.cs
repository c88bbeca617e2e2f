using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.Data.QUAVABEX.ESAnalysis;
using Solrerex.EvneVan.Utility;
using Xunit;

namespace Solrerex.Foundation.Tests
{
    public class ESDocumentTests
    {
        /// <summary>
        /// The DAL must report exactly one row added. The RID returned is the one left on the
        /// entity after the add.
        /// </summary>
        private static int AddNode(DecsDocFileManager doc, int parentID, int displaySort, string topic)
        {
            var node = new TreeDocumentEntity { ParentID = parentID, DisplaySort = displaySort, Topic = topic, Memo255 = "", Rstatus = 1, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentAdd(doc, node));
            return node.RID;
        }

        private static DataRow Node(DecsDocFileManager doc, int rid)
        {
            return ESAnalysisDAL.tTreeDocumentSelectWithRID(doc, rid).Rows[0];
        }

        [Fact]
        public void Open_UpgradesTheTemplateDocument_AndCloses()
        {
            var doc = Documents.NewES();
            Assert.True(ESAnalysisDAL.IsTableExistsColumn(doc, "tRTFDocument", "RTFFile2"));
            Assert.True(ESAnalysisDAL.IsTableExistsColumn(doc, "tCellControl", "IsUseText"));
            Assert.True(doc.TestIsReadDBOK());
            doc.Close();
        }

        [Fact]
        public void TreeDocument_AddUpdateMoveDelete()
        {
            var doc = Documents.NewES();
            int root = AddNode(doc, 0, 1, "root");
            int a = AddNode(doc, root, 1, "a");
            int b = AddNode(doc, root, 2, "b");
            // Select with parent 0 returns all three rows here, children included. Ordering by RID
            // keeps the assertion independent of query order.
            Assert.Equal(new[] { "root", "a", "b" }, ESAnalysisDAL.tTreeDocumentSelect(doc, 0).Rows.Cast<DataRow>().OrderBy(r => Convert.ToInt32(r["RID"])).Select(r => (string)r["Topic"]));

            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentUpdateTopicWithRID(doc, "a2", a, DateTime.Now));
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentUpdateOneByteField(doc, a, "Judgement", 2, DateTime.Now));
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentUpdateOneStringField(doc, a, "ColB", "y", DateTime.Now));
            DataRow ra = Node(doc, a);
            Assert.Equal("a2", ra["Topic"]);
            Assert.Equal(2, Convert.ToInt32(ra["Judgement"]));
            Assert.Equal("y", ra["ColB"]);

            // Moving and sending to the recycle bin take a connection instead of the document.
            var connection = doc.GetNewDbConnection();
            // Arguments are the node to move, then its new parent: b goes under a with DisplaySort
            // 5.
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(connection, b, a, 5));
            // The two sort values are swapped: b ends with 1.
            ESAnalysisDAL.tTreeDocumentUpdateExchangeDisplaySort(doc, a, 1, b, 5);
            Assert.Equal(a, Convert.ToInt32(Node(doc, b)["ParentID"]));
            Assert.Equal(1, Convert.ToInt32(Node(doc, b)["DisplaySort"]));

            // The row is kept and only reparented to int.MaxValue, the recycle bin.
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentDeleteToGarbageWithRID(connection, b, DateTime.Now));
            Assert.Equal(int.MaxValue, Convert.ToInt32(Node(doc, b)["ParentID"]));
            // The permanent delete removes both rows, leaving only the root.
            ESAnalysisDAL.tTreeDocumentDelete(doc, new List<int> { a, b });
            Assert.Equal(1, ESAnalysisDAL.tTreeDocumentSelect(doc, 0).Rows.Count);
            ESAnalysisDAL.VACUUM(doc);
            doc.Close();
        }

        [Fact]
        public void TreeColumns_Dictionaries_AndConfig()
        {
            var doc = Documents.NewES();
            // Columns are added out of order. The select returns them by sort value, ColA (1)
            // before ColB (2).
            ESAnalysisDAL.tTreeColumnConfigAdd(doc, "ColB", 2, 90);
            ESAnalysisDAL.tTreeColumnConfigAdd(doc, "ColA", 1, 80);
            Assert.Equal(1, ESAnalysisDAL.tTreeColumnConfigUpdateCaption(doc, "Name", "ColA"));
            DataTable columns = ESAnalysisDAL.tTreeColumnConfigSelect(doc);
            Assert.Equal(new[] { "ColA", "ColB" }, columns.Rows.Cast<DataRow>().Select(r => r["FieldName"].ToString()));
            Assert.Equal("Name", columns.Rows[0]["ColumnCaption"]);

            // The Rstatus 0 entry is excluded by the dictionary select.
            ESAnalysisDAL.ExecuteNonQuery(doc, "Insert into tTreeDictionaries(Classification,ItemValue,ItemName,Rstatus) Values (1,1,'open',1),(1,2,'gone',0)");
            Assert.Equal("open", ESAnalysisDAL.tTreeDictionariesSelect(doc).Rows.Cast<DataRow>().Single()["ItemName"]);

            ESAnalysisDAL.tConfigUpdate(doc, "Zoom", "100");
            // A second update of the same key replaces the value instead of adding a row.
            ESAnalysisDAL.tConfigUpdate(doc, "Zoom", "120");
            Assert.Equal("120", ESAnalysisDAL.tConfigSelectValueWithKey(doc, "Zoom"));
            doc.Close();
        }

        [Fact]
        public void Worksheets_AndCellControls()
        {
            var doc = Documents.NewES();
            // Looking the sheet up by worksheet id alone yields the same RID as by name and id.
            int ws = ESAnalysisDAL.tWorksheetsGetRID(doc, "Sheet1", 1);
            Assert.Equal(ws, ESAnalysisDAL.tWorksheetsGetRIDWithWorksheetId(doc, 1));
            // Every sheet starts with 200 cell-control rows.
            ESAnalysisDAL.tCellControlAdd200Row(doc, ws);
            const string sql = "select * From tCellControl where WorksheetID=@WorksheetID order by ControlNo";
            DataTable cells = ESAnalysisDAL.tCellControlSelect(doc, ws, sql);
            Assert.Equal(200, cells.Rows.Count);
            int rid = Convert.ToInt32(cells.Rows[0]["RID"]);
            Assert.Equal(1, ESAnalysisDAL.tCellControlUpdate(doc, new CellControlEntity { RID = rid, WorksheetID = ws, CellArea = "A1", ControlType = 2, ItemData = "{}", Memo255 = "", IsUseText = true }));
            ESAnalysisDAL.tCellControlUpdateCellValue(doc, rid, "7");

            int ws2 = ESAnalysisDAL.tWorksheetsGetRID(doc, "Sheet2", 2);
            // The copy carries CellArea and CellValue into the second sheet.
            ESAnalysisDAL.tWorksheetsCopyWorkSheetCellControl(doc, ws, ws2);
            DataRow copied = ESAnalysisDAL.tCellControlSelect(doc, ws2, sql).Rows[0];
            Assert.Equal("A1", copied["CellArea"]);
            Assert.Equal("7", copied["CellValue"]);
            Assert.Equal(2, ESAnalysisDAL.tWorksheetsSelect(doc).Rows.Count);

            ESAnalysisDAL.ExecuteNonQuery(doc, "Insert into tCellControl(NodeRID,ColumnIndex,NodeType,ItemContent) Values (4,3,1,'=A4')");
            Assert.Equal("=A4", ESAnalysisDAL.tCellControlSelectOne(doc, 4, 3, 1).Rows[0]["ItemContent"]);
            // The two-argument overload takes the column first, then the node, and finds the same
            // row.
            Assert.Equal(ESAnalysisDAL.tCellControlGetRID(doc, 4, 3, 1), ESAnalysisDAL.tCellControlGetRID(doc, 3, 4));
            Assert.Equal(1, ESAnalysisDAL.tCellControlDelete(doc, 4, 3, 1));
            doc.Close();
        }

        [Fact]
        public void RtfAndExcelFiles_AreStoredCompressed()
        {
            var doc = Documents.NewES();
            // 3000 repeated bytes must come back byte for byte after storage.
            byte[] excel = System.Text.Encoding.UTF8.GetBytes(new string('e', 3000));
            ESAnalysisDAL.tRowExcelUpdate(doc, 1, excel);
            Assert.Equal(excel, ESAnalysisDAL.tRowExcelSelectExcelFileWithNodeRID(doc));

            byte[] rtf = System.Text.Encoding.UTF8.GetBytes("{\\rtf1 note}");
            // The raw RTF is stored compressed in RTFFile2, so reading it back needs
            // BrotliOrZIPDecompress.
            ESAnalysisDAL.tRowMemoUpdate2(doc, 3, rtf);
            Assert.Equal(3, Convert.ToInt32(ESAnalysisDAL.tRowMemoSelectAllNodeRID(doc).Rows[0]["NodeRID"]));
            Assert.Equal(rtf, Zip.BrotliOrZIPDecompress((byte[])ESAnalysisDAL.ExcuteTableSql(doc, "select RTFFile2 From tRowMemo where NodeRID=3").Rows[0][0]));

            // This call is given bytes already compressed, and decompressing once restores the
            // original.
            ESAnalysisDAL.tRTFDocumentUpdate(doc, Zip.BrotliCompress(rtf));
            Assert.Equal(rtf, Zip.BrotliOrZIPDecompress((byte[])ESAnalysisDAL.tRTFDocumentSelectRTFFile(doc).Rows[0]["RTFFile2"]));
            doc.Close();
        }

        [Fact]
        public void ChangeEncrypt_FailsCleanly_WithoutEncryptionInSQLite()
        {
            var doc = Documents.NewES();
            int root = AddNode(doc, 0, 1, "kept");
            // This SQLite build cannot encrypt, so the call throws. The document must stay
            // readable with its rows intact.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => doc.ChangeEncrypt("", "secret"));
            Assert.True(doc.TestIsReadDBOK());
            Assert.Equal("kept", Node(doc, root)["Topic"]);
            doc.Close();
        }
    }
}
