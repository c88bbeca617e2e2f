using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Solrerex.Common.Controls.RibbonButtonMenu;

/// <summary>
/// RibbonMenu 的绘制器：选中的菜单项画圆角底色
/// </summary>
public class RibbonMenuRenderer : ToolStripProfessionalRenderer
{
    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
    {
        // Only selected, enabled items get a highlight. All other items get no background drawn
        // here.
        if (!e.Item.Selected || !e.Item.Enabled)
        {
            return;
        }
        // Insets 2 pixels on the left and 3 on the right, and keeps the outline inside the item's
        // height.
        Rectangle r_1 = new Rectangle(2, 0, e.Item.Width - 5, e.Item.Height - 1);
        Graphics g_1 = e.Graphics;
        g_1.SmoothingMode = SmoothingMode.AntiAlias;
        using (GraphicsPath gp_1 = new GraphicsPath())
        {
            // Rounded corners are used only inside a RibbonMenu and only when both sides exceed
            // its 5-pixel corners. Otherwise a plain rectangle is drawn.
            if (e.ToolStrip is RibbonMenu menu && r_1.Width > 5 && r_1.Height > 5)
            {
                menu.DrawArc(r_1, gp_1);
            }
            else
            {
                gp_1.AddRectangle(r_1);
            }
            // Same fill and stroke as RibbonMenuButton's default hover colors.
            g_1.FillPath(new SolidBrush(Color.FromArgb(255, 214, 78)), gp_1);
            g_1.DrawPath(new Pen(Color.FromArgb(196, 177, 118)), gp_1);
        }
    }
}
