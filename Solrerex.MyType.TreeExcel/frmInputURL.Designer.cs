using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmInputURL
    {
        private TextEdit txtURL;
        private TextEdit txtTitle;

        private void InitializeComponent()
        {
            LabelControl lblURL = new LabelControl { Text = "网址：", Location = new Point(12, 15), AutoSize = true };
            LabelControl lblTitle = new LabelControl { Text = "标题：", Location = new Point(12, 48), AutoSize = true };
            txtURL = new TextEdit { Name = "txtURL", Location = new Point(70, 12), Width = 400 };
            txtTitle = new TextEdit { Name = "txtTitle", Location = new Point(70, 45), Width = 400 };
            Button cmdOK = new Button { Name = "cmdOK", Text = "确定", Location = new Point(290, 80), Width = 85 };
            Button cmdCancel = new Button { Name = "cmdCancel", Text = "放弃", Location = new Point(385, 80), Width = 85 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;
            this.Text = "网页链接";
            this.ClientSize = new Size(485, 115);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.Controls.AddRange(new Control[] { lblURL, lblTitle, txtURL, txtTitle, cmdOK, cmdCancel });
        }
    }
}
