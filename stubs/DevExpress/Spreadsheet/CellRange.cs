// Stand-in for DevExpress.Spreadsheet.CellRange (DevExpress is not served here): a rectangle of cells of one
// worksheet; reading gives the top-left cell's value and format, writing sets every cell of the range.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class CellRange : IEnumerable<Cell>
    {
        internal readonly Worksheet mSheet;
        internal readonly int mTop;
        internal readonly int mLeft;
        internal readonly int mBottom;
        internal readonly int mRight;

        internal CellRange(Worksheet sheet, int top, int left, int bottom, int right)
        {
            mSheet = sheet;
            mTop = Math.Min(top, bottom);
            mBottom = Math.Max(top, bottom);
            mLeft = Math.Min(left, right);
            mRight = Math.Max(left, right);
        }

        public Worksheet Worksheet => mSheet;
        public int TopRowIndex => mTop;
        public int BottomRowIndex => mBottom;
        public int LeftColumnIndex => mLeft;
        public int RightColumnIndex => mRight;
        public int RowCount => mBottom - mTop + 1;
        public int ColumnCount => mRight - mLeft + 1;

        /// <summary>The index-th cell, row by row.</summary>
        public Cell this[int index]
        {
            get
            {
                int columns = ColumnCount;
                return new Cell(mSheet, mTop + index / columns, mLeft + index % columns);
            }
        }

        public CellValue Value
        {
            get { return mSheet.GetData(mTop, mLeft)?.Value ?? CellValue.Empty; }
            set { ForEachData(d => d.Value = value ?? CellValue.Empty, true); }
        }

        public Color FillColor
        {
            get { return mSheet.GetData(mTop, mLeft)?.Fill ?? Color.Empty; }
            set { ForEachData(d => d.Fill = value, false); }
        }

        public SpreadsheetFont Font => new SpreadsheetFont(this);

        public Style Style => new Style(this);

        public Formatting BeginUpdateFormatting()
        {
            return new Formatting(this);
        }

        /// <summary>
        /// The formatting argument is ignored here and the call only redraws the sheet, unlike
        /// DevExpress, where the changes made on the Formatting object take effect at this call.
        /// </summary>
        public void EndUpdateFormatting(Formatting formatting)
        {
            mSheet.NotifyChanged(false);
        }

        /// <summary>A1-style reference without sheet name, e.g. "B3" or "B3:D5".</summary>
        public string GetReferenceA1()
        {
            string first = Worksheet.ToA1(mTop, mLeft, false);
            return RowCount == 1 && ColumnCount == 1 ? first : first + ":" + Worksheet.ToA1(mBottom, mRight, false);
        }

        internal CellData TopLeftData => mSheet.GetData(mTop, mLeft);

        /// <summary>Applies a change to every cell of the range (cells are created as needed).</summary>
        internal void ForEachData(Action<CellData> change, bool isContent)
        {
            for (int r = mTop; r <= mBottom; r++)
            {
                for (int c = mLeft; c <= mRight; c++)
                {
                    var data = mSheet.GetOrAddData(r, c);
                    change(data);
                    mSheet.TrimData(r, c);
                }
            }
            mSheet.NotifyChanged(isContent);
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            for (int r = mTop; r <= mBottom; r++)
            {
                for (int c = mLeft; c <= mRight; c++)
                {
                    yield return new Cell(mSheet, r, c);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override bool Equals(object obj)
        {
            return obj is CellRange r && r.mSheet == mSheet && r.mTop == mTop && r.mLeft == mLeft && r.mBottom == mBottom
                   && r.mRight == mRight;
        }

        public override int GetHashCode() => (mTop * 397) ^ (mLeft * 31) ^ mBottom ^ (mRight << 8);

        /// <summary>The quoted reference followed by the sheet name, e.g. "B3:D5" Sheet1.</summary>
        public override string ToString()
        {
            return "\"" + GetReferenceA1() + "\" " + mSheet.Name;
        }
    }
}
