// Stand-in for DevExpress.XtraTreeList.TreeListOptionsBehavior (DevExpress is not served here): behaviour settings.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public bool AllowExpandOnDblClick { get; set; } = true;

        /// <summary>When false, the find filter (FindFilterText) is not applied.</summary>
        public bool EnableFiltering { get; set; }
    }
}
