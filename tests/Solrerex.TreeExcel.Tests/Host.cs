using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.MyType.TreeExcel;

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>
    /// What the document control does for its cell controls: the tree (tlFolder) in the document control, columns
    /// RID…Topic…ColA.., a parent row with three children, and each visible cell's CustomDrawNodeCell handed to a cell
    /// control whose returned control is shown over the cell.
    /// </summary>
    internal class Host
    {
        public readonly Form Form = new Form { Size = new Size(900, 500) };
        public readonly TreeList Tree = new TreeList { Dock = DockStyle.Fill };
        public readonly UCDecsDocument Document;
        public TreeListNode Parent;
        public TreeListNode[] Children;
        private readonly List<BaseCellControl> mCellControls = new List<BaseCellControl>();

        public Host(Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager document = null)
        {
            Document = new UCDecsDocument(new TreeExcelConfig(), Tree, 7) { Dock = DockStyle.Fill, mDecsDocFileManager = document };
            foreach (string name in new[] { "RID", "ParentRID", "DisplaySort", "Topic", "Judgement", "Memo" })
            {
                Tree.Columns.Add(new TreeListColumn { FieldName = name, Name = name, Caption = name, Visible = name == "Topic", Width = 150 });
            }
            for (char c = 'A'; c <= 'Z'; c++)
            {
                Tree.Columns.Add(new TreeListColumn { FieldName = "Col" + c, Name = "Col" + c, Caption = c.ToString(), Visible = c <= 'C', Width = 150 });
            }
            Parent = Tree.AppendNode(new object[] { 1, 0, 1, "合计", 0, "", "", "", "" }, null);
            Children = Enumerable.Range(0, 3)
                .Select(i => Tree.AppendNode(new object[] { 2 + i, 1, i, "行" + i, 0, "", "", (10 * (i + 1)).ToString(), "" }, Parent))
                .ToArray();
            Parent.Expanded = true;
            Document.Controls.Add(Tree);
            Form.Controls.Add(Document);
        }

        public TreeListColumn Column(string fieldName) => Tree.Columns.ColumnByFieldName(fieldName);

        /// <summary>Shows the cell control's control in every cell of the column (in-cell), or in the focused cell (on click).</summary>
        public void Use(BaseCellControl cellControl, string fieldName, bool onClick = false)
        {
            TreeListColumn column = Column(fieldName);
            mCellControls.Add(cellControl);
            Tree.Paint += (s, e) => cellControl.Reset();
            Tree.CustomDrawNodeCell += (s, e) =>
            {
                if (e.Column != column || (onClick && !e.Node.Focused))
                {
                    return;
                }
                Control control = onClick ? cellControl.CustomDrawNodeCellForClick(e) : cellControl.CustomDrawNodeCell(e);
                control.Visible = true;
                control.BringToFront();
            };
        }

        /// <summary>Shows the form and paints the tree; returns the control shown over the cell of the node.</summary>
        public T Show<T>(TreeListNode node, string fieldName) where T : Control
        {
            if (!Form.Visible)
            {
                Form.Show();
            }
            Tree.Refresh();
            Ui.Pump();
            mCellControls.ForEach(c => c.HideAfterShow());
            Rectangle cell = Tree.GetCellBounds(node, Column(fieldName));
            return Document.Controls.OfType<T>().Single(c => c.Visible && c.Top == cell.Top + Tree.Top && c.Left == cell.Left + Tree.Left);
        }
    }
}
