// Stand-in for DevExpress.Spreadsheet.Cell (DevExpress is not served here): one cell, usable as a range.
namespace DevExpress.Spreadsheet
{
    public class Cell : CellRange
    {
        internal Cell(Worksheet sheet, int row, int column) : base(sheet, row, column, row, column)
        {
        }

        public int RowIndex => mTop;
        public int ColumnIndex => mLeft;
    }
}
