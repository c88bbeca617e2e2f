using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024.Utility
{
    /// <summary>
    /// 提示消息窗体，显示指定的秒数后自动关闭
    /// </summary>
    internal partial class frmMessage : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Zero or negative seconds are raised to one, so the timer interval is at least 1000 ms;
        /// for example, 3 seconds gives 3000 ms.
        /// </summary>
        private frmMessage(string message, int seconds)
        {
            InitializeComponent();
            this.lblMessage.Text = message;
            this.tmrClose.Interval = Math.Max(1, seconds) * 1000;
        }

        internal string Message => this.lblMessage.Text;

        /// <summary>
        /// 显示提示消息，seconds 秒后关闭
        /// </summary>
        internal static void ShowfrmMessage(string message, int seconds)
        {
            var frm = new frmMessage(message, seconds);
            // The timer is enabled only after Show, so the countdown starts once the form is
            // visible. Its Tick closes the form.
            frm.Show();
            frm.tmrClose.Enabled = true;
        }
    }
}
