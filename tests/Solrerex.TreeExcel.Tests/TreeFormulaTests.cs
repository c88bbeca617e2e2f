using Solrerex.MyType.TreeExcel;
using Xunit;

namespace Solrerex.TreeExcel.Tests
{
    public class TreeFormulaTests
    {
        [Fact]
        public void MaxOverAllSubRows_FromTheJsonFormula()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // The grandchild sits under 行1, so 45 is reached only if the maximum looks below
                // the first level.
                host.Tree.AppendNode(new object[] { 9, 3, 0, "孙", 0, "", "", "45" }, host.Children[1]);
                // maximum (CalcType 3) of column B (absolute index 7) over every row under the parent (RowType 6)
                TreeFormula formula = TreeFormula.GetTreeFormula("{\"Priority\":1,\"CalcType\":3,\"RowType\":6,\"CalcColmun\":7}");
                // BefreCalcFomula runs before the result is read.
                formula.BefreCalcFomula(host.Parent, host.Column("ColC"));
                Assert.Equal("45", formula.GetFomulaCalcResult(host.Parent, host.Column("ColC")));
            });
        }
    }
}
