// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs (DevExpress is not served here): the check box
// of one node being painted.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCheckBoxEventArgs : EventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
        public bool Handled { get; set; }
    }
}
