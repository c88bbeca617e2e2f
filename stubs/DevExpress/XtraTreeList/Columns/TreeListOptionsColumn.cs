// Stand-in for DevExpress's TreeList column options (DevExpress is not served here): whether the column's cells can be
// edited in place (AllowEdit and not ReadOnly); the rest is stored.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowSort { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }
}
