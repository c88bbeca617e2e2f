// Stand-in for DevExpress.XtraEditors.HyperLinkEdit (DevExpress is not served here): a TextEdit showing a link; a click on
// the text raises OpenLink with the link (its EditValue).
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class HyperLinkEdit : TextEdit
    {
        public HyperLinkEdit() : base(new RepositoryItemHyperLinkEdit())
        {
            ForeColor = Color.Blue;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;

        public event OpenLinkEventHandler OpenLink;

        public void ShowBrowser()
        {
            OpenLink?.Invoke(this, new OpenLinkEventArgs(EditValue));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowBrowser();
        }
    }
}
