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
            this.grdOrders.DataSource = mdtOrderList;
        }

        private void InitializeComponent()
        {
            this.grdOrders = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).BeginInit();
            this.SuspendLayout();
            // 
            // grdOrders
            // 
            this.grdOrders.AllowUserToAddRows = false;
            this.grdOrders.AllowUserToDeleteRows = false;
            this.grdOrders.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOrders.Name = "grdOrders";
            this.grdOrders.ReadOnly = true;
            this.grdOrders.TabIndex = 0;
            // 
            // frmOrdersList
            // 
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.grdOrders);
            this.Name = "frmOrdersList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "我的订单";
            this.Load += new System.EventHandler(this.frmOrdersList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grdOrders;
    }
}
