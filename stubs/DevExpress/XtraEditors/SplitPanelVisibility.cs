// Stand-in for DevExpress.XtraEditors.SplitPanelVisibility (DevExpress is not served here): which panes show.
namespace DevExpress.XtraEditors
{
    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }
}
