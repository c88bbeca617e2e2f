using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 单个勾选框组件：勾选时单元格值为 1，不勾选时为空
    /// </summary>
    public partial class UCCheckEdit : BaseCellControl
    {
        /// <summary>
        /// True while the box is set from the cell, so CheckEdit1_CheckedChanged does not write the
        /// same value back.
        /// </summary>
        private bool mIsSettingEditValue;

        internal UCCheckEdit(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            this.checkEdit1.CheckedChanged += new EventHandler(this.CheckEdit1_CheckedChanged);
        }

        private void CheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsSettingEditValue)
                {
                    return;
                }
                // Checked writes "1"; unchecked sets the cell to an empty string.
                SetFirstCellValue(mExcelCell, this.checkEdit1.Checked ? "1" : "");
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Checked
        {
            get { return this.checkEdit1.Checked; }
            internal set
            {
                mIsSettingEditValue = true;
                this.checkEdit1.Checked = value;
                mIsSettingEditValue = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color BackColor3
        {
            set
            {
                Color c = GetColor3(value);
                this.checkEdit1.BackColor = c;
                // The inner editor and the host take the same color, so the whole control area
                // matches the cell fill.
                this.BackColor = c;
            }
        }

        internal override void RefreshColorAndFont()
        {
            BackColor3 = mExcelCell[0].FillColor;
            this.checkEdit1.ForeColor = PinUICommon.GetForeColorForCellControll(mExcelCell[0].Font.Color);
        }

        internal override void ExcelZoomChanged(float scale)
        {
        }

        internal override void CellValueChanged(SpreadsheetCellEventArgs e)
        {
        }

        private void UCCheckEdit_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the fixed-size box centered when the control is resized.
            this.checkEdit1.Left = (this.Width - this.checkEdit1.Width) / 2;
            this.checkEdit1.Top = (this.Height - this.checkEdit1.Height) / 2;
        }

        internal static UCCheckEdit Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
        {
            UCCheckEdit c = new UCCheckEdit(Controls, tbFolder, ExcelCell);
            c.Visible = false;
            // Only exactly "1" reads as checked. It is set through Checked so creation does not
            // write to the cell.
            c.Checked = GetFirstCellValue(ExcelCell) == "1";
            c.BackColor3 = ExcelCell.FillColor;
            c.checkEdit1.ForeColor = PinUICommon.GetForeColorForCellControll(ExcelCell.Font.Color);
            // Starting size only; SizeChanged recenters the box on every resize.
            c.Height = 18;
            c.Width = 18;
            Controls.Add(c);
            c.BringToFront();
            c.Visible = false;
            return c;
        }
    }
}
