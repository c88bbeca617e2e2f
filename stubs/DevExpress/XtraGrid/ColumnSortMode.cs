// Stand-in for DevExpress.XtraGrid.ColumnSortMode (DevExpress is not served here): how a column sorts.
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
