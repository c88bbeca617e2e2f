// Stand-in for DevExpress.XtraEditors.Repository.ZoomingOperationMode (DevExpress is not served here).
namespace DevExpress.XtraEditors.Repository
{
    public enum ZoomingOperationMode { Default, MouseWheel, ControlMouseWheel }
}
