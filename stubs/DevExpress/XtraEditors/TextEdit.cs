// Stand-in for DevExpress.XtraEditors.TextEdit (DevExpress is not served here): a WinForms TextBox with EditValue and
// EditValueChanged.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            mProperties = properties;
            mProperties.ReadOnlyChanged += (s, e) => ReadOnly = mProperties.ReadOnly;
        }

        private readonly RepositoryItemTextEdit mProperties;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTextEdit Properties => mProperties;

        [Bindable(true)]
        public object EditValue
        {
            // The getter returns the text, so a number that was set reads back as a string and
            // null reads back as an empty string; DevExpress returns the object that was set.
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public string ToolTip { get; set; } = "";

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
