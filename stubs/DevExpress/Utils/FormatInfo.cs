// Stand-in for DevExpress.Utils.FormatInfo (DevExpress is not served here): a format type and string.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
    }
}
