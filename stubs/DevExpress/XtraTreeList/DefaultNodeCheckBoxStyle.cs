// Stand-in for DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum DefaultNodeCheckBoxStyle
    {
        Default,
        Check,
    }
}
