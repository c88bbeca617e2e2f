/*
 * Hidden control whose host cell's own text hides or shows that cell's row and column. Create adds
 * the control and evaluates once. Each later CellValueChanged call rereads the text: "1" hides the
 * row, "2" hides the column, "3" hides both, and anything else shows both. Remove makes the row
 * and column visible again before calling the base class's Remove.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class UCHideRowColumn : BaseCellControl
    {
        private bool mIsSettingEditValue;

        private IContainer components;

        internal UCHideRowColumn(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell) : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font CheckeditFont
        {
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color BackColor3
        {
            // Passes the fill colour through the base class's GetColor3 before using it as the
            // background.
            set
            {
                Color R = GetColor3(value);
                this.BackColor = R;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color ForeColor3
        {
            set
            {
            }
        }

        /// <summary>
        /// Rereads the fill colour, font and font colour from the first cell of the host range.
        /// </summary>
        internal override void RefreshColorAndFont()
        {
            CellRange oCellRange = this.mExcelCell;

            this.BackColor3 = oCellRange[0].FillColor;

            Font oFont = this.GetFirstCellFont();
            this.CheckeditFont = oFont;

            this.ForeColor3 = oCellRange[0].Font.Color;
        }

        /// <summary>
        /// The same font name at its size times scale, so 10 pt at a scale of 2 gives 20 pt.
        /// </summary>
        internal override void ExcelZoomChanged(float scale)
        {
            Font oFont = GetFirstCellFont(mExcelCell, scale);
            Font nFont = new Font(oFont.Name, oFont.Size * scale);
            CheckeditFont = nFont;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set { }
        }

        private void UCCheckEdit_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The row and column come from the host range's top row and left column, so for B2:C3 only
        /// row 2 and column B are toggled. Each branch writes Visible only when it differs from the
        /// wanted state.
        /// </summary>
        internal override void CellValueChanged(SpreadsheetCellEventArgs? e)
        {
            try
            {
                CellRange mCellRange = mExcelCell;
                string str = SpreadSheetHelper.GetCellTextValue(mCellRange);
                Row CellRow = mSpreadsheetControl.ActiveWorksheet.Rows[mCellRange.TopRowIndex];
                Column CellColumn = mSpreadsheetControl.ActiveWorksheet.Columns[mCellRange.LeftColumnIndex];

                // The returned text is compared exactly, so empty text or any other value falls to
                // the default and shows both.
                switch (str)
                {
                    case "1":
                        if (CellRow.Visible)
                            CellRow.Visible = false;
                        if (!CellColumn.Visible)
                            CellColumn.Visible = true;
                        break;
                    case "2":
                        if (!CellRow.Visible)
                            CellRow.Visible = true;
                        if (CellColumn.Visible)
                            CellColumn.Visible = false;
                        break;
                    case "3":
                        if (CellRow.Visible)
                            CellRow.Visible = false;
                        if (CellColumn.Visible)
                            CellColumn.Visible = false;
                        break;
                    default:
                        if (!CellRow.Visible)
                            CellRow.Visible = true;
                        if (!CellColumn.Visible)
                            CellColumn.Visible = true;
                        break;
                }

            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        /// <summary>
        /// No item data is needed, because the host cell's text alone drives the control; the
        /// CellValueChanged call makes the row and column match the text at creation.
        /// </summary>
        internal static UCHideRowColumn Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell)
        {
            SpreadsheetControl mSpreadsheetControl = tbFolder.spreadsheetControl1;
            UCHideRowColumn TestRadioGroup1 = new UCHideRowColumn(Controls, tbFolder, ExcelCell);
            TestRadioGroup1.Visible = false;
            float scale = mSpreadsheetControl.ActiveViewZoom / 100f;
            Font oFont = GetFirstCellFont(ExcelCell, scale);
            TestRadioGroup1.BackColor3 = ExcelCell.FillColor;
            TestRadioGroup1.ForeColor3 = ExcelCell.Font.Color;
            TestRadioGroup1.Height = 18;
            TestRadioGroup1.Width = 18;
            Controls.Add(TestRadioGroup1);
            TestRadioGroup1.BringToFront();
            TestRadioGroup1.Visible = false;
            TestRadioGroup1.CellValueChanged(null);
            return TestRadioGroup1;
        }

        /// <summary>
        /// An exception is logged and skips base.Remove, leaving the control attached.
        /// </summary>
        protected internal override void Remove()
        {
            try
            {
                CellRange? mExcelCell1 = mExcelCell;
                if (mExcelCell1 != null)
                {
                    Row CellRow = mSpreadsheetControl.ActiveWorksheet.Rows[mExcelCell1.TopRowIndex];
                    Column CellColumn = mSpreadsheetControl.ActiveWorksheet.Columns[mExcelCell1.LeftColumnIndex];
                    if (!CellRow.Visible)
                        CellRow.Visible = true;
                    if (!CellColumn.Visible)
                        CellColumn.Visible = true;
                }

                base.Remove();
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer size; Create later sets 18×18, and no mouse handler is attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(10F, 22F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "UCCheckEdit";
            Size = new Size(107, 56);
            SizeChanged += UCCheckEdit_SizeChanged;
            ResumeLayout(false);
        }
    }
}
