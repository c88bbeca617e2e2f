// Stand-in for DevExpress.Utils.Menu.DXSubMenuItem (DevExpress is not served here): a menu entry holding further items.
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXSubMenuItem : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            AddItems(item.DropDownItems);
            return item;
        }

        /// <summary>Adds the visible items, with a separator before each item beginning a group.</summary>
        internal void AddItems(ToolStripItemCollection target)
        {
            foreach (DXMenuItem child in Items)
            {
                if (!child.Visible)
                {
                    continue;
                }
                if (child.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                target.Add(child.CreateToolStripItem());
            }
        }
    }
}
