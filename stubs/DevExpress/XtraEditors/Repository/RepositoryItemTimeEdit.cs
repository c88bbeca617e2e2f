// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit (DevExpress is not served here).
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }
}
