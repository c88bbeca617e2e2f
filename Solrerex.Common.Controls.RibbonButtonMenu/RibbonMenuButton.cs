using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Solrerex.Common.Controls.RibbonButtonMenu;

/// <summary>
/// 圆角底色的按钮：鼠标经过、按下时换色；有 ContextMenuStrip（RibbonMenu）时点击弹出
/// </summary>
public class RibbonMenuButton : Button
{
    public enum e_arrow { None, none, Normal, ToRight }
    public enum e_groupPos { None, Alone, Left, NormalButton }
    public enum e_imagelocation { None, Default, Left, Middle, Relative, Top }
    public enum e_showbase { No, Yes, Normal, On, Show, Always, Gradiant }
    public enum e_splitbutton { None, No, NoSplit }

    /// <summary>
    /// Hover and press state, set by the mouse events and used by OnPaint to pick colors.
    /// </summary>
    private bool mMouseOn;
    private bool mMousePress;

    public RibbonMenuButton()
    {
        base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value: true);
        base.BackColor = Color.Transparent;
        base.FlatStyle = FlatStyle.Flat;
        base.FlatAppearance.BorderSize = 0;
    }

    public e_arrow Arrow { get; set; } = e_arrow.None;
    public e_groupPos GroupPos { get; set; } = e_groupPos.None;
    public e_imagelocation ImageLocation { get; set; } = e_imagelocation.Left;
    public e_showbase ShowBase { get; set; } = e_showbase.Yes;
    public e_splitbutton SplitButton { get; set; } = e_splitbutton.No;
    public int SplitDistance { get; set; }
    public int Radius { get; set; } = 4;
    public Color ColorBase { get; set; } = Color.FromArgb(186, 209, 240);
    public Color ColorBaseStroke { get; set; } = Color.FromArgb(152, 187, 213);
    public Color ColorOn { get; set; } = Color.FromArgb(255, 214, 78);
    public Color ColorOnStroke { get; set; } = Color.FromArgb(196, 177, 118);
    public Color ColorPress { get; set; } = Color.FromArgb(255, 128, 0);
    public Color ColorPressStroke { get; set; } = Color.FromArgb(128, 64, 0);
    public int FadingSpeed { get; set; }
    public int ImageOffset { get; set; }
    public Point MaxImageSize { get; set; }
    /// <summary>菜单弹出位置（相对按钮）；(0,0) 时在按钮下方</summary>
    public Point MenuPos { get; set; }
    /// <summary>点击后保持按下状态</summary>
    public bool KeepPress { get; set; }
    public bool IsPressed { get; set; }
    public string Title { get; set; } = "";

    protected override void OnMouseEnter(EventArgs e)
    {
        mMouseOn = true;
        base.OnMouseEnter(e);
        Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        mMouseOn = false;
        // Leaving also clears press, so dragging off the button drops the pressed look.
        mMousePress = false;
        base.OnMouseLeave(e);
        Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        mMousePress = true;
        base.OnMouseDown(e);
        Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        mMousePress = false;
        base.OnMouseUp(e);
        Invalidate();
    }

    protected override void OnClick(EventArgs e)
    {
        // With KeepPress, each click toggles IsPressed, giving a sticky on/off button painted in
        // the press colors.
        if (KeepPress)
        {
            IsPressed = !IsPressed;
        }
        base.OnClick(e);
        if (ContextMenuStrip != null)
        {
            // (0,0) means directly below the button. For example, a 24-pixel-high button opens its
            // menu at (0,24). Because of this, an explicit (0,0) position cannot be requested.
            Point p = MenuPos == Point.Empty ? new Point(0, Height) : MenuPos;
            ContextMenuStrip.Show(this, p);
        }
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        // Clearing to the parent's color stands in for transparency around the rounded corners.
        if (Parent != null)
        {
            g.Clear(Parent.BackColor);
        }
        Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
        Color fill = Color.Empty;
        Color stroke = Color.Empty;
        // Priority is pressed or kept pressed, then hover, then base. A disabled button shows only
        // the base, and nothing at all when ShowBase is No.
        if (Enabled && (mMousePress || IsPressed))
        {
            fill = ColorPress;
            stroke = ColorPressStroke;
        }
        else if (Enabled && mMouseOn)
        {
            fill = ColorOn;
            stroke = ColorOnStroke;
        }
        else if (ShowBase != e_showbase.No)
        {
            fill = ColorBase;
            stroke = ColorBaseStroke;
        }
        // The corner diameter is twice Radius, with a minimum of 2, so Radius 4 gives 8-pixel
        // corners. The background is skipped unless both sides exceed Radius.
        if (fill != Color.Empty && r.Width > Radius && r.Height > Radius)
        {
            using GraphicsPath gp = RoundRect(r, Math.Max(Radius, 1) * 2);
            g.FillPath(new SolidBrush(fill), gp);
            g.DrawPath(new Pen(stroke), gp);
        }

        Rectangle textRect = r;
        // Top puts the text below the image. Left, or no text, puts the text to the image's right.
        // Any other location centers the image and leaves the text over it.
        if (Image != null && ImageLocation != e_imagelocation.None)
        {
            Size s = Image.Size;
            // The size is capped only when both MaxImageSize components are positive. DrawImage
            // then scales the image into the capped box.
            if (MaxImageSize.X > 0 && MaxImageSize.Y > 0)
            {
                s = new Size(Math.Min(s.Width, MaxImageSize.X), Math.Min(s.Height, MaxImageSize.Y));
            }
            Rectangle ir;
            if (ImageLocation == e_imagelocation.Top)
            {
                ir = new Rectangle((Width - s.Width) / 2, ImageOffset, s.Width, s.Height);
                textRect = new Rectangle(0, ir.Bottom, Width, Height - ir.Bottom);
            }
            else if (ImageLocation == e_imagelocation.Left || string.IsNullOrEmpty(Text))
            {
                // With no text the image is centered horizontally; otherwise it sits ImageOffset +
                // 2 pixels from the left.
                int left = string.IsNullOrEmpty(Text) ? (Width - s.Width) / 2 : ImageOffset + 2;
                ir = new Rectangle(left, (Height - s.Height) / 2, s.Width, s.Height);
                textRect = new Rectangle(ir.Right, 0, Width - ir.Right, Height);
            }
            else
            {
                ir = new Rectangle((Width - s.Width) / 2, (Height - s.Height) / 2, s.Width, s.Height);
            }
            g.DrawImage(Image, ir);
        }
        // An arrow reserves 10 pixels on the right, and the text area shrinks by the same amount.
        int arrowWidth = Arrow == e_arrow.Normal || Arrow == e_arrow.ToRight ? 10 : 0;
        textRect.Width -= arrowWidth;
        TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        if (arrowWidth > 0)
        {
            int x = Width - arrowWidth;
            int y = Height / 2;
            // ToRight draws a right-pointing triangle, and Normal draws a downward one.
            Point[] tri = Arrow == e_arrow.ToRight
                ? new[] { new Point(x + 2, y - 4), new Point(x + 6, y), new Point(x + 2, y + 4) }
                : new[] { new Point(x, y - 2), new Point(x + 6, y - 2), new Point(x + 3, y + 2) };
            g.FillPolygon(new SolidBrush(ForeColor), tri);
        }
    }

    /// <summary>
    /// arc is the diameter of each corner, not its radius.
    /// </summary>
    private static GraphicsPath RoundRect(Rectangle re, int arc)
    {
        GraphicsPath pa = new GraphicsPath();
        pa.AddArc(re.X, re.Y, arc, arc, 180, 90);
        pa.AddArc(re.Right - arc, re.Y, arc, arc, 270, 90);
        pa.AddArc(re.Right - arc, re.Bottom - arc, arc, arc, 0, 90);
        pa.AddArc(re.X, re.Bottom - arc, arc, arc, 90, 90);
        pa.CloseFigure();
        return pa;
    }
}
