using System.Drawing;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 界面公共方法（表单组件用）
    /// </summary>
    internal static class PinUICommon
    {
        /// <summary>
        /// 单元格字体颜色转为组件的前景色：未设置颜色（空色）时用黑色
        /// </summary>
        internal static Color GetForeColorForCellControll(Color value)
        {
            Color xResult = value;
            // A fully transparent color also counts as unset, so cell text is never drawn
            // invisible.
            if (value.IsEmpty || value.A == 0)
            {
                xResult = Color.Black;
            }

            return xResult;
        }
    }
}
