using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 文本类单元格控件（多行文本、网址链接、文件链接）：显示单元格的文本（单元格为空时用组件配置的 CellValue），
    /// 改变的文本写入单元格，并保存到组件配置的 CellValue
    /// </summary>
    public abstract partial class UCTextCellControl : BaseCellControl
    {
        /// <summary>
        /// True only while CellText writes the editor. TextEdit_EditValueChanged then skips saving,
        /// so a value loaded from the cell or configuration is not saved back.
        /// </summary>
        private bool mIsSettingEditValue;
        protected DevExpress.XtraEditors.TextEdit mTextEdit;

        internal UCTextCellControl(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            DevExpress.XtraEditors.TextEdit TextEdit1)
            : base(Controls, tbFolder, ExcelCell)
        {
            mTextEdit = TextEdit1;
            InitializeComponent();
            mTextEdit.EditValueChanged += new EventHandler(this.TextEdit_EditValueChanged);
        }

        internal string CellText
        {
            get { return mTextEdit.Text; }
            set
            {
                mIsSettingEditValue = true;
                mTextEdit.Text = value;
                mIsSettingEditValue = false;
            }
        }

        /// <summary>
        /// Only user edits reach SaveCellText. Writes made through CellText are filtered out by the
        /// flag.
        /// </summary>
        private void TextEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!mIsSettingEditValue)
            {
                SaveCellText(mTextEdit.Text);
            }
        }

        /// <summary>
        /// Writes the text to the first cell of the range and saves it under RID and CurrentRow,
        /// keeping the two copies the same.
        /// </summary>
        protected void SaveCellText(string tText)
        {
            SetFirstCellValue(mExcelCell, tText);
            Save(RID, tText, CurrentRow);
        }

        internal override void RefreshColorAndFont()
        {
            Color c = GetColor3(mExcelCell[0].FillColor);
            mTextEdit.BackColor = c;
            this.BackColor = c;
            mTextEdit.Font = GetFirstCellFont();
            mTextEdit.ForeColor = PinUICommon.GetForeColorForCellControll(mExcelCell[0].Font.Color);
        }

        internal override void ExcelZoomChanged(float scale)
        {
            var tFnt = GetFirstCellFont(mExcelCell, scale);
            // The size is multiplied by scale here. For example, 11 pt at scale 1.5 gives 16.5 pt.
            mTextEdit.Font = new Font(tFnt.Name, tFnt.Size * scale);
        }

        internal override void CellValueChanged(SpreadsheetCellEventArgs e)
        {
        }

        private void UCTextCellControl_SizeChanged(object sender, EventArgs e)
        {
            // The editor always covers the whole control, so sizing the control to the cell also
            // sizes the editor.
            mTextEdit.Bounds = new Rectangle(0, 0, this.Width, this.Height);
        }

        /// <summary>
        /// 创建后的初始化，并放到表单上
        /// </summary>
        protected static T Add<T>(T c, Control.ControlCollection Controls, int RID, string CellValue, DataRow CurrentRow1,
            DecsDocFileManager DecsDocFileManager1) where T : UCTextCellControl
        {
            c.Visible = false;
            c.RID = RID;
            c.CurrentRow = CurrentRow1;
            c.DecsDocFileManager1 = DecsDocFileManager1;
            string tText = GetFirstCellValue(c.mExcelCell);
            // Only an exactly empty cell ("") falls back to the configured CellValue. A cell
            // holding spaces keeps its own text.
            c.CellText = tText != "" ? tText : CellValue;
            c.RefreshColorAndFont();
            Controls.Add(c);
            c.BringToFront();
            // Added to the form but left hidden; the caller decides when to show it.
            c.Visible = false;
            return c;
        }
    }
}
