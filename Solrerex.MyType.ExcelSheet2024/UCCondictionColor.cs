/*
 * Invisible 18×18 control tied to a host cell; it recolours the host cell, its row or its column
 * according to the text of a separate condition cell. Create parses the item data, resolves the
 * condition cell, loads the rule set through frmCondictionColor, precomputes it, and then
 * evaluates once. After that, every CellValueChanged call rereads the condition cell, and
 * RefreshShowCondiction paints with the first rule that matches. A right click shows the popup
 * menu, whose items open the rule editor through SetCondictionCell. Remove shows the host row and
 * column again before detaching.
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
    /// <summary>
    /// Recolouring needs both the condition cell and the precomputed rule set to be non-null.
    /// </summary>
    public class UCCondictionColor : BaseCellControlWithMenu
    {
        internal string WorksheetName = "";

        /// <summary>
        /// The cell whose text is tested against the rules; it is null when the item data names
        /// none or the address cannot be resolved.
        /// </summary>
        protected internal CellRange mCondictionCell;

        internal UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1;


        /// <summary>
        /// A rule set that has already passed through BefreCalcFomula_ShowCondiction; it stays null
        /// when the item data has fewer than five parts.
        /// </summary>
        internal CellCondictionColor mCellCondictionColor1;

        private IContainer components;

        /// <summary>
        /// Both popup-menu items lead to the rule editor; item 2 gets an empty caption but still
        /// has a handler.
        /// </summary>
        internal UCCondictionColor(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell) : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            SetItem1Capton("修改条件单元格...");
            SetItem2Capton("");
            Item1_ItemClick += UCCondictionColor_Item1_ItemClick;
            Item2_ItemClick += UCCondictionColor_Item2_ItemClick;
            VisibleChanged += UCCondictionColor_VisibleChanged;
        }

        private void UCCondictionColor_Item2_ItemClick()
        {
            EditCellCondictionColor();
        }

        private void UCCondictionColor_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void UCCondictionColor_Item1_ItemClick()
        {
            SetCondictionCell(mSpreadsheetControl, NameManager1, WorksheetName, RID, CurrentRow, DecsDocFileManager1, "", mUCTreeExcel1);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font CheckeditFont
        {
            set
            {
            }
        }

        /// <summary>
        /// Passes the cell fill colour through the base class's GetColor3 before using it as the
        /// control's own background.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color BackColor3
        {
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
        /// Builds a font with the same name and its size multiplied by scale, so 10 pt at a scale
        /// of 1.5 gives 15 pt.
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
        /// The event arguments are ignored: whichever cell changed, the condition cell's current
        /// text is reread and the rules applied again, so recolouring follows any change that
        /// reaches this method.
        /// </summary>
        internal override void CellValueChanged(SpreadsheetCellEventArgs? e)
        {
            try
            {
                CellRange mCellRange = mCondictionCell;
                CellCondictionColor CellCondictionColor1 = mCellCondictionColor1;
                if (mCellRange != null && CellCondictionColor1 != null)
                {
                    string value = SpreadSheetHelper.GetCellTextValue(mCellRange.Value);
                    RefreshShowCondiction(value, CellCondictionColor1);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        /// <summary>
        /// Does nothing unless a rule is configured. Rules are tried in array order and the first
        /// match wins. The host is painted with that rule's colours, or with black text on white
        /// when no rule matches, which replaces colours from an earlier match.
        /// </summary>
        internal void RefreshShowCondiction(string CellValue, CellCondictionColor CellCondictionColor1)
        {
            if (CellCondictionColor1.mIsHaveShowCondictionConfig)
            {
                try
                {
                    string[] compares = CellCondictionColor1.aryShowCondiction_Compare;
                    string[] values = CellCondictionColor1.aryShowCondiction_Value;
                    string[] calcs = CellCondictionColor1.aryShowCondiction_Value_String_FromCalc;
                    decimal[] dCalc = CellCondictionColor1.aryShowCondiction_Value_Decimal_FromCalc;
                    bool[] IsNumbers = CellCondictionColor1.aryShowCondiction_Value_IsNumber;

                    Color[] Colors = CellCondictionColor1.aryShowCondiction_FontColor_Calc;
                    Color[] BColors = CellCondictionColor1.aryShowCondiction_BackColor_Calc;

                    // The loop length comes from the operator array, so the value, flag and
                    // precomputed arrays must be at least as long.
                    int ShowCondictionLen = compares.Length;
                    bool Flag;
                    byte flag = 0;
                    decimal dCellValue = 0;
                    int index = -1;
                    Color color;
                    Color BColor;
                    for (int i = 0; i < ShowCondictionLen; i++)
                    {
                        if (values[i] != "" && compares[i] != "")
                        {
                            Flag = false;
                            if (IsNumbers[i])
                            {
                                // Cell text that is not a number becomes 0, so an empty condition
                                // cell satisfies "< 5" and "= 0".
                                decimal.TryParse(CellValue, out dCellValue);
                                // Any other operator text leaves Flag false, so that rule never
                                // matches.
                                switch (compares[i])
                                {
                                    case "=":
                                        Flag = dCellValue == dCalc[i];
                                        break;
                                    case ">":
                                        Flag = dCellValue > dCalc[i];
                                        break;
                                    case "<":
                                        Flag = dCellValue < dCalc[i];
                                        break;
                                    case "≥":
                                        Flag = dCellValue >= dCalc[i];
                                        break;
                                    case "≤":
                                        Flag = dCellValue <= dCalc[i];
                                        break;
                                }
                            }
                            else
                            {
                                // Text rules compare the trimmed cell text to the stored value
                                // exactly, including case.
                                Flag = CellValue.Trim() == calcs[i];
                            }
                            // flag is 2 for a match, 1 for a miss and 0 for an unconfigured rule;
                            // only 2 ends the search.
                            flag = Flag ? (byte)2 : (byte)1;
                        }
                        else
                        {
                            flag = 0;
                        }
                        if (flag == 2)
                        {
                            index = i;
                            break;
                        }
                    }

                    if (index >= 0)
                    {
                        color = Colors[index];
                        BColor = BColors[index];
                    }
                    else
                    {
                        BColor = Color.White;
                        color = Color.Black;
                    }

                    CellRange mCellRange1 = mExcelCell;
                    // 2 paints the entire row at the host range's top row, 3 the entire column at
                    // its left column, and anything else only the host range.
                    switch (CellCondictionColor1.WhereCells)
                    {
                        case 2:
                            SpreadSheetHelper.ChangeCellColor(mSpreadsheetControl.ActiveWorksheet.Rows[mCellRange1.TopRowIndex], color, BColor);
                            break;
                        case 3:
                            SpreadSheetHelper.ChangeCellColor(mSpreadsheetControl.ActiveWorksheet.Columns[mCellRange1.LeftColumnIndex], color, BColor);
                            break;
                        default:
                            SpreadSheetHelper.ChangeCellColor(mCellRange1, color, BColor);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// Only the right button opens the base class's popup menu with the edit items.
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

        private void EditCellCondictionColor()
        {
            SetCondictionCell(mSpreadsheetControl, NameManager1, WorksheetName, RID, CurrentRow, DecsDocFileManager1, "", mUCTreeExcel1);
        }

        /// <summary>
        /// ItemData is split on ';': part 1 is the condition cell address and part 4 is the rule
        /// text handed to frmCondictionColor.GetCellCondictionColor. For example, "a;C3;b;c;d"
        /// takes C3 as the condition cell and "d" as the rule text.
        /// </summary>
        internal static UCCondictionColor Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, CellRange ExcelCell, string ItemData, NameManager NameManager1, string WorksheetName, UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1, DataRow CurrentRow1, int RID, DecsDocFileManager DecsDocFileManager1)
        {
            SpreadsheetControl mSpreadsheetControl = tbFolder.spreadsheetControl1;
            UCCondictionColor TestRadioGroup1 = new UCCondictionColor(Controls, tbFolder, ExcelCell);
            // The control stays hidden throughout; it acts only through CellValueChanged.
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
            if (strLst.Length >= 5)
            {
                CellCondictionColor mCellCondictionColor1 = frmCondictionColor.GetCellCondictionColor(strLst[4]);
                mCellCondictionColor1.BefreCalcFomula_ShowCondiction();
                TestRadioGroup1.mCellCondictionColor1 = mCellCondictionColor1;
            }
            float scale = mSpreadsheetControl.ActiveViewZoom / 100f;
            Font oFont = GetFirstCellFont(ExcelCell, scale);

            TestRadioGroup1.BackColor3 = ExcelCell.FillColor;
            TestRadioGroup1.ForeColor3 = ExcelCell.Font.Color;
            // 18×18 replaces the designer size set in InitializeComponent.
            TestRadioGroup1.Height = 18;
            TestRadioGroup1.Width = 18;

            Controls.Add(TestRadioGroup1);
            TestRadioGroup1.BringToFront();
            TestRadioGroup1.Visible = false;
            // Evaluates once straight away, so the host is coloured before any cell changes.
            TestRadioGroup1.CellValueChanged(null);
            return TestRadioGroup1;
        }

        /// <summary>
        /// Resolves the address on the active worksheet. An address shorter than two characters
        /// gives null, and one the worksheet rejects is logged and also gives null.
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
        /// Clears references, then makes the host cell's row and column visible again before the
        /// base class detaches the control; an exception is logged and skips base.Remove.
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
        /// Opens the rule editor for the tree data row found by RID, and does nothing when no row
        /// is found. The editor takes its worksheet name from the active worksheet and its prompt
        /// area from the row's CellArea column.
        /// </summary>
        internal static void SetCondictionCell(SpreadsheetControl SpreadsheetControl1, NameManager? NameManager1, string WorksheetName, int RID, DataRow CurrentRow, DecsDocFileManager DecsDocFileManager1, string CellArea, UCTreeExcel2024 UCTreeExcel1)
        {
            try
            {
                DataRow oRow = UCTreeExcel1.GetDataRow(RID);
                if (oRow != null)
                {
                    int mUserType = UCTreeExcel2024.mUserType;
                    int ControlNo = Convert.ToInt32(oRow["ControlNo"]);

                    frmCondictionColor mfrmCondictionColor = new frmCondictionColor();
                    mfrmCondictionColor.WorksheetName = SpreadsheetControl1.ActiveWorksheet.Name;
                    mfrmCondictionColor.RID = RID;
                    mfrmCondictionColor.mUCTreeExcel1 = UCTreeExcel1;
                    mfrmCondictionColor.NameManager1 = NameManager1;
                    mfrmCondictionColor.DecsDocFileManager1 = DecsDocFileManager1;
                    mfrmCondictionColor.SpreadsheetControl1 = SpreadsheetControl1;
                    string mCellArea = oRow["CellArea"].ToString();
                    mfrmCondictionColor.SetPromptText("", mCellArea);
                    mfrmCondictionColor.Ini();
                    mfrmCondictionColor.TopMost = true;
                    mfrmCondictionColor.Show();

                    // When the editor reports no cancel, the row's table goes to the tree's
                    // row-changed handler; an error there is logged by its own catch and does not
                    // reach the outer one.
                    if (!mfrmCondictionColor.mIsCancle)
                    {
                        try
                        {
                            UCTreeExcel1.UclocOpenShortForRecipe1_OnRowChanged(oRow.Table);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteAppErrorLog(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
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
