// Stand-in for DevExpress.XtraEditors.Controls.RadioGroupItem (DevExpress is not served here): a value and its caption.
namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem()
        {
        }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
    }
}
