using System.Data;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 多行文本框组件
    /// </summary>
    public class UCMemoEdit : UCTextCellControl
    {
        /// <summary>
        /// Hands a new DevExpress MemoEdit to the base constructor as the editor, so this type only
        /// supplies the multi-line editor and its control name.
        /// </summary>
        internal UCMemoEdit(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell, new DevExpress.XtraEditors.MemoEdit())
        {
            this.Name = "UCMemoEdit";
        }

        internal static UCMemoEdit Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            int RID, string CellValue, DataRow CurrentRow1, DecsDocFileManager DecsDocFileManager1)
        {
            return Add(new UCMemoEdit(Controls, tbFolder, ExcelCell), Controls, RID, CellValue, CurrentRow1, DecsDocFileManager1);
        }
    }
}
