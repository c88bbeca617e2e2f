// Stand-in for DevExpress.XtraTreeList.ScrollVisibility (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum ScrollVisibility
    {
        Auto,
        Always,
    }
}
