using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmSetDecsPassword
    {
        internal TextEdit txtOldPassword;
        internal TextEdit txtNewPassword;
        internal TextEdit txtNewPassword2;

        private void InitializeComponent()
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
    }
}
