// Stand-in for DevExpress.XtraTreeList.TreeListSelection (DevExpress is not served here): the selected nodes.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListSelection : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> mNodes = new List<TreeListNode>();

        public int Count => mNodes.Count;
        public TreeListNode this[int index] => mNodes[index];

        public bool Contains(TreeListNode node)
        {
            return mNodes.Contains(node);
        }

        public void Add(TreeListNode node)
        {
            if (node != null && !mNodes.Contains(node))
            {
                mNodes.Add(node);
            }
        }

        public void Remove(TreeListNode node)
        {
            mNodes.Remove(node);
        }

        public void Clear()
        {
            mNodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return mNodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
