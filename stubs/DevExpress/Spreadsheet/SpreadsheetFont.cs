// Stand-in for DevExpress.Spreadsheet.SpreadsheetFont (DevExpress is not served here): the font of a range's cells.
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class SpreadsheetFont
    {
        private readonly CellRange mRange;

        internal SpreadsheetFont(CellRange range)
        {
            mRange = range;
        }

        public Color Color
        {
            get { return mRange.TopLeftData?.FontColor ?? Color.Empty; }
            set { mRange.ForEachData(d => d.FontColor = value, false); }
        }

        public string Name
        {
            get { return mRange.TopLeftData?.FontName ?? "Calibri"; }
            set { mRange.ForEachData(d => d.FontName = value, false); }
        }

        public double Size
        {
            get { return mRange.TopLeftData?.FontSize ?? 11; }
            set { mRange.ForEachData(d => d.FontSize = value, false); }
        }
    }
}
