using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 设置文档密码：旧密码（未加密时为空）、新密码和确认
    /// </summary>
    internal class frmSetDecsPassword : frmDialogBase
    {
        internal TextEdit txtOldPassword;
        internal TextEdit txtNewPassword;
        internal TextEdit txtNewPassword2;

        public frmSetDecsPassword() : base("设置密码", "旧密码（没有时不填）、新密码、确认新密码：", new Size(320, 100))
        {
            Panel panel = new Panel { Size = new Size(320, 100) };
            txtOldPassword = new TextEdit { Location = new Point(0, 0), Width = 320 };
            txtNewPassword = new TextEdit { Location = new Point(0, 34), Width = 320 };
            txtNewPassword2 = new TextEdit { Location = new Point(0, 68), Width = 320 };
            foreach (TextEdit edit in new TextEdit[] { txtOldPassword, txtNewPassword, txtNewPassword2 })
            {
                edit.Properties.PasswordChar = '*';
                panel.Controls.Add(edit);
            }
            AddInput(panel);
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
            if (NewPassword == "" || NewPassword != txtNewPassword2.Text.Trim())
            {
                DialogForm.ShowPrompt("新密码不能为空，两次输入的新密码要相同。", this);
                return false;
            }
            return true;
        }
    }
}
