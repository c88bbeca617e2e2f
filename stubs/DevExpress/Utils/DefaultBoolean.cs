// Stand-in for DevExpress.Utils.DefaultBoolean (DevExpress is not served here): a three-state setting.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default,
    }
}
