// Stand-in for DevExpress.XtraEditors.LabelAutoSizeMode (DevExpress is not served here).
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }
}
