// Stand-in for DevExpress.XtraTreeList.Menu.TreeListMenuType (DevExpress is not served here): where a popup menu was asked for.
namespace DevExpress.XtraTreeList.Menu
{
    public enum TreeListMenuType
    {
        Column,
        Node,
        User,
    }
}
