// Stand-in for DevExpress.Utils.TextOptions (DevExpress is not served here): text alignment settings, stored.
namespace DevExpress.Utils
{
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }
}
