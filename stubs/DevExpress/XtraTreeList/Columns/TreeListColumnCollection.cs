// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumnCollection (DevExpress is not served here): the columns of
// a TreeList, by position (AbsoluteIndex) or by field name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> mColumns = new List<TreeListColumn>();
        private readonly TreeList mTreeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            mTreeList = treeList;
        }

        public int Count => mColumns.Count;

        public TreeListColumn this[int index] => index >= 0 && index < mColumns.Count ? mColumns[index] : null;

        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName) ?? mColumns.FirstOrDefault(c => c.Name == fieldName);

        public void Add(TreeListColumn column)
        {
            column.AbsoluteIndex = mColumns.Count;
            column.TreeList = mTreeList;
            mColumns.Add(column);
            mTreeList.Invalidate();
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                Add(column);
            }
        }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            return mColumns.FirstOrDefault(c => c.FieldName == fieldName);
        }

        internal int NextVisibleIndex()
        {
            return mColumns.Count(c => c.VisibleIndex >= 0);
        }

        internal List<TreeListColumn> VisibleColumns()
        {
            return mColumns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return mColumns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
