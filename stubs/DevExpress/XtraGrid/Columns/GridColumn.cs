// Stand-in for DevExpress.XtraGrid.Columns.GridColumn (DevExpress is not served here): a grid column bound to a
// data field, with its caption, width, order, editor and edit permission.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public bool Visible { get; set; }
        public int Width { get; set; } = 75;
        public int VisibleIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public FixedStyle Fixed { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }
}
