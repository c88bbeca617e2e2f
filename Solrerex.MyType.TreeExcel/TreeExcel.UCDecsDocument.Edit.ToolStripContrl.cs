/*
 * A ToolStripTextBox that stretches to fill the horizontal space its ToolStrip has left over,
 * splitting that space evenly when several such boxes are present. It falls back to its default
 * size in design mode, when hidden, when on the overflow menu, or on a vertical strip.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Solrerex.MyType.TreeExcel
{
    //该容器为ToolStrip控件上的文本框保留剩余空间。注：只能在ToolStrip中使用该控件，不支持MenuStrip中使用。
    //  演示：有以下ToolStrip控件：
    //  |®–|button.  button.  button  |®–|
    //  其中：“|®–”，“®–|”，分别表示左/右溢出按钮的位置。给ToolStrip加一个SpringTextBox后，显示效果如下：
    //  |®–    |button.  button.  button  [text input................]|®–|
    //  按钮将默认显示在左边，剩余空间则给右边的SpringTextBox，使该文本框可用内容通常较充裕。
    internal class ToolStripSpringTextBox : ToolStripTextBox
    {
        /// <summary>
        /// Starts from the strip's display width, minus the overflow button if visible, minus the
        /// width and margin of every visible non-overflow item. For example, width 500 with a
        /// 16-pixel overflow button and 2-pixel margin leaves 482. Two 60-pixel buttons with
        /// 2-pixel margins leave 358, and this box's own margin leaves 356. If the result is below
        /// DefaultSize.Width, the default width is used instead.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            //设计时操作，应用默认尺寸
            if (this.DesignMode)
            {
                return base.GetPreferredSize(constrainingSize);
            }

            //控件不可见
            if (!this.Visible)
            {
                return DefaultSize;
            }

            //安装在ToolStripOverflow上
            //Orientation.Vertical, 在垂直方向的ToolStrip上
            if (this.IsOnOverflow || this.Owner.Orientation == Orientation.Vertical)
            {
                return DefaultSize;
            }

            //减去ToolStrip在左右两边的溢出按钮的宽度
            int width = Owner.DisplayRectangle.Width;
            if (Owner.OverflowButton.Visible)
            {
                width = width - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
            }

            //计算其他元素占掉的宽度
            int springItemCount = 0;
            foreach (ToolStripItem item in Owner.Items)
            {
                //排除蛮族：元素在overflow上，或元素不可见
                if (item.IsOnOverflow || !item.Visible)
                {
                    continue;
                }

                // A spring box subtracts only its margin, because its own width is the value being
                // computed.
                if (item is ToolStripSpringTextBox)
                {
                    springItemCount++;
                    width -= item.Margin.Horizontal;
                    continue;
                }

                width = width - item.Width - item.Margin.Horizontal;
            }

            //SpringTextBox数量大于1时，平均分配尺寸
            if (springItemCount > 1)
            {
                // Integer division drops any remainder: 301 pixels split between two boxes gives
                // 150 each.
                width = width / springItemCount;
            }

            //小于默认尺寸则使用默认尺寸
            if (width < DefaultSize.Width)
            {
                width = DefaultSize.Width;
            }

            //TextBox的显示高度受设置影响，控件实际尺寸不变，用base调的高度为文本框实际显示高度
            Size size = base.GetPreferredSize(constrainingSize);

            //目前size.Width只是TextBox的高，宽度为跟字符数有关，需重算宽度
            size.Width = width;
            size.Height = Height;

            return size;
        }

    }
}
