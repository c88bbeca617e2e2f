using System.Data;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 订单历史列表（mdtOrderList）
    /// </summary>
    public partial class frmOrdersList : DevExpress.XtraEditors.XtraForm
    {
        internal DataTable mdtOrderList = null;

        public frmOrdersList()
        {
            InitializeComponent();
        }

        private void frmOrdersList_Load(object sender, EventArgs e)
        {
            // Bound on load, so mdtOrderList must be set before the form is shown; null leaves the
            // grid empty.
            this.grdOrders.DataSource = mdtOrderList;
        }
    }
}
