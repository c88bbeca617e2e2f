using Solrerex.EvneVan.Utility;
using System.ComponentModel;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCLOCNewOpenShortForRecipe
    {
        public static string mString1 = "select * From tCellControlForExcelSheet where tRowExcelRID=@tRowExcelRID and WorksheetID=@WorksheetID order by ControlNo";
        public static string mString2 = "";
        public static string mString3 = "";
        internal static int ShowUCHideRowColumnCount = 0;
        internal static int ShowUCHideCellCount = 0;
        private static int mIsUseTextPromptCount = 0;
        private IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcPower;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.gcPower = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gcPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // gcPower
            // 
            this.gcPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcPower.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gcPower.Location = new System.Drawing.Point(0, 0);
            this.gcPower.MainView = this.gridView2;
            this.gcPower.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gcPower.Name = "gcPower";
            this.gcPower.Size = new System.Drawing.Size(1199, 964);
            this.gcPower.TabIndex = 2;
            this.gcPower.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.DetailHeight = 428;
            this.gridView2.GridControl = this.gcPower;
            this.gridView2.Name = "gridView2";
            // 
            // UCLOCNewOpenShortForRecipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcPower);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UCLOCNewOpenShortForRecipe";
            this.Size = new System.Drawing.Size(1199, 964);
            this.Resize += new System.EventHandler(this.UCPinDefineForRecipe_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gcPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
