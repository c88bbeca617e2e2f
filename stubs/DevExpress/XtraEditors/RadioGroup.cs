// Stand-in for DevExpress.XtraEditors.RadioGroup (DevExpress is not served here): a panel of WinForms RadioButtons, one
// per Properties.Items entry; EditValue is the chosen item's Value. SelectedIndexChanged and EditValueChanged are raised
// after the value has changed; items built after the value show it chosen.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : Control
    {
        private readonly List<RadioButton> mButtons = new List<RadioButton>();
        private int mSelectedIndex = -1;
        private object mEditValue;
        private bool mBuilding;

        public RadioGroup()
        {
            Properties.Items.Changed += (s, e) => BuildButtons();
            Properties.ReadOnlyChanged += (s, e) => Enabled = !Properties.ReadOnly;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();

        public bool AutoSizeInLayoutControl { get; set; }

        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                object newValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
                Select(value < Properties.Items.Count ? value : -1, newValue);
            }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return mEditValue; }
            set { Select(Properties.Items.GetItemIndexByValue(value), value); }
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        private void Select(int index, object value)
        {
            bool indexChanged = index != mSelectedIndex;
            bool valueChanged = !Equals(value, mEditValue);
            mSelectedIndex = index;
            mEditValue = value;
            mBuilding = true;
            for (int i = 0; i < mButtons.Count; i++)
            {
                mButtons[i].Checked = i == index;
            }
            mBuilding = false;
            if (indexChanged)
            {
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
            if (valueChanged)
            {
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void BuildButtons()
        {
            SuspendLayout();
            foreach (RadioButton button in mButtons)
            {
                Controls.Remove(button);
                button.Dispose();
            }
            mButtons.Clear();
            if (mEditValue != null)
            {
                mSelectedIndex = Properties.Items.GetItemIndexByValue(mEditValue);   // a value set before its item existed
            }
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioButton button = new RadioButton
                {
                    Text = Properties.Items[i].Description,
                    AutoSize = true,
                    Tag = i,
                    Checked = i == mSelectedIndex,
                };
                button.CheckedChanged += Button_CheckedChanged;
                mButtons.Add(button);
                Controls.Add(button);
            }
            LayoutButtons();
            ResumeLayout(false);
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (!mBuilding && button.Checked)
            {
                SelectedIndex = (int)button.Tag;
            }
        }

        private void LayoutButtons()
        {
            int left = 2;
            int top = 2;
            bool flow = Properties.ItemsLayout == RadioGroupItemsLayout.Flow;
            int rowHeight = mButtons.Count > 0 ? mButtons[0].PreferredSize.Height : 0;
            int columnWidth = mButtons.Count > 0 && !flow ? Math.Max(1, (Width - 4) / mButtons.Count) : 0;
            foreach (RadioButton button in mButtons)
            {
                int width = flow ? button.PreferredSize.Width : Math.Max(columnWidth, 1);
                if (flow && left > 2 && left + width > Width)
                {
                    left = 2;
                    top += rowHeight;
                }
                button.AutoSize = flow;
                button.SetBounds(left, top, width, rowHeight);
                left += width + 2;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutButtons();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutButtons();
        }
    }
}
