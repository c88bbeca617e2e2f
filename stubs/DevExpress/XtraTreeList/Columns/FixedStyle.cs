// Stand-in for DevExpress.XtraTreeList.Columns.FixedStyle (DevExpress is not served here): a column kept in view.
namespace DevExpress.XtraTreeList.Columns
{
    public enum FixedStyle
    {
        None,
        Left,
        Right,
    }
}
