// Stand-in for DevExpress.XtraTreeList.ColumnChangedEventArgs (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class ColumnChangedEventArgs : EventArgs
    {
        public ColumnChangedEventArgs(TreeListColumn column)
        {
            Column = column;
        }

        public TreeListColumn Column { get; }
    }
}
