// Stand-in for DevExpress.Spreadsheet.RowHeightChangedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class RowHeightChangedEventArgs : EventArgs
    {
        internal RowHeightChangedEventArgs(string sheetName, int rowIndex)
        {
            SheetName = sheetName;
            RowIndex = rowIndex;
        }

        public string SheetName { get; }
        public int RowIndex { get; }
    }
}
