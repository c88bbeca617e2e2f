using System.Data;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 网址链接组件
    /// </summary>
    public class UCURLLink : UCTextCellControl
    {
        /// <summary>
        /// The base class receives a DevExpress HyperLinkEdit as its editor, so this cell's text is
        /// shown and edited as a link.
        /// </summary>
        internal UCURLLink(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell, new DevExpress.XtraEditors.HyperLinkEdit())
        {
            this.Name = "UCURLLink";
        }

        internal static UCURLLink Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            int RID, string CellValue, DataRow CurrentRow1, DecsDocFileManager DecsDocFileManager1)
        {
            // Returns whatever Add returns for the new control.
            return Add(new UCURLLink(Controls, tbFolder, ExcelCell), Controls, RID, CellValue, CurrentRow1, DecsDocFileManager1);
        }
    }
}
