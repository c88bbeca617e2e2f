using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 输入网址及标题
    /// </summary>
    public class frmInputURL : XtraForm
    {
        private TextEdit txtURL;
        private TextEdit txtTitle;
        internal bool mIsOKInput;
        internal string mURL = "";
        internal string mTitle = "";

        public frmInputURL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 已保存的值：网址 + 分隔符 + 标题
        /// </summary>
        internal string URL
        {
            set
            {
                string[] parts = value.Split(new[] { UCURLLink.URLCAPTIONSPIN }, StringSplitOptions.None);
                txtURL.Text = parts[0];
                txtTitle.Text = parts.Length > 1 ? parts[1] : "";
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                mURL = txtURL.Text.Trim();
                mTitle = txtTitle.Text.Trim();
                mIsOKInput = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            mIsOKInput = false;
            this.Hide();
        }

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
