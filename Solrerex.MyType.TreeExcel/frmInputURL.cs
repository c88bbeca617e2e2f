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
    public partial class frmInputURL : XtraForm
    {
        /// <summary>
        /// Set true only by the OK button. The caller reads it together with mURL and mTitle after
        /// the dialog is hidden.
        /// </summary>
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
                // The value is the URL, the separator, then the title. Text without the separator
                // fills only the URL box and leaves the title empty.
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
                // Hide rather than Close, so the caller can still read the fields afterwards.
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
    }
}
