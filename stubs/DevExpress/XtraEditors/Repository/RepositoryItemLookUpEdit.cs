// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit (DevExpress is not served here): a
// drop-down editor choosing a ValueMember value from a DataSource shown by its DisplayMember; a grid raises
// EditValueChanged, with its cell editor as sender, when the user picks another entry.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public string NullText { get; set; } = "";
        public bool HideSelection { get; set; }
        public int PopupWidth { get; set; }
        public int DropDownRows { get; set; } = 7;
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public bool ShowHeader { get; set; } = true;
        public System.Drawing.Size PopupFormMinSize { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public object Tag { get; set; }

        public event EventHandler EditValueChanged;

        internal void RaiseEditValueChanged(object sender, EventArgs e)
        {
            EditValueChanged?.Invoke(sender, e);
        }
    }
}
