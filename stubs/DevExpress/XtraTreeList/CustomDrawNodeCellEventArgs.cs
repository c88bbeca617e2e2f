// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs (DevExpress is not served here): one visible cell being
// painted, with its bounds in the TreeList.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, TreeListNode node, TreeListColumn column, Rectangle bounds, AppearanceObject appearance)
            : base(graphics, bounds, appearance)
        {
            Node = node;
            Column = column;
            CellText = node.GetDisplayText(column);
        }

        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public string CellText { get; set; }
    }
}
