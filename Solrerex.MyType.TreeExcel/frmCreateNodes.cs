using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 文档结构：每行一个标题，在当前行下生成下级行
    /// </summary>
    public partial class frmCreateNodes : XtraForm
    {
        private UCDecsDocument mUCDecsDocument;

        public frmCreateNodes()
        {
            InitializeComponent();
        }

        internal void Ini(UCDecsDocument ucDecsDocument)
        {
            mUCDecsDocument = ucDecsDocument;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Removing "\n" leaves '\r' as the only line break. "a\r\nb\r\n" becomes "a\rb"
                // and gives two titles. A blank line in the middle still gives an empty entry:
                // "a\r\n\r\nb" gives "a", "", "b".
                string input = memoEdit1.Text.Replace("\n", "").Trim('\r', ' ');
                TreeListNode focusedNode = mUCDecsDocument.tlFolder.FocusedNode;
                if (input == "" || focusedNode == null)
                {
                    DialogForm.ShowPrompt("请选择一行并输入内容后重试，每行一个标题。", this);
                    return;
                }
                // The dialog is hidden before the new rows are pasted under the focused row.
                this.Hide();
                mUCDecsDocument.PasteFromClip2(focusedNode, UCDecsDocument.ConverToDataTable(input.Split('\r')), false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
