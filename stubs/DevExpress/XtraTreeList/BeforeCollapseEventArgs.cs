// Stand-in for DevExpress.XtraTreeList.BeforeCollapseEventArgs (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
        }

        public bool CanCollapse { get; set; } = true;
    }
}
