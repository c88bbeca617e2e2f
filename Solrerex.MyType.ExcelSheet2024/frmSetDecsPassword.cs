using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 设置文档密码：旧密码（未加密时为空）、新密码和确认
    /// </summary>
    internal partial class frmSetDecsPassword : frmDialogBase
    {
        /// <summary>
        /// Caption, prompt and input area size are passed to the shared dialog base before the
        /// controls are created.
        /// </summary>
        public frmSetDecsPassword() : base("设置密码", "旧密码（没有时不填）、新密码、确认新密码：", new Size(320, 100))
        {
            InitializeComponent();
        }

        internal bool IsCancel
        {
            get { return mIsCancle; }
        }

        internal string OldPassword
        {
            get { return txtOldPassword.Text.Trim(); }
        }

        internal string NewPassword
        {
            get { return txtNewPassword.Text.Trim(); }
        }

        protected override bool DoOK()
        {
            // Both new-password entries are trimmed before comparing, so surrounding spaces never
            // cause a mismatch; an empty new password is rejected and the dialog stays open.
            if (NewPassword == "" || NewPassword != txtNewPassword2.Text.Trim())
            {
                DialogForm.ShowPrompt("新密码不能为空，两次输入的新密码要相同。", this);
                return false;
            }
            return true;
        }
    }
}
