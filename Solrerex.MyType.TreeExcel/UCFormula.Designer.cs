namespace Solrerex.MyType.TreeExcel
{
    partial class UCFormula
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.txtValue = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.EditValue = "";
            this.txtValue.Location = new System.Drawing.Point(0, 0);
            this.txtValue.Name = "txtValue";
            this.txtValue.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.txtValue.Properties.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.txtValue.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.txtValue.Properties.Appearance.Options.UseBackColor = true;
            this.txtValue.Properties.Appearance.Options.UseForeColor = true;
            this.txtValue.Properties.Appearance.Options.UseTextOptions = true;
            this.txtValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtValue.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.txtValue.Properties.AppearanceFocused.BackColor = System.Drawing.Color.Transparent;
            this.txtValue.Properties.AppearanceFocused.BackColor2 = System.Drawing.Color.Transparent;
            this.txtValue.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtValue.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Transparent;
            this.txtValue.Properties.AppearanceReadOnly.BackColor2 = System.Drawing.Color.Transparent;
            this.txtValue.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.Black;
            this.txtValue.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtValue.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtValue.Properties.AutoHeight = false;
            this.txtValue.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtValue.Properties.ReadOnly = true;
            this.txtValue.Size = new System.Drawing.Size(313, 174);
            this.txtValue.TabIndex = 0;
            this.txtValue.ToolTip = "树结构公式";
            this.txtValue.DoubleClick += new System.EventHandler(this.txtValue_DoubleClick);
            // 
            // UCFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtValue);
            this.Name = "UCFormula";
            this.Size = new System.Drawing.Size(313, 174);
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit txtValue;
    }
}
