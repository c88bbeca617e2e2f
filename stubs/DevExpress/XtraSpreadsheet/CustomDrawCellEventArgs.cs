// Stand-in for DevExpress.XtraSpreadsheet.CustomDrawCellEventArgs (DevExpress is not served here): raised for each
// visible cell while the control paints; Bounds are at 100 % zoom, relative to the control.
using System;
using System.Drawing;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class CustomDrawCellEventArgs : EventArgs
    {
        internal CustomDrawCellEventArgs(Cell cell, Rectangle bounds)
        {
            Cell = cell;
            Bounds = bounds;
        }

        public Cell Cell { get; }
        public Rectangle Bounds { get; }
    }
}
