/*
 * Filters a DevExpress TreeList by the text of each node's Name column. A non-empty search first
 * sets each node's visibility to whether its name matches, then shows matching nodes along with
 * their 'D' or 'U' ancestors, expanding those ancestors, and shows the direct children of matching
 * 'D' nodes. An empty search instead makes every node in the tree visible again, inside a
 * BeginUpdate/EndUpdate pair. Node kind comes from the first character of the ID column. A
 * dictionary cleared at the start of each search records which ancestors this pass has already
 * shown.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;

namespace Solrerex.MyType.TreeExcel
{
    class SearchManager
    {
        private TreeList _tlFolder;

        /// <summary>
        /// Keyed by the integer after the ID's first letter, for example "D12" gives 12, so a 'D'
        /// node and a 'U' node with the same number share one key.
        /// </summary>
        private Dictionary<int, DevExpress.XtraTreeList.Nodes.TreeListNode> _ParentDirectory_Search = new Dictionary<int, DevExpress.XtraTreeList.Nodes.TreeListNode>();

        internal SearchManager(TreeList tlFolder)
        {
            _tlFolder = tlFolder;
        }       

        /// <summary>
        /// 搜索标题
        /// </summary>
        /// <param name="searchNodes"></param>
        /// <param name="searchText"></param>
        internal void SearchWithCaption(DevExpress.XtraTreeList.Nodes.TreeListNodes searchNodes, string searchText)
        {
            // Only the empty string cancels the filter; a null searchText takes the search branch.
            if (searchText != "")
            {
                // Clearing is required because this pass hides nodes again; a stale entry would
                // stop the upward climb below an ancestor that is now hidden.
                _ParentDirectory_Search.Clear();
                SearchWithCaption2(searchNodes, searchText);
            }
            else
            {
                //取消状态过滤
                CancelSearchFilter();
            }
        }
        private void SearchWithCaption2(DevExpress.XtraTreeList.Nodes.TreeListNodes searchNodes, string searchText)
        {
            // Matching 'D' nodes are collected and handled after the recursion, because the
            // recursive pass sets each child's visibility from its own match test and would
            // otherwise hide the children again.
            List<DevExpress.XtraTreeList.Nodes.TreeListNode> Nodes = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in searchNodes)
            {
                // An empty ID display text makes Substring throw here.
                var id = node.GetDisplayText("ID").Substring(0, 1);
                // Case-insensitive ordinal substring test, for example "rep" matches "Report".
                bool result = node.GetDisplayText("Name").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
                node.Visible = result;
                if (result)
                {
                    //显示父节点
                    ShowParentNode(node);

                    //查看找到的子节点是不是目录 展开其子节点
                    if (node.GetDisplayText("ID").Substring(0, 1) == "D")
                    {
                        Nodes.Add(node);                       
                    }
                }

                // Descendants are tested even under a node that was just hidden, so a deep match
                // can still reveal it through ShowParentNode.
                if (node.HasChildren)
                    SearchWithCaption2(node.Nodes, searchText);
            }
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in Nodes)
            {
                if (node.HasChildren)
                {
                    // Only direct children are forced visible; grandchildren keep the result of
                    // their own test.
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode child in node.Nodes)
                    {
                        child.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// 节点上级是目录 从下往上查看 添加到容器中。存在则停止，否则设为可视
        /// </summary>
        /// <param name="node"></param>
        private void ShowParentNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (!node.Visible)
            {
                node.Visible = true;
            }
            DevExpress.XtraTreeList.Nodes.TreeListNode ParentNode = node.ParentNode;
            while (ParentNode != null)
            {
                string id = ParentNode.GetDisplayText("ID");
                var idType = id.Substring(0, 1);
                // Only 'D' and 'U' ancestors are recorded, shown and expanded; ancestors of other
                // kinds are passed over but the climb continues above them.
                if (idType == "D" || idType == "U")
                {
                    // Convert.ToInt32 throws FormatException when the rest of the ID is not
                    // numeric.
                    var dicId = Convert.ToInt32(id.Substring(1));

                    DevExpress.XtraTreeList.Nodes.TreeListNode cachedNode;
                    // Two matches under D12: the first climbs to the root and records each
                    // container; the second finds D12 already recorded as the same node and stops,
                    // since everything above it is already shown and expanded.
                    if (_ParentDirectory_Search.TryGetValue(dicId, out cachedNode))
                    {
                        if (cachedNode == ParentNode)
                            break;
                    }
                    else
                        _ParentDirectory_Search.Add(dicId, ParentNode);


                    if (!ParentNode.Visible)
                    {
                        ParentNode.Visible = true;
                    }
                    if (!ParentNode.Expanded)
                    {
                        ParentNode.Expanded = true;
                    }
                }
                ParentNode = ParentNode.ParentNode;
            }
        }

        /// <summary>
        /// 取消搜索过滤
        /// </summary>
        internal void CancelSearchFilter()
        {
            try
            {
                // BeginUpdate batches the many Visible changes, and finally guarantees EndUpdate
                // even if the walk throws. Expanded state left by a search is not reset.
                _tlFolder.BeginUpdate();
                CancelSearchFilter(_tlFolder.Nodes);
            }
            finally
            {
                _tlFolder.EndUpdate();
            }
        }
        /// <summary>
        /// 根据参数可视取消搜索过滤
        /// </summary>
        /// <param name="nodes"></param>
        private void CancelSearchFilter(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                if (!node.Visible)
                {
                    node.Visible = true;
                }
                if (node.HasChildren)
                    CancelSearchFilter(node.Nodes);
            }
        }


    }
}
