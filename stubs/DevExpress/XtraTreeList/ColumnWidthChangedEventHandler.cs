// Stand-in for DevExpress.XtraTreeList.ColumnWidthChangedEventHandler (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void ColumnWidthChangedEventHandler(object sender, ColumnChangedEventArgs e);
}
