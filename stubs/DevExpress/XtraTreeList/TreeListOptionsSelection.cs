// Stand-in for DevExpress.XtraTreeList.TreeListOptionsSelection (DevExpress is not served here): selection settings.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }
}
