// Stand-in for DevExpress.XtraEditors.Controls.PictureSizeMode (DevExpress is not served here).
namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
}
