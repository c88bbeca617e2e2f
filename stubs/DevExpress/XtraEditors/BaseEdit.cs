// Stand-in for DevExpress.XtraEditors.BaseEdit (DevExpress is not served here): the editor a grid cell edits with;
// the grid hands it, holding the picked value, to a repository item's EditValueChanged as its sender.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        public object EditValue { get; set; }
    }
}
