using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 选择组件的字典（“字典表”工作表第一行的列名），保存为组件的选项数据
    /// </summary>
    internal partial class frmDictionaryName : frmDialogBase
    {
        private int mRID;
        private DataRow mCurrentRow;
        private DecsDocFileManager mDecsDocFileManager1;
        private UCTreeExcel2024 mUCTreeExcel1;

        public frmDictionaryName() : base("选择字典", "“字典表”中的字典：", new Size(300, 200))
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog is shown modelessly and on top, and the form is returned to the caller.
        /// </summary>
        internal static frmDictionaryName SelectDictionaryName(SpreadsheetControl spreadsheetControl1, NameManager NameManager1, int RID,
            DataRow CurrentRow, DecsDocFileManager DecsDocFileManager1, string ItemData, UCTreeExcel2024 UCTreeExcel1)
        {
            var frm = new frmDictionaryName();
            frm.mRID = RID;
            frm.mCurrentRow = CurrentRow;
            frm.mDecsDocFileManager1 = DecsDocFileManager1;
            frm.mUCTreeExcel1 = UCTreeExcel1;
            var recipe = UCTreeExcel1.mUCLOCNewOpenShortForRecipe;
            // The dictionary worksheet is refreshed before its names are read, so the list matches
            // its current content.
            recipe.UpdateDictionayWorksheet();
            frm.lstDictionaryName.Items.AddRange(recipe.GetDictionays().Keys.Cast<object>().ToArray());
            // This preselects the current dictionary. If ItemData is not one of the names, nothing
            // is selected.
            frm.lstDictionaryName.SelectedItem = ItemData;
            // Without a row there is nowhere to save, so OK is disabled.
            if (CurrentRow == null)
            {
                frm.cmdOK.Enabled = false;
            }
            frm.TopMost = true;
            frm.Show();
            return frm;
        }

        protected override bool DoOK()
        {
            if (mCurrentRow == null || this.lstDictionaryName.SelectedItem == null)
            {
                return false;
            }
            // The whole ItemData is replaced by the dictionary name.
            string tItemData = this.lstDictionaryName.SelectedItem.ToString();
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(mDecsDocFileManager1, mRID, tItemData);
            mCurrentRow["ItemData"] = tItemData;
            mUCTreeExcel1.UclocOpenShortForRecipe1_OnRowChanged(mCurrentRow.Table);
            return true;
        }
    }
}
