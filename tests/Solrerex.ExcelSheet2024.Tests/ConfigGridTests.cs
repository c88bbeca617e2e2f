using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    /// <summary>
    /// Tests in the "UI" collection never run in parallel with each other, because they share
    /// Application.OpenForms, the log folder and the message loop.
    /// </summary>
    [Collection("UI")]
    public class ConfigGridTests
    {
        [Fact]
        public void RowLeftAfterEditIsSavedAndGetsItsDefinedName()
        {
            using (var host = new Host())
            {
                // Every sheet's grid holds 200 control rows, whether or not they are filled.
                Assert.Equal(200, host.ConfigRows.Rows.Count);
                // The area is typed with full-width letters and a full-width semicolon, and it is
                // saved as "B2:C3". Grid row handle 0 is control number 1.
                host.EditRow(0, "ｂ２；ｃ３", 1);

                DataRow saved = host.SavedRow(1);
                Assert.Equal("B2:C3", saved["CellArea"]);
                Assert.Equal(1, Convert.ToInt32(saved["ControlType"]));
                // The defined name is NameManager.NAME_PREFIX followed by the row's RID, so it is
                // looked up by RID and not by control number.
                var name = host.Sheet.ActiveWorksheet.DefinedNames.GetDefinedName(NameManager.NAME_PREFIX + saved["RID"]);
                Assert.EndsWith("!$B$2:$C$3", name.RefersTo);
                Assert.True(name.Range.Style.Alignment.ShrinkToFit);
            }
        }

        [Fact]
        public void FreeEditionCannotEditControlsAboveEight()
        {
            using (var host = new Host(userType: 0))
            {
                var view = Host.Field<GridView>(host.Config, "gridView2");
                // Row handle 8 is control number 9. With userType 0 the edit is refused and the
                // prompt is closed, so focus stays on that row and nothing is saved.
                var prompts = Prompts.Answer(() => host.EditRow(8, "D4", 1));

                Assert.Contains(prompts, p => p.Contains("需要会员权限"));
                Assert.Equal(8, view.FocusedRowHandle);
                Assert.Equal("", host.SavedRow(9)["CellArea"].ToString());
            }
        }

        [Fact]
        public void RangeAndOptionsAreSetThroughTheirDialogs()
        {
            using (var host = new Host())
            {
                var view = Host.Field<GridView>(host.Config, "gridView2");
                host.EditRow(0, "", 2);
                host.Sheet.Selection = host.Sheet.ActiveWorksheet.Range["B2:D2"];
                view.FocusedRowHandle = 0;

                // The range dialog takes whatever is selected on the sheet, so the selection has
                // to be set before the CellArea column is focused.
                Prompts.Fill<frmGetSelecton>(() => view.FocusedColumn = view.Columns["CellArea"], f => f.cmdOK.PerformClick());
                Assert.Equal("B2:D2", host.SavedRow(1)["CellArea"]);

                Prompts.Fill<frmItemData>(() => view.FocusedColumn = view.Columns["ItemData"], f =>
                {
                    // Options entered one per line are stored joined with ";". The multi-check
                    // control then gets one box per option, here 2.
                    f.txtItemData.Text = "红\r\n绿";
                    f.cmdOK.PerformClick();
                });
                Assert.Equal("红;绿", host.SavedRow(1)["ItemData"]);
                var multi = host.CellControl<UCMultiCheckEdit>(host.ConfigRows.Rows[0]);
                Assert.Equal(2, Host.Field<System.Collections.Generic.List<DevExpress.XtraEditors.CheckEdit>>(multi, "mCheckEdits").Count);
            }
        }

        [Fact]
        public void PickingAControlTypeWithOptionsInTheGridGoesOnToTheOptions()
        {
            using (var host = new Host())
            {
                var view = Host.Field<GridView>(host.Config, "gridView2");
                // The column Tags of mGrid hold the GridColumn, so the ControlType column is found
                // by its FieldName.
                var grid = Host.Field<System.Windows.Forms.DataGridView>(Host.Field<DevExpress.XtraGrid.GridControl>(host.Config, "gcPower"), "mGrid");
                var controlType = grid.Columns.Cast<System.Windows.Forms.DataGridViewColumn>()
                    .First(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == "ControlType");
                view.FocusedRowHandle = 0;

                bool isOptionsShown = false;
                // Setting ControlType 2 straight in the cell opens the options dialog. Closing the
                // dialog is enough to show that it appeared.
                Prompts.Fill<frmItemData>(() => grid.Rows[0].Cells[controlType.Index].Value = 2, f =>
                {
                    isOptionsShown = true;
                    f.Close();
                });
                Assert.True(isOptionsShown);
            }
        }

        [Fact]
        public void DictionaryControlsTakeTheirOptionsFromTheDictionarySheet()
        {
            using (var host = new Host())
            {
                // The dictionary sheet has the names in row 0 of column B and the options below
                // them. UpdateDictionayWorksheet must run after the sheet is filled.
                var dictionary = host.Sheet.Document.Worksheets.Add("字典表");
                dictionary.Cells[0, 1].Value = "颜色";
                dictionary.Cells[1, 1].Value = "红";
                dictionary.Cells[2, 1].Value = "绿";
                dictionary.Cells[3, 1].Value = "蓝";
                host.Config.UpdateDictionayWorksheet();
                DataRow row = host.SetControl(1, "B2", 33);
                host.ShowControls();

                var form = frmDictionaryName.SelectDictionaryName(host.Sheet, Host.Field<NameManager>(host.Editor, "NameManager1"),
                    Convert.ToInt32(row["RID"]), row, host.Document, "", host.Editor);
                form.lstDictionaryName.SelectedItem = "颜色";
                form.cmdOK.PerformClick();
                Host.Pump();

                Assert.Equal("颜色", host.SavedRow(1)["ItemData"]);
                var radio = host.CellControl<UCRadioGroup>(host.ConfigRows.Rows[0]);
                // Index 2 is the third option, so the cell receives 3.
                Host.Field<DevExpress.XtraEditors.RadioGroup>(radio, "RadioGroup1").SelectedIndex = 2;
                Assert.Equal(3, host.Sheet.ActiveWorksheet.Cells["B2"].Value.NumericValue);
            }
        }
    }
}
