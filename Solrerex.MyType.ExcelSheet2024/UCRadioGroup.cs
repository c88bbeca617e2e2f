/*
 * Hosts a DevExpress RadioGroup laid over a spreadsheet cell range and keeps the range's first
 * cell and the selected option in step. Create builds the control hidden and copies in its context
 * and the cell's font, fill and font colour. It loads the options from a dictionary worksheet or a
 * semicolon list, then selects the option that matches the cell's current value. When the user
 * picks an option, the handler writes either the option text or its 1-based position back to the
 * first cell. The mIsSettingEditValue flag keeps the two directions apart, so loading a value
 * never writes it back to the sheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using DevExpress.XtraSpreadsheet;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class UCRadioGroup : BaseCellControlWithMenu
    {
        // 設定數值中
        private bool mIsSettingEditValue;

        // 使用文字，否則使用index，必須是由1開始
        private bool mIsUseText;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.RadioGroup RadioGroup1;

        internal UCRadioGroup(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder
            , DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new System.Drawing.Font CheckeditFont
        {
            set
            {
                // Setting UseFont alongside the font makes the editor apply this appearance font
                // instead of its default.
                this.RadioGroup1.Properties.Appearance.Font = value;
                this.RadioGroup1.Properties.Appearance.Options.UseFont = true;
            }
        }

        private void radioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips changes made by ChangeCellValue. Without this check, loading a cell value
            // would write the same value straight back to the cell.
            if (mIsSettingEditValue)
            {
                return;
            }

            try
            {

                if (mIsUseText)
                {
                    // Items are created with the same string as value and description, so
                    // EditValue is the option's text.
                    string NameNo = this.RadioGroup1.EditValue.ToString();
                    SetFirstCellValue(mExcelCell, NameNo);
                }
                else
                {
                    // Writes the 1-based position: the second option writes 2. With no selection
                    // (index -1) it writes 0, which ChangeCellValue_SelectIndex maps back to no
                    // selection.
                    SetFirstCellValue(mExcelCell, this.RadioGroup1.SelectedIndex + 1);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new Color BackColor3
        {
            set
            {
                // The converted colour goes both to the editor and to the control itself, so the
                // two-pixel strip left of the editor and the space above and below it match the
                // cell fill.
                Color c = GetColor3(value);
                this.RadioGroup1.Properties.Appearance.BackColor = c;
                this.RadioGroup1.Properties.Appearance.Options.UseBackColor = true;
                this.BackColor = c;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color ForeColor3
        {
            set
            {
                this.RadioGroup1.Properties.Appearance.ForeColor = PinUICommon.GetForeColorForCellControll(value);
                this.RadioGroup1.Properties.Appearance.Options.UseForeColor = true;
            }
        }

        internal override void RefreshColorAndFont()
        {
            // Re-reads fill, font and font colour from the first cell of the range, in the same
            // order Create applies them.
            DevExpress.Spreadsheet.CellRange tRange = mExcelCell;
            BackColor3 = tRange[0].FillColor;
            var tFnt = GetFirstCellFont();
            CheckeditFont = tFnt;
            ForeColor3 = tRange[0].Font.Color;
        }

        internal override void ExcelZoomChanged(float scale)
        {
            var tFnt = GetFirstCellFont(mExcelCell, scale);
            // Copies name, size and style into a new Font, so bold or italic in the cell survives
            // a zoom change.
            var tFntNew = new System.Drawing.Font(tFnt.Name, tFnt.Size, tFnt.Style);
            CheckeditFont = tFntNew;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set
            {
                RadioGroup1.Width = value;
            }
        }


        protected internal override void Remove()
        {
            // Both subscriptions were made in InitializeComponent, on the editor and on this
            // control, and both are undone before base.Remove.
            this.RadioGroup1.MouseClick -= new MouseEventHandler(RadioGroup1_MouseClick);
            this.MouseClick -= new MouseEventHandler(RadioGroup1_MouseClick);

            base.Remove();
        }

        private void UCCheckEdit_SizeChanged(object sender, EventArgs e)
        {
            try

            {
                RadioGroup1.Left = 2;

                // The editor height is 1.4 times the editor font's line height, capped at the
                // control height, and the editor is then centred. Font height 15 gives 21, and in
                // a control 56 high the top is (56 - 21) / 2 = 17.
                int height = (int)(RadioGroup1.Font.Height * 1.4);
                if (height > this.Height)
                {
                    height = this.Height;
                }
                RadioGroup1.Height = height;

                RadioGroup1.Top = (this.Height - RadioGroup1.Height) / 2;

                RadioGroup1.Width = this.Width;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void Ini(Font font, string[] aryItems)
        {
            // Options are appended to whatever the editor already holds and nothing is cleared, so
            // a second call lists every option twice.
            var tRadioGroupItems = new DevExpress.XtraEditors.Controls.RadioGroupItemCollection();
            foreach (var tItem in aryItems)
            {
                tRadioGroupItems.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(tItem, tItem));
            }

            var Items = this.RadioGroup1.Properties.Items;
            foreach (DevExpress.XtraEditors.Controls.RadioGroupItem tItem in tRadioGroupItems)
            {
                Items.Add(tItem);
            }

            // This editor font is the one SizeChanged uses to work out the editor's height.
            this.RadioGroup1.Font = font;
        }

        // 修改為選取的顯示數值
        internal void ChangeCellValue(string CellValue)
        {
            try
            {
                mIsSettingEditValue = true;

                if (mIsUseText)
                {
                    this.RadioGroup1.EditValue = CellValue;
                }
                else
                {
                    ChangeCellValue_SelectIndex(CellValue);
                }

            }
            finally
            {
                mIsSettingEditValue = false;
            }
        }

        internal void ChangeCellValue_SelectIndex(string CellValue)
        {
            int tIndex;
            // A value that does not parse leaves tIndex at 0, which ends as no selection.
            int.TryParse(CellValue, out tIndex);

            int tItemCount = RadioGroup1.Properties.Items.Count;

            // Values above the option count are forced to -1 before the shift, so they also end as
            // no selection. With three options, "5" becomes -1, then -2, then -1.
            if (tIndex > tItemCount)
            {
                tIndex = -1;
            }

            // Converts the 1-based cell value to the editor's 0-based index: "2" selects the
            // second option, and 0 or any negative value ends at -1.
            tIndex--;
            if (tIndex < 0)
            {
                tIndex = -1;
            }

            RadioGroup1.SelectedIndex = tIndex;
        }

        /// <summary>
        /// Does nothing; in this class the selection follows the cell only through ChangeCellValue.
        /// </summary>
        internal override void CellValueChanged(DevExpress.XtraSpreadsheet.SpreadsheetCellEventArgs e)
        {
        }

        private void RadioGroup1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a right click opens the base class popup menu; other buttons are ignored.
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

        internal static UCRadioGroup Create(Control.ControlCollection Controls
            , UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell
            , string ItemData
            , System.Data.DataRow CurrentRow1
            , Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager DecsDocFileManager1, int RID
            , bool IsUseText
            , UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1
            , bool IsUseDictionary
            , NameManager NameManager1
            )
        {
            DevExpress.XtraSpreadsheet.SpreadsheetControl sc = tbFolder.spreadsheetControl1;
            UCRadioGroup c = new(Controls, tbFolder, ExcelCell);
            c.Visible = false;
            c.CurrentRow = CurrentRow1;
            c.DecsDocFileManager1 = DecsDocFileManager1;
            c.RID = RID;
            c.mIsUseText = IsUseText;

            c.mIsUseDictionary = IsUseDictionary;
            c.NameManager1 = NameManager1;

            // The cell value is read now but applied only after Ini, because a text or index can
            // be selected only once the options exist.
            string tCellValue1 = GetFirstCellValue(ExcelCell);

            // ActiveViewZoom is a percentage, so 150 becomes a scale of 1.5 for the cell font.
            float tZoom = sc.ActiveViewZoom / 100f;
            var tFnt1 = GetFirstCellFont(ExcelCell, tZoom);
            c.CheckeditFont = tFnt1;

            c.BackColor3 = ExcelCell.FillColor;

            c.ForeColor3 = ExcelCell.Font.Color;

            string[] aryItemName;
            if (IsUseDictionary)
            {
                // ItemData is passed on as the dictionary key. The result supplies the column
                // index stored on the control and the option names. A null result gives an empty
                // array and so no options.
                var tData = UCLOCNewOpenShortForRecipe1.GetDictionayWorksheetItem(ItemData);
                if (tData != null)
                {
                    c.DictionaryColumnIndex = tData.Item1;
                    aryItemName = tData.Item2.ToArray();
                }
                else
                {
                    aryItemName = (new List<string>()).ToArray();
                }
            }
            else
            {
                // Otherwise ItemData is a semicolon list: "A;B;C" gives three options, and an
                // empty string gives one empty option.
                aryItemName = ItemData.Split(';');
            }

            c.Ini(tFnt1, aryItemName);
            c.ChangeCellValue(tCellValue1);

            // The control is attached and raised above its siblings but stays hidden, with Visible
            // false both before and after.
            Controls.Add(c);
            c.BringToFront();
            c.Visible = false;

            return c;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RadioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.RadioGroup1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEdit1
            // 
            this.RadioGroup1.Location = new System.Drawing.Point(0, 15);
            this.RadioGroup1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.RadioGroup1.Name = "checkEdit1";
            this.RadioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.RadioGroup1.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.RadioGroup1.Visible = true;
            this.RadioGroup1.SelectedIndexChanged += new EventHandler(this.radioGroup_SelectedIndexChanged);
            this.RadioGroup1.AutoSizeInLayoutControl = true;
            this.RadioGroup1.Properties.AutoHeight = false;
            this.RadioGroup1.Size = new System.Drawing.Size(100, 21);
            this.RadioGroup1.TabIndex = 1;
            this.RadioGroup1.MouseClick += new MouseEventHandler(this.RadioGroup1_MouseClick);
            this.MouseClick += new MouseEventHandler(this.RadioGroup1_MouseClick);

            // 
            // UCCheckEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RadioGroup1);
            this.Name = "UCCheckEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCCheckEdit_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.RadioGroup1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
