// Stand-in for DevExpress.XtraTreeList.TreeListMultiSelection (DevExpress is not served here).
namespace DevExpress.XtraTreeList
{
    public class TreeListMultiSelection : TreeListSelection
    {
    }
}
