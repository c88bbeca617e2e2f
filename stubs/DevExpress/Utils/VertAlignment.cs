// Stand-in for DevExpress.Utils.VertAlignment (DevExpress is not served here).
namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}
