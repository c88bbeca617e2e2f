using System.Data;
using System.Linq;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// ChatGPT角色下拉框组件：选项是“ChatGPT角色”工作表中的角色名，选中的角色名写入单元格
    /// </summary>
    public class UCChatGPTRoleComboxEdit : UCComboxEdit
    {
        internal UCChatGPTRoleComboxEdit(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
        }

        internal static UCChatGPTRoleComboxEdit Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            string ItemData, DataRow CurrentRow1, DecsDocFileManager DecsDocFileManager1, int RID, bool IsUseText,
            UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1, NameManager NameManager1)
        {
            UCChatGPTRoleComboxEdit c = new UCChatGPTRoleComboxEdit(Controls, tbFolder, ExcelCell);
            c.Visible = false;
            c.RID = RID;
            c.CurrentRow = CurrentRow1;
            c.DecsDocFileManager1 = DecsDocFileManager1;
            // Always stores the role name text, whatever IsUseText says. It is set before
            // ChangeCellValue so the cell text is matched against role names.
            c.mIsUseText = true;
            // Options are the keys of the roles dictionary, in its enumeration order.
            c.Ini(UCLOCNewOpenShortForRecipe1.GetChatGPTRolesDictionay().Keys.ToArray());
            c.ChangeCellValue(GetFirstCellValue(ExcelCell));
            c.RefreshColorAndFont();
            Controls.Add(c);
            c.BringToFront();
            // Stays hidden after being added to Controls.
            c.Visible = false;
            return c;
        }
    }
}
