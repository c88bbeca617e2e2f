// Stand-in for DevExpress.XtraTreeList.Data.UnboundColumnType (DevExpress is not served here): the value type of a column.
namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType
    {
        Bound,
        String,
        Integer,
        Object,
        DateTime,
    }
}
