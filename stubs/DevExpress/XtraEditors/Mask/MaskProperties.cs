// Stand-in for DevExpress's editor mask settings (DevExpress is not served here): the mask text, stored.
namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
    }
}
