// Stand-in for DevExpress.Utils.WordWrap (DevExpress is not served here).
namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
