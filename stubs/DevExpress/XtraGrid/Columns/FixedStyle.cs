// Stand-in for DevExpress.XtraGrid.Columns.FixedStyle (DevExpress is not served here): a column kept in view.
namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle
    {
        None,
        Left,
        Right
    }
}
