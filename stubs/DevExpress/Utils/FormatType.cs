// Stand-in for DevExpress.Utils.FormatType (DevExpress is not served here).
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }
}
