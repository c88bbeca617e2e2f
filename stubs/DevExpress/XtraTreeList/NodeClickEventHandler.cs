// Stand-in for DevExpress.XtraTreeList.NodeClickEventHandler (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void NodeClickEventHandler(object sender, NodeClickEventArgs e);
}
