/*
 * A borderless form clipped to a rounded rectangle whose corners come from _radius (8), with
 * Fuchsia as its transparency key. OnPaint rebuilds the outline over the whole form and replaces
 * Region only when the size has changed. It then fills a fixed 110x110 rounded rectangle at
 * (10,10).
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Solrerex.Common.Controls.RibbonButtonMenu;

public class RibbonMenuShadow : Form
{
    private int _radius = 8;

    /// <summary>
    /// Size of the last region built. It starts empty, so the first paint always sets one.
    /// </summary>
    private Size _regionSize;

    public RibbonMenuShadow()
    {
        base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, value: true);
        base.SetStyle(ControlStyles.Opaque, value: false);
        base.TransparencyKey = Color.Fuchsia;
        base.Padding = new Padding(1);
        base.FormBorderStyle = FormBorderStyle.None;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g_1 = e.Graphics;
        g_1.SmoothingMode = SmoothingMode.None;
        // Uses the full size, not size minus one, because this path clips the window.
        Rectangle r_1 = new Rectangle(0, 0, base.Width, base.Height);

        GraphicsPath gp_1 = new GraphicsPath();
        DrawArc(r_1, gp_1);
        // After a resize, ResizeRedraw repaints and this rebuilds the region.
        if (_regionSize != base.Size)
        {
            _regionSize = base.Size;
            base.Region = new Region(gp_1);
        }
        Rectangle r_2 = new Rectangle(10, 10, 110, 110);

        gp_1 = new GraphicsPath();
        DrawArc(r_2, gp_1);
        // An alpha of 10 out of 255 leaves the fill nearly see-through.
        g_1.FillPath(new SolidBrush(Color.FromArgb(10, 10, 10, 10)), gp_1);
        g_1.DrawPath(Pens.Red, gp_1);

    }

    public void DrawArc(Rectangle re, GraphicsPath pa)
    {
        int arc = _radius;
        int left = _radius;
        int right = _radius;
        int down = _radius;

        // 画四个角 弧形
        // 起始坐标左上角 然后根据矩形 绘制
        pa.AddArc(re.X, re.Y, arc, arc, 180, 90);
        // 起始坐标右上角
        pa.AddArc(re.Right - left, re.Y, left, left, 270, 90);
        // 起始坐标右下角
        pa.AddArc(re.Right - down, re.Bottom - down, down, down, 0, 90);
        // 起始坐标左下脚
        pa.AddArc(re.X, re.Bottom - right, right, right, 90, 90);

        // 闭合
        pa.CloseFigure();

    }
}
