using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 按条件改变单元格颜色的设置：条件单元格保存在选项数据（;分隔）的第2项，
    /// 颜色规则（比较符 = &gt; &lt; ≥ ≤、值、字体颜色、背景颜色 "R,G,B"，作用于单元格/行/列）以 JSON 保存在第5项
    /// </summary>
    internal partial class frmCondictionColor : frmDialogBase
    {
        internal string WorksheetName = "";
        internal int RID;
        internal UCTreeExcel2024 mUCTreeExcel1;
        internal NameManager NameManager1;
        internal DecsDocFileManager DecsDocFileManager1;
        internal SpreadsheetControl SpreadsheetControl1;
        private string mCellArea = "";

        public frmCondictionColor() : base("按条件改变单元格颜色", "条件单元格：", new Size(448, 238))
        {
            InitializeComponent();
        }

        /// <summary>
        /// When GetTreeFormula returns null, this falls back to whole-cell scope (WhereCells 1)
        /// with empty rule arrays, so callers can read the lengths without null checks.
        /// </summary>
        internal static CellCondictionColor GetCellCondictionColor(string json)
        {
            return CellCondictionColor.GetTreeFormula(json) ?? new CellCondictionColor
            {
                WhereCells = 1,
                aryShowCondiction_Compare = new string[0],
                aryShowCondiction_Value = new string[0],
                aryShowCondiction_FontColor = new string[0],
                aryShowCondiction_BackColor = new string[0],
                aryShowCondiction_Value_IsNumber = new bool[0]
            };
        }

        internal void SetPromptText(string PromptText, string CellArea)
        {
            if (PromptText != "")
            {
                this.lblPrompt.Text = PromptText;
            }
            mCellArea = CellArea;
        }

        /// <summary>
        /// 读出组件现有的条件单元格和颜色规则
        /// </summary>
        internal void Ini()
        {
            DataRow oRow = mUCTreeExcel1.GetDataRow(RID);
            // ItemData parts are 0-based: part 1 holds the condition cell and part 4 holds the
            // JSON rules. When there are fewer parts, these become empty values.
            string[] parts = oRow == null ? new string[0] : oRow["ItemData"].ToString().Split(';');
            this.txtCondictionCell.Text = parts.Length >= 2 ? parts[1] : "";
            CellCondictionColor c = GetCellCondictionColor(parts.Length >= 5 ? parts[4] : "");
            // WhereCells is 1-based (1 cell, 2 row, 3 column). It is clamped to 0–2 so that an
            // out-of-range stored value still selects an item.
            this.cboWhereCells.SelectedIndex = Math.Max(0, Math.Min(2, c.WhereCells - 1));
            this.gvCondiction.Rows.Clear();
            // The loop length comes from the Compare array, and the other three arrays are read at
            // the same index.
            for (int i = 0; i < c.aryShowCondiction_Compare.Length; i++)
            {
                this.gvCondiction.Rows.Add(c.aryShowCondiction_Compare[i], c.aryShowCondiction_Value[i],
                    c.aryShowCondiction_FontColor[i], c.aryShowCondiction_BackColor[i]);
            }
        }

        private CellCondictionColor GetInput()
        {
            // The grid's blank new-entry row is skipped.
            var rows = this.gvCondiction.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            // Empty cells are read as "".
            Func<DataGridViewRow, int, string> cell = (r, i) => Convert.ToString(r.Cells[i].Value) ?? "";
            return new CellCondictionColor
            {
                WhereCells = (byte)(this.cboWhereCells.SelectedIndex + 1),
                aryShowCondiction_Compare = rows.Select(r => cell(r, 0)).ToArray(),
                aryShowCondiction_Value = rows.Select(r => cell(r, 1)).ToArray(),
                aryShowCondiction_FontColor = rows.Select(r => cell(r, 2)).ToArray(),
                aryShowCondiction_BackColor = rows.Select(r => cell(r, 3)).ToArray(),
                aryShowCondiction_Value_IsNumber = rows.Select(r => CellCondictionColor.GetIsNumeral(cell(r, 1))).ToArray()
            };
        }

        protected override bool DoOK()
        {
            DataRow oRow = mUCTreeExcel1.GetDataRow(RID);
            if (oRow == null)
            {
                return false;
            }
            // '$' is removed, so "$B$2" is stored as "B2".
            string tCell = NameManager.ToDBC(this.txtCondictionCell.Text.Trim()).Replace("$", "");
            string tJson = JsonSerializer.Serialize(GetInput());
            // SetItemDataPart pads missing parts with "", so the other parts keep their positions.
            string tItemData = frmSelectCondictionCell.SetItemDataPart(oRow["ItemData"].ToString(), 1, tCell);
            tItemData = frmSelectCondictionCell.SetItemDataPart(tItemData, 4, tJson);
            // The data is saved to the file first, then to the in-memory row, and then the tree is
            // refreshed.
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(DecsDocFileManager1, RID, tItemData);
            oRow["ItemData"] = tItemData;
            mUCTreeExcel1.UclocOpenShortForRecipe1_OnRowChanged(oRow.Table);
            return true;
        }
    }
}
