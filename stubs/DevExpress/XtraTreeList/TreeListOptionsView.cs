// Stand-in for DevExpress.XtraTreeList.TreeListOptionsView (DevExpress is not served here): view settings, only stored.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public bool AutoWidth { get; set; } = true;
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public NodeCheckBoxStyle RootCheckBoxStyle { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public DefaultBoolean ShowHierarchyIndentationLines { get; set; }
        public DefaultBoolean ShowTreeLines { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
    }
}
