using System.Linq;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    [Collection("UI")]
    public class TreeDocumentTests
    {
        [Fact]
        public void LoadShowsTheTreeAndAddedRowsAreKeptInTheDocument()
        {
            // The log is read first and compared at the end, so loading, adding and reopening must
            // log no errors.
            string log = Host.ErrorLog();
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                // A new document already holds the "回收站" row, and it stays last.
                Assert.Equal("回收站", host.Topics().Last());
                host.Click("mnuAddWithAfter_Click");
                host.TypeTopic("first");
                host.Click("mnuAddWithAfter_Click");
                host.TypeTopic("second");
                // Focusing "first" makes the sub-node go under it.
                host.TreeList.FocusedNode = host.Node("first");
                host.Click("mnuAddSubNode_Click");
                host.TypeTopic("child");
                Assert.Equal(new[] { "first", "second", "回收站" }, host.Topics());
            }
            // Reopening the file shows that the rows and their parent links were written to the
            // document.
            using (var host = new TreeHost(file))
            {
                Assert.Equal(new[] { "first", "second", "回收站" }, host.Topics());
                Assert.Equal(new[] { "child" }, host.Topics(host.Node("first").Nodes));
            }
            Assert.Equal(log, Host.ErrorLog());
        }

        [Fact]
        public void SelectingARowShowsItsWorkbookAndPaneEditsAreSavedWithTheRow()
        {
            using (var host = new TreeHost())
            {
                host.AddRows("first", "second");
                var sheet = host.Excel.spreadsheetControl1;
                host.TreeList.FocusedNode = host.Node("first");
                Host.Pump();
                // Text typed while "first" is focused stays with that row. Switching to "second"
                // shows that row's own workbook, and switching back brings the text back.
                sheet.ActiveWorksheet.Cells["A1"].Value = "of first";
                host.TreeList.FocusedNode = host.Node("second");
                Host.Pump();
                Assert.NotEqual("of first", sheet.ActiveWorksheet.Cells["A1"].Value.ToString());
                host.TreeList.FocusedNode = host.Node("first");
                Host.Pump();
                Assert.Equal("of first", sheet.ActiveWorksheet.Cells["A1"].Value.ToString());
            }
        }

        [Fact]
        public void TheShownWorkbookIsSavedWhenTheWindowCloses()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("first");
                host.Select("first");
                // Nothing is saved explicitly: disposing the host closes the window, and closing
                // must save the shown workbook.
                host.Excel.spreadsheetControl1.ActiveWorksheet.Cells["A1"].Value = "typed last";
            }
            using (var host = new TreeHost(file))
            {
                host.Select("first");
                Assert.Equal("typed last", host.Excel.spreadsheetControl1.ActiveWorksheet.Cells["A1"].Value.ToString());
            }
        }

        [Fact]
        public void TheRowContextMenuInsertsBeforeTheRowClicked()
        {
            using (var host = new TreeHost())
            {
                host.AddRows("a", "b");
                DevExpress.XtraTreeList.Menu.TreeListMenu shown = null;
                // The menu is captured from PopupMenuShowing so its items can be clicked without a
                // mouse.
                host.TreeList.PopupMenuShowing += (s, e) => shown = e.Menu;
                var cell = host.TreeList.GetCellBounds(host.Node("b"), host.TreeList.Columns["Topic"]);
                // The point is 5 pixels inside row "b", so the menu belongs to that row.
                host.TreeList.GetType().GetMethod("ShowPopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(host.TreeList, new object[] { new System.Drawing.Point(cell.X + 5, cell.Y + 5) });
                // Clicking goes through the item's tool-strip counterpart. The row typed next
                // lands just before "b".
                var item = shown.Items.First(i => i.Caption == "新增(在前面插入)");
                ((System.Windows.Forms.ToolStripItem)item.GetType().GetMethod("CreateToolStripItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(item, null)).PerformClick();
                host.TypeTopic("a0");
                Assert.Equal(new[] { "a", "a0", "b", "回收站" }, host.Topics());
            }
        }

        [Fact]
        public void DeletedRowsGoToTheRecycleBinWhichCanBeEmptied()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("keep", "drop");
                host.TreeList.FocusedNode = host.Node("drop");
                // Deleting asks for confirmation, which is answered OK. The row then moves under
                // "回收站" instead of disappearing.
                Prompts.Answer(() => host.Click("mnuDeleteNode_Click"), true);
                Assert.Equal(new[] { "keep", "回收站" }, host.Topics());
                Assert.Equal(new[] { "drop" }, host.Topics(host.Node("回收站").Nodes));
            }
            using (var host = new TreeHost(file))
            {
                Assert.Equal(new[] { "drop" }, host.Topics(host.Node("回收站").Nodes));
                // Emptying also asks and is answered OK. The third opening shows that the bin
                // stayed empty.
                Prompts.Answer(() => host.Click("mnuClearGarbage_Click"), true);
                Assert.Empty(host.Node("回收站").Nodes.Cast<object>());
            }
            using (var host = new TreeHost(file))
            {
                Assert.Empty(host.Node("回收站").Nodes.Cast<object>());
            }
        }

        [Fact]
        public void RowsMoveUpDownAndChangeLevelInTheDocument()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("a", "b", "c");
                host.Select("c");
                // Moving c up gives a, c, b. Moving a down then gives c, a, b, and moving b one
                // level down makes it the child of the row above it, "a".
                host.Click("mnuMoveUp_Click");
                Assert.Equal(new[] { "a", "c", "b", "回收站" }, host.Topics());
                host.Select("a");
                host.Click("mnuMoveDown_Click");
                Assert.Equal(new[] { "c", "a", "b", "回收站" }, host.Topics());
                host.Select("b");
                host.Click("mnuDownLevel_Click");
                Assert.Equal(new[] { "b" }, host.Topics(host.Node("a").Nodes));
            }
            using (var host = new TreeHost(file))
            {
                Assert.Equal(new[] { "c", "a", "回收站" }, host.Topics());
                Assert.Equal(new[] { "b" }, host.Topics(host.Node("a").Nodes));
                host.Select("b");
                // Moving one level up puts "b" right after its former parent.
                host.Click("mnuUpLevel_Click");
                Assert.Equal(new[] { "c", "a", "b", "回收站" }, host.Topics());
            }
        }

        [Fact]
        public void CopiedRowsArePastedWithTheirChildrenAlsoIntoAnotherDocument()
        {
            string file;
            using (var host = new TreeHost())
            {
                host.AddRows("a", "b");
                host.Select("a");
                host.Click("mnuAddSubNode_Click");
                host.TypeTopic("a1");
                host.Select("a");
                host.Click("mnuCopy_Click");
                host.Select("b");
                host.Click("mnuPaste_Click");
                // Paste puts the copied row, together with its children, as the first child of the
                // selected row.
                var pasted = host.Node("b").Nodes[0];
                Assert.Equal("a", pasted["Topic"].ToString().Trim());
                Assert.Equal(new[] { "a1" }, host.Topics(pasted.Nodes));
            }
            // The copy made in the first host is pasted into a second, new document. The third
            // host reopens that document to check the paste was stored.
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("x");
                host.Select("x");
                host.Click("mnuPaste_Click");
            }
            using (var host = new TreeHost(file))
            {
                var pasted = host.Node("x").Nodes[0];
                Assert.Equal("a", pasted["Topic"].ToString().Trim());
                Assert.Equal(new[] { "a1" }, host.Topics(pasted.Nodes));
            }
        }

        [Fact]
        public void CutRowsMoveUnderTheRowTheyArePastedOn()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("a", "b");
                host.Select("a");
                // Cut and paste moves "a" under "b", and it leaves the top level rather than
                // staying as a copy.
                host.Click("mnuCut_Click");
                host.Select("b");
                host.Click("mnuPaste_Click");
                Assert.Equal(new[] { "b", "回收站" }, host.Topics());
            }
            using (var host = new TreeHost(file))
            {
                Assert.Equal(new[] { "b", "回收站" }, host.Topics());
                Assert.Equal(new[] { "a" }, host.Topics(host.Node("b").Nodes));
            }
        }

        [Fact]
        public void SearchShowsTheMatchingRowsUntilCancelled()
        {
            using (var host = new TreeHost())
            {
                host.AddRows("apple", "banana");
                host.Search.Text = "apple";
                // The search runs on Enter, so OnKeyDown is invoked with Keys.Enter.
                host.Search.GetType().GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(host.Search, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter) });
                Host.Pump();
                Assert.True(host.Node("apple").Visible);
                Assert.False(host.Node("banana").Visible);
                // Cancelling the filter shows every row again.
                host.Click("cmdCancelFilter_Click");
                Assert.True(host.Node("banana").Visible);
            }
        }

        [Fact]
        public void KeyboardShortcutsAddAndMoveRows()
        {
            using (var host = new TreeHost())
            {
                host.AddRows("a", "b");
                host.Select("b");
                host.TreeList.Focus();
                // Shift+F4 on "b" moves it above "a". Enter then adds a row after the focused row,
                // which is still "b".
                host.Tree.frmTree_KeyDown(host.Tree, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Shift));
                Host.Pump();
                Assert.Equal(new[] { "b", "a", "回收站" }, host.Topics());
                host.TreeList.Focus();
                host.Tree.frmTree_KeyDown(host.Tree, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter));
                host.TypeTopic("c");
                Assert.Equal(new[] { "b", "c", "a", "回收站" }, host.Topics());
            }
        }

        [Fact]
        public void ColumnWidthOrderAndCaptionAreSavedAndRestored()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                var colB = host.TreeList.Columns["ColB"];
                // The width 155, visible index 3 and new caption must all come back after
                // reopening. Pump lets the layout change run before the caption dialog opens.
                colB.Width = 155;
                colB.VisibleIndex = 3;
                Host.Pump();
                host.TreeList.FocusedColumn = colB;
                Prompts.Fill<frmColumnCaption>(() => host.Click("mnuChangeColumnCaption_Click"), form =>
                {
                    Host.Field<DevExpress.XtraEditors.TextEdit>(form, "txtNewCaption").Text = "Price";
                    // The dialog's save handler is invoked directly instead of clicking a button.
                    form.GetType().GetMethod("cmdSave_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, System.EventArgs.Empty });
                });
                Assert.Equal("Price", colB.Caption);
            }
            using (var host = new TreeHost(file))
            {
                var colB = host.TreeList.Columns["ColB"];
                Assert.Equal(155, colB.Width);
                Assert.Equal(3, colB.VisibleIndex);
                Assert.Equal("Price", colB.Caption);
            }
        }

        [Fact]
        public void CellInputControlShowsOverItsCellsAndAppearanceIsSetThroughTheirDialogs()
        {
            string file;
            using (var host = new TreeHost())
            {
                file = host.DocumentFile;
                host.AddRows("a");
                host.Select("a");
                host.TreeList.FocusedColumn = host.TreeList.Columns["ColA"];
                Prompts.Fill<frmCellControl>(() => host.Click("mnuShowCellControl_Click"), form =>
                {
                    // The first range and the first control type are picked, which here makes a
                    // check control for column ColA.
                    form.cboRange.SelectedIndex = 0;
                    form.cboControlType.SelectedIndex = 0;
                    form.cmdOK.PerformClick();
                });
                int column = host.TreeList.Columns["ColA"].AbsoluteIndex;
                // A positive RID shows that the control setting was stored for that column.
                Assert.True(LTAnalysisDAL.tCellControlGetRID(host.Document, 0, column, 0, 0) > 0);
                host.TreeList.Refresh();
                host.WaitTimers();
                var check = host.Tree.Controls.OfType<Solrerex.MyType.TreeExcel.UCCheckEdit>().First(c => c.Visible);
                var box = Host.Field<DevExpress.XtraEditors.CheckEdit>(check, "checkEdit1");
                // OnClick toggles the box as a mouse click would, and a checked box writes "1"
                // into the row's ColA.
                box.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(box, new object[] { System.EventArgs.Empty });
                Assert.Equal("1", host.Node("a")["ColA"]);

                host.Click("mnuShowTreeConfig_Click");
                var config = host.OpenForm<frmTreeConfig>();
                // The row height 40 and font size 14 are typed as text. They must reach the tree
                // and survive reopening.
                config.txtRowHeight.Text = "40";
                config.txtRowFontSize.Text = "14";
                config.cmdOK.PerformClick();
                Host.Pump();
                Assert.Equal(40, host.TreeList.RowHeight);
                Assert.Equal(14F, host.TreeList.Appearance.Row.Font.Size);
            }
            using (var host = new TreeHost(file))
            {
                Assert.Equal("1", host.Node("a")["ColA"]?.ToString());
                Assert.Equal(40, host.TreeList.RowHeight);
                Assert.Equal(14F, host.TreeList.Appearance.Row.Font.Size);
            }
        }

        [Fact]
        public void PasswordCanOnlyBeSetAsFarAsTheServedSQLiteAllows()
        {
            using (var host = new TreeHost(userType: 3))
            {
                Prompts.Fill<frmSetDecsPassword>(() => host.Click("simpleButton4_Click_1"), form =>
                {
                    form.txtNewPassword.Text = "pw";
                    form.txtNewPassword2.Text = "pw";
                    form.cmdOK.PerformClick();
                });
                // The test goes only as far as the SQLite in use allows: setting and removing the
                // password must reach ChangeEncrypt and RemoveEncrypt, whose names show up in the
                // error log.
                Assert.Contains("ChangeEncrypt", Host.ErrorLog());
                Prompts.Fill<frmDecsPassword>(() => host.Click("simpleButton18_Click"), form =>
                {
                    Host.Field<DevExpress.XtraEditors.TextEdit>(form, "textEdit1").Text = "pw";
                    form.GetType().GetMethod("cmdSave_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, System.EventArgs.Empty });
                });
                Assert.Contains("RemoveEncrypt", Host.ErrorLog());
            }
        }

        [Fact]
        public void TheOpenDocumentIsBackedUpOnItsTimer()
        {
            using (var host = new TreeHost())
            {
                // Backups are looked for under the local application data folder, in a folder
                // named after the document, with names starting "maindb\main".
                string backup = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                    "Solrerex", "Backup", host.Document.mFilename) + @"\maindb" + @"\main";
                System.Func<string[]> copies = () => System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(backup))
                    ? System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(backup)).Where(f => f.StartsWith(backup)).OrderBy(f => f).ToArray()
                    : new string[0];
                // Copies are counted before and after one tick, and exactly one new file must
                // appear.
                int before = copies().Length;
                host.Click("tmrOpenTimeCounter_Tick");
                Assert.Equal(before + 1, copies().Length);
                // The last copy by name is taken as the new one, and it must be as long as the
                // document file.
                Assert.Equal(new System.IO.FileInfo(host.Document.DecsFullFileName).Length, new System.IO.FileInfo(copies().Last()).Length);
            }
        }
    }
}
