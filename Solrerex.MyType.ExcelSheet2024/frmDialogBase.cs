using System;
using System.Drawing;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 带提示、“确定”和“取消”的对话框；确定时执行 DoOK，成功后 mIsCancle=false 并关闭
    /// </summary>
    internal abstract partial class frmDialogBase : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This stays true unless DoOK succeeds, so closing through Cancel or the title bar reads
        /// as cancelled.
        /// </summary>
        internal bool mIsCancle = true;

        protected frmDialogBase(string Caption, string PromptText, Size InputSize)
        {
            InitializeComponent(Caption, PromptText, InputSize);
        }

        /// <summary>
        /// 输入控件放在提示下方
        /// </summary>
        protected void AddInput(Control input)
        {
            // Every input goes at (12, 40), just below the prompt. Any further controls must be
            // placed by the subclass.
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
                // If DoOK returns false or throws, the dialog stays open and mIsCancle keeps its
                // value. An exception is only logged.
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
