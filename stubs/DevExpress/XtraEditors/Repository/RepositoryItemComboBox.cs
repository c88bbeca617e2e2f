// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox (DevExpress is not served here): the drop-down items.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        /// <summary>
        /// The owner is required here; DevExpress's constructor takes none.
        /// </summary>
        internal RepositoryItemComboBox(System.Windows.Forms.ComboBox owner)
        {
            Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items { get; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDownHighlight { get; } = new AppearanceObject();
    }
}
