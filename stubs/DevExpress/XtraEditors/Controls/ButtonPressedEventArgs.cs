// Stand-in for DevExpress.XtraEditors.Controls.ButtonPressedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }
}
