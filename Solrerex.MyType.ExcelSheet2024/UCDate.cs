using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 日期组件（DateType=1 日期，2 日期时间），选择的值写入单元格
    /// </summary>
    public partial class UCDate : BaseCellControl
    {
        private bool mIsSettingEditValue;
        /// <summary>
        /// 1 means date only, and 2 means date with time to the minute. Any other value formats as
        /// date only.
        /// </summary>
        private int mDateType = 1;

        internal UCDate(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            this.dateEdit1.EditValueChanged += new EventHandler(this.DateEdit1_EditValueChanged);
        }

        /// <summary>
        /// Seconds are always dropped; type 1 also drops the time of day.
        /// </summary>
        private string DateFormat => mDateType == 2 ? "yyyy-MM-dd HH:mm" : "yyyy-MM-dd";

        private void DateEdit1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsSettingEditValue)
                {
                    return;
                }
                // Writes the formatted text, not a DateTime, to the cell.
                SetFirstCellValue(mExcelCell, this.Date);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Date
        {
            get
            {
                DateTime tDate;
                // An empty or unparseable editor value gives an empty string, so the cell receives
                // an empty string.
                return DateTime.TryParse(Convert.ToString(dateEdit1.EditValue), out tDate) ? tDate.ToString(DateFormat) : "";
            }
            internal set
            {
                DateTime tDate;
                mIsSettingEditValue = true;
                // Cell text is parsed with the current culture and reformatted, so the editor
                // holds either a normalized string or an empty one.
                dateEdit1.EditValue = DateTime.TryParse(value, out tDate) ? tDate.ToString(DateFormat) : "";
                mIsSettingEditValue = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color BackColor3
        {
            set
            {
                Color c = GetColor3(value);
                this.dateEdit1.BackColor = c;
                this.BackColor = c;
            }
        }

        internal override void RefreshColorAndFont()
        {
            BackColor3 = mExcelCell[0].FillColor;
            this.dateEdit1.Font = GetFirstCellFont();
            this.dateEdit1.ForeColor = PinUICommon.GetForeColorForCellControll(mExcelCell[0].Font.Color);
        }

        internal override void ExcelZoomChanged(float scale)
        {
            var tFnt = GetFirstCellFont(mExcelCell, scale);
            this.dateEdit1.Font = tFnt;
        }

        internal override void CellValueChanged(SpreadsheetCellEventArgs e)
        {
        }

        private void UCDate_SizeChanged(object sender, EventArgs e)
        {
            dateEdit1.Left = 0;
            dateEdit1.Top = (this.Height - dateEdit1.Height) / 2;
            dateEdit1.Width = this.Width;
        }

        internal static UCDate Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell, int DateType)
        {
            UCDate c = new UCDate(Controls, tbFolder, ExcelCell);
            c.Visible = false;
            // Must be set before Date, whose setter formats with DateFormat.
            c.mDateType = DateType;
            c.Date = GetFirstCellValue(ExcelCell);
            // ActiveViewZoom is a percentage, e.g. 150 gives a factor of 1.5.
            float tZoom = tbFolder.spreadsheetControl1.ActiveViewZoom / 100f;
            c.dateEdit1.Font = GetFirstCellFont(ExcelCell, tZoom);
            c.BackColor3 = ExcelCell.FillColor;
            c.dateEdit1.ForeColor = PinUICommon.GetForeColorForCellControll(ExcelCell.Font.Color);
            c.Height = 18;
            c.Width = 18;
            Controls.Add(c);
            c.BringToFront();
            c.Visible = false;
            return c;
        }
    }
}
