// Stand-in for DevExpress.XtraTreeList.Menu.TreeListMenu (DevExpress is not served here): a TreeList's popup menu; Show
// opens its visible items as a context menu over the tree.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraTreeList.Menu
{
    public class TreeListMenu : DXSubMenuItem
    {
        private readonly TreeList mTreeList;

        public TreeListMenu(TreeList treeList)
        {
            mTreeList = treeList;
        }

        internal TreeListMenu(TreeList treeList, TreeListMenuType menuType) : this(treeList)
        {
            MenuType = menuType;
        }

        public TreeListMenuType MenuType { get; } = TreeListMenuType.User;

        public void Show(Point point)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            AddItems(strip.Items);
            mTreeList.ShownMenu = strip;
            if (strip.Items.Count > 0)
            {
                strip.Show(mTreeList, point);
            }
        }
    }
}
