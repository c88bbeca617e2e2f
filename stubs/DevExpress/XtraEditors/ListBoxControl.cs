// Stand-in for DevExpress.XtraEditors.ListBoxControl (DevExpress is not served here): a WinForms ListBox whose
// SelectedValue is the selected item (no data source needed).
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public new object SelectedValue
        {
            get { return SelectedItem; }
            set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
        }

        public new ListBoxItemCollection Items => (ListBoxItemCollection)base.Items;

        protected override ObjectCollection CreateItemCollection()
        {
            return new ListBoxItemCollection(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
