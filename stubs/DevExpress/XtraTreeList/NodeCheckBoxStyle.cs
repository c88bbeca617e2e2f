// Stand-in for DevExpress.XtraTreeList.NodeCheckBoxStyle (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum NodeCheckBoxStyle
    {
        Default,
        Check,
        Radio,
    }
}
