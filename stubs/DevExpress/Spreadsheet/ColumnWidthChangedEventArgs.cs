// Stand-in for DevExpress.Spreadsheet.ColumnWidthChangedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class ColumnWidthChangedEventArgs : EventArgs
    {
        internal ColumnWidthChangedEventArgs(string sheetName, int columnIndex)
        {
            SheetName = sheetName;
            ColumnIndex = columnIndex;
        }

        public string SheetName { get; }
        public int ColumnIndex { get; }
    }
}
