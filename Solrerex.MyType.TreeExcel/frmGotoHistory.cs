using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 浏览历史：列出选过的行，双击转到该行
    /// </summary>
    public partial class frmGotoHistory : XtraForm
    {
        internal TreeList tlFolder;

        public frmGotoHistory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示历史（最近的在前，已删除的行不显示）
        /// </summary>
        internal void ShowData(IEnumerable<TreeListNode> SelectedHistory)
        {
            listBoxControl1.Items.Clear();
            // Copying first means Reverse leaves the caller's sequence untouched. The newest entry
            // comes last in history and is shown first.
            List<TreeListNode> nodes = new List<TreeListNode>(SelectedHistory);
            nodes.Reverse();
            foreach (TreeListNode node in nodes)
            {
                // Keeps only nodes still in this tree that the RID lookup still resolves to, so
                // removed or replaced rows drop out.
                if (node.TreeList == tlFolder && tlFolder.FindNodeByFieldValue("RID", node.GetValue("RID")) == node)
                {
                    listBoxControl1.Items.Add(new HistoryItem(node));
                }
            }
        }

        private void listBoxControl1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                HistoryItem item = listBoxControl1.SelectedItem as HistoryItem;
                if (item != null)
                {
                    // Expand the parents first so the focused row is on screen.
                    tlFolder.MakeNodeVisible(item.Node);
                    tlFolder.FocusedNode = item.Node;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void frmGotoHistory_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides, so the instance survives for reuse. Other close reasons go
            // ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private class HistoryItem
        {
            internal readonly TreeListNode Node;

            internal HistoryItem(TreeListNode node)
            {
                Node = node;
            }

            public override string ToString()
            {
                return UCDecsDocument.GetTopicWithNear3(Node);
            }
        }
    }
}
