namespace Solrerex.MyType.TreeExcel
{
    partial class frmOrdersList
    {
        private void InitializeComponent()
        {
            this.grdOrders = new DevExpress.XtraGrid.GridControl();
            this.gvwOrders = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwOrders)).BeginInit();
            this.SuspendLayout();
            // 
            // grdOrders
            // 
            this.grdOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOrders.MainView = this.gvwOrders;
            this.grdOrders.Name = "grdOrders";
            this.grdOrders.TabIndex = 0;
            // 
            // gvwOrders
            // 
            this.gvwOrders.GridControl = this.grdOrders;
            this.gvwOrders.Name = "gvwOrders";
            this.gvwOrders.OptionsBehavior.Editable = false;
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
            ((System.ComponentModel.ISupportInitialize)(this.gvwOrders)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraGrid.GridControl grdOrders;
        private DevExpress.XtraGrid.Views.Grid.GridView gvwOrders;
    }
}
