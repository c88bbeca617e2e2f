// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler (DevExpress is not served here).
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
}
