// Stand-in for DevExpress.Spreadsheet.ColumnsChangedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class ColumnsChangedEventArgs : EventArgs
    {
        internal ColumnsChangedEventArgs(string sheetName, int startIndex, int count)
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
