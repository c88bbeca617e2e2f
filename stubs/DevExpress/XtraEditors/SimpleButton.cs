// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress is not served here): a WinForms Button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
    }
}
