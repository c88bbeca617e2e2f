// Stand-in for DevExpress.XtraBars.ItemClickEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
    }
}
