using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.MyType.TreeExcel;
using Xunit;

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>The dialogs open, take input and return it; empty input is refused with the form's prompt.</summary>
    public class DialogTests
    {
        /// <summary>
        /// The click goes through the button, so the form's checks and prompts run as they do for a
        /// user.
        /// </summary>
        private static void ClickOK(Form form, string button) => Ui.Click(Ui.Field<Control>(form, button));

        [Fact]
        public void YearPlan_ReturnsTheChosenYearAndFirstWeek()
        {
            Ui.Run(() =>
            {
                frmYearPlan frm = new frmYearPlan();
                Ui.WithDialogs(() => frm.ShowDialog(), form =>
                {
                    // The expected year below is next year, so index 3 of the list must be that
                    // year.
                    Ui.Field<ComboBoxEdit>(form, "comboBoxEdit1").SelectedIndex = 3;
                    // The radio group's values are bytes. The value 3 is the one expected to give
                    // FirstWeekTypeEnum.全周.
                    Ui.Field<RadioGroup>(form, "radioGroup4").EditValue = (byte)3;
                    Ui.Field<CheckBox>(form, "checkBox1").Checked = false;
                    ClickOK(form, "cmdOK");
                });
                // These values are read after ShowDialog returns. mIsCancel false shows that OK
                // was taken.
                Assert.Equal(DateTime.Now.Year + 1, frm.SelectedYear);
                Assert.False(frm.mIsCancel);
                Assert.Equal((int)FirstWeekTypeEnum.全周, frm.mFirstWeekType);
                Assert.False(frm.mIsUseMonth);
            });
        }

        /// <summary>
        /// The record uses the same keys as the read-back below: NodeRID 1, NodeType 2, and 7,
        /// which is also the root the dialog is given.
        /// </summary>
        private static CellControlEntity Formula(int column) => new CellControlEntity
        {
            NodeRID = 1, ColumnIndex = (byte)column, NodeType = 2, ShowType = 1, ControlType = 108, BaseControlType = 108,
            ItemContent = "{\"CalcType\":1}", D1 = 7, S1 = "", ControlName = "树结构公式", Memo255 = "",
            Column1Name = "", Column1Value = "", Column2Name = "", Column2Value = "",
        };

        [Fact]
        public void CopyColumnFormula_CopiesTheFormulaToTheTargetColumn()
        {
            DecsDocFileManager document = Solrerex.Foundation.Tests.Documents.NewLT();
            // The source formula must be in the document before the dialog reads it.
            LTAnalysisDAL.tCellControlAdd(document, Formula(6));
            Ui.Run(() =>
            {
                Host host = new Host(document);
                frmCopyColumnFormula frm = new frmCopyColumnFormula { mDecsDocFileManager = document, mUCDecsDocument = host.Document, TreeExcelRootID = 7 };
                frm.FolderColumns = host.Tree.Columns;
                frm.SetTreeListColumn(host.Column("ColA"));
                // The target is column 8, the column the read-back queries.
                Ui.Field<UCColumnForCellControl>(frm, "UCColumnForCellControl2").AbsoluteIndex = 8;
                frm.Show();
                var prompts = Ui.WithDialogs(() => ClickOK(frm, "cmdSave"));
                Assert.Equal(2, prompts.Count); // confirm, then the warning that the target's formulas are replaced
            });
            DataTable copied = LTAnalysisDAL.tCellControlSelectOne(document, 1, 8, 2, 7);
            // The copy is stored as Brotli-compressed Base64 text, although the source record was
            // given plain JSON, so it is decompressed before comparing.
            Assert.Equal("{\"CalcType\":1}", Solrerex.EvneVan.Utility.Zip.BrotliDecompress_Unicode(copied.Rows[0]["ItemContent"].ToString()));
            document.Close(false);
        }

        [Fact]
        public void CopyColumnFormula_WithoutColumns_IsRefused()
        {
            Ui.Run(() =>
            {
                // With no document or columns set, saving must stop at the prompt and leave the
                // form open.
                frmCopyColumnFormula frm = new frmCopyColumnFormula();
                frm.Show();
                var prompts = Ui.WithDialogs(() => ClickOK(frm, "cmdSave"));
                Assert.Equal(new[] { "请选取要从哪个列复制到哪个列后重试" }, prompts);
                Assert.True(frm.Visible);
            });
        }

        private static frmFastCellControl FastCellControl(Host host, DecsDocFileManager document)
        {
            frmFastCellControl frm = new frmFastCellControl { mDecsDocFileManager = document, mUCDecsDocument = host.Document, TreeExcelRootID = 7 };
            frm.FolderColumns = host.Tree.Columns;
            // Both fast-cell tests work on ColB of the first child row.
            frm.SetCell(host.Children[0], host.Column("ColB"), 2);
            frm.Show();
            return frm;
        }

        [Fact]
        public void FastCellControl_SavesTheRadioItemsOfTheCell()
        {
            DecsDocFileManager document = Solrerex.Foundation.Tests.Documents.NewLT();
            Ui.Run(() =>
            {
                Host host = new Host(document);
                frmFastCellControl frm = FastCellControl(host, document);
                // One item per line. The save must join them with ";" as ControlType 103.
                Ui.Field<MemoEdit>(frm, "memoEdit1").Text = "甲\r\n乙\r\n丙";
                var prompts = Ui.WithDialogs(() => ClickOK(frm, "cmdOK"));
                Assert.Equal(new[] { "确定要保存吗？" }, prompts);
            });
            DataRow saved = LTAnalysisDAL.tCellControlSelectOne(document, 2, 7, 2, 7).Rows[0];
            Assert.Equal(103, Convert.ToInt32(saved["ControlType"]));
            Assert.Equal("甲;乙;丙", saved["ItemContent"]);
            document.Close(false);
        }

        [Fact]
        public void FastCellControl_WithOneItem_IsRefused()
        {
            DecsDocFileManager document = Solrerex.Foundation.Tests.Documents.NewLT();
            Ui.Run(() =>
            {
                Host host = new Host(document);
                frmFastCellControl frm = FastCellControl(host, document);
                // A single item is refused like no items, and nothing is written, as the zero-row
                // check shows.
                Ui.Field<MemoEdit>(frm, "memoEdit1").Text = "甲";
                var prompts = Ui.WithDialogs(() => ClickOK(frm, "cmdOK"));
                Assert.Equal(new[] { "请输入选项后重试" }, prompts);
            });
            Assert.Equal(0, LTAnalysisDAL.tCellControlSelectOne(document, 2, 7, 2, 7).Rows.Count);
            document.Close(false);
        }
    }
}
