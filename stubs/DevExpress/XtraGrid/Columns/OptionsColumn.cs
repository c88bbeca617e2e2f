// Stand-in for the options of a DevExpress.XtraGrid column (DevExpress is not served here).
namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }
}
