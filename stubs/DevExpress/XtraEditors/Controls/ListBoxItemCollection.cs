// Stand-in for DevExpress.XtraEditors.Controls.ListBoxItemCollection (DevExpress is not served here): the items of a
// ListBoxControl.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class ListBoxItemCollection : ListBox.ObjectCollection
    {
        public ListBoxItemCollection(ListBox owner) : base(owner)
        {
        }
    }
}
