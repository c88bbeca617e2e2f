namespace Solrerex.MyType.ExcelSheet2024
{
    partial class ViewRadioGroup
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.rgFolderExcel = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.rgFolderExcel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rgFolderExcel
            // 
            this.rgFolderExcel.EditValue = "ExcelProperty";
            this.rgFolderExcel.Location = new System.Drawing.Point(-4, -5);
            this.rgFolderExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rgFolderExcel.Name = "rgFolderExcel";
            this.rgFolderExcel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgFolderExcel.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rgFolderExcel.Properties.Appearance.Options.UseBackColor = true;
            this.rgFolderExcel.Properties.Appearance.Options.UseFont = true;
            this.rgFolderExcel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgFolderExcel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Excel", "Excel"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("WebExcel", "表单设计+ Excel"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Web", "表单设计")});
            this.rgFolderExcel.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.rgFolderExcel.Size = new System.Drawing.Size(665, 38);
            this.rgFolderExcel.TabIndex = 3;
            this.rgFolderExcel.SelectedIndexChanged += new System.EventHandler(this.rgFolderExcel_SelectedIndexChanged);
            // 
            // ViewRadioGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rgFolderExcel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ViewRadioGroup";
            this.Size = new System.Drawing.Size(678, 33);
            ((System.ComponentModel.ISupportInitialize)(this.rgFolderExcel.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.RadioGroup rgFolderExcel;

        
    }
}
