using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    [Collection("UI")]
    public class ConfigGridTests
    {
        private static DataRow SavedRow(Host host, int controlNo)
        {
            var view = Host.Field<GridView>(host.Config, "gridView2");
            int worksheetRID = (int)host.Sheet.ActiveWorksheet.Tag;
            return LTAnalysisDAL.tCellControlForExcelSheetSelect(host.Document, 0, worksheetRID, UCLOCNewOpenShortForRecipe.mString1)
                .Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["ControlNo"]) == controlNo);
        }

        /// <summary>Edits a row of the grid and leaves it, as the user does.</summary>
        private static void EditRow(Host host, int rowHandle, string cellArea, int controlType)
        {
            var view = Host.Field<GridView>(host.Config, "gridView2");
            view.FocusedRowHandle = rowHandle;
            DataRow dr = view.GetDataRow(rowHandle);
            dr["CellArea"] = cellArea;
            dr["ControlType"] = controlType;
            view.FocusedRowHandle = rowHandle + 1;
            Host.Pump();
        }

        [Fact]
        public void RowLeftAfterEditIsSavedAndGetsItsDefinedName()
        {
            using (var host = new Host())
            {
                Assert.Equal(200, host.ConfigRows.Rows.Count);
                EditRow(host, 0, "ｂ２；ｃ３", 1);

                DataRow saved = SavedRow(host, 1);
                Assert.Equal("B2:C3", saved["CellArea"]);
                Assert.Equal(1, Convert.ToInt32(saved["ControlType"]));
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
                var prompts = Prompts.Answer(() => EditRow(host, 8, "D4", 1));

                Assert.Contains(prompts, p => p.Contains("需要会员权限"));
                Assert.Equal(8, view.FocusedRowHandle);
                Assert.Equal("", SavedRow(host, 9)["CellArea"].ToString());
            }
        }
    }
}
