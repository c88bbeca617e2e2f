using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 设置表单组件的单元格范围：默认是当前选中的单元格，确定后写入组件配置行并建立定义名称
    /// </summary>
    internal partial class frmGetSelecton : frmDialogBase
    {
        internal NameManager NameManager1;
        internal string WorksheetName = "";
        internal DataRow CurrentDataRow;

        public frmGetSelecton() : base("单元格范围", "单元格范围（例如 B2 或 B2:D4）：", new Size(360, 28))
        {
            InitializeComponent();
        }

        internal string ExcelSelectonRange
        {
            get { return this.txtCellArea.Text; }
            set { this.txtCellArea.Text = value; }
        }

        protected override bool DoOK()
        {
            if (CurrentDataRow == null)
            {
                return false;
            }
            // '$' is kept here, so an absolute reference is stored as typed.
            string tCellArea = NameManager.ToDBC(this.txtCellArea.Text.Trim());
            int tRID = Convert.ToInt32(CurrentDataRow["RID"]);
            // Only the in-memory row and the workbook name are changed here.
            CurrentDataRow["CellArea"] = tCellArea;
            NameManager1.SyncWorksheetName_RIDToExcel(WorksheetName, tRID, tCellArea);
            return true;
        }
    }
}
