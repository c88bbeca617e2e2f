using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 修改列宽：选择显示的列，输入宽度，按文档根节点保存
    /// </summary>
    public partial class frmColumnWidth : XtraForm
    {
        internal DecsDocFileManager mDecsDocFileManager;
        internal int mTreeExcelRootID;
        internal TreeListColumnCollection FolderColumns;

        public frmColumnWidth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 列出显示的列
        /// </summary>
        internal void IniColumnsData()
        {
            cboColumns.Properties.Items.Clear();
            // Only visible columns are listed. Setting AbsoluteIndex to a hidden column therefore
            // selects nothing, and the width box keeps its previous value.
            foreach (TreeListColumn column in FolderColumns)
            {
                if (column.Visible)
                {
                    cboColumns.Properties.Items.Add(new ColumnItem(column));
                }
            }
        }

        /// <summary>
        /// 选中的列
        /// </summary>
        internal int AbsoluteIndex
        {
            set
            {
                foreach (ColumnItem item in cboColumns.Properties.Items)
                {
                    if (item.Column.AbsoluteIndex == value)
                    {
                        cboColumns.SelectedItem = item;
                        txtWidth.EditValue = item.Column.Width;
                    }
                }
            }
        }

        private void cboColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColumnItem item = cboColumns.SelectedItem as ColumnItem;
            if (item != null)
            {
                txtWidth.EditValue = item.Column.Width;
            }
        }

        private void frmColumnWidth_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                ColumnItem item = cboColumns.SelectedItem as ColumnItem;
                int width;
                // The width must parse as an integer from 10 to 2000 inclusive, and a column must
                // be chosen. Otherwise the form stays open.
                if (item == null || !int.TryParse(txtWidth.Text.Trim(), out width) || width < 10 || width > 2000)
                {
                    DialogForm.ShowPrompt("请选择列，并输入10到2000的宽度后重试。", this);
                    return;
                }
                TreeListColumn column = item.Column;
                // The tree column takes the new width before the config row is written.
                // Convert.ToByte throws for a visible index outside 0..255; the catch only logs,
                // so the form then stays open.
                column.Width = width;
                // Near alignment is stored as 1; every other alignment, including the default, is
                // stored as 2.
                byte alignType = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near ? (byte)1 : (byte)2;
                LTAnalysisDAL.tTreeColumnConfigAdd(mDecsDocFileManager, column.FieldName, Convert.ToByte(column.VisibleIndex), width, mTreeExcelRootID, alignType);
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private class ColumnItem
        {
            internal readonly TreeListColumn Column;

            internal ColumnItem(TreeListColumn column)
            {
                Column = column;
            }

            public override string ToString()
            {
                // The combo box shows this text for each column.
                return Column.GetTextCaption();
            }
        }
    }
}
