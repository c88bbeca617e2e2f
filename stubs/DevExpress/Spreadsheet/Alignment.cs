// Stand-in for the alignment of DevExpress.Spreadsheet cells (DevExpress is not served here).
namespace DevExpress.Spreadsheet
{
    public class Alignment
    {
        private readonly CellRange mRange;

        internal Alignment(CellRange range)
        {
            mRange = range;
        }

        public bool ShrinkToFit
        {
            get { return mRange.TopLeftData?.ShrinkToFit ?? false; }
            set { mRange.ForEachData(d => d.ShrinkToFit = value, false); }
        }

        public SpreadsheetHorizontalAlignment Horizontal
        {
            get { return mRange.TopLeftData?.Horizontal ?? SpreadsheetHorizontalAlignment.General; }
            set { mRange.ForEachData(d => d.Horizontal = value, false); }
        }

        public int Indent
        {
            get { return mRange.TopLeftData?.Indent ?? 0; }
            set { mRange.ForEachData(d => d.Indent = value, false); }
        }
    }
}
