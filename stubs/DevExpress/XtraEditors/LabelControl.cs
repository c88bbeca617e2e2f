// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress is not served here): a plain WinForms Label.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
