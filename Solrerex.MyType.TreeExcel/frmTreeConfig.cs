using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 树表设置：行高、行字体大小、标题字体大小，保存在文档中并立即用于树表
    /// </summary>
    public partial class frmTreeConfig : XtraForm
    {
        private readonly TreeExcelConfig mTreeExcelConfig;
        internal UCDecsDocument formTree;
        internal AppearanceObject FolderAppearanceHead;
        internal AppearanceObject FolderAppearanceRow;

        public frmTreeConfig(TreeExcelConfig treeExcelConfig)
        {
            mTreeExcelConfig = treeExcelConfig;
            InitializeComponent();
        }

        /// <summary>
        /// FolderAppearanceRow and FolderAppearanceHead must be set before this is called. A null
        /// Font on either falls back to the size held in mTreeExcelConfig.
        /// </summary>
        internal void Ini(int RowHeight)
        {
            txtRowHeight.EditValue = RowHeight;
            txtRowFontSize.EditValue = (FolderAppearanceRow.Font ?? mTreeExcelConfig.TreeRowFont).Size;
            txtHeadFontSize.EditValue = (FolderAppearanceHead.Font ?? mTreeExcelConfig.TreeHeadFont).Size;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                int rowHeight;
                float rowFontSize, headFontSize;
                // All three values must parse and lie in range, or nothing is saved. Row height
                // must be 10 to 200 and font sizes 6 to 72. For example, a row height of 8 or a
                // font size of 80 is refused.
                if (!int.TryParse(txtRowHeight.Text.Trim(), out rowHeight) || rowHeight < 10 || rowHeight > 200
                    || !float.TryParse(txtRowFontSize.Text.Trim(), out rowFontSize) || rowFontSize < 6 || rowFontSize > 72
                    || !float.TryParse(txtHeadFontSize.Text.Trim(), out headFontSize) || headFontSize < 6 || headFontSize > 72)
                {
                    DialogForm.ShowPrompt("行高请输入10到200，字体大小请输入6到72。", this);
                    return;
                }
                // Only the size changes. The font family is taken from the font currently in the
                // config.
                mTreeExcelConfig.TreeRowFont = new Font(mTreeExcelConfig.TreeRowFont.Name, rowFontSize);
                mTreeExcelConfig.TreeHeadFont = new Font(mTreeExcelConfig.TreeHeadFont.Name, headFontSize);
                mTreeExcelConfig.SaveFonts();
                mTreeExcelConfig.TreeRowHeight = rowHeight;
                FolderAppearanceRow.Font = mTreeExcelConfig.TreeRowFont;
                FolderAppearanceHead.Font = mTreeExcelConfig.TreeHeadFont;
                // formTree must be assigned by the caller. The tree gets the new row height before
                // RefreshFolder redraws it.
                formTree.TreeRowHeight = rowHeight;
                formTree.RefreshFolder();
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
