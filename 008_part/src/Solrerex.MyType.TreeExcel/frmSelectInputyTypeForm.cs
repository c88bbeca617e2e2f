using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 选择输入组件的设置方式：1 快速设置（本单元格）；2 完整设置
    /// </summary>
    public partial class frmSelectInputyTypeForm : XtraForm
    {
        /// <summary>0 放弃；1 快速设置；2 完整设置</summary>
        internal int InputyType;

        public frmSelectInputyTypeForm()
        {
            InitializeComponent();
        }

        private void cmdFast_Click(object sender, EventArgs e)
        {
            InputyType = 1;
            this.Hide();
        }

        private void cmdFull_Click(object sender, EventArgs e)
        {
            InputyType = 2;
            this.Hide();
        }

        private void frmSelectInputyTypeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                InputyType = 0;
                this.Hide();
            }
        }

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
