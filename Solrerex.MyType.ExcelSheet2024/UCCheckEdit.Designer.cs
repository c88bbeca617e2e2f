using System;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCCheckEdit
    {
        private DevExpress.XtraEditors.CheckEdit checkEdit1;

        private void InitializeComponent()
        {
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.SuspendLayout();
            this.checkEdit1.Location = new System.Drawing.Point(0, 0);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(20, 20);
            this.checkEdit1.TabIndex = 1;
            this.Controls.Add(this.checkEdit1);
            this.Name = "UCCheckEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCCheckEdit_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
