using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmDialogBase
    {
        protected Label lblPrompt;
        internal Button cmdOK;
        private Button cmdCancel;

        private void InitializeComponent(string Caption, string PromptText, Size InputSize)
        {
            this.lblPrompt = new Label();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new Point(12, 12);
            this.lblPrompt.Size = new Size(InputSize.Width, 24);
            this.lblPrompt.Text = PromptText;
            this.ClientSize = new Size(InputSize.Width + 24, InputSize.Height + 94);
            this.cmdOK.Size = new Size(85, 30);
            this.cmdOK.Location = new Point(this.ClientSize.Width - 194, this.ClientSize.Height - 42);
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.Size = new Size(85, 30);
            this.cmdCancel.Location = new Point(this.ClientSize.Width - 97, this.ClientSize.Height - 42);
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Caption;
            this.ResumeLayout(false);
        }
    }
}
