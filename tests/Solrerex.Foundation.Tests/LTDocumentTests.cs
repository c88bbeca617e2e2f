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
            // Opening a plain copy of the template upgrades it: the listed tables and columns are
            // added.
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
            // The document is saved and reopened to show the upgrade persisted, including the
            // single tRTFDocument2 row.
            doc.Close(true);

            var again = new DecsDocFileManager(path, "");
            Assert.Equal(1, LTAnalysisDAL.ExcuteTableSql(again, "select * From tRTFDocument2").Rows.Count);
            again.Close(false);
        }

        /// <summary>
        /// Ordering by RID returns rows in the order they were added.
        /// </summary>
        private const string TreeSql = "select RID,DisplaySort,Topic,DecisionStatus,ColA,IsHaveAttach,ParentID From tTreeDocument order by RID";

        private static int AddNode(DecsDocFileManager doc, int parentID, int displaySort, string topic, bool isHaveAttach = true)
        {
            var node = new TreeDocumentEntity { ParentID = parentID, DisplaySort = displaySort, Topic = topic, Memo255 = "", Rstatus = 1, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentAdd(doc, node, isHaveAttach));
            return node.RID;
        }

        private static DataRow Node(DecsDocFileManager doc, int rid)
        {
            return LTAnalysisDAL.tTreeDocumentSelectWithRID(doc, rid).Rows[0];
        }

        [Fact]
        public void TreeDocument_AddUpdateMoveDelete()
        {
            var doc = Documents.NewLT();
            int root = AddNode(doc, 0, 1, "root");
            int a = AddNode(doc, root, 1, "a", false);
            int b = AddNode(doc, root, 2, "b");
            DataTable tree = LTAnalysisDAL.tTreeDocumentSelect(doc, 0, TreeSql);
            Assert.Equal(new[] { "root", "a", "b" }, tree.Rows.Cast<DataRow>().Select(r => (string)r["Topic"]));
            // The isHaveAttach flag is stored as 0 or 1.
            Assert.Equal(0, Convert.ToInt32(tree.Rows[1]["IsHaveAttach"]));
            Assert.Equal(1, Convert.ToInt32(tree.Rows[2]["IsHaveAttach"]));

            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentUpdateTopicWithRID(doc, "a2", a, DateTime.Now));
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentUpdateOneByteField(doc, a, "DecisionStatus", 3, DateTime.Now));
            // Right after the same value was written, the 2022 variant reports 0 rows changed.
            Assert.Equal(0, LTAnalysisDAL.tTreeDocumentUpdateOneByteField2022(doc, a, "DecisionStatus", 3, DateTime.Now));
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentUpdateOneStringField(doc, a, "ColA", "x", DateTime.Now));
            DataRow ra = Node(doc, a);
            Assert.Equal("a2", ra["Topic"]);
            Assert.Equal(3, Convert.ToInt32(ra["DecisionStatus"]));
            Assert.Equal("x", ra["ColA"]);

            var connection = doc.GetNewDbConnection();
            // Moving root under a, one of its own children, is refused with -1, since it would
            // make a cycle.
            Assert.Equal(-1, LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(connection, root, a, 1));
            // b goes under a with DisplaySort 5.
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(connection, b, a, 5));
            Assert.Equal(a, Convert.ToInt32(Node(doc, b)["ParentID"]));
            // After the move b is root's grandchild, so this is refused too.
            Assert.Equal(-1, LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(connection, root, b, 1));
            // The sort values are swapped: a gets 5, b gets 1.
            LTAnalysisDAL.tTreeDocumentUpdateExchangeDisplaySort(doc, a, 1, b, 5);
            Assert.Equal(5, Convert.ToInt32(Node(doc, a)["DisplaySort"]));
            Assert.Equal(1, Convert.ToInt32(Node(doc, b)["DisplaySort"]));

            // The LT version takes the recycle-bin parent as an argument; 2147483647 equals
            // int.MaxValue.
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentDeleteToGarbageWithRID(connection, b, DateTime.Now, 2147483647));
            Assert.Equal(2147483647, Convert.ToInt32(Node(doc, b)["ParentID"]));
            // The delete returns the number of rows removed, here both.
            Assert.Equal(2, LTAnalysisDAL.tTreeDocumentDelete(doc, new List<int> { a, b }, false));
            Assert.Equal(1, LTAnalysisDAL.tTreeDocumentSelect(doc, 0, TreeSql).Rows.Count);
            LTAnalysisDAL.VACUUM(doc);
            doc.Close(true);
        }

        [Fact]
        public void TreeDocument_FreeNodeBeyondTheLimitIsNotAdded()
        {
            var doc = Documents.NewLT();
            var node = new TreeDocumentEntity { RID = 500, Topic = "t", Memo255 = "", Rstatus = 0, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
            // The add is refused with -1, and -1 is also written into RID, so callers must check
            // before using the RID.
            Assert.Equal(-1, LTAnalysisDAL.tTreeDocumentAdd(doc, node));
            Assert.Equal(-1, node.RID);
            doc.Close(false);
        }

        [Fact]
        public void TreeColumns_AndDictionaries()
        {
            var doc = Documents.NewLT();
            // The last-but-one argument is the column set (7). Both columns belong to it.
            LTAnalysisDAL.tTreeColumnConfigAdd(doc, "ColA", 1, 80, 7, 0);
            LTAnalysisDAL.tTreeColumnConfigAdd(doc, "ColB", 2, 90, 7, 1);
            Assert.Equal(1, LTAnalysisDAL.tTreeColumnConfigUpdateCaption(doc, "Price", "ColB", 7));
            DataTable columns = LTAnalysisDAL.tTreeColumnConfigSelect(doc, 7);
            Assert.Equal(new[] { "ColA", "ColB" }, columns.Rows.Cast<DataRow>().Select(r => r["FieldName"].ToString()));
            Assert.Equal("Price", columns.Rows[1]["ColumnCaption"]);

            // This copies set 7's columns into set 8, widths included: ColB keeps 90.
            Assert.True(LTAnalysisDAL.tTreeColumnConfigSetDefaultColumnOrder(doc, 7));
            DataTable copied = LTAnalysisDAL.tTreeColumnConfigSelect(doc, 8);
            Assert.Equal(2, copied.Rows.Count);
            Assert.Equal(90, Convert.ToInt32(copied.Rows[1]["ColumnWidth"]));

            // Only Rstatus 1 entries come back, in insertion order.
            LTAnalysisDAL.ExecuteNonQuery(doc, "Insert into tTreeDictionaries(Classification,ItemValue,ItemName,Rstatus) Values (1,1,'open',1),(1,2,'closed',1),(2,1,'old',0)");
            DataTable dict = LTAnalysisDAL.tTreeDictionariesSelect(doc);
            Assert.Equal(new[] { "open", "closed" }, dict.Rows.Cast<DataRow>().Select(r => r["ItemName"].ToString()));
            doc.Close(false);
        }

        [Fact]
        public void CellControls_AddSelectCopyDelete()
        {
            var doc = Documents.NewLT();
            for (int node = 1; node <= 2; ++node)
            {
                LTAnalysisDAL.tCellControlAdd(doc, new CellControlEntity { NodeRID = node, ColumnIndex = 3, NodeType = 1, ControlType = 101, BaseControlType = 101, ItemContent = "=A" + node, D1 = 7, S1 = "", ControlName = "", Memo255 = "", Column1Name = "", Column1Value = "", Column2Name = "", Column2Value = "" });
            }
            // A second add for the same node, column, node type and D1 replaces the first. Set 7
            // still holds two rows, the later formula "=B1" among them.
            LTAnalysisDAL.tCellControlAdd(doc, new CellControlEntity { NodeRID = 1, ColumnIndex = 3, NodeType = 1, ControlType = 101, BaseControlType = 101, ItemContent = "=B1", D1 = 7, S1 = "", ControlName = "", Memo255 = "", Column1Name = "", Column1Value = "", Column2Name = "", Column2Value = "" });
            Assert.Equal(2, LTAnalysisDAL.tCellControlSelect(doc, 7).Rows.Count);
            Assert.Equal("=B1", LTAnalysisDAL.tCellControlSelectOne(doc, 1, 3, 1, 7).Rows[0]["ItemContent"]);
            int rid = LTAnalysisDAL.tCellControlGetRID(doc, 2, 3, 1, 7);
            Assert.True(rid > 0);
            // The three-argument overload takes the column before the node.
            Assert.Equal(rid, LTAnalysisDAL.tCellControlGetRID(doc, 3, 2, 7));

            // Column 3's formulas are copied into column 4, giving four rows. Deleting one leaves
            // three.
            LTAnalysisDAL.tCellControlCopyColumnFormula(7, doc, 3, 4);
            Assert.Equal("=A2", LTAnalysisDAL.tCellControlSelectOne(doc, 2, 4, 1, 7).Rows[0]["ItemContent"]);
            Assert.Equal(1, LTAnalysisDAL.tCellControlDelete(doc, 2, 3, 1, 7));
            Assert.Equal(3, LTAnalysisDAL.tCellControlSelect(doc, 7).Rows.Count);

            // A row added with D1 0 is returned under set 8.
            LTAnalysisDAL.tCellControlAdd(doc, new CellControlEntity { NodeRID = 1, ColumnIndex = 2, NodeType = 1, ControlType = 101, BaseControlType = 101, ItemContent = "=C1", D1 = 0, S1 = "", ControlName = "", Memo255 = "", Column1Name = "", Column1Value = "", Column2Name = "", Column2Value = "" });
            Assert.Equal("=C1", LTAnalysisDAL.tCellControlSelect(doc, 8).Rows[0]["ItemContent"]);
            Assert.Equal(1, LTAnalysisDAL.tCellControlSelectOne(doc, 1, 2, 1, 8).Rows.Count);
            doc.Close(false);
        }

        [Fact]
        public void Worksheets_AndTheirCellControls()
        {
            var doc = Documents.NewLT();
            // 9 is the tRowExcelRID the sheet belongs to. A real RID is positive.
            int ws = LTAnalysisDAL.tWorksheetsGetRID(doc, 9, "Sheet1", 1);
            Assert.True(ws > 0);
            Assert.Equal(ws, LTAnalysisDAL.tWorksheetsGetRIDWithWorksheetId(doc, 9, 1));
            LTAnalysisDAL.tCellControlForExcelSheetAdd200Row(doc, 9, ws);
            const string sql = "select * From tCellControlForExcelSheet where tRowExcelRID=@tRowExcelRID and WorksheetID=@WorksheetID order by ControlNo";
            DataTable cells = LTAnalysisDAL.tCellControlForExcelSheetSelect(doc, 9, ws, sql);
            Assert.Equal(200, cells.Rows.Count);
            int cell = Convert.ToInt32(cells.Rows[0]["RID"]);
            LTAnalysisDAL.tCellControlForExcelSheetUpdateCellValue(doc, cell, "42");
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(doc, cell, "{}");

            int ws2 = LTAnalysisDAL.tWorksheetsGetRID(doc, 9, "Sheet2", 2);
            // The copy carries CellValue and ItemData into the second sheet.
            LTAnalysisDAL.tWorksheetsCopyWorkSheetCellControlForExcelSheet(doc, 9, ws, ws2);
            DataRow copied = LTAnalysisDAL.tCellControlForExcelSheetSelect(doc, 9, ws2, sql).Rows[0];
            Assert.Equal("42", copied["CellValue"]);
            Assert.Equal("{}", copied["ItemData"]);
            // Deleting by node 9 removes every cell row of that node, on all its sheets.
            LTAnalysisDAL.tCellControlForExcelSheetDeleteWithNodeRID(doc, 9);
            Assert.Equal(0, LTAnalysisDAL.tCellControlForExcelSheetSelect(doc, 9, ws, sql).Rows.Count);
            doc.Close(false);
        }

        [Fact]
        public void RtfNotesExcelFilesAndSharps_AreStoredCompressed()
        {
            var doc = Documents.NewLT();
            byte[] excel = System.Text.Encoding.UTF8.GetBytes(new string('e', 3000));
            LTAnalysisDAL.tRowExcelUpdate(doc, 5, excel);
            Assert.Equal(excel, LTAnalysisDAL.tRowExcelSelectExcelFileWithNodeRID(doc, 5));
            byte[] stored = (byte[])LTAnalysisDAL.ExcuteTableSql(doc, "select ExcelFile From tRowExcel where NodeRID=5").Rows[0][0];
            // Storage is compressed: 3000 repeated bytes are stored in fewer bytes and
            // decompressed on read.
            Assert.True(stored.Length < excel.Length);

            byte[] rtf = System.Text.Encoding.UTF8.GetBytes("{\\rtf1 note}");
            // The NodeRID overload stores the bytes as given, so compressed input is passed. The
            // RGUID overload below takes raw RTF and compresses it itself.
            LTAnalysisDAL.tRowMemoUpdate2(doc, 5, Solrerex.EvneVan.Utility.Zip.BrotliCompress(rtf));
            byte[] memo = (byte[])LTAnalysisDAL.tRowMemoSelectRTFFileWithNodeRID(doc, 5).Rows[0]["RTFFile2"];
            Assert.Equal(rtf, Solrerex.EvneVan.Utility.Zip.BrotliOrZIPDecompress(memo));
            LTAnalysisDAL.tRowMemoUpdate2(doc, "guid1", rtf);
            Assert.Equal(rtf, Solrerex.EvneVan.Utility.Zip.BrotliOrZIPDecompress((byte[])LTAnalysisDAL.tRowMemoSelectRTFFileWithRGUID(doc, "guid1").Rows[0]["RTFFile2"]));

            byte[] xml = System.Text.Encoding.UTF8.GetBytes("<diagram/>");
            // Diagram XML is stored and read back unchanged through both selects.
            Assert.Equal(1, LTAnalysisDAL.tRTFDocumentUpdate_ForDiagram(doc, xml));
            Assert.Equal(xml, LTAnalysisDAL.tRTFDocumentSelectXMLFile(doc));
            Assert.Equal(xml, LTAnalysisDAL.tRTFDocumentSelectXMLFile2(doc).ToArray());

            Assert.Equal(1, LTAnalysisDAL.tEvnevanSharpAdd(doc, "s1", 2));
            Assert.Equal(1, LTAnalysisDAL.tEvnevanSharpUpdateData(doc, "data", "s1"));
            DataRow sharp = LTAnalysisDAL.tEvnevanSharpSelect(doc).Rows[0];
            Assert.Equal("data", sharp["Data1"]);
            doc.Close(false);
        }

        [Fact]
        public void ChangeEncrypt_FailsCleanly_WithoutEncryptionInSQLite()
        {
            var doc = Documents.NewLT();
            int root = AddNode(doc, 0, 1, "kept");
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => doc.ChangeEncrypt("", "secret"));
            // RemoveEncrypt fails the same way as ChangeEncrypt, and the document stays intact
            // after both.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => doc.RemoveEncrypt(""));
            Assert.True(doc.TestIsReadDBOK());
            Assert.Equal("kept", Node(doc, root)["Topic"]);
            doc.Close(false);
        }
    }
}
