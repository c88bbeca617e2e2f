using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 编辑表单组件的选项数据（每行一个选项，保存为 ; 分隔）
    /// </summary>
    internal partial class frmItemData : frmDialogBase
    {
        internal string ExcelSelectonRange = "";
        internal string WorksheetName = "";
        internal DecsDocFileManager DecsDocFileManager1;
        private DataRow mCurrentDataRow;

        public frmItemData() : base("选项数据", "选项数据（每行一个选项）：", new Size(360, 220))
        {
            InitializeComponent();
        }

        internal DataRow CurrentDataRow
        {
            get { return mCurrentDataRow; }
            set
            {
                mCurrentDataRow = value;
                // Each stored ';' is shown as a line break, giving one option per line.
                this.txtItemData.Text = value == null ? "" : value["ItemData"].ToString().Replace(";", "\r\n");
            }
        }

        protected override bool DoOK()
        {
            if (mCurrentDataRow == null)
            {
                return false;
            }
            // Blank lines are dropped, so "a\r\n\r\nb" saves as "a;b". Only the joined result is
            // trimmed, not each line.
            string[] tLines = this.txtItemData.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string tItemData = string.Join(";", tLines).Trim();
            int tRID = Convert.ToInt32(mCurrentDataRow["RID"]);
            // The data is saved to the file before the in-memory row is updated.
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(DecsDocFileManager1, tRID, tItemData);
            mCurrentDataRow["ItemData"] = tItemData;
            return true;
        }
    }
}
