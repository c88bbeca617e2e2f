/*
 * Shows modal message boxes (plain prompts, warnings, errors and OK/Cancel confirmations) and an
 * inline label prompt. Each message-box method first finds the top-level form that hosts the given
 * control through GetParentForm. When the shared static flag mIsDocument is set and such a form
 * exists, it sets that form TopMost before MessageBox.Show and clears it afterwards, because Show
 * blocks until the user answers. All boxes use an empty caption, and Confirm and ConfirmWarning
 * return true only for OK. Errors met while walking the parent chain are written through
 * Logger.WriteAppErrorLog.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace Solrerex.EvneVan.Utility
{
    public class DialogForm
    {
        /// <summary>
        /// Shared by every method here and by ShowDialogManager; while it is false, no form's
        /// TopMost is touched and dialogs show normally.
        /// </summary>
        public static bool mIsDocument;

        /// <summary>
        /// 带“确定”和“取消”的窗体。
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        public static bool Confirm(string prompt, Control CurrentControl)
        {
            // Defaults to the Information icon.
            return Confirm(prompt, System.Windows.Forms.MessageBoxIcon.Information, CurrentControl);
        }
        /// <summary>
        /// 带“确定”和“取消”的窗体。
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static bool Confirm(string prompt, System.Windows.Forms.MessageBoxIcon icon, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            // A null CurrentControl, or one with no ancestor form, gives null here, which switches
            // the TopMost step off.
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            // Cancel, or closing the box with Esc or the close button, yields DialogResult.Cancel
            // and so false.
            bool confirmed = System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OKCancel, icon) == System.Windows.Forms.DialogResult.OK;
            // The flag computed before the box is reused, so TopMost is reset only on the form it
            // was set on.
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }

            return confirmed;
        }
        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="BackColor"></param>
        /// <param name="lblPrompt"></param>
        /// <param name="tmrHiddenPrompt"></param>
        public static void ShowPrompt(string prompt, System.Drawing.Color BackColor, LabelControl lblPrompt, System.Windows.Forms.Timer tmrHiddenPrompt)
        {
            // Disabling and then re-enabling the WinForms timer restarts its interval, so each
            // call starts the countdown from zero.
            tmrHiddenPrompt.Enabled = false;
            tmrHiddenPrompt.Enabled = true;
            lblPrompt.Text = prompt;
            lblPrompt.BackColor = BackColor;
            lblPrompt.Visible = true;
        }

        /// <summary>
        /// 提示消息。
        /// </summary>
        /// <param name="prompt"></param>
        public static void ShowPrompt(string prompt, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }
            Form1 = null;
        }
        /// <summary>
        /// 提示消息。
        /// </summary>
        /// <param name="prompt"></param>
        public static void ShowPrompt(string prompt, System.Windows.Forms.MessageBoxIcon icon, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OK, icon);
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }
            Form1 = null;
        }

        /// <summary>
        /// 提示警告消息。
        /// </summary>
        /// <param name="Prompt">提示信息</param>
        public static void ShowAlarmPrompt(string prompt, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OK,
            System.Windows.Forms.MessageBoxIcon.Warning);
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }
            Form1 = null;
        }
        /// <summary>
        /// 提示错误消息。
        /// </summary>
        /// <param name="prompt">提示信息</param>
        public static void ShowErrorPrompt(string prompt, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OK,
            System.Windows.Forms.MessageBoxIcon.Error);
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }
            Form1 = null;
        }


        /// <summary>
        /// 提示警告消息。
        /// </summary>
        /// <param name="Prompt">提示信息</param>
        /// <returns>返回True，表示点击(确定（Y）)。</returns>
        public static bool ConfirmWarning(string prompt, Control CurrentControl)
        {
            System.Windows.Forms.Form Form1 = DialogForm.GetParentForm(CurrentControl);
            bool IsNeedShowTop = DialogForm.mIsDocument && Form1 != null;
            if (IsNeedShowTop)
            {
                Form1.TopMost = true;
            }
            // Same as Confirm but with the Warning icon; the result is true only when OK is
            // pressed.
            bool isYes = System.Windows.Forms.MessageBox.Show(prompt, "", System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK;
            if (IsNeedShowTop)
            {
                Form1.TopMost = false;
            }
            Form1 = null;

            return isYes;
        }

        /// <summary>
        /// Returns CurrentControl itself if it is a Form, with no further checks, and returns null
        /// for null input. Otherwise it walks Parent links upward and stops at the first ancestor
        /// Form that has a border and no parent of its own, that is, a top-level bordered window.
        /// </summary>
        public static System.Windows.Forms.Form GetParentForm(Control CurrentControl)
        {
            if (CurrentControl != null)
            {
                System.Windows.Forms.Form Form1 = CurrentControl as System.Windows.Forms.Form;
                if (Form1 == null)
                {
                    try
                    {
                        bool isOut = false;
                        do
                        {
                            isOut = false;
                            Control ParentControl = CurrentControl.Parent;
                            if (ParentControl != null)
                            {
                                Form1 = ParentControl as System.Windows.Forms.Form;
                                // A borderless form, or a form nested inside another control, is
                                // skipped and the walk continues upward.
                                if (Form1 != null && Form1.FormBorderStyle != System.Windows.Forms.FormBorderStyle.None && Form1.Parent == null)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                // Reached the root. Form1 keeps the cast of the last parent seen,
                                // so a root Form that failed the test above (for example a
                                // borderless top-level form) is still returned. If the root is not
                                // a Form, or the control had no parent at all, the result is null.
                                isOut = true;
                            }
                            CurrentControl = ParentControl;
                        }
                        while (!isOut); //注意此处的感叹号
                    }
                    catch (Exception err)
                    {
                        // On an exception the walk stops, and whatever Form1 held at that moment
                        // is returned.
                        Logger.WriteAppErrorLog(err);
                    }
                }

                return Form1;
            }
            return null;
        }
    }
}
