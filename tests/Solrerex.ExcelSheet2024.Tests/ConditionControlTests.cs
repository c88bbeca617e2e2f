using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which keeps these WinForms tests from
    /// sharing the UI at once.
    /// </summary>
    [Collection("UI")]
    public class ConditionControlTests
    {
        [Fact]
        public void HideRowColumnFollowsItsCellValue()
        {
            using (var host = new Host())
            {
                host.SetControl(1, "E5", 13);
                host.ShowControls();
                Worksheet ws = host.Sheet.ActiveWorksheet;

                // Rows and columns are zero-based, so index 4 is row 5 and column E.
                host.TypeIntoCell("E5", "1");
                // "1" hides the row only, "3" hides both the row and the column, and "0" shows
                // both again.
                Assert.False(ws.Rows[4].Visible);
                Assert.True(ws.Columns[4].Visible);
                host.TypeIntoCell("E5", "3");
                Assert.False(ws.Rows[4].Visible);
                Assert.False(ws.Columns[4].Visible);
                host.TypeIntoCell("E5", "0");
                Assert.True(ws.Rows[4].Visible);
                Assert.True(ws.Columns[4].Visible);
            }
        }

        [Fact]
        public void HideCellCoversItsCellWhileTheConditionCellIsOne()
        {
            using (var host = new Host())
            {
                var row = host.SetControl(2, "F5", 14);
                host.ShowControls();
                var nameManager = Host.Field<NameManager>(host.Editor, "NameManager1");
                UCHideCell.SetCondictionCell(host.Sheet, nameManager, host.Sheet.ActiveWorksheet.Name, Convert.ToInt32(row["RID"]), row,
                    host.Document, "E2", host.Editor);
                host.OpenForm<frmSelectCondictionCell>().cmdOK.PerformClick();
                Host.Pump();
                // The chosen condition cell is stored after a leading ';', so an empty first part
                // comes before it.
                Assert.Equal(";E2", row["ItemData"]);

                var hide = host.CellControl<UCHideCell>(row);
                host.TypeIntoCell("E2", "1");
                // The control is shown while E2 holds 1 and hidden when it holds 0.
                Assert.True(hide.Visible);
                host.TypeIntoCell("E2", "0");
                Assert.False(hide.Visible);
            }
        }

        [Fact]
        public void ConditionColourRulesColourTheCell()
        {
            using (var host = new Host())
            {
                // ItemData is preset to ";E3" so the form's first condition-cell entry, index 0,
                // is E3.
                var row = host.SetControl(3, "F6", 15, ";E3");
                host.ShowControls();
                var nameManager = Host.Field<NameManager>(host.Editor, "NameManager1");
                int rid = Convert.ToInt32(row["RID"]);
                UCCondictionColor.SetCondictionCell(host.Sheet, nameManager, host.Sheet.ActiveWorksheet.Name, rid, row,
                    host.Document, "", host.Editor);
                var form = host.OpenForm<frmCondictionColor>();
                form.cboWhereCells.SelectedIndex = 0;
                // The columns are comparison, value, font colour and fill colour, each colour as
                // R,G,B.
                form.gvCondiction.Rows.Add("=", "停", "0,0,0", "128,128,128");
                form.gvCondiction.Rows.Add("≥", "10", "255,0,0", "0,0,255");
                form.gvCondiction.Rows.Add("<", "10", "0,128,0", "255,255,0");
                form.cmdOK.PerformClick();
                Host.Pump();
                // In ItemData, part 1 is the condition cell and part 4 is the encoded rule list.
                string[] parts = row["ItemData"].ToString().Split(';');
                Assert.Equal("E3", parts[1]);
                Assert.Equal(new[] { "=", "≥", "<" }, frmCondictionColor.GetCellCondictionColor(parts[4]).aryShowCondiction_Compare);

                CellRange cell = host.Sheet.ActiveWorksheet.Cells["F6"];
                // 12 ≥ 10 gives a red font on a blue fill.
                host.TypeIntoCell("E3", "12");
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), cell.Font.Color.ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), cell.FillColor.ToArgb());
                host.TypeIntoCell("E3", "3");
                // 3 < 10 gives a yellow fill.
                Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), cell.FillColor.ToArgb());
                // Text values are compared too: "停" matches the "=" rule and turns the fill grey.
                host.TypeIntoCell("E3", "停");
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), cell.FillColor.ToArgb());
            }
        }
    }
}
