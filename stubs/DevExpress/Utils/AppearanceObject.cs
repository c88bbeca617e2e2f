// Stand-in for DevExpress.Utils.AppearanceObject (DevExpress is not served here): holds the look settings the callers set.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Font mFont;

        /// <summary>The font set, else the default control font (never null).</summary>
        public Font Font
        {
            get { return mFont ?? System.Windows.Forms.Control.DefaultFont; }
            set { mFont = value; }
        }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}
