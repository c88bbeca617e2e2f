// Stand-in for DevExpress.Utils.HorzAlignment (DevExpress is not served here).
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
}
