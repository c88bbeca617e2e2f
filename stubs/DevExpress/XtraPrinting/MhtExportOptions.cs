// Stand-in for DevExpress.XtraPrinting.MhtExportOptions (DevExpress is not served here).
namespace DevExpress.XtraPrinting
{
    public class MhtExportOptions
    {
    }
}
