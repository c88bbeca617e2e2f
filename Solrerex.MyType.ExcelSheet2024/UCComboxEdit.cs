using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 下拉选项框组件：选项来自“选项数据”（;分隔）或字典表；
    /// 选中后单元格写入选项的顺序号（从1起），“字面值”时写入选项文本
    /// </summary>
    public partial class UCComboxEdit : BaseCellControl
    {
        /// <summary>
        /// True while the selection is set from the cell, so EditValueChanged does not write it
        /// back.
        /// </summary>
        protected bool mIsSettingEditValue;
        protected bool mIsUseText;

        internal UCComboxEdit(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            this.comboBoxEdit1.EditValueChanged += new EventHandler(this.ComboBoxEdit1_EditValueChanged);
        }

        private void ComboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsSettingEditValue)
                {
                    return;
                }
                if (mIsUseText)
                {
                    SetFirstCellValue(mExcelCell, Convert.ToString(this.comboBoxEdit1.EditValue));
                }
                else
                {
                    // Stores the 1-based position, e.g. the third option writes 3. With no
                    // selection (-1) it writes 0.
                    SetFirstCellValue(mExcelCell, this.comboBoxEdit1.SelectedIndex + 1);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void Ini(string[] aryItems)
        {
            // Cleared first so a second Ini replaces the options rather than appending.
            this.comboBoxEdit1.Properties.Items.Clear();
            this.comboBoxEdit1.Properties.Items.AddRange(aryItems);
        }

        /// <summary>
        /// 按单元格值显示选中的选项
        /// </summary>
        internal void ChangeCellValue(string CellValue)
        {
            try
            {
                mIsSettingEditValue = true;
                if (mIsUseText)
                {
                    // In text mode the cell text is shown as it is.
                    this.comboBoxEdit1.EditValue = CellValue;
                }
                else
                {
                    int tIndex;
                    // Non-numeric text parses as 0, which becomes -1 and selects nothing.
                    // Positions outside the list also clear the selection.
                    int.TryParse(CellValue, out tIndex);
                    tIndex--;
                    this.comboBoxEdit1.SelectedIndex = tIndex >= 0 && tIndex < this.comboBoxEdit1.Properties.Items.Count ? tIndex : -1;
                }
            }
            finally
            {
                mIsSettingEditValue = false;
            }
        }

        internal override void RefreshColorAndFont()
        {
            Color c = GetColor3(mExcelCell[0].FillColor);
            this.comboBoxEdit1.BackColor = c;
            this.BackColor = c;
            this.comboBoxEdit1.Font = GetFirstCellFont();
            this.comboBoxEdit1.ForeColor = PinUICommon.GetForeColorForCellControll(mExcelCell[0].Font.Color);
        }

        internal override void ExcelZoomChanged(float scale)
        {
            var tFnt = GetFirstCellFont(mExcelCell, scale);
            this.comboBoxEdit1.Font = new Font(tFnt.Name, tFnt.Size * scale);
        }

        internal override void CellValueChanged(SpreadsheetCellEventArgs e)
        {
        }

        private void UCComboxEdit_SizeChanged(object sender, EventArgs e)
        {
            this.comboBoxEdit1.Left = 0;
            this.comboBoxEdit1.Width = this.Width;
            // The editor spans the full width and is centered vertically.
            this.comboBoxEdit1.Top = (this.Height - this.comboBoxEdit1.Height) / 2;
        }

        internal static UCComboxEdit Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            string ItemData, DataRow CurrentRow1, DecsDocFileManager DecsDocFileManager1, int RID, bool IsUseText,
            UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1, bool IsUseDictionary, NameManager NameManager1)
        {
            UCComboxEdit c = new UCComboxEdit(Controls, tbFolder, ExcelCell);
            c.Visible = false;
            c.RID = RID;
            c.CurrentRow = CurrentRow1;
            c.DecsDocFileManager1 = DecsDocFileManager1;
            // Set before ChangeCellValue, which reads the cell as text or as a position depending
            // on this flag.
            c.mIsUseText = IsUseText;

            string[] aryItemContent;
            if (IsUseDictionary)
            {
                Tuple<int, List<string>> tp = UCLOCNewOpenShortForRecipe1.GetDictionayWorksheetItem(ItemData);
                // A missing dictionary entry gives an empty option list.
                aryItemContent = tp != null ? tp.Item2.ToArray() : new string[0];
            }
            else
            {
                // Empty segments, such as in "a;;b" or from a trailing ';', become blank options
                // and still take a position.
                aryItemContent = ItemData.Split(';');
            }
            // Items must be loaded before ChangeCellValue, which selects by position.
            c.Ini(aryItemContent);
            c.ChangeCellValue(GetFirstCellValue(ExcelCell));
            c.RefreshColorAndFont();
            Controls.Add(c);
            c.BringToFront();
            c.Visible = false;
            return c;
        }
    }
}
