/*
 * Hidden 18×18 control on a host cell whose visibility follows a separate condition cell: it is
 * shown exactly when that cell's text is "1". Create reads the condition cell address from the
 * item data and evaluates once, and later CellValueChanged calls evaluate again. A right click
 * shows the popup menu, whose single item calls SetCondictionCell to open frmSelectCondictionCell
 * for choosing the condition cell. Remove makes the host row and column visible again before the
 * base class detaches the control.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class UCHideCell : BaseCellControlWithMenu
    {
        internal string WorksheetName = "";

        /// <summary>
        /// The cell whose text decides visibility; while it is null the control stays hidden.
        /// </summary>
        protected internal CellRange mCondictionCell;

        internal UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1;

        private IContainer components;

        /// <summary>
        /// Only menu item 1 gets a caption and a handler.
        /// </summary>
        internal UCHideCell(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell) : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            SetItem1Capton("修改条件单元格...");
            Item1_ItemClick += UCHideCell_Item1_ItemClick;
            VisibleChanged += UCHideCell_VisibleChanged;
        }

        private void UCHideCell_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void UCHideCell_Item1_ItemClick()
        {
            // Passes an empty cell area to the selection dialog.
            SetCondictionCell(mSpreadsheetControl, NameManager1, WorksheetName, RID, CurrentRow, DecsDocFileManager1, "", mUCTreeExcel1);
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
            // Passes the fill colour through the base class's GetColor3 before applying it as the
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
        /// Takes the fill colour, font and font colour from the first cell of the host range.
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
        /// The font keeps its name, and its size is multiplied by scale, so 12 pt at a scale of 0.5
        /// gives 6 pt.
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
        /// Only the exact text "1" shows the control; any other text, or a missing condition cell,
        /// hides it. Visible is written only when it differs from the wanted state.
        /// </summary>
        internal override void CellValueChanged(SpreadsheetCellEventArgs? e)
        {
            try
            {
                bool IsHideCell = false;
                CellRange? mCellRange = mCondictionCell;
                if (mCellRange != null)
                {
                    IsHideCell = SpreadSheetHelper.GetCellTextValue(mCellRange.Value) == "1";
                }
                if (this.Visible != IsHideCell)
                    this.Visible = IsHideCell;
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        /// <summary>
        /// Only the right button opens the popup menu.
        /// </summary>
        private void RadioGroup1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    ShowPopupMenu();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Only part 1 of the ';'-split item data is used, as the condition cell address: "x;D7"
        /// makes D7 the condition cell, and a string with one part leaves it null.
        /// </summary>
        internal static UCHideCell Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell, string ItemData, NameManager NameManager1, string WorksheetName, UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1, DataRow CurrentRow1, int RID, DecsDocFileManager DecsDocFileManager1)
        {
            SpreadsheetControl mSpreadsheetControl = tbFolder.spreadsheetControl1;
            UCHideCell TestRadioGroup1 = new UCHideCell(Controls, tbFolder, ExcelCell);
            TestRadioGroup1.Visible = false;
            TestRadioGroup1.NameManager1 = NameManager1;
            TestRadioGroup1.WorksheetName = WorksheetName;
            TestRadioGroup1.UCLOCNewOpenShortForRecipe1 = UCLOCNewOpenShortForRecipe1;
            TestRadioGroup1.CurrentRow = CurrentRow1;
            TestRadioGroup1.RID = RID;
            TestRadioGroup1.DecsDocFileManager1 = DecsDocFileManager1;
            string[] strLst = ItemData.Split(';');
            string ConditionCellRangeAreaStr = "";
            if (strLst.Length >= 2)
            {
                ConditionCellRangeAreaStr = strLst[1];
            }
            if (ConditionCellRangeAreaStr != "")
            {
                TestRadioGroup1.mCondictionCell = GetCondictionCell(mSpreadsheetControl, ConditionCellRangeAreaStr);
            }
            else
            {
                TestRadioGroup1.mCondictionCell = null;
            }

            float scale = mSpreadsheetControl.ActiveViewZoom / 100f;
            Font oFont = GetFirstCellFont(ExcelCell, scale);

            TestRadioGroup1.BackColor3 = ExcelCell.FillColor;
            TestRadioGroup1.ForeColor3 = ExcelCell.Font.Color;
            TestRadioGroup1.Height = 18;
            TestRadioGroup1.Width = 18;

            Controls.Add(TestRadioGroup1);
            TestRadioGroup1.BringToFront();
            // Hidden again after being added; the CellValueChanged call that follows shows it if
            // the condition cell already reads "1".
            TestRadioGroup1.Visible = false;
            TestRadioGroup1.CellValueChanged(null);
            return TestRadioGroup1;
        }

        /// <summary>
        /// Looks the address up on the active worksheet. Addresses shorter than two characters give
        /// null, and a rejected address is logged and also gives null.
        /// </summary>
        private static CellRange? GetCondictionCell(SpreadsheetControl spreadsheetControl1, string itemData)
        {
            CellRange? mCondictionCell = null;
            try
            {
                if (itemData != null && itemData.Length >= 2)
                {
                    mCondictionCell = spreadsheetControl1.ActiveWorksheet.Cells[itemData];
                }
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
            return mCondictionCell;
        }

        /// <summary>
        /// Clears references and makes the host row and column visible again before base.Remove; an
        /// exception is logged and skips base.Remove.
        /// </summary>
        protected internal override void Remove()
        {
            try
            {
                NameManager1 = null;
                UCLOCNewOpenShortForRecipe1 = null;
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

        /// <summary>
        /// Fills frmSelectCondictionCell with the caller's context and shows it modelessly; any
        /// error is logged.
        /// </summary>
        internal static void SetCondictionCell(SpreadsheetControl SpreadsheetControl, NameManager? NameManager1, string WorksheetName, int RID, DataRow CurrentRow, DecsDocFileManager DecsDocFileManager1, string CellArea, UCTreeExcel2024 UCTreeExcel1)
        {
            try
            {
                frmSelectCondictionCell frmSelectCondictionCell1 = new frmSelectCondictionCell();
                frmSelectCondictionCell1.SpreadsheetControl = SpreadsheetControl;
                frmSelectCondictionCell1.NameManager1 = NameManager1;
                frmSelectCondictionCell1.WorksheetName = WorksheetName;
                frmSelectCondictionCell1.RID = RID;
                frmSelectCondictionCell1.CurrentRow = CurrentRow;
                frmSelectCondictionCell1.DecsDocFileManager1 = DecsDocFileManager1;
                frmSelectCondictionCell1.mUCTreeExcel1 = UCTreeExcel1;
                frmSelectCondictionCell1.SetPromptText("", CellArea);
                frmSelectCondictionCell1.Show();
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
        /// Right clicks on the control go to RadioGroup1_MouseClick.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            MouseClick += RadioGroup1_MouseClick;
            AutoScaleDimensions = new SizeF(10F, 22F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "UCCheckEdit";
            Size = new Size(107, 56);
            SizeChanged += UCCheckEdit_SizeChanged;
            ResumeLayout(false);
        }
    }
}
