// Stand-in for DevExpress.XtraEditors.Controls.ComboBoxItemCollection (DevExpress is not served here): the items of a
// ComboBoxEdit, kept in its WinForms ComboBox.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox mOwner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            mOwner = owner;
        }

        public int Count => mOwner.Items.Count;

        public object this[int index] => mOwner.Items[index];

        public int Add(object item)
        {
            return mOwner.Items.Add(item);
        }

        public void AddRange(object[] items)
        {
            mOwner.Items.AddRange(items);
        }

        public void Clear()
        {
            mOwner.Items.Clear();
        }

        public int IndexOf(object item)
        {
            return mOwner.Items.IndexOf(item);
        }

        public void BeginUpdate()
        {
            mOwner.BeginUpdate();
        }

        public void EndUpdate()
        {
            mOwner.EndUpdate();
        }

        public IEnumerator GetEnumerator()
        {
            return mOwner.Items.GetEnumerator();
        }
    }
}
