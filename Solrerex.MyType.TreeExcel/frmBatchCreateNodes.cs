using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 批量新增：每行一个标题，加为当前行的下级行或同级行
    /// </summary>
    public partial class frmBatchCreateNodes : XtraForm
    {
        /// <summary>
        /// Stays true unless 确定 accepts the input, so any other way of leaving the dialog counts as
        /// a cancel for the caller.
        /// </summary>
        internal bool mIsCancle = true;
        /// <summary>0 下级行；1 同级行</summary>
        internal int mRelation;
        internal string mInput = "";

        public frmBatchCreateNodes()
        {
            InitializeComponent();
        }

        /// <summary>当前行</summary>
        internal string CurrentRow
        {
            set { lblCurrentRow.Text = "当前行：" + value; }
        }

        internal Font TreeRowFont
        {
            set { memoEdit1.Font = value; }
        }

        //放弃
        private void frmBatchCreateNodes_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A user close only hides the form, so the same instance can be shown again with
                // its fields intact.
                e.Cancel = true;
                mIsCancle = true;
                this.Hide();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // 每行一个标题，以 \r 分隔（Windows 的多行编辑以 \r\n 分行，Mono 的只以 \n）
                string input = memoEdit1.Text.Replace("\r\n", "\r").Replace('\n', '\r').Trim('\r', ' ');
                // Input made only of blank lines or spaces trims to empty and is rejected here.
                if (input == "")
                {
                    DialogForm.ShowPrompt("请输入内容后重试，每行一个标题。", this);
                    return;
                }
                // Titles are separated by \r only, e.g. "a\r\nb\n" becomes "a\rb".
                mInput = input;
                mRelation = Convert.ToInt32(rgRelation.EditValue);
                mIsCancle = false;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
