// Stand-in for DevExpress.XtraTreeList.TreeList (DevExpress is not served here): the check-box painting event
// (the stand-in paints its check boxes itself; handlers are only kept).
namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
    }
}
