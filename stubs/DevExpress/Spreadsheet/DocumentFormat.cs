// Stand-in for DevExpress.Spreadsheet.DocumentFormat (DevExpress is not served here): the file format of a workbook.
namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat
    {
        Undefined,
        Xlsx
    }
}
