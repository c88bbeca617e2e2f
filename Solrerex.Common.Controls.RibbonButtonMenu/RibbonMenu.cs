/*
 * A context menu that paints its own background as a rounded rectangle with a light fill and gray
 * outline, leaving the corners transparent. Item drawing goes to the RibbonMenuRenderer set in the
 * constructor. OnPaintBackground builds the outline through DrawArc, which sizes every corner from
 * _radius.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Solrerex.Common.Controls.RibbonButtonMenu;

public class RibbonMenu : ContextMenuStrip
{
    public RibbonMenu()
    {
        _radius = 5;
        base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, value: true);
        // Turning Opaque off, together with the transparent back color, lets the area outside the
        // rounded path show through.
        base.SetStyle(ControlStyles.Opaque, value: false);
        base.BackColor = Color.Transparent;
        base.DropShadowEnabled = true;
        base.Renderer = new RibbonMenuRenderer();
    }

    private int _radius;

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        GraphicsPath gp_1 = new GraphicsPath();
        // One pixel is taken off each size so the outline stays inside the bounds: a 100x50 menu
        // gives 0,0,99,49.
        Rectangle r_1 = new Rectangle(0, 0, base.Width - 1, base.Height - 1);
        Graphics g_1 = e.Graphics;
        g_1.SmoothingMode = SmoothingMode.AntiAlias;
        // At 5 pixels or less in either direction nothing is painted.
        if (r_1.Size.Width > 5 & r_1.Size.Height > 5)
        {
            gp_1 = new GraphicsPath();
            DrawArc(r_1, gp_1);

            g_1.FillPath(new SolidBrush(Color.FromArgb(250, 250, 250)), gp_1);
            g_1.DrawPath(new Pen(Color.FromArgb(134, 134, 134)), gp_1);
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
    }

    /// <summary>
    /// Left empty so no grip is drawn.
    /// </summary>
    protected override void OnPaintGrip(PaintEventArgs e)
    {
    }

    /// <summary>
    /// Adds four quarter arcs clockwise from the top left, each in a _radius square, so _radius is
    /// the corner's diameter. AddArc joins the arcs with straight edges, and CloseFigure closes the
    /// left side.
    /// </summary>
    public void DrawArc(Rectangle re, GraphicsPath pa)
    {
        int arc = _radius;
        int left = _radius;
        int right = _radius;
        int down = _radius;

        /// 画四个角 弧形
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

    /// <summary>
    /// Shrinks by one pixel per side: 0,0,99,49 becomes 1,1,97,47.
    /// </summary>
    public Rectangle Deflate(Rectangle re)
    {
        return new Rectangle(re.X + 1, re.Y + 1,
                             re.Width - 2,
                             re.Height - 2);
    }
}
