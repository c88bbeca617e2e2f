// Stand-in for DevExpress.Spreadsheet.RowsChangedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class RowsChangedEventArgs : EventArgs
    {
        internal RowsChangedEventArgs(string sheetName, int startIndex, int count)
        {
            SheetName = sheetName;
            StartIndex = startIndex;
            Count = count;
        }

        public string SheetName { get; }
        public int StartIndex { get; }
        public int Count { get; }
    }
}
