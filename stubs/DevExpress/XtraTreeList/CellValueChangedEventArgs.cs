// Stand-in for DevExpress.XtraTreeList.CellValueChangedEventArgs (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value, bool changedByUser) : base(node)
        {
            Column = column;
            Value = value;
            ChangedByUser = changedByUser;
        }

        public TreeListColumn Column { get; }
        public object Value { get; }
        public bool ChangedByUser { get; }
    }
}
