using System;
using System.Drawing;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 带提示、“确定”和“取消”的对话框；确定时执行 DoOK，成功后 mIsCancle=false 并关闭
    /// </summary>
    internal abstract class frmDialogBase : DevExpress.XtraEditors.XtraForm
    {
        internal bool mIsCancle = true;
        protected Label lblPrompt;
        internal Button cmdOK;
        private Button cmdCancel;

        protected frmDialogBase(string Caption, string PromptText, Size InputSize)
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

        /// <summary>
        /// 输入控件放在提示下方
        /// </summary>
        protected void AddInput(Control input)
        {
            input.Location = new Point(12, 40);
            this.Controls.Add(input);
        }

        /// <summary>
        /// 保存输入；返回 false 时对话框不关闭
        /// </summary>
        protected abstract bool DoOK();

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (DoOK())
                {
                    mIsCancle = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            mIsCancle = true;
            this.Close();
        }
    }
}
