// Stand-in for the style of a DevExpress.Spreadsheet range (DevExpress is not served here): gives its alignment.
namespace DevExpress.Spreadsheet
{
    public class Style
    {
        internal Style(CellRange range)
        {
            Alignment = new Alignment(range);
        }

        public Alignment Alignment { get; }
    }
}
