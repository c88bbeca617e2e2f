// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs (DevExpress is not served here): one visible cell being
// painted, with its bounds in the TreeList.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, TreeListNode node, TreeListColumn column, Rectangle bounds, AppearanceObject appearance)
        {
            Graphics = graphics;
            Node = node;
            Column = column;
            Bounds = bounds;
            Appearance = appearance;
            CellText = node.GetDisplayText(column);
        }

        public Graphics Graphics { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }
}
