// Stand-in for DevExpress.XtraEditors.XtraForm (DevExpress is not served here): a WinForms Form.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
