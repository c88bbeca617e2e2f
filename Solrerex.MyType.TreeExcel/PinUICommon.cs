using System.Windows.Forms;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    internal static class PinUICommon
    {
        /// <summary>
        /// 控件所在的窗体
        /// </summary>
        internal static Form GetParentForm(Control CurrentControl)
        {
            return DialogForm.GetParentForm(CurrentControl);
        }

        /// <summary>
        /// 对话框关闭后，让控件所在的窗体重新显示在前面
        /// </summary>
        internal static void CheckShowForm(Control CurrentControl)
        {
            Form Form1 = DialogForm.GetParentForm(CurrentControl);
            // Only a visible parent form is activated. A null or hidden parent is left as it is,
            // so a hidden form is never brought back.
            if (Form1 != null && Form1.Visible)
            {
                Form1.Activate();
            }
        }
    }
}
