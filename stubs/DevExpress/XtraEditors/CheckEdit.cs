// Stand-in for DevExpress.XtraEditors.CheckEdit (DevExpress is not served here): a WinForms CheckBox whose
// Properties.Caption is its text; Click is raised before the check changes, and a read-only one does not change.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties.CaptionChanged += (s, e) => Text = Properties.Caption;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();

        public bool AutoSizeInLayoutControl { get; set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = Convert.ToBoolean(value); }
        }

        protected override void OnClick(EventArgs e)
        {
            // Click is raised with the state before the click; the state then changes unless read-only.
            AutoCheck = false;
            base.OnClick(e);
            if (!Properties.ReadOnly)
            {
                Checked = !Checked;
            }
        }
    }
}
