// Stand-in for DevExpress.XtraTreeList.AfterDragNodeEventHandler (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void AfterDragNodeEventHandler(object sender, NodeEventArgs e);
}
