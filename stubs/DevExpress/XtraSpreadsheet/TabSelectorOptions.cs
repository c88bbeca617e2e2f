// Stand-in for the sheet-tab options of DevExpress.XtraSpreadsheet.SpreadsheetControl (DevExpress is not served here).
namespace DevExpress.XtraSpreadsheet
{
    public class TabSelectorOptions
    {
        public SpreadsheetElementVisibility Visibility { get; set; }
    }
}
