/*
 * Turns a spreadsheet cell into a multi-select field by laying a row of DevExpress check boxes
 * over it. Create reads the cell and builds the item list from a semicolon-separated string or
 * from a dictionary lookup. Ini then places one box per item, left to right, and ChangeCellValue
 * ticks boxes from the cell value. Any change to a box's checked state writes the full selection
 * back to the first cell of the range. The value is stored either as the checked texts joined by a
 * full-width semicolon or as a sum of per-box bit values. mIsUseText selects the encoding on both
 * paths, and mCheckEdits keeps the boxes in item order.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class UCMultiCheckEdit : BaseCellControlWithMenu
    {
        /// <summary>
        /// Upper bound for a bit-sum cell value in index mode. After the static constructor it is
        /// 2^20 − 1 = 1048575, which has exactly the 20 low bits that IntTo20BoolArray decodes.
        /// </summary>
        static int MaxValue;
        static UCMultiCheckEdit()
        {
            MaxValue = 65536;
            MaxValue = Convert.ToInt32(Math.Pow(2, 20)) - 1;
        }
        /// <summary>
        /// Boxes in item order. Entry i must belong to item i of the array later passed to
        /// ChangeCellValue, so Ini has to run with that same array first, or mCheckEdits[i] can run
        /// past the end.
        /// </summary>
        List<CheckEdit> mCheckEdits = new List<CheckEdit>();

        /// <summary>
        /// True stores the checked item texts in the cell; false stores the bit sum of the checked
        /// boxes. Only Create sets it.
        /// </summary>
        bool mIsUseText;
        private IContainer components;
        internal UCMultiCheckEdit(ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {

            InitializeComponent();
        }


        //  界面处理


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font CheckeditFont
        {
            set
            {
                // Only boxes already in Controls change. Boxes created later by Ini take their
                // font from Ini's own argument, which is why Create hands the font to both.
                foreach (Control c in this.Controls)
                {
                    if (c is CheckEdit)
                    {
                        (c as CheckEdit).Properties.Appearance.Font = value;
                    }
                }
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color BackColor3
        {
            set
            {
                Color value2 = BaseCellControl.GetColor3(value);
                // The children and the host get the same converted colour, so the whole strip
                // shows as one block over the cell.
                foreach (Control control in this.Controls)
                {
                    control.BackColor = value2;
                }
                this.BackColor = value2;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color ForeColor3
        {
            set
            {
                Color value2 = PinUICommon.GetForeColorForCellControll(value);
                foreach (Control control in this.Controls)
                {
                    control.ForeColor = value2;
                }
                // Children use the colour adjusted by GetForeColorForCellControll, while the host
                // itself keeps the raw cell font colour.
                this.ForeColor = value;
            }
        }


        /// <summary>
        /// Re-reads fill, font and font colour from the first cell of the range and pushes them
        /// onto the host and its boxes.
        /// </summary>
        internal override void RefreshColorAndFont()
        {
            DevExpress.Spreadsheet.CellRange cell = mExcelCell;
            this.BackColor3 = cell[0].FillColor;
            Font f = this.GetFirstCellFont();
            this.CheckeditFont = f;
            this.ForeColor3 = cell[0].Font.Color;

        }
        internal override void ExcelZoomChanged(float scale)
        {


            Font font2 = BaseCellControl.GetFirstCellFont(mExcelCell, scale);
            // Rebuilt from name and size only, so the new font has regular style whatever style
            // font2 carried.
            Font font3 = new Font(font2.Name, font2.Size);


            this.CheckeditFont = font3;

            // Boxes size themselves to their text through AutoWidth, so a new font changes their
            // widths and they are repacked from the left with a 1-pixel gap. For example, widths
            // 60 and 45 give Left 0 and 61.
            List<CheckEdit> aryComboBox = mCheckEdits;

            int texBoxsCount = aryComboBox.Count;

            int Left = 0;
            for (int i = 0; i < texBoxsCount; i++)
            {
                CheckEdit box = aryComboBox[i];
                box.Left = Left;
                Left += box.Width + 1;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set
            {
            }
        }

        /// <summary>
        /// Centres every child vertically using the first child's height: a host 30 high with
        /// 20-high boxes puts each at Top 5. Any exception is logged instead of thrown.
        /// </summary>
        private void UCCheckEdit_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Controls.Count > 0)
                {
                    int Top = (this.Height - base.Controls[0].Height) / 2;
                    foreach (Control control in this.Controls)
                    {
                        control.Top = Top;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Clears earlier boxes, then creates one per item in array order, so calling it again with
        /// new items replaces the whole set.
        /// </summary>
        internal void Ini(Font font, string[] aryItems)
        {

            this.SuspendLayout();
            RemoveCheckEdit();

            int Left = 0;
            int index = 0;
            foreach (string item in aryItems)
            {
                CheckEdit _CheckEdit = GetCheckEdit(font);

                _CheckEdit.Text = item;
                // Each box carries the bit for its position: index 0 gets 1, index 1 gets 2, index
                // 3 gets 8. A selection is stored as the sum of these.
                _CheckEdit.Tag = (int)Math.Pow(2, index);//保存编号
                ++index;
                _CheckEdit.Left = Left;
                _CheckEdit.Properties.Appearance.Options.UseFont = true;
                Left += _CheckEdit.Width + 1;
                mCheckEdits.Add(_CheckEdit);

                // GetCheckEdit creates boxes hidden; each is shown only once its text and position
                // are set.
                _CheckEdit.Visible = true;
            }


            // Sizes the host to end at the last box's right edge and to match that box's height.
            // Boxes at 0 and 61 with widths 60 and 45 give a width of 106. With no items the size
            // is left as is.
            if (this.Controls.Count > 0)
            {
                Control c = this.Controls[this.Controls.Count - 1];
                base.Width = c.Left + c.Width;
                base.Height = c.Height;
            }
        }







        /// <summary>
        /// Detaches the box handlers and the host's own right-click handler before the base class
        /// tears the control down.
        /// </summary>
        protected internal override void Remove()
        {
            RemoveCheckEdit();
            this.MouseClick -= RadioGroup1_MouseClick;
            base.Remove();
        }

        /// <summary>
        /// Drops every box from Controls and empties mCheckEdits, so the list and the child
        /// controls stay in step.
        /// </summary>
        private void RemoveCheckEdit()
        {

            if (mCheckEdits.Count > 0)
            {



                foreach (CheckEdit control in mCheckEdits)
                {
                    ((CheckEdit)control).Click -= checkEdit_Click;
                    ((CheckEdit)control).MouseClick -= RadioGroup1_MouseClick;
                    this.Controls.Remove(control);
                }
                mCheckEdits.Clear();
            }
        }
        /// <summary>
        /// CheckedChanged is routed to checkEdit_Click, so the cell is rewritten whenever a box
        /// changes state, whether by a user click or by code setting Checked. MouseClick shares the
        /// host's right-click menu.
        /// </summary>
        private CheckEdit GetCheckEdit(Font font)
        {
            CheckEdit _CheckEdit = new CheckEdit();
            _CheckEdit.Visible = false;
            _CheckEdit.Font = font;
            _CheckEdit.Properties.AutoWidth = true;
            _CheckEdit.CheckedChanged += new System.EventHandler(this.checkEdit_Click);
            _CheckEdit.MouseClick += RadioGroup1_MouseClick;
            this.Controls.Add(_CheckEdit);
            return _CheckEdit;
        }

        /// <summary>
        /// Picks the encoding from mIsUseText. Exceptions from either writer are logged rather than
        /// passed on to the event source.
        /// </summary>
        private void checkEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (mIsUseText)
                {
                    checkEdit_Text(sender);
                }
                else
                {
                    checkEdit_Index(sender);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Walks Controls in the order Ini added the boxes and joins the texts of checked ones with
        /// a full-width semicolon. Items A, B, C with A and C checked give "A；C"; nothing checked
        /// writes an empty string.
        /// </summary>
        private void checkEdit_Text(object sender)
        {

            try
            {


                String Str = "";
                CheckEdit _cbSender = sender as CheckEdit;
                int CType = _cbSender.Left;


                foreach (Control mcontrol in this.Controls)
                {
                    CheckEdit ctm = mcontrol as CheckEdit;
                    if (ctm != null)
                    {
                        if (ctm.Checked)
                        {
                            if (Str == "")
                            {
                                Str = ctm.Text;
                            }
                            else
                            {
                                Str = Str + "；" + ctm.Text;
                            }
                        }
                    }
                }
                BaseCellControl.SetFirstCellValue(mExcelCell, Str);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }
        /// <summary>
        /// Adds up the Tag bits of all checked boxes. With boxes 0 and 2 checked the cell gets 1 +
        /// 4 = 5; with none checked it gets 0.
        /// </summary>
        private void checkEdit_Index(object sender)
        {
            CheckEdit _cbSender = sender as CheckEdit;
            int CType = _cbSender.Left;

            int iValue = 0;
            int iTag;
            foreach (Control mcontrol in this.Controls)
            {
                CheckEdit ctm = mcontrol as CheckEdit;
                if (ctm != null)
                {
                    if (ctm.Checked)
                    {
                        // A Tag that fails to parse adds 0.
                        int.TryParse(ctm.Tag.ToString(), out iTag);
                        iValue += iTag;
                    }
                }
            }
            BaseCellControl.SetFirstCellValue(mExcelCell, iValue);
        }


        /// <summary>
        /// 修改选项集单元格的值
        /// </summary>
        /// <param name="CellValue"></param>
        /// <param name="aryItemContent"></param>
        internal void ChangeCellValue(string CellValue, string[] aryItemContent)
        {
            // Both readers index mCheckEdits by position in aryItemContent, so the array must be
            // the one Ini built the boxes from.
            if (mIsUseText)
            {
                ChangeCellValue_Text(CellValue, aryItemContent);
            }
            else
            {
                ChangeCellValue_SelectIndex(CellValue, aryItemContent);
            }
        }

        /// <summary>
        /// 使用序号，计算多选集值
        /// </summary>
        /// <param name="CellValue"></param>
        /// <param name="aryItemContent"></param>
        internal void ChangeCellValue_SelectIndex(String CellValue, string[] aryItemContent)
        {

            int iv;
            // An empty or non-numeric value parses to 0 and unchecks every box. A negative number
            // never leaves remainder 1 in IntTo20BoolArray, so it also clears all boxes.
            int.TryParse(CellValue, out iv);
            if (iv > MaxValue)
            {
                iv = MaxValue;
            }
            // A cell value of "5" gives the bits true, false, true, then false, so boxes 0 and 2
            // end up checked.
            bool[] aryBool = IntTo20BoolArray(iv);
            int count = aryItemContent.Length;
            bool v = false;
            // v is reset at the start of each pass and set only from bit i. It therefore equals
            // bit i for the first 20 items and stays false for any item from index 20 on.
            for (int i = 0; i < count; i++)
            {
                if (v)
                {
                    v = false;
                }
                if ((i < 20) && (aryBool[i]))
                {
                    v = aryBool[i];
                }
                CheckEdit c = mCheckEdits[i];
                // Setting Checked raises CheckedChanged and rewrites the cell, so boxes already in
                // the right state are left untouched to avoid needless writes.
                if (c.Checked != v)
                {
                    c.Checked = v;
                }
            }
        }

        /// <summary>
        /// 选项文字中包含；字符，便无法识别是文字还是分隔符
        /// </summary>
        /// <param name="CellValue"></param>
        /// <param name="aryItemContent"></param>
        internal void ChangeCellValue_Text(String CellValue, string[] aryItemContent)
        {

            // Accepts both ASCII and full-width semicolons as separators by converting the former.
            // Each piece is trimmed and compared exactly, case included, against the item texts.
            // "A; C" splits into "A" and "C" and checks those two items; an empty cell unchecks
            // all. CellValue must not be null, since Contains is called on it.
            string[] values = null;
            bool HasValue = (CellValue != "");
            if (CellValue.Contains(';'))
            {
                CellValue = CellValue.Replace(';', '；');//将英文的换成中文；
            }
            if (HasValue)
            {
                values = CellValue.Split('；');
            }
            int len = aryItemContent.Length;
            for (int i = 0; i < len; i++)
            {
                bool v = false;
                if (HasValue)
                {
                    foreach (String s in values)
                    {
                        if (s.Trim() == aryItemContent[i])
                        {
                            v = true;
                            break;
                        }
                    }
                }

                CheckEdit c = mCheckEdits[i];
                if (c.Checked != v)
                {
                    c.Checked = v;
                }
            }
        }
        /// <summary>
        /// Decodes the low 20 bits, least significant first, into slot 0 onward. For example, 6
        /// gives false, true, true, then false for the rest.
        /// </summary>
        bool[] IntTo20BoolArray(int inputNum)
        {
            bool[] mBoolArray = new bool[20];
            for (int i = 0; i < 20; i++)
            {

                if (inputNum % 2 == 1)
                {
                    mBoolArray[i] = true;
                }
                else
                {
                    mBoolArray[i] = false;
                }
                inputNum = inputNum / 2;
            }
            return mBoolArray;
        }

        /// <summary>
        /// 修改选项集单元格的值
        /// </summary>
        /// <param name="CellValue"></param>
        /// <param name="aryItemContent"></param>
        internal void ChangeCellValue2(String CellValue, string[] aryItemContent)
        {
            // Uses the same text matching as ChangeCellValue_Text, whatever mIsUseText is set to.
            String[] ary = null;
            bool HasValue = (CellValue != "");
            if (CellValue.Contains(';'))
            {
                CellValue = CellValue.Replace(';', '；');//将英文的换成中文；
            }
            if (HasValue)
            {
                ary = CellValue.Split('；');
            }
            int len = aryItemContent.Length;
            for (int i = 0; i < len; i++)
            {
                bool v = false;
                if (HasValue)
                {

                    foreach (String s in ary)
                    {
                        if (s.Trim() == aryItemContent[i])
                        {
                            v = true;
                            break;
                        }
                    }

                }
                CheckEdit c = mCheckEdits[i];
                if (c.Checked != v)
                {
                    c.Checked = v;
                }
            }
        }

        /// <summary>
        /// Left empty, so cell changes reported through this override do not update the boxes.
        /// </summary>
        internal override void CellValueChanged(SpreadsheetCellEventArgs e)
        {

        }

        /// <summary>
        /// Shared by the host and every box. Only the right button opens the popup menu; other
        /// buttons are ignored.
        /// </summary>
        private void RadioGroup1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            try
            {
                if (e.Button == MouseButtons.Right)//检测右键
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
        /// The cell value is read before any box exists, and ChangeCellValue runs after Ini has
        /// wired CheckedChanged. As a result, each box ticked here writes the selection back to the
        /// cell, so text "A;C" ends up stored as "A；C".
        /// </summary>
        internal static UCMultiCheckEdit Create(ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell, string ItemData, DataRow CurrentRow1, DecsDocFileManager DecsDocFileManager1, int RID, bool IsUseText, UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1, bool IsUseDictionary, NameManager NameManager1)
        {
            SpreadsheetControl _SpreadsheetControl = tbFolder.spreadsheetControl1;
            UCMultiCheckEdit lookUpEdit = new UCMultiCheckEdit(Controls, tbFolder, ExcelCell);

            lookUpEdit.Visible = false;

            lookUpEdit.CurrentRow = CurrentRow1;
            lookUpEdit.DecsDocFileManager1 = DecsDocFileManager1;
            lookUpEdit.RID = RID;
            lookUpEdit.mIsUseText = IsUseText;
            lookUpEdit.mIsUseDictionary = IsUseDictionary;
            lookUpEdit.NameManager1 = NameManager1;

            string CellValue = BaseCellControl.GetFirstCellValue(ExcelCell);

            // ActiveViewZoom is a percentage, so a zoom of 150 gives a font scale of 1.5.
            float scale = _SpreadsheetControl.ActiveViewZoom / 100f;
            Font font = BaseCellControl.GetFirstCellFont(ExcelCell, scale);
            lookUpEdit.CheckeditFont = font;

            lookUpEdit.BackColor3 = ExcelCell.FillColor;
            lookUpEdit.ForeColor3 = ExcelCell.Font.Color;


            String[] aryItemContent;
            if (IsUseDictionary)
            {
                // The lookup yields a column index, kept in DictionaryColumnIndex, and the item
                // texts. A null result leaves the control with no boxes.
                Tuple<int, List<String>> tp = UCLOCNewOpenShortForRecipe1.GetDictionayWorksheetItem(ItemData);
                if (tp != null)
                {
                    lookUpEdit.DictionaryColumnIndex = tp.Item1;
                    aryItemContent = tp.Item2.ToArray();
                }
                else
                {
                    aryItemContent = new string[0];
                }
            }
            else
            {
                // Plain item lists are split on ASCII semicolons only. An empty ItemData yields
                // one empty item and thus one box.
                aryItemContent = ItemData.Split(';');
            }
            lookUpEdit.Ini(font, aryItemContent);
            lookUpEdit.ChangeCellValue(CellValue, aryItemContent);
            Controls.Add(lookUpEdit);
            lookUpEdit.BringToFront();
            // Returned hidden and in front of its sibling controls.
            lookUpEdit.Visible = false;
            return lookUpEdit;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks the host's right-click menu and the vertical centring on resize. The starting size
        /// of 107×56 is replaced once Ini sizes the host.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RadioGroup1_MouseClick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCMultiCheckEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new System.EventHandler(this.UCCheckEdit_SizeChanged);
            this.ResumeLayout(false);
        }

    }
}
