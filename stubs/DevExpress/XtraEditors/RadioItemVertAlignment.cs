// Stand-in for DevExpress.XtraEditors.RadioItemVertAlignment (DevExpress is not served here).
namespace DevExpress.XtraEditors
{
    public enum RadioItemVertAlignment { Default, Top, Center, Bottom }
}
