// Stand-in for DevExpress.XtraEditors.XtraForm (DevExpress is not served here): a WinForms Form.
// As on .NET (and unlike Mono), a modal form that the code hides ends its ShowDialog without raising FormClosing, and
// the forms that its ShowDialog disabled are enabled again (Mono does that only when the form is closed).
using System.Collections;
using System.Reflection;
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

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Modal && !Visible && typeof(Form).GetField("disabled_by_showdialog", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this) is ArrayList disabled)
            {
                foreach (Form form in disabled)
                {
                    form.Enabled = true;
                }
                disabled.Clear();
            }
        }
    }
}
