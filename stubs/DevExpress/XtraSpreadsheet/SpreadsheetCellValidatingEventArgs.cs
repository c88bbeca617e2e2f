// Stand-in for DevExpress.XtraSpreadsheet.SpreadsheetCellValidatingEventArgs (DevExpress is not served here):
// raised when the cell editor closes, before the value is written; Cancel keeps the old value.
using System.ComponentModel;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetCellValidatingEventArgs : CancelEventArgs
    {
        internal SpreadsheetCellValidatingEventArgs(Cell cell, string editorText)
        {
            Cell = cell;
            EditorText = editorText;
        }

        public Cell Cell { get; }
        public string EditorText { get; set; }
    }
}
