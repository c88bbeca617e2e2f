// Stand-in for DevExpress.XtraSpreadsheet.SpreadsheetCellEventArgs (DevExpress is not served here): a cell edited
// in the control.
using System;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetCellEventArgs : EventArgs
    {
        internal SpreadsheetCellEventArgs(Cell cell, CellValue oldValue)
        {
            Cell = cell;
            OldValue = oldValue;
        }

        public Cell Cell { get; }
        public CellValue OldValue { get; }
        public CellValue Value => Cell.Value;
        public string SheetName => Cell.Worksheet.Name;
        public int RowIndex => Cell.RowIndex;
        public int ColumnIndex => Cell.ColumnIndex;
    }
}
