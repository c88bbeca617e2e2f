using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using DevExpress.XtraEditors;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.MyType.TreeExcel;
using Xunit;

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>The document control's jobs, from the host's start on a document with several rows.</summary>
    public class JobTests
    {
        [Fact]
        public void Load_ShowsTheRecycleBin_AndAnEditedTopicIsSaved()
        {
            Ui.Run(() =>
            {
                // withRows false starts a document with no rows of its own, so the recycle bin is
                // the only top-level topic.
                Host host = new Host(withRows: false);
                Assert.Equal(new[] { "回收站" }, host.TopicsUnder(null));
                // The menu leaves the new row focused, and the next line relies on that to find
                // it.
                host.RowMenu(host.Node("回收站"), "新增 Enter");
                TreeListNode added = host.Tree.FocusedNode;
                host.Edit(added, "Topic", "第一行");
                // A row added from the recycle bin's menu is saved at parent 0, the top level, not
                // inside the bin.
                Assert.Equal(new[] { "第一行" }, host.SavedTopicsUnder(0));
                // Reopening reads the document back, so the assertion after it checks what was
                // saved, not only what the tree holds.
                host.Reopen();
                Assert.Equal(new[] { "第一行", "回收站" }, host.TopicsUnder(null));
            });
        }

        [Fact]
        public void PlainCell_ClickedWhenFocused_IsTypedIntoAndSaved()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The first click only focuses the cell.
                host.Click(host.Node("行1"), "ColC");
                host.Click(host.Node("行1"), "ColC"); // a click on the focused cell opens its editor
                // Enter closes the open editor and writes its text to the cell.
                host.Tree.ActiveEditor.Text = "12.5";
                host.Key(Keys.Enter);
                host.Reopen();
                Assert.Equal("12.5", host.Node("行1").GetDisplayText("ColC").Trim());
            });
        }

        [Fact]
        public void EnterInTheTree_ReachesTheControlThroughTheForm_AndAddsARow()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The form is activated and the tree focused so that the key goes through the form
                // before it reaches the control.
                host.Form.Activate();
                host.Tree.Focus();
                host.Tree.FocusedNode = host.Node("行1");
                // The first Enter adds a row after 行1 and opens its editor; the second Enter saves
                // the typed topic.
                host.Key(Keys.Enter);
                host.Tree.ActiveEditor.Text = "新";
                host.Key(Keys.Enter);
                Assert.Equal(new[] { "行0", "行1", "新", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
            });
        }

        [Fact]
        public void Menu_AddsRowsBeforeAndAsChild()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The new row goes before 行1 and is left focused, so Edit names it.
                host.RowMenu(host.Node("行1"), "新增(在前面插入)");
                host.Edit(host.Tree.FocusedNode, "Topic", "前");
                host.RowMenu(host.Node("行1"), "新增子行");
                host.Edit(host.Tree.FocusedNode, "Topic", "子");
                // Adding 子 as a child of 行1 leaves the sibling order unchanged.
                Assert.Equal(new[] { "行0", "前", "行1", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
                Assert.Equal(new[] { "子" }, host.SavedTopicsUnder(host.RID(host.Node("行1"))));
            });
        }

        [Fact]
        public void Menu_BatchAddsChildRows()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The batch dialog is modal, so it is filled in and saved through WithDialogs.
                Ui.WithDialogs(() => host.RowMenu(host.Node("行2"), "批量新增行"), form =>
                {
                    // three typed lines: Enter ends a line with the platform's new line ("\n" under Mono)
                    Ui.Field<Control>(form, "memoEdit1").Text = string.Join(Environment.NewLine, "甲", "乙", "丙");
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // The lines become child rows of 行2 in the order they were typed.
                Assert.Equal(new[] { "甲", "乙", "丙" }, host.SavedTopicsUnder(host.RID(host.Node("行2"))));

                // the first line marked a level deeper than the next ones: those keep their whole text
                Ui.WithDialogs(() => host.RowMenu(host.Node("行1"), "批量新增行"), form =>
                {
                    Ui.Field<Control>(form, "memoEdit1").Text = string.Join(Environment.NewLine, "--丁", "戊", "己");
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // The dashes are dropped from the first line, and all three rows land on one level
                // under 行1.
                Assert.Equal(new[] { "丁", "戊", "己" }, host.SavedTopicsUnder(host.RID(host.Node("行1"))));
            });
        }

        [Fact]
        public void Menu_DeletesToTheRecycleBin_ThenEmptiesIt()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The RID is read before the delete, as it is needed after the row has left the
                // tree.
                int rid = host.RID(host.Node("行0"));
                // WithDialogs answers the confirmation the delete shows.
                Ui.WithDialogs(() => host.RowMenu(host.Node("行0"), "删除"));
                Assert.Equal(new[] { "行1", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
                // A deleted row moves out of its parent and under the recycle bin.
                Assert.Equal(new[] { "行0" }, host.TopicsUnder(host.Node("回收站")));
                Ui.WithDialogs(() => host.RowMenu(host.Node("回收站"), "清空回收站"));
                Assert.Empty(host.TopicsUnder(host.Node("回收站")));
                // Emptying the bin removes the row from storage as well as from the tree.
                Assert.Equal(0, LTAnalysisDAL.tTreeDocumentSelectWithRID(host.Manager, rid).Rows.Count);
            });
        }

        [Fact]
        public void Menu_MovesRowsUpDownTopAndBottom()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.RowMenu(host.Node("行2"), "上移");
                Assert.Equal(new[] { "行0", "行2", "行1" }, host.TopicsUnder(host.Parent));
                host.RowMenu(host.Node("行0"), "下移到底");
                Assert.Equal(new[] { "行2", "行1", "行0" }, host.TopicsUnder(host.Parent));
                // Worked order: after 下移到底 it is 行2, 行1, 行0; 上移到顶 gives 行0, 行2, 行1; 下移 on 行2 then
                // gives 行0, 行1, 行2.
                host.RowMenu(host.Node("行0"), "上移到顶");
                host.RowMenu(host.Node("行2"), "下移");
                Assert.Equal(new[] { "行0", "行1", "行2" }, host.TopicsUnder(host.Parent));
                host.Reopen();
                // After reopening, the parent is looked up again by its topic 合计.
                Assert.Equal(new[] { "行0", "行1", "行2" }, host.TopicsUnder(host.Node("合计")));
            });
        }

        [Fact]
        public void Menu_ChangesLevels()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // 下降一级 makes 行1 a child of the row above it, 行0.
                host.RowMenu(host.Node("行1"), "下降一级");
                Assert.Equal(new[] { "行1" }, host.SavedTopicsUnder(host.RID(host.Node("行0"))));
                host.RowMenu(host.Node("行1"), "上升一级");
                Assert.Equal(new[] { "行0", "行1", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
                // 上升到顶 takes 行2 out of 合计 and places it after 合计 at the root.
                host.RowMenu(host.Node("行2"), "上升到顶");
                Assert.Equal(new[] { "合计", "行2" }, host.SavedTopicsUnder(host.RootID));
            });
        }

        [Fact]
        public void Menu_CopiesAndCutsRowsWithinTheDocument()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.RowMenu(host.Node("行0"), "复制");
                // A copy leaves 行0 in place and adds a second 行0 under 行2.
                host.RowMenu(host.Node("行2"), "粘贴 为子行");
                Assert.Equal(new[] { "行0" }, host.SavedTopicsUnder(host.RID(host.Node("行2"))));
                host.RowMenu(host.Node("行1"), "剪切");
                // A cut row pasted as a child of the parent moves to the end, giving 行0, 行2, 行1.
                host.RowMenu(host.Parent, "粘贴 为子行");
                Assert.Equal(new[] { "行0", "行2", "行1" }, host.SavedTopicsUnder(host.RID(host.Parent)));
            });
        }

        [Fact]
        public void Menu_CollapsesExpandsAndRefreshes()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.RowMenu(host.Parent, "全部收缩");
                Assert.False(host.Parent.Expanded);
                host.RowMenu(host.Parent, "全部展开");
                Assert.True(host.Parent.Expanded);
                // Refresh asks for confirmation. The prompt is answered OK, and the rows are
                // reloaded under 合计.
                var prompts = Ui.WithDialogs(() => host.CellMenu(host.Node("行0"), "Topic", "刷新"));
                Assert.Equal(new[] { "确定要刷新文档吗？" }, prompts);
                Assert.Equal(new[] { "行0", "行1", "行2" }, host.TopicsUnder(host.Node("合计")));
            });
        }

        [Fact]
        public void ColumnCaptionAndWidth_AreSavedAndRestored()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // the caption of a column never resized or moved
                var prompts = Ui.WithDialogs(() => host.CellMenu(host.Node("行0"), "ColA", "修改列标题"), form =>
                {
                    Ui.Field<Control>(form, "txtNewCaption").Text = "数量";
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // Renaming a column shows no prompt.
                Assert.Empty(prompts);
                Assert.Equal("数量", host.Column("ColA").Caption);
                Ui.WithDialogs(() => host.CellMenu(host.Node("行0"), "ColA", "修改列宽"), form =>
                {
                    Ui.Field<Control>(form, "txtWidth").Text = "123";
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // Both the caption and the width must come back after reopening, so both were
                // saved.
                host.Reopen();
                Assert.Equal("数量", host.Column("ColA").Caption);
                Assert.Equal(123, host.Column("ColA").Width);
            });
        }

        [Fact]
        public void CellInput_FullSettings_AreSavedAndShownOverTheColumn()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                var prompts = Ui.WithDialogs(() => host.CellMenu(host.Node("行1"), "ColA", "单元格输入组件"), form =>
                {
                    // The same control type number is read back from storage below.
                    Ui.Field<RadioGroup>(form, "rgControlType").EditValue = 101;
                    Ui.Field<Button>(form, "cmdOK").PerformClick();
                });
                Assert.Equal(new[] { "确定要保存吗？" }, prompts);
                // The saved setting is found by the column's absolute index, the index it was
                // stored with.
                System.Data.DataRow saved = LTAnalysisDAL.tCellControlSelect(host.Manager, host.RootID).Rows.Cast<System.Data.DataRow>()
                    .Single(r => Convert.ToInt32(r["ColumnIndex"]) == host.Column("ColA").AbsoluteIndex);
                Assert.Equal(101, Convert.ToInt32(saved["ControlType"]));
                host.Reopen();
                // The tree is expanded, waited on and repainted before cell bounds are read,
                // because the check box is found by its position.
                host.RowMenu(host.Node("合计"), "全部展开");
                Host.Wait(300);
                host.Tree.Refresh();
                // the reopened document's engine shows a check box in column A of the row; checking it writes the cell
                Rectangle cell = host.Tree.GetCellBounds(host.Node("行1"), host.Column("ColA"));
                // Tree.Top is added because cell bounds are relative to the tree, while the check
                // boxes are children of the document control.
                UCCheckEdit check = host.Document.Controls.OfType<UCCheckEdit>().First(c => c.Visible && c.Top == cell.Top + host.Tree.Top);
                Ui.Click(Ui.Field<CheckEdit>(check, "checkEdit1"));
                Host.Wait(100);
                host.Reopen();
                // After reopening, the checked cell shows 1.
                Assert.Equal("1", host.Node("行1").GetDisplayText("ColA").Trim());
            });
        }

        [Fact]
        public void CellInput_QuickSettings_AreSavedAndShownOverTheCell()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.CellMenu(host.Node("行1"), "ColB", "单个单元格输入组件");
                // The form opens without blocking the call, so it is taken from the open forms
                // instead of answered through WithDialogs.
                frmFastCellControl form = Application.OpenForms.OfType<frmFastCellControl>().Single();
                // Two memo lines are saved as two items joined with ';', as asserted below.
                Ui.Field<MemoEdit>(form, "memoEdit1").Text = "甲\r\n乙";
                var prompts = Ui.WithDialogs(() => Ui.Click(Ui.Field<Control>(form, "cmdOK")));
                Assert.Equal(new[] { "确定要保存吗？" }, prompts);
                System.Data.DataRow saved = LTAnalysisDAL.tCellControlSelectOne(host.Manager, host.RID(host.Node("行1")), host.Column("ColB").AbsoluteIndex, 2, host.RootID).Rows[0];
                Assert.Equal("甲;乙", saved["ItemContent"]);
                RadioGroup group = host.Show<RadioGroup>(host.Node("行1"), "ColB");
                // Each saved item becomes one radio button over the cell.
                Assert.Equal(2, group.Properties.Items.Count);
            });
        }

        [Fact]
        public void Menu_SetsTheDefaultColumnOrderOfNewTrees_InAFlowChart()
        {
            Ui.Run(() =>
            {
                Host host = new Host(rootID: 7);
                host.Document.DocumentType = DocumentTypeEnum.FlowChart;
                // Column B is moved to visible index 3, the value the new tree must start with.
                host.Column("ColB").VisibleIndex = 3;
                Host.Wait(100);
                var prompts = Ui.WithDialogs(() => host.CellMenu(host.Node("行0"), "ColA", "设置为默认列顺序"));
                // Only the start of the prompt is compared, as it may carry more text after the
                // question.
                Assert.StartsWith("确定要将当前列的顺序设置为默认列顺序吗？", Assert.Single(prompts));
                // a new tree (root 5) starts with the columns in the default order
                System.Data.DataRow colB = LTAnalysisDAL.tTreeColumnConfigSelect(host.Manager, 5).Rows.Cast<System.Data.DataRow>().Single(r => r["FieldName"].ToString() == "ColB");
                Assert.Equal(3, Convert.ToInt32(colB["VisibleIndex"]));
            });
        }

        [Fact]
        public void MovingWithNoRowSelected_IsRefused()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // With no selected row, the move is refused with a message and the saved order
                // stays the same.
                host.Tree.ClearSelection();
                var prompts = Ui.WithDialogs(() => host.Document.cmdMoveUp_Click(null, EventArgs.Empty));
                Assert.Equal(new[] { "请选择行后重试。" }, prompts);
                Assert.Equal(new[] { "行0", "行1", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
            });
        }

        [Fact]
        public void Tools_GenerateWeeksAndYearMonthDayRows()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                Ui.WithDialogs(() => host.RowMenu(host.Node("行0"), "按日期生成周数"), form =>
                {
                    Ui.Field<Control>(form, "dateStart").Text = new DateTime(2024, 1, 1).ToString();
                    Ui.Field<Control>(form, "dateEnd").Text = new DateTime(2024, 1, 31).ToString();
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // January 2024 gives at least one week row under 行0.
                Assert.NotEmpty(host.SavedTopicsUnder(host.RID(host.Node("行0"))));
                Ui.WithDialogs(() => host.RowMenu(host.Node("行1"), "生成年-月-日"), form =>
                {
                    Ui.Field<ComboBoxEdit>(form, "comboBoxEdit1").EditValue = 2024;
                    Ui.Field<Button>(form, "cmdSave").PerformClick();
                });
                // One year row is made under 行1, with twelve month rows under it.
                TreeListNode year = host.Node("行1").Nodes.Single();
                Assert.Equal(12, host.SavedTopicsUnder(host.RID(year)).Count);
                Assert.True(host.Form.Enabled);   // the dialog ended by hiding itself: the host answers again
            });
        }

        [Fact]
        public void Export_WritesTheShownRowsToAnExcelFile()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                string file = System.IO.Path.Combine(host.Manager.DecsFilePath, "out.xlsx");
                // ExportToCore writes straight to the given path, with no file dialog.
                host.Document.ExportToCore(file, "xlsx");
                using (var book = new ClosedXML.Excel.XLWorkbook(file))
                {
                    var texts = book.Worksheet(1).CellsUsed().Select(c => c.GetString().Trim()).ToList();
                    Assert.Contains("行1", texts);
                }
            });
        }

        [Fact]
        public void RowFilter_IsShownAndKeptInTheDocument()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The handler is called directly with a checked editor as sender.
                host.Document.chkRowFilter_CheckedChanged(new CheckEdit { Checked = true }, EventArgs.Empty);
                Assert.True(host.Tree.OptionsView.ShowAutoFilterRow);
                host.Reopen();
                Assert.True(host.Config.IsUseRowFilter);
            });
        }

        [Fact]
        public void Toolbar_AddsMovesAndDeletesRows()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Tree.FocusedNode = host.Node("行2");
                host.Document.cmdMoveUp_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { "行0", "行2", "行1" }, host.SavedTopicsUnder(host.RID(host.Parent)));
                host.Tree.FocusedNode = host.Node("行0");
                // The delete's confirmation is answered OK.
                Ui.WithDialogs(() => host.Document.cmdDeleteNode_Click(null, EventArgs.Empty));
                Assert.Equal(new[] { "行2", "行1" }, host.SavedTopicsUnder(host.RID(host.Parent)));
            });
        }

        [Fact]
        public void Search_ShowsTheMatchingRows_AndCancelShowsAll()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The search text is given through the document's mtxtSearch field before the
                // handler runs.
                host.Document.mtxtSearch = new TextEdit { Text = "行1" };
                host.Document.cmdFilterFind_Click();
                Host.Wait(100);
                // Visibility of 行0, 行1 and 行2 in order: only the match stays shown.
                Assert.Equal(new[] { false, true, false }, host.Children.Select(c => c.Visible));
                host.Document.cmdCancelFilter_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { true, true, true }, host.Children.Select(c => c.Visible));
            });
        }

        [Fact]
        public void Search_EnterInTheSearchBox_ShowsTheMatchingRows()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Document.mtxtSearch = new TextEdit { Text = "行2" };
                host.Document.txtSearch_KeyDown(host.Document.mtxtSearch, new KeyEventArgs(Keys.Enter));
                Host.Wait(100);
                Assert.Equal(new[] { false, false, true }, host.Children.Select(c => c.Visible));
                // The Enter key also puts the text into the tree's find filter.
                Assert.Equal("行2", host.Tree.FindFilterText);
            });
        }

        [Fact]
        public void History_GoesBackToThePreviousRow()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Document.cmdGotoLeft = new RibbonMenuButton();
                host.Document.cmdGotoRight = new RibbonMenuButton();
                foreach (string topic in new[] { "行0", "行1", "行2" })
                {
                    host.Tree.FocusedNode = host.Node(topic);
                    // Each focus change is given time to be recorded before the next one, so the
                    // history holds all three.
                    Host.Wait(100);
                }
                host.Document.cmdGotoLeft_Click(null, EventArgs.Empty);
                Assert.IsType<DateTime>(host.Node("行1").Tag); // the row gone to is made visible and marked
                Assert.Null(host.Node("行0").Tag);
            });
        }

        [Fact]
        public void Shortcuts_MoveAndChangeLevels()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Form.Activate();
                host.Tree.Focus();
                host.Tree.FocusedNode = host.Node("行0");
                // Ctrl+Down moves 行0 one place down, giving 行1, 行0, 行2.
                host.Key(Keys.Control | Keys.Down);
                Assert.Equal(new[] { "行1", "行0", "行2" }, host.SavedTopicsUnder(host.RID(host.Parent)));
                host.Tree.FocusedNode = host.Node("行0");
                // Ctrl+Right makes 行0 a child of the row now above it, 行1.
                host.Key(Keys.Control | Keys.Right);
                Assert.Equal(new[] { "行0" }, host.SavedTopicsUnder(host.RID(host.Node("行1"))));
            });
        }

        [Fact]
        public void Tools_GenerateTheYearPlanByWeeks()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                Ui.WithDialogs(() => host.RowMenu(host.Node("行2"), "按周生成年度计划"), form =>
                {
                    Ui.Field<ComboBoxEdit>(form, "comboBoxEdit1").EditValue = 2024;
                    Ui.Field<Button>(form, "cmdOK").PerformClick();
                });
                Assert.NotEmpty(host.SavedTopicsUnder(host.RID(host.Node("行2"))));
            });
        }

        [Fact]
        public void PasteFromAnotherDocument_IsRefusedWithoutVip()
        {
            Ui.Run(() =>
            {
                Host source = new Host();
                source.RowMenu(source.Node("行0"), "复制");
                // The source is closed before the target opens; the copied row must come from
                // outside the target document.
                source.Close();
                Host target = new Host();
                target.Form.Activate();
                target.Tree.Focus(); // the tree checks the clipboard when it gets the focus
                Host.Wait(100);
                var prompts = Ui.WithDialogs(() => target.RowMenu(target.Node("行2"), "粘贴 为子行"));
                Assert.Equal(new[] { "文档间复制功能，需要升级到VIP会员版才能使用。" }, prompts);
                // The refusal leaves 行2 without children.
                Assert.Empty(target.SavedTopicsUnder(target.RID(target.Node("行2"))));
            });
        }
    }
}
