using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 快速插入表单组件：在当前选中的单元格范围上，用第一个未使用的组件配置行建立组件
    /// </summary>
    internal partial class frmFastCreateControl : frmDialogBase
    {
        internal string WorksheetName = "";
        internal int mWorksheetID;
        internal UCTreeExcel2024 mUCTreeExcel1;
        internal NameManager NameManager1;
        internal DecsDocFileManager DecsDocFileManager1;
        internal SpreadsheetControl SpreadsheetControl1;

        public frmFastCreateControl() : base("插入表单组件", "单元格范围：", new Size(388, 150))
        {
            InitializeComponent();
            // The list shows DisplayName, and SelectedValue gives the ID that is stored as
            // ControlType.
            this.cboControlType.DataSource = UCLOCNewOpenShortForRecipe.GetControlType(false);
            this.cboControlType.DisplayMember = "DisplayName";
            this.cboControlType.ValueMember = "ID";
        }

        private void frmFastCreateControl_Load(object sender, EventArgs e)
        {
            // The current selection is used only when the caller has not preset a range.
            if (SpreadsheetControl1 != null && this.txtCellArea.Text == "")
            {
                this.txtCellArea.Text = SpreadsheetControl1.Selection.GetReferenceA1();
            }
        }

        protected override bool DoOK()
        {
            // '$' is removed, so "$B$2:$C$3" is stored as "B2:C3".
            string tCellArea = NameManager.ToDBC(this.txtCellArea.Text.Trim()).Replace("$", "");
            if (tCellArea == "")
            {
                DialogForm.ShowPrompt("请先选择单元格范围。", this);
                return false;
            }
            // A free configuration row is reused instead of adding a new one. When none is free,
            // the dialog stays open without a message.
            DataRow dr = mUCTreeExcel1.mUCLOCNewOpenShortForRecipe.GetUnUseRow();
            if (dr == null)
            {
                return false;
            }
            var entity = new CellControlEntity();
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.WorksheetID = mWorksheetID;
            entity.CellArea = tCellArea;
            entity.ControlType = Convert.ToInt16(this.cboControlType.SelectedValue);
            // The corrections, Memo255 and IsUseText are carried over from the row, so the update
            // keeps their values.
            entity.XCorrection = Convert.ToInt32(dr["XCorrection"]);
            entity.YCorrection = Convert.ToInt32(dr["YCorrection"]);
            entity.ItemData = this.txtItemData.Text.Trim();
            entity.Memo255 = dr["Memo255"].ToString();
            entity.IsUseText = Convert.ToBoolean(dr["IsUseText"]);
            if (LTAnalysisDAL.tCellControlForExcelSheetUpdate(DecsDocFileManager1, entity) <= 0)
            {
                return false;
            }
            // The in-memory row changes only after the file update succeeds. After that, the
            // defined name is synced and the tree is refreshed.
            dr["CellArea"] = entity.CellArea;
            dr["ControlType"] = entity.ControlType;
            dr["ItemData"] = entity.ItemData;
            NameManager1.SyncWorksheetName_RIDToExcel(WorksheetName, entity.RID, entity.CellArea);
            mUCTreeExcel1.UclocOpenShortForRecipe1_OnRowChanged(dr.Table);
            return true;
        }
    }
}
