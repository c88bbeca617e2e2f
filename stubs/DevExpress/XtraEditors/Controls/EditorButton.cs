// Stand-in for DevExpress.XtraEditors.Controls.EditorButton (DevExpress is not served here): a button kind of an editor.
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }
}
