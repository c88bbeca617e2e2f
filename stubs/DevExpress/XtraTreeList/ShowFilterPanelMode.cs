// Stand-in for DevExpress.XtraTreeList.ShowFilterPanelMode (DevExpress is not served here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum ShowFilterPanelMode
    {
        Default,
        Never,
    }
}
