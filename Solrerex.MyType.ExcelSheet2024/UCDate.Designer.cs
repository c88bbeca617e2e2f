using System;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCDate
    {
        private DevExpress.XtraEditors.DateEdit dateEdit1;

        private void InitializeComponent()
        {
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.SuspendLayout();
            this.dateEdit1.Location = new System.Drawing.Point(0, 0);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.dateEdit1);
            this.Name = "UCDate";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCDate_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
