// Stand-in for the options of DevExpress.XtraSpreadsheet.SpreadsheetControl (DevExpress is not served here).
namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetControlOptions
    {
        public TabSelectorOptions TabSelector { get; } = new TabSelectorOptions();
    }
}
