// Stand-in for the fill of DevExpress.Spreadsheet cells (DevExpress is not served here).
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class Fill
    {
        private readonly CellRange mRange;

        internal Fill(CellRange range)
        {
            mRange = range;
        }

        public Color BackgroundColor
        {
            get { return mRange.TopLeftData?.Fill ?? Color.Empty; }
            set { mRange.ForEachData(d => d.Fill = value, false); }
        }
    }
}
