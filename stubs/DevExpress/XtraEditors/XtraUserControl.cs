// Stand-in for DevExpress.XtraEditors.XtraUserControl (DevExpress is not served here): a WinForms UserControl.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
