using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmSelectInputyTypeForm
    {
        private void InitializeComponent()
        {
            this.cmdFast = new SimpleButton();
            this.cmdFull = new SimpleButton();
            this.SuspendLayout();
            this.cmdFast.Location = new Point(30, 30);
            this.cmdFast.Name = "cmdFast";
            this.cmdFast.Size = new Size(130, 40);
            this.cmdFast.Text = "快速设置";
            this.cmdFast.Click += new EventHandler(this.cmdFast_Click);
            this.cmdFull.Location = new Point(180, 30);
            this.cmdFull.Name = "cmdFull";
            this.cmdFull.Size = new Size(130, 40);
            this.cmdFull.Text = "完整设置";
            this.cmdFull.Click += new EventHandler(this.cmdFull_Click);
            this.ClientSize = new Size(340, 100);
            this.Controls.Add(this.cmdFast);
            this.Controls.Add(this.cmdFull);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectInputyTypeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "单元格输入组件";
            this.FormClosing += new FormClosingEventHandler(this.frmSelectInputyTypeForm_FormClosing);
            this.ResumeLayout(false);
        }

        internal SimpleButton cmdFast;
        internal SimpleButton cmdFull;
    }
}
