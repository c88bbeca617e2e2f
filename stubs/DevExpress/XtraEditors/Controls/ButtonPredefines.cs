// Stand-in for DevExpress.XtraEditors.Controls.ButtonPredefines (DevExpress is not served here).
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Combo, Ellipsis, Close, Delete, OK, Plus, Minus }
}
