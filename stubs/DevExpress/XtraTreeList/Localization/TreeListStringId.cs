// Stand-in for DevExpress.XtraTreeList.Localization.TreeListStringId (DevExpress is not served here): tags of the TreeList's
// own menu items.
namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId
    {
        MenuColumnRemoveColumn,
    }
}
