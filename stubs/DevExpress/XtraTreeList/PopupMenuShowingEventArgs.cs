// Stand-in for DevExpress.XtraTreeList.PopupMenuShowingEventArgs (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Menu.TreeListMenu menu, System.Drawing.Point point)
        {
            Menu = menu;
            Point = point;
        }

        public Menu.TreeListMenu Menu { get; }
        public System.Drawing.Point Point { get; }
        public bool Allow { get; set; } = true;
    }
}
