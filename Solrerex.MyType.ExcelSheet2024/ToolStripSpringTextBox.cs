/*
 * Makes a ToolStrip text box stretch to fill the leftover width. Its width is the owner's display
 * width minus the overflow button and every other shown, non-overflowed item, margins included.
 * That width is split evenly among the spring boxes, with the default width as a floor. Height
 * stays at the box's current height. Designer, hidden, overflowed or vertical cases fall back to
 * the base or default size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    ///搜索文字条
    /// </summary>
    class ToolStripSpringTextBox : ToolStripTextBox
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            if (this.DesignMode)
                return base.GetPreferredSize(constrainingSize);
            if (!this.Visible) //如果还没有显示，则返回文本框的默认大小
                return this.DefaultSize;
            //IsOnOverflow表示是否在溢出区域，如果是，返回默认大小
            if (this.IsOnOverflow || this.Owner.Orientation == Orientation.Vertical)
                return this.DefaultSize;
            //计算宽度
            var owner = this.Owner;
            // Example: a width of 400 with items of 50 and 30, each with margin 2, and one spring
            // box with margin 2 gives 400-52-32-2 = 314. Two such spring boxes give
            // (400-52-32-4)/2 = 156 each.
            var width = owner.DisplayRectangle.Width;
            if (owner.OverflowButton.Visible)
                //The OverflowButton is the button used to display the drop-down portion of the ToolStrip control when its contents overflow
                //减去溢出按钮
                width = width - owner.OverflowButton.Width -
                        owner.OverflowButton.Margin.Horizontal;
            var springBoxCount = 0;
            foreach (ToolStripItem item in owner.Items)
            {
                if (item.IsOnOverflow || !item.Visible)
                    continue;
                if (item is ToolStripSpringTextBox)
                {
                    springBoxCount++; //计算Spring模式的textbox个数
                    width -= item.Margin.Horizontal; //自身减去较掉自身,避免下面重复较掉自身
                    continue;
                }
                width = width - item.Width - item.Margin.Horizontal; //其它元素的大小从宽度中依次减去
            }
            //如果Spring的Textbox个数大于1的话，宽度要分摊,所有Springtextbox的总宽度等于上面计算的width,
            //因为是弹出宽度，总不能为负值，能压缩几个是几个 
            if (springBoxCount > 1)
                width = width / springBoxCount;
            //如果宽度小于最小宽度则使用最小宽度
            if (width < this.DefaultSize.Width)
                width = DefaultSize.Width;
            //只是宽度有变化，高度不发生变化
            var baseSize = base.GetPreferredSize(constrainingSize);
            baseSize.Width = width;
            baseSize.Height = this.Height;
            return baseSize;
        }

    }
}
