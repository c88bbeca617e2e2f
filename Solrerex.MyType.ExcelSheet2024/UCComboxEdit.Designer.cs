using System;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCComboxEdit
    {
        protected DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;

        private void InitializeComponent()
        {
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SuspendLayout();
            this.comboBoxEdit1.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Controls.Add(this.comboBoxEdit1);
            this.Name = "UCComboxEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCComboxEdit_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
