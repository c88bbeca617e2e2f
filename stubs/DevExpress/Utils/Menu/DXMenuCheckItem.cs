// Stand-in for DevExpress.Utils.Menu.DXMenuCheckItem (DevExpress is not served here): a menu command shown with a check mark.
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuCheckItem : DXMenuItem
    {
        public bool Checked { get; set; }

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }
}
