// Stand-in for the cells of a DevExpress.Spreadsheet worksheet (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class CellCollection
    {
        private readonly Worksheet mSheet;

        internal CellCollection(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Cell this[int rowIndex, int columnIndex] => new Cell(mSheet, rowIndex, columnIndex);

        public Cell this[string reference]
        {
            get
            {
                if (!Worksheet.TryParseReference(reference, out _, out int top, out int left, out _, out _))
                {
                    throw new ArgumentException("Invalid cell reference: " + reference);
                }
                return new Cell(mSheet, top, left);
            }
        }
    }
}
