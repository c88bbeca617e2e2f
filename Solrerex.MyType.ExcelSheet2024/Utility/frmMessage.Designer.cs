using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024.Utility
{
    partial class frmMessage
    {
        private Label lblMessage;
        private Timer tmrClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.tmrClose.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.tmrClose = new Timer();
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Font = new Font("宋体", 12f);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Size = new Size(480, 180);
            this.Text = "提示";
            this.tmrClose.Tick += (sender, e) => this.Close();
        }
    }
}
