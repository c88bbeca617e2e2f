// Stand-in for DevExpress.XtraTreeList.TreeListOptionsDragAndDrop (DevExpress is not served here): drag-and-drop settings, only stored.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsDragAndDrop
    {
        public bool CanCloneNodesOnDrop { get; set; }
        public DragNodesMode DragNodesMode { get; set; }
    }
}
