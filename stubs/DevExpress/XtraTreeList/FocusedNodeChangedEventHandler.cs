// Stand-in for DevExpress.XtraTreeList.FocusedNodeChangedEventHandler (DevExpress is not served here).
namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
}
