// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumn (DevExpress is not served here): a column of the TreeList;
// FieldName names the value each node holds for it.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        private bool mVisible = true;
        private int mVisibleIndex = -1;
        private int mWidth = 75;

        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public string Name { get; set; } = "";
        public int AbsoluteIndex { get; internal set; } = -1;
        public TreeList TreeList { get; internal set; }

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
                TreeList?.Invalidate();
            }
        }

        public int Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
                TreeList?.Invalidate();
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
