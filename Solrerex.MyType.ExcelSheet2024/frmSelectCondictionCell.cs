using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 选择条件单元格：条件单元格的地址保存在组件选项数据（;分隔）的第2项
    /// </summary>
    internal partial class frmSelectCondictionCell : frmDialogBase
    {
        internal SpreadsheetControl SpreadsheetControl;
        internal NameManager NameManager1;
        internal string WorksheetName = "";
        internal int RID;
        internal DataRow CurrentRow;
        internal DecsDocFileManager DecsDocFileManager1;
        internal UCTreeExcel2024 mUCTreeExcel1;

        public frmSelectCondictionCell() : base("条件单元格", "条件单元格（其值为 1 时隐藏单元格内容）：", new Size(360, 28))
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提示文本，及默认的条件单元格（为空时取当前选中的单元格）
        /// </summary>
        internal void SetPromptText(string PromptText, string CellArea)
        {
            if (PromptText != "")
            {
                this.lblPrompt.Text = PromptText;
            }
            if (CellArea == "" && SpreadsheetControl != null)
            {
                // An empty CellArea falls back to the address taken from the spreadsheet's current
                // selection.
                CellArea = SpreadsheetControl.Selection[0].GetReferenceA1();
            }
            this.txtCondictionCell.Text = CellArea;
        }

        /// <summary>
        /// 替换选项数据（;分隔）中的第 index 项
        /// </summary>
        internal static string SetItemDataPart(string ItemData, int index, string value)
        {
            // The index is 0-based, and missing parts are padded with "". For example, ("a", 4,
            // "x") gives "a;;;;x", and ("", 1, "x") gives ";x".
            var parts = new List<string>(ItemData.Split(';'));
            while (parts.Count <= index)
            {
                parts.Add("");
            }
            parts[index] = value;
            return string.Join(";", parts);
        }

        protected override bool DoOK()
        {
            if (CurrentRow == null)
            {
                return false;
            }
            // '$' is removed, so an absolute address is stored in relative form.
            string tCell = NameManager.ToDBC(this.txtCondictionCell.Text.Trim()).Replace("$", "");
            // Only part 1 is replaced, and the other parts keep their content and positions.
            string tItemData = SetItemDataPart(CurrentRow["ItemData"].ToString(), 1, tCell);
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(DecsDocFileManager1, RID, tItemData);
            CurrentRow["ItemData"] = tItemData;
            // The tree is refreshed after both the file and the in-memory row hold the new
            // ItemData.
            mUCTreeExcel1.UclocOpenShortForRecipe1_OnRowChanged(CurrentRow.Table);
            return true;
        }
    }
}
