// Stand-in for DevExpress.Spreadsheet.Formatting (DevExpress is not served here): the fill and font of a range being
// formatted between BeginUpdateFormatting and EndUpdateFormatting.
namespace DevExpress.Spreadsheet
{
    /// <summary>
    /// This stub offers only Fill and Font. DevExpress's Formatting also has Alignment, Borders,
    /// NumberFormat and Protection.
    /// </summary>
    public class Formatting
    {
        internal Formatting(CellRange range)
        {
            Fill = new Fill(range);
            Font = new SpreadsheetFont(range);
        }

        public Fill Fill { get; }
        public SpreadsheetFont Font { get; }
    }
}
