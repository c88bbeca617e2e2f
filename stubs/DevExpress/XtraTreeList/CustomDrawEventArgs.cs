// Stand-in for DevExpress.XtraTreeList.CustomDrawEventArgs (DevExpress is not served here): the common part of the
// TreeList's custom-draw events (where to paint, with which appearance).
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
}
