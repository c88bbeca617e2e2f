// Stand-in for DevExpress.Spreadsheet.DefinedName (DevExpress is not served here): a named reference to a range;
// it follows the rows and columns inserted or removed, and refers to #REF! once its cells are deleted.
using System;

namespace DevExpress.Spreadsheet
{
    public class DefinedName
    {
        private readonly Worksheet mScope;
        internal Worksheet mTarget;
        internal bool mIsInvalid;
        internal int mTop;
        internal int mLeft;
        internal int mBottom;
        internal int mRight;

        internal DefinedName(Worksheet scope, string name, string refersTo)
        {
            mScope = scope;
            Name = name;
            RefersTo = refersTo;
        }

        public string Name { get; }

        /// <summary>e.g. Sheet1!$A$1:$B$2; SheetName!#REF! when the cells were deleted or the reference is invalid.</summary>
        public string RefersTo
        {
            get
            {
                string sheet = Worksheet.QuoteSheetName((mTarget ?? mScope).Name) + "!";
                if (mIsInvalid)
                {
                    return sheet + "#REF!";
                }
                string first = Worksheet.ToA1(mTop, mLeft, true);
                return sheet + (mTop == mBottom && mLeft == mRight ? first : first + ":" + Worksheet.ToA1(mBottom, mRight, true));
            }
            set
            {
                mTarget = mScope;
                mIsInvalid = !Worksheet.TryParseReference(value, out string sheetName, out mTop, out mLeft, out mBottom, out mRight);
                if (!mIsInvalid && sheetName != null)
                {
                    mTarget = mScope.mWorkbook?.Worksheets[sheetName];
                    mIsInvalid = mTarget == null;
                }
                mScope.NotifyChanged(true);
            }
        }

        public CellRange Range => mIsInvalid || mTarget == null ? null : new CellRange(mTarget, mTop, mLeft, mBottom, mRight);

        internal void Shift(bool isRows, int index, int delta)
        {
            if (mIsInvalid)
            {
                return;
            }
            if (isRows)
            {
                mIsInvalid = !ShiftSpan(ref mTop, ref mBottom, index, delta);
            }
            else
            {
                mIsInvalid = !ShiftSpan(ref mLeft, ref mRight, index, delta);
            }
        }

        /// <summary>Moves a span [first, last] for an insertion (delta &gt; 0) or removal (delta &lt; 0) at index;
        /// returns false when the whole span was removed.</summary>
        private static bool ShiftSpan(ref int first, ref int last, int index, int delta)
        {
            if (delta > 0)
            {
                if (first >= index)
                {
                    first += delta;
                }
                if (last >= index)
                {
                    last += delta;
                }
                return true;
            }
            int removedEnd = index - delta - 1;
            if (first >= index && last <= removedEnd)
            {
                return false;
            }
            int newFirst = first > removedEnd ? first + delta : Math.Min(first, index);
            int newLast = last > removedEnd ? last + delta : Math.Min(last, index - 1);
            first = newFirst;
            last = newLast;
            return true;
        }
    }
}
