// Stand-in for DevExpress.XtraSpreadsheet.CellEditorEnterValueMode (DevExpress is not served here).
namespace DevExpress.XtraSpreadsheet
{
    public enum CellEditorEnterValueMode
    {
        Default,
        Cancel
    }
}
