// Stand-in for DevExpress.XtraTreeList.ColumnChangedEventHandler (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void ColumnChangedEventHandler(object sender, ColumnChangedEventArgs e);
}
