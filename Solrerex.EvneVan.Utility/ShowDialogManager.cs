/*
 * Keeps a host form and a dialog above other windows for the span of a dialog, using the same
 * mIsDocument rule as DialogForm. The constructor finds the host form once. ShowDialog only sets
 * TopMost on both forms and displays nothing itself, and Close clears the flags and drops the host
 * reference. Use one instance for one ShowDialog followed by one Close.
 */
using System.Windows.Forms;


namespace Solrerex.EvneVan.Utility
{
    /// <summary>
    /// 管理form的ShowDialog方法
    /// </summary>
    public class ShowDialogManager
    {
        /// <summary>
        /// 父界面
        /// </summary>
        private System.Windows.Forms.Form mForm1;

        /// <summary>
        /// 是否是否显示为顶端。
        /// </summary>
        private bool mIsNeedShowTop;

        /// <summary>
        /// 弹出式再弹出dialog界面
        /// </summary>
        private System.Windows.Forms.Form mForm_ShowDialog;

        /// <summary>
        /// 是否已关闭。
        /// </summary>
        private bool mIsCloed = true;

        public ShowDialogManager(Control CurrentControl)
        {
            mForm1 = Solrerex.EvneVan.Utility.DialogForm.GetParentForm(CurrentControl);
            mIsNeedShowTop = DialogForm.mIsDocument && mForm1 != null;
        }
        public void ShowDialog(System.Windows.Forms.Form Form1)
        {
            // When the flag is off, nothing is recorded and a later Close has no effect.
            if (mIsNeedShowTop)
            {
                mForm_ShowDialog = Form1;
                mForm1.TopMost = true;
                mIsCloed = false;
                if (Form1 != null)
                {
                    Form1.TopMost = true;
                }
            }
        }

        /// <summary>
        /// Does nothing unless ShowDialog set the TopMost flags, so a second call, or a call with
        /// no prior ShowDialog, has no effect.
        /// </summary>
        public void Close()
        {
            if (!mIsCloed)
            {
                mIsCloed = true;
                if (mIsNeedShowTop)
                {
                    mForm1.TopMost = false;
                    if (mForm_ShowDialog != null)
                    {
                        mForm_ShowDialog.TopMost = false;
                    }
                }
                mForm1 = null;
            }
        }
    }
}
