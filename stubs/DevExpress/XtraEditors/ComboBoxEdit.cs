// Stand-in for DevExpress.XtraEditors.ComboBoxEdit (DevExpress is not served here): a WinForms ComboBox whose items are
// Properties.Items and whose EditValue is the chosen item (or the typed text); raises EditValueChanged.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        private object mEditValue;
        private bool mSettingValue;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
            // Read-only disables the whole control here, whereas a read-only DevExpress editor
            // stays enabled, so its text can still be focused and selected.
            Properties.ReadOnlyChanged += (s, e) => Enabled = !Properties.ReadOnly;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemComboBox Properties { get; }

        [Bindable(true)]
        public object EditValue
        {
            get { return mEditValue; }
            set
            {
                mSettingValue = true;
                try
                {
                    int index = value == null ? -1 : Items.IndexOf(value);
                    if (index < 0 && value != null)
                    {
                        for (int i = 0; i < Items.Count; i++)
                        {
                            if (Equals(Items[i]?.ToString(), value.ToString()))
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    mEditValue = index >= 0 ? Items[index] : value;
                    SelectedIndex = index;
                    if (index < 0)
                    {
                        Text = value == null ? "" : value.ToString();
                    }
                }
                finally
                {
                    mSettingValue = false;
                }
                // This event is raised on every set, even when the value is unchanged; DevExpress
                // raises EditValueChanged only when the edit value changes.
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        public bool AutoSizeInLayoutControl { get; set; }

        public void ShowPopup()
        {
            DroppedDown = true;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!mSettingValue && SelectedIndex >= 0)
            {
                mEditValue = SelectedItem;
            }
            base.OnSelectedIndexChanged(e);
            if (!mSettingValue && SelectedIndex >= 0)
            {
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!mSettingValue && SelectedIndex < 0 && !Equals(mEditValue?.ToString(), Text))
            {
                mEditValue = Text;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
