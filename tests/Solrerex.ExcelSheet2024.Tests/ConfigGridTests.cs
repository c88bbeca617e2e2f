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
        [Fact]
        public void RowLeftAfterEditIsSavedAndGetsItsDefinedName()
        {
            using (var host = new Host())
            {
                Assert.Equal(200, host.ConfigRows.Rows.Count);
                host.EditRow(0, "ｂ２；ｃ３", 1);

                DataRow saved = host.SavedRow(1);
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
                var prompts = Prompts.Answer(() => host.EditRow(8, "D4", 1));

                Assert.Contains(prompts, p => p.Contains("需要会员权限"));
                Assert.Equal(8, view.FocusedRowHandle);
                Assert.Equal("", host.SavedRow(9)["CellArea"].ToString());
            }
        }
    }
}
