// Stand-in for DevExpress.XtraSpreadsheet.SpreadsheetElementVisibility (DevExpress is not served here).
namespace DevExpress.XtraSpreadsheet
{
    public enum SpreadsheetElementVisibility
    {
        Default,
        Visible,
        Hidden
    }
}
