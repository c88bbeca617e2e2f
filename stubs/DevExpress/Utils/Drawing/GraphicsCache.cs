// Stand-in for DevExpress.Utils.Drawing.GraphicsCache (DevExpress is not served here): the graphics a custom draw paints on.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        public Brush GetSolidBrush(Color color)
        {
            return new SolidBrush(color);
        }

        public void FillRectangle(Brush brush, Rectangle rectangle)
        {
            Graphics.FillRectangle(brush, rectangle);
        }
    }
}
