using System.Linq;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;
using Solrerex.MyType.ExcelSheet2024.Utility;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    [Collection("UI")]
    public class EditorJobTests
    {
        /// <summary>
        /// Joins the texts of every open frmMessage with "|". An empty result means no message is
        /// showing.
        /// </summary>
        private static string ShownMessage() =>
            string.Join("|", Application.OpenForms.OfType<frmMessage>().Select(f => f.Message));

        [Fact]
        public void InsertControlUsesTheSelectionAndTheFirstFreeRow()
        {
            using (var host = new Host())
            {
                // With all 200 rows empty, the inserted control goes into control number 1 and
                // takes the selected range.
                host.Sheet.Selection = host.Sheet.ActiveWorksheet.Range["B2:C2"];
                host.Click("cmdInsertControl_Click");
                var form = host.OpenForm<frmFastCreateControl>();
                form.cboControlType.SelectedValue = 1;
                form.cmdOK.PerformClick();
                Host.Pump();

                Assert.Equal("B2:C2", host.SavedRow(1)["CellArea"]);
                Assert.Equal(1, System.Convert.ToInt32(host.SavedRow(1)["ControlType"]));
                Assert.NotNull(host.CellControl<UCCheckEdit>(host.ConfigRows.Rows[0]));
            }
        }

        [Fact]
        public void FreeEditionInsertsControlsThreeTimesPerOpening()
        {
            using (var host = new Host(userType: 0))
            {
                // With userType 0, three inserts per opening go through without a message, and the
                // fourth shows the free-edition text. Each dialog is closed so that the next click
                // starts fresh.
                for (int i = 0; i < 3; i++)
                {
                    host.Click("cmdInsertControl_Click");
                    host.OpenForm<frmFastCreateControl>().Close();
                }
                Assert.Equal("", ShownMessage());
                host.Click("cmdInsertControl_Click");
                Assert.Contains("免费版", ShownMessage());
            }
        }

        [Fact]
        public void ProtectedSheetIsDetectedAndRefusesControls()
        {
            using (var host = new Host())
            {
                Worksheet ws = host.Sheet.ActiveWorksheet;
                // The timer is ticked once while the sheet is unprotected and again after Protect.
                // The grid is disabled only after a tick has seen the protection.
                host.Click("tmrDetectWorkProtected_Tick");
                ws.Protect("");
                host.Click("tmrDetectWorkProtected_Tick");
                Assert.False(host.Config.Enabled);
                host.Click("cmdInsertControl_Click");
                Assert.Contains("保护状态", ShownMessage());

                // Unprotecting re-enables the grid only on the next tick.
                ws.Unprotect("");
                host.Click("tmrDetectWorkProtected_Tick");
                Assert.True(host.Config.Enabled);
            }
        }

        [Fact]
        public void CopiedWorksheetKeepsCellsAndControlRows()
        {
            using (var host = new Host())
            {
                host.Sheet.ActiveWorksheet.Cells["B2"].Value = "x";
                host.EditRow(0, "B2", 1);
                // The copy is added as worksheet 1. It gets its own Tag (its worksheet RID) and
                // its own copy of the control rows.
                host.Click("cmdCopy_Click");

                Worksheet copy = host.Sheet.Document.Worksheets[1];
                Assert.Equal("x", copy.Cells["B2"].Value.TextValue);
                Assert.NotEqual(host.Sheet.ActiveWorksheet.Tag, copy.Tag);
                Assert.Equal("B2", host.SavedRow(1, copy)["CellArea"]);
            }
        }

        [Fact]
        public void GoToTopAndResetZoom()
        {
            using (var host = new Host())
            {
                host.Sheet.ActiveWorksheet.ScrollToRow(50);
                host.Click("cmdGotoPageFirst_Click");
                Assert.Equal(0, host.Sheet.VisibleRange.TopRowIndex);

                // The zoom label shows only while the zoom is not 100. Pump lets the zoom change
                // reach the label.
                host.Sheet.ActiveViewZoom = 150;
                Host.Pump();
                Assert.True(Host.Field<LabelControl>(host.Editor, "lblCurrentZoom").Visible);
                host.Click("cmdReset100_Click");
                Assert.Equal(100, host.Sheet.ActiveViewZoom);
                Assert.False(Host.Field<LabelControl>(host.Editor, "lblCurrentZoom").Visible);
            }
        }

        [Fact]
        public void ViewSwitchShowsOrHidesTheControlGrid()
        {
            using (var host = new Host())
            {
                var outer = Host.Field<SplitContainerControl>(host.Editor, "splitContainerControl1");
                // View 101 shows both panels and marks the grid as shown. View 102 leaves only
                // panel 2.
                host.Editor.ForceView(101);
                Assert.Equal(SplitPanelVisibility.Both, outer.PanelVisibility);
                Assert.True(host.Config.IsShowUCLOCNewOpenShortForRecipe);
                host.Editor.ForceView(102);
                Assert.Equal(SplitPanelVisibility.Panel2, outer.PanelVisibility);
                Assert.False(host.Config.IsShowUCLOCNewOpenShortForRecipe);
            }
        }

        [Fact]
        public void InsertedAndRemovedRowsAndColumnsMoveTheControlAreas()
        {
            using (var host = new Host())
            {
                Worksheet ws = host.Sheet.ActiveWorksheet;
                host.EditRow(0, "B2", 1);

                // B2 becomes B4 after two rows are inserted above it, C4 after a column is
                // inserted before it, and C3 after the first row is removed. Both the stored row
                // and the grid row follow each move.
                ws.Rows.Insert(0, 2);
                Host.Pump();
                Assert.Equal("B4", host.SavedRow(1)["CellArea"]);
                ws.Columns.Insert(0);
                Host.Pump();
                Assert.Equal("C4", host.SavedRow(1)["CellArea"]);
                ws.Rows.Remove(0);
                Host.Pump();
                Assert.Equal("C3", host.SavedRow(1)["CellArea"]);
                Assert.Equal("C3", host.ConfigRows.Rows[0]["CellArea"]);
            }
        }

        [Fact]
        public void ActiveSheetChangeLoadsThatSheetsControlsAndRenameKeepsIt()
        {
            using (var host = new Host())
            {
                host.EditRow(0, "B2", 1);
                Worksheet second = host.Sheet.Document.Worksheets.Add("表2");
                // Activating a new sheet gives it a Tag and loads that sheet's own 200 empty rows.
                host.Sheet.ActiveWorksheet = second;
                Host.Pump();

                Assert.NotNull(second.Tag);
                Assert.Equal(200, host.ConfigRows.Rows.Count);
                Assert.Equal("", host.ConfigRows.Rows[0]["CellArea"]);

                int rid = (int)second.Tag;
                // Renaming keeps the RID, because it is found by the worksheet Id and not by its
                // name.
                second.Name = "新表";
                Host.Pump();
                Assert.Equal(rid, LTAnalysisDAL.tWorksheetsGetRIDWithWorksheetId(host.Document, 0, second.Id));
            }
        }
    }
}
