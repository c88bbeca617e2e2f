// Stand-in for DevExpress.XtraTreeList.FocusedColumnChangedEventHandler (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
