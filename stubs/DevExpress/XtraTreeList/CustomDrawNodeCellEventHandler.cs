// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler (DevExpress is not served here).
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
}
