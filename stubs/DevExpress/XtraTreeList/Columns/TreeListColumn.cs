// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumn (DevExpress is not served here): a column of the TreeList;
// FieldName names the value each node holds for it.
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Data;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        private bool mVisible = true;
        private int mVisibleIndex = -1;
        private int mWidth = 75;
        private string mCaption = "";

        public string FieldName { get; set; } = "";

        /// <summary>The header's text; a new caption is shown at once.</summary>
        public string Caption
        {
            get { return mCaption; }
            set
            {
                mCaption = value;
                TreeList?.Invalidate();
            }
        }

        public string Name { get; set; } = "";
        public int AbsoluteIndex { get; internal set; } = -1;
        public TreeList TreeList { get; internal set; }
        public UnboundColumnType UnboundType { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public int MinWidth { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();
        private System.Windows.Forms.SortOrder mSortOrder;

        /// <summary>The tree shows siblings in the order of the sorted column.</summary>
        public System.Windows.Forms.SortOrder SortOrder
        {
            get { return mSortOrder; }
            set
            {
                mSortOrder = value;
                TreeList?.SortSet(this);
            }
        }
        public int SortIndex { get; set; } = -1;
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FixedStyle Fixed { get; set; }

        public bool Visible
        {
            get { return mVisible && mVisibleIndex >= 0; }
            set
            {
                mVisible = value;
                if (value && mVisibleIndex < 0)
                {
                    mVisibleIndex = TreeList == null ? 0 : TreeList.Columns.NextVisibleIndex();
                }
                else if (!value)
                {
                    mVisibleIndex = -1;
                }
                TreeList?.Invalidate();
            }
        }

        public int VisibleIndex
        {
            get { return mVisibleIndex; }
            set
            {
                mVisibleIndex = value;
                mVisible = value >= 0;
                TreeList?.VisibleIndexSet(this);
            }
        }

        public int Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
                TreeList?.ColumnWidthSet(this);
            }
        }

        public string GetTextCaption()
        {
            return string.IsNullOrEmpty(Caption) ? FieldName : Caption;
        }

        public override string ToString()
        {
            return GetTextCaption();
        }
    }
}
