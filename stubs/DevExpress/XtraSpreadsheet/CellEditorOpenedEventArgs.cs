// Stand-in for DevExpress.XtraSpreadsheet.CellEditorOpenedEventArgs (DevExpress is not served here).
using System;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class CellEditorOpenedEventArgs : EventArgs
    {
        internal CellEditorOpenedEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }
    }
}
