using DevExpress.Spreadsheet;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    [Collection("UI")]
    public class EditorTests
    {
        [Fact]
        public void WorkbookEditedAndSavedIsThereWhenReopened()
        {
            string file;
            using (var host = new Host())
            {
                Worksheet ws = host.Sheet.ActiveWorksheet;
                ws.Cells["B2"].Value = "hello";
                ws.Cells["C3"].Value = 42;
                // The save goes through the editor's own button. The second host reopens the same
                // file and must again build 200 control rows.
                host.Click("cmdSave_Click");
                file = host.FileName;
            }
            using (var host = new Host(file))
            {
                Worksheet ws = host.Sheet.ActiveWorksheet;
                Assert.Equal("hello", ws.Cells["B2"].Value.TextValue);
                Assert.Equal(42, ws.Cells["C3"].Value.NumericValue);
                Assert.Equal(200, host.ConfigRows.Rows.Count);
            }
        }
    }
}
