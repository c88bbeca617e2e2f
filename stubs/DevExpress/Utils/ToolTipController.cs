// Stand-in for DevExpress.Utils.ToolTipController (DevExpress is not served here): a WinForms ToolTip keeping titles per control.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        private readonly ToolTip mToolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            container?.Add(this);
        }

        public void SetTitle(Control control, string title)
        {
            mToolTip.SetToolTip(control, title);
        }

        public string GetTitle(Control control)
        {
            return mToolTip.GetToolTip(control);
        }
    }
}
