// Stand-in for DevExpress.XtraTreeList.TreeListOptionsFilter (DevExpress is not served here): filter settings.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool ExpandNodesOnFiltering { get; set; }
        public FilterMode FilterMode { get; set; }
        public DefaultBoolean ShowCustomFunctions { get; set; }
    }
}
