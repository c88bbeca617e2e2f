// Stand-in for DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo (DevExpress is not served here): what the tree shows.
namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewInfo
    {
        private readonly TreeList mTreeList;

        internal TreeListViewInfo(TreeList treeList)
        {
            mTreeList = treeList;
        }

        /// <summary>The number of rows the tree's height can show.</summary>
        public int VisibleRowCount => System.Math.Max(0, (mTreeList.Height - mTreeList.ColumnPanelRowHeight) / mTreeList.RowHeight);
    }
}
