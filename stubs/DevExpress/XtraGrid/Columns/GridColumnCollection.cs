// Stand-in for the columns of a DevExpress.XtraGrid view (DevExpress is not served here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> mColumns = new List<GridColumn>();

        internal event Action Changed;

        public int Count => mColumns.Count;

        /// <summary>The column bound to that field, or null.</summary>
        public GridColumn this[string fieldName] => mColumns.FirstOrDefault(c => c.FieldName == fieldName);

        public void Add(GridColumn column)
        {
            mColumns.Add(column);
            Changed?.Invoke();
        }

        public void Clear()
        {
            mColumns.Clear();
            Changed?.Invoke();
        }

        public IEnumerator<GridColumn> GetEnumerator() => mColumns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
