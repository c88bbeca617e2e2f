// Stand-in for DevExpress.Spreadsheet.SpreadsheetHorizontalAlignment (DevExpress is not served here).
namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetHorizontalAlignment
    {
        General,
        Left,
        Center,
        Right
    }
}
