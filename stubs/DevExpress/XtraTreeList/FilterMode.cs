// Stand-in for DevExpress.XtraTreeList.FilterMode (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum FilterMode
    {
        Default,
        ParentBranch,
    }
}
