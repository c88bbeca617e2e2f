// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress is not served here): a plain WinForms Label that sizes
// itself to its text, as LabelControl does, unless AutoSizeMode is None.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>None keeps the size set by the caller; otherwise the label sizes itself to its text.</summary>
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }
    }
}
