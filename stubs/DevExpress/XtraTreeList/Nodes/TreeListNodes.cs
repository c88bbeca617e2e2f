// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNodes (DevExpress is not served here): the child nodes of a node
// (or the root nodes of a TreeList).
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> mNodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count => mNodes.Count;
        public TreeListNode this[int index] => mNodes[index];

        internal void Add(TreeListNode node)
        {
            mNodes.Add(node);
        }

        internal int IndexOf(TreeListNode node)
        {
            return mNodes.IndexOf(node);
        }

        internal void RemoveOnly(TreeListNode node)
        {
            mNodes.Remove(node);
        }

        /// <summary>Stable sort of the nodes.</summary>
        internal void Sort(System.Comparison<TreeListNode> comparison)
        {
            List<TreeListNode> sorted = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(mNodes, n => n, Comparer<TreeListNode>.Create(comparison)));
            mNodes.Clear();
            mNodes.AddRange(sorted);
        }

        public void Remove(TreeListNode node)
        {
            if (mNodes.Remove(node))
            {
                TreeList?.NodeRemoved(node);
            }
        }

        public void Clear()
        {
            mNodes.Clear();
            TreeList?.NodeRemoved(null);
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
