// Stand-in for DevExpress.XtraEditors.RadioGroupItemsLayout (DevExpress is not served here).
namespace DevExpress.XtraEditors
{
    public enum RadioGroupItemsLayout { Default, Column, Flow }
}
