// Stand-in for DevExpress.Utils.Menu.DXMenuItem (DevExpress is not served here): a popup-menu command holding its caption,
// looks and click handlers; a shown menu turns it into a ToolStripMenuItem whose click raises Click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }

        public event EventHandler Click;

        internal virtual ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            item.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
            return item;
        }
    }
}
