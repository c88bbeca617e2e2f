using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024.Utility
{
    /// <summary>
    /// 提示消息窗体，显示指定的秒数后自动关闭
    /// </summary>
    internal class frmMessage : DevExpress.XtraEditors.XtraForm
    {
        private readonly Label lblMessage;
        private readonly Timer tmrClose;

        private frmMessage(string message, int seconds)
        {
            this.lblMessage = new Label();
            this.tmrClose = new Timer();
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Font = new Font("宋体", 12f);
            this.lblMessage.Text = message;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Size = new Size(480, 180);
            this.Text = "提示";
            this.tmrClose.Interval = Math.Max(1, seconds) * 1000;
            this.tmrClose.Tick += (sender, e) => this.Close();
        }

        internal string Message => this.lblMessage.Text;

        /// <summary>
        /// 显示提示消息，seconds 秒后关闭
        /// </summary>
        internal static void ShowfrmMessage(string message, int seconds)
        {
            var frm = new frmMessage(message, seconds);
            frm.Show();
            frm.tmrClose.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.tmrClose.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
