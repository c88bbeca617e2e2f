// Stand-in for DevExpress.Spreadsheet.Row (DevExpress is not served here): a whole worksheet row; hides and shows.
namespace DevExpress.Spreadsheet
{
    public class Row : CellRange
    {
        internal Row(Worksheet sheet, int index) : base(sheet, index, 0, index, Worksheet.MaxColumnCount - 1)
        {
        }

        public int Index => mTop;

        public bool Visible
        {
            get { return !mSheet.mHiddenRows.Contains(mTop); }
            set
            {
                if (value == Visible)
                {
                    return;
                }
                if (value)
                {
                    mSheet.mHiddenRows.Remove(mTop);
                }
                else
                {
                    mSheet.mHiddenRows.Add(mTop);
                }
                mSheet.NotifyChanged(false);
            }
        }

        /// <summary>Height in pixels at 100 %.</summary>
        public double Height
        {
            get { return mSheet.GetRowHeight(mTop); }
            set
            {
                mSheet.mRowHeights[mTop] = (int)value;
                mSheet.mWorkbook?.RaiseRowHeightChanged(mSheet, mTop);
                mSheet.NotifyChanged(false);
            }
        }
    }
}
