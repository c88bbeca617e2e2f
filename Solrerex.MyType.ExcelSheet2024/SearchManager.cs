/*
 * Filters a TreeList by name. Each node is shown only if its "Name" display text contains the
 * search text, ignoring case. A match reveals and expands its "D"/"U" ancestors, and a match whose
 * ID starts with "D" also reveals its direct children. A dictionary keyed by the number in an
 * ancestor's ID, cleared at each search, cuts short ancestor walks that are already done. Empty
 * search text restores every node to visible.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;

namespace Solrerex.MyType.ExcelSheet2024
{
    class SearchManager
    {
        TreeList _tlFolder = null;
        /// <summary>
        /// Ancestors already revealed in the current search. The key is the ID without its first
        /// character, so "D12" is stored as 12.
        /// </summary>
        Dictionary<int, TreeListNode> _ParentDirectory_Search = new Dictionary<int, TreeListNode>();

        internal SearchManager(TreeList tlFolder)
        {
            _tlFolder = tlFolder;
        }

        /// <summary>
        /// 搜索指定字符串
        /// </summary>
        /// <param name="searchNodes"></param>
        /// <param name="searchText"></param>
        internal void SearchWithCaption(TreeListNodes searchNodes, string searchText)
        {
            // searchText must be non-null, since a null value passes this check and reaches
            // IndexOf.
            if (searchText != "")
            { 
                _ParentDirectory_Search.Clear();
                SearchWithCaption2(searchNodes, searchText);
            }
            else
                CancelSearchFilter();
        }

        /// <summary>
        /// 搜索指定字符串A
        /// </summary>
        /// <param name="searchNodes"></param>
        /// <param name="searchText"></param>
        private void SearchWithCaption2(TreeListNodes searchNodes, string searchText)
        {
            bool sign;
            List<TreeListNode> nodes = new List<TreeListNode>();
            foreach (TreeListNode item in searchNodes)
            { 
                // The first character of the ID sets the node kind, so every ID must be non-empty.
                string mNodeId = item.GetDisplayText("ID").Substring(0, 1);
                // Example: the name "Report" contains "PORT" ignoring case, so the node stays
                // visible.
                sign = item.GetDisplayText("Name").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;

                // Parents are set before their children are visited, so a child found later can
                // still turn a hidden parent back on through ShowParentNode.
                item.Visible = sign;
                if (sign)
                {
                    ShowParentNode(item);
                    if (mNodeId == "D")
                        nodes.Add(item);
                }
                // Children are filtered first. The loop below runs afterwards, so it overrides
                // their result for the children of matching "D" nodes.
                if (item.HasChildren)
                {
                    SearchWithCaption2(item.Nodes, searchText);
                }
            }
            if(nodes.Count>0)
            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren)
                {
                    foreach (TreeListNode cNode in node.Nodes)
                    {
                        cNode.Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// 查找父级目录
        /// </summary>
        /// <param name="node"></param>
        void ShowParentNode(TreeListNode node)
        {
            // The matched node itself is shown before its ancestors are walked.
            if (!node.Visible)
            {
                node.Visible = true;
            }
            TreeListNode mParentNode = node.ParentNode;
            while (mParentNode != null)
            {
                string id, mId;
                id = mParentNode.GetDisplayText("ID");
                mId = id.Substring(0, 1);
                // Only "D" and "U" ancestors are recorded, shown and expanded; other ancestors are
                // passed over unchanged. The rest of the ID must be an integer, or Convert.ToInt32
                // throws.
                if (mId == "D" || mId == "U" )
                {
                    int iId = Convert.ToInt32(id.Substring(1));
                    // An ancestor that is already recorded ends the walk, because everything above
                    // it was handled when it was first recorded.
                    if (!_ParentDirectory_Search.ContainsKey(iId))
                    {
                        _ParentDirectory_Search.Add(iId, mParentNode);
                        if (!mParentNode.Visible)
                        {
                            mParentNode.Visible = true;
                        }
                        if (!mParentNode.Expanded)
                        {
                            mParentNode.Expanded = true;
                        }
                    }
                    else
                        break;
                }
                mParentNode = mParentNode.ParentNode;

            }
        }

        /// <summary>
        /// 取消搜索过滤
        /// </summary>
        internal void CancelSearchFilter()
        {
            try
            {
                // The try/finally makes sure EndUpdate runs and painting resumes even if the
                // restore throws.
                _tlFolder.BeginUpdate();
                CancelSearchFilter(_tlFolder.Nodes);
            }
            finally
            {
                _tlFolder.EndUpdate();
            }
        }

        /// <summary>
        /// 取消搜索过滤
        /// </summary>
        /// <param name="nodes"></param>
        private void CancelSearchFilter(TreeListNodes nodes)
        {
            // Walks the whole tree and sets every hidden node back to visible.
            foreach (TreeListNode node in nodes)
            {
                if (!node.Visible)
                    node.Visible = true;
                if (node.HasChildren)
                {
                    CancelSearchFilter(node.Nodes);
                }
            }
        }
    }
}
