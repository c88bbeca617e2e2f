// Stand-in for DevExpress.XtraEditors.Controls.BestFitMode (DevExpress is not served here): how a drop-down sizes itself.
namespace DevExpress.XtraEditors.Controls
{
    public enum BestFitMode
    {
        None,
        BestFit,
        BestFitResizePopup,
    }
}
