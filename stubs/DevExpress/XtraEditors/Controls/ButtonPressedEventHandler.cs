// Stand-in for DevExpress.XtraEditors.Controls.ButtonPressedEventHandler (DevExpress is not served here).
namespace DevExpress.XtraEditors.Controls
{
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
