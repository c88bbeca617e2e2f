// Stand-in for DevExpress.XtraEditors.XtraForm (DevExpress is not served here): a WinForms Form.
// As on .NET (and unlike Mono), a modal form that the code hides ends its ShowDialog without raising FormClosing.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (Modal && !Visible)
            {
                return;
            }
            base.OnFormClosing(e);
        }
    }
}
