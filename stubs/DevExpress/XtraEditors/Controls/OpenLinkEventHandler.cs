// Stand-in for DevExpress.XtraEditors.Controls.OpenLinkEventHandler (DevExpress is not served here).
namespace DevExpress.XtraEditors.Controls
{
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}
