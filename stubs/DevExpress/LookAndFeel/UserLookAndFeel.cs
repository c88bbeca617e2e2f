// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel (DevExpress is not served here): the skin settings, only stored.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
