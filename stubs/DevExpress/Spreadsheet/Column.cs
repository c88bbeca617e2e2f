// Stand-in for DevExpress.Spreadsheet.Column (DevExpress is not served here): a whole worksheet column; hides and shows.
namespace DevExpress.Spreadsheet
{
    public class Column : CellRange
    {
        internal Column(Worksheet sheet, int index) : base(sheet, 0, index, Worksheet.MaxRowCount - 1, index)
        {
        }

        public int Index => mLeft;

        public bool Visible
        {
            get { return !mSheet.mHiddenColumns.Contains(mLeft); }
            set
            {
                if (value == Visible)
                {
                    return;
                }
                if (value)
                {
                    mSheet.mHiddenColumns.Remove(mLeft);
                }
                else
                {
                    mSheet.mHiddenColumns.Add(mLeft);
                }
                mSheet.NotifyChanged(false);
            }
        }

        /// <summary>Width in pixels at 100 %.</summary>
        public double Width
        {
            get { return mSheet.GetColumnWidth(mLeft); }
            set
            {
                mSheet.mColumnWidths[mLeft] = (int)value;
                mSheet.mWorkbook?.RaiseColumnWidthChanged(mSheet, mLeft);
                mSheet.NotifyChanged(false);
            }
        }
    }
}
