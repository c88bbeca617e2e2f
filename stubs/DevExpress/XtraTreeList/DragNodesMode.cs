// Stand-in for DevExpress.XtraTreeList.DragNodesMode (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum DragNodesMode
    {
        Single,
        Multiple,
    }
}
