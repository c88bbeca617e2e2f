// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNode (DevExpress is not served here): a node of the TreeList holding
// one value per field name, its children and its state.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private static int sNextId;
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
        private bool mExpanded;
        private bool mVisible = true;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
            Nodes = new TreeListNodes(treeList, this);
            Id = sNextId++;
        }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public int Id { get; }
        public object Tag { get; set; }
        public int StateImageIndex { get; set; } = -1;
        public CheckState CheckState { get; set; }
        public int CurrentSearchCount { get; set; }
        public NodeCheckBoxStyle ChildrenCheckBoxStyle { get; set; }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public bool HasChildren => Nodes.Count > 0;

        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded == value || (TreeList != null && !TreeList.CanChangeExpanded(this, value)))
                {
                    return;
                }
                mExpanded = value;
                TreeList?.ExpandedChanged(this);
            }
        }

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                TreeList?.Invalidate();
            }
        }

        public bool Focused => TreeList != null && TreeList.FocusedNode == this;

        public bool IsSelected => TreeList != null && TreeList.Selection.Contains(this);

        private TreeListNodes Owner => ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;

        public TreeListNode PrevNode
        {
            get
            {
                int i = Owner.IndexOf(this);
                return i > 0 ? Owner[i - 1] : null;
            }
        }

        public TreeListNode NextNode
        {
            get
            {
                int i = Owner.IndexOf(this);
                return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null;
            }
        }

        public object this[TreeListColumn column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        public object this[object columnId]
        {
            get { return GetValue(columnId); }
            set { SetValue(columnId, value); }
        }

        public object GetValue(object columnId)
        {
            string key = FieldOf(columnId);
            return key != null && mValues.TryGetValue(key, out object value) ? value : null;
        }

        public void SetValue(object columnId, object value)
        {
            string key = FieldOf(columnId);
            if (key == null)
            {
                return;
            }
            object oldValue;
            mValues.TryGetValue(key, out oldValue);
            mValues[key] = value;
            TreeList?.ValueSet(this, key, oldValue, value);
        }

        /// <summary>
        /// Unlike DevExpress, which formats the value through the column's editor and display
        /// format, this stub gives the value's plain ToString text, and an empty string for null or
        /// DBNull.
        /// </summary>
        public string GetDisplayText(object columnId)
        {
            object value = GetValue(columnId);
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public void Expand(bool recursive)
        {
            Expanded = true;
            if (recursive)
            {
                foreach (TreeListNode node in Nodes)
                {
                    node.Expand(true);
                }
            }
        }

        private string FieldOf(object columnId)
        {
            switch (columnId)
            {
                case TreeListColumn column:
                    return column.FieldName;
                case string fieldName:
                    return fieldName;
                case int index:
                    return TreeList?.Columns[index]?.FieldName;
                default:
                    return null;
            }
        }
    }
}
