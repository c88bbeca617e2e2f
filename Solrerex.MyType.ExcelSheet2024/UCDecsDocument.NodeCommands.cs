/*
 * Implements the node commands of the document tree (tlFolder): moving rows up or down, changing
 * their level, adding, cutting, copying and pasting rows, emptying the recycle node, and handling
 * column layout and cell-control events. Sibling order is held in each node's DisplaySort value.
 * Move commands write the new values through LTAnalysisDAL, copy them into the tree nodes only
 * after the write, and then call ReSort so the tree sorts ascending on those values again. A
 * top-level node whose RID is int.MaxValue is the garbage node; the move commands refuse to move
 * it or swap with it, and ClearGarbage deletes its whole subtree from the database, from mdtData
 * and from the tree. The shared flag mIsBatchUpdateDisplaySort is true only while a DisplaySort
 * batch is being written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel;
using Solrerex.MyType.ExcelSheet2024;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Goes ahead only when the user confirms with OK. It gathers the RID of every node under
        /// mGarbageNode, deletes those records in one DAL call, and then removes the matching rows
        /// from mdtData and the matching nodes from the tree.
        /// </summary>
        void ClearGarbage()
        {
            if (MessageBox.Show("确定要清除回收站吗？\r\n 清空后不能恢复！！！"
              , "", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) != DialogResult.OK)
            {
                return;
            }

            // rids holds each direct child's RID followed by all its descendants. nodes holds only
            // the direct children, because deleting a tree node also removes its subtree.
            List<int> rids = new List<int>();
            List<TreeListNode> nodes = new List<TreeListNode>();

            foreach (TreeListNode childNode in mGarbageNode.Nodes)
            {
                int rid = GetNodeRID(childNode);


                rids.Add(rid);
                GetSubNodeRIDs(childNode, rids);
                nodes.Add(childNode);
            }

            bool isDeleteOK = false;
            try
            {
                // The delete counts as successful when the DAL reports at least one row. If it
                // throws a SQLiteException, isDeleteOK stays false and the exception is swallowed,
                // so neither the table nor the tree changes.
                isDeleteOK = LTAnalysisDAL.tTreeDocumentDelete(mDecsDocFileManager, rids, false) >= 1;
                if (isDeleteOK)
                {
                    try
                    {
                        DataView dv = mdtData.DefaultView;
                        foreach (int rid in rids)
                        {
                            // The default view's RowFilter selects the row for each RID. A row is
                            // deleted and mDeleteRowCount incremented only when exactly one row
                            // matches, so a RID with no row or with duplicate rows is skipped.
                            dv.RowFilter = "NodeRID=" + rid;
                            if (dv.Count == 1)
                            {
                                dv[0].Delete();
                                mDeleteRowCount++;
                            }
                        }
                        // AcceptChanges commits the deletions, so the removed rows leave the table
                        // rather than staying in the Deleted state.
                        mdtData.AcceptChanges();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteAppErrorLog(ex);
                    }
                }
            }
            catch (System.Data.SQLite.SQLiteException)
            {


            }


            if (isDeleteOK)
            {
                // Tree nodes are removed only after the database delete has succeeded. A failure
                // on one node is logged and the loop goes on to the next.
                foreach (TreeListNode curreNode in nodes)
                {
                    try
                    {
                        tlFolder.DeleteNode(curreNode);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteAppErrorLog(ex);
                    }
                }


                // DBChangeCount rises by one per successful clear, however many nodes were
                // removed.
                DBChangeCount++;

                RefreshFolder();
            }
        }

        /// <summary>
        /// Appends the RIDs of all descendants of currrentNode, not the node itself, in pre-order:
        /// each parent comes before its children. Example: node A with children B (which has child
        /// C) and D appends B, C, D. A leaf node leaves the list unchanged.
        /// </summary>
        private void GetSubNodeRIDs(TreeListNode currrentNode, List<int> subNodeRIDs)
        {
            if (currrentNode.HasChildren)
            {
                foreach (TreeListNode treeListNode in currrentNode.Nodes)
                {
                    subNodeRIDs.Add(GetNodeRID(treeListNode));
                    if (treeListNode.HasChildren)
                    {
                        GetSubNodeRIDs(treeListNode, subNodeRIDs);
                    }
                }
            }
        }


        private void tlFolder_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Moves the selected rows up one step between BeginUpdate and EndUpdate, so the tree
        /// redraws once after all the swaps. Errors are logged.
        /// </summary>
        private void simpleButton7_Click(object sender, EventArgs e)
        {
            try
            {
                tlFolder.BeginUpdate();
                UpDownNode(true, false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        /// <summary>
        /// Moves the selected rows up or down one step, or with isMoveUpToToporBottom to the first
        /// or last sibling position. The result is true only when the block could move. It is
        /// always false for a top/bottom move of a single row, because the flag is still set when
        /// the result is computed.
        /// </summary>
        private bool UpDownNode(bool isUp, bool isMoveUpToToporBottom)
        {
            bool isUpDownOK = false;

            // RemoveGarbage is applied to the selection before it is counted and copied.
            RemoveGarbage(tlFolder.Selection);

            if (tlFolder.Selection.Count > 0)
            {
                if (tlFolder.Selection.Count > 1)
                {
                    //如果选取行超过一行，则移动方式必须是一级一级地移动。
                    //如果不设置，将因选取行中不需要移动而导致上下移动失败。
                    isMoveUpToToporBottom = false;
                }

                bool canMove = true;

                // The selection is copied into a list and sorted by display order. This way
                // nodes[0] is the topmost selected row and the last entry the bottommost, whatever
                // order the user selected them in.
                List<TreeListNode> nodes = new List<TreeListNode>();

                foreach (TreeListNode nodeItem in tlFolder.Selection)
                {
                    nodes.Add(nodeItem);
                }


                int nodeCount = nodes.Count;
                if (nodeCount > 1)
                {
                    SortTreeListNodesByDisplaySort(nodes);
                }

                // Before any swap, CheckNodeDisplaySort is given the sibling group of the first
                // selected row: the root nodes when it has no parent, otherwise its parent.
                if (nodeCount > 0)
                {
                    //判断 ParentNode
                    if (nodes[0].ParentNode == null)
                    {
                        //设置顶级节点排序
                        List<TreeListNode> parentNodes = GetRootNode();
                        CheckNodeDisplaySort(parentNodes);
                    }
                    else
                    {
                        //设置父节点中的子节点排序
                        CheckNodeDisplaySort(nodes[0].ParentNode);
                    }
                }

                // The whole block moves only if the topmost row has a previous sibling (moving up)
                // or the bottommost row has a next sibling (moving down). Otherwise nothing moves
                // and the result is false.
                if (isUp)
                {
                    if (nodes[0].PrevNode == null)
                    {
                        canMove = false;
                    }
                }
                else
                {
                    if (nodes[nodeCount - 1].NextNode == null)
                    {
                        canMove = false;
                    }
                }

                if (canMove)
                {
                    //对于 向上 移动的选中行，从最前面的行移动。
                    //对于 向下 移动的选中行，从最后面的行移动。
                    if (isUp)
                    {
                        // Upward moves start from the topmost row. Example: siblings 1, 2, 3, 4
                        // with 3 and 4 selected. Row 3 swaps with 2, giving 1, 3, 2, 4. Then row
                        // 4's previous sibling is 2, so they swap, giving 1, 3, 4, 2, and the
                        // block stays together.
                        for (int i = 0; i < nodeCount; i++)
                        {
                            UpDownNode(nodes[i], isUp, isMoveUpToToporBottom);
                        }
                    }
                    else
                    {
                        // Downward moves mirror this, starting from the bottommost row so that
                        // each row swaps with a sibling outside the selection.
                        for (int i = nodeCount - 1; i >= 0; i--)
                        {
                            UpDownNode(nodes[i], isUp, isMoveUpToToporBottom);
                        }
                    }
                }

                isUpDownOK = canMove;
            }
            else
            {
                DialogForm.ShowPrompt("请选择行后重试。", this);
            }

            if (isMoveUpToToporBottom)
            {
                isUpDownOK = false;
            }

            return isUpDownOK;
        }

        /// <summary>
        /// A node is the garbage node only when it is top-level and its RID equals int.MaxValue. A
        /// null node gives false.
        /// </summary>
        private bool IsGarbageNode(TreeListNode node)
        {
            return node != null && node.Level == 0 && GetNodeRID(node) == int.MaxValue;
        }

        /// <summary>
        /// Swaps the DisplaySort of curretNode with one sibling, changeNode. In single-step mode
        /// changeNode is the adjacent sibling. In top/bottom mode it is the farthest sibling
        /// reachable before the list ends or the garbage node is met. The swap is written to the
        /// database, copied into both nodes, and followed by ReSort.
        /// </summary>
        private void UpDownNode(TreeListNode curretNode, bool isUp, bool isMoveUpToToporBottom)
        {
            TreeListNode changeNode = null;
            TreeListNode changeDownorUpNode = null;


            if (isUp)
            {
                changeNode = curretNode;

                // The walk goes one sibling at a time and stops when the sibling beyond changeNode
                // is missing or is the garbage node. Example: siblings A, B, C, D moving D to the
                // top ends with changeNode A. If the first step lands on the garbage node,
                // changeNode becomes null and nothing moves.
                if (isMoveUpToToporBottom)
                {
                    //上移到最上面
                    do
                    {
                        //上一个节点
                        changeNode = changeNode.PrevNode;
                        if (changeNode == null)
                        {
                            break;
                        }

                        if (IsGarbageNode(changeNode) == false)
                        {
                            //在它上一个节点
                            changeDownorUpNode = changeNode.PrevNode;


                            //判断在其上之上的节点是否是垃圾箱结点

                            if (IsGarbageNode(changeDownorUpNode))
                            {
                                changeDownorUpNode = null;
                            }
                        }
                        else
                        {
                            changeNode = null;
                            changeDownorUpNode = null;
                            break;
                        }
                    } while (changeDownorUpNode != null);
                }
                else
                {
                    //上移一个节点
                    changeNode = curretNode.PrevNode;
                }
            }
            else
            {
                changeNode = curretNode;
                // Same walk toward the end: it stops at the last sibling, or at the one just
                // before the garbage node.
                if (isMoveUpToToporBottom)
                {
                    //下移到最下面
                    do
                    {
                        //下一个节点
                        changeNode = changeNode.NextNode;

                        if (changeNode == null)
                        {
                            //没有下一个节点了
                            break;
                        }

                        if (IsGarbageNode(changeNode) == false)
                        {
                            //注意不是下一个节点，是在其下面之下的节点
                            changeDownorUpNode = changeNode.NextNode;

                            //判断是否是垃圾箱结点
                            if (IsGarbageNode(changeDownorUpNode))
                            {
                                changeDownorUpNode = null;
                            }
                        }
                        else
                        {
                            //是垃圾箱结点
                            changeNode = null;
                            changeDownorUpNode = null;
                            break;
                        }
                    } while (changeDownorUpNode != null);
                }
                else
                {
                    //下移一个节点
                    changeNode = curretNode.NextNode;
                }
            }

            if (changeNode != null)
            {
                //当前节点不能是垃圾箱
                if (IsGarbageNode(curretNode))
                {
                    return;
                }

                //changeNode 中存储下一个节点或上一个节点或最尾部节点或最底部节点。
                //changeDownorUpNode 中存储 changeNode 的下一个节点或上一个节点
                if (IsGarbageNode(changeNode))
                {
                    return;
                }

                int otherNodeRID = GetNodeRID(changeNode);
                int curretNodeRID = GetNodeRID(curretNode);

                int otherNodeSort = GetNodeDisplaySortValue(changeNode);
                int curretNodeSort = GetNodeDisplaySortValue(curretNode);
                // Equal values are nudged apart so the swap has an effect. Moving up with both at
                // 50 gives partner 49 and current 51, so after the crossed assignment below the
                // current node holds 49 and sorts first. Moving down gives the reverse.
                if (otherNodeSort == curretNodeSort)
                {
                    if (isUp)
                    {
                        otherNodeSort--;
                        curretNodeSort++;
                    }
                    else
                    {
                        otherNodeSort++;
                        curretNodeSort--;
                    }
                }

                //上移到最上面
                if (isMoveUpToToporBottom)
                {
                    if (isUp)
                    {
                        curretNodeSort = otherNodeSort - 1;

                        if (curretNodeSort < 0)
                        {
                            curretNodeSort = 0;
                        }

                        int tempSort = otherNodeSort;

                        otherNodeSort = curretNodeSort;
                        curretNodeSort = tempSort;
                    }
                    else
                    {
                        curretNodeSort = otherNodeSort + 1;

                        int tempSort = otherNodeSort;

                        otherNodeSort = curretNodeSort;
                        curretNodeSort = tempSort;
                    }
                }

                try
                {
                    // mIsBatchUpdateDisplaySort is true during the database write and the
                    // in-memory assignment, and the finally block clears it again even when the
                    // write throws.
                    mIsBatchUpdateDisplaySort = true;
                    if (LTAnalysisDAL.tTreeDocumentUpdateExchangeDisplaySort(mDecsDocFileManager, otherNodeRID
                        , otherNodeSort, curretNodeRID, curretNodeSort) > 0)
                    {
                        // The values are crossed when copied into the nodes: changeNode receives
                        // curretNodeSort and curretNode receives otherNodeSort. This happens only
                        // when the DAL reports at least one changed row.
                        changeNode["DisplaySort"] = curretNodeSort;
                        curretNode["DisplaySort"] = otherNodeSort;

                        ReSort();
                    }
                }
                catch (System.Data.SQLite.SQLiteException ex)
                {
                    // SQLite errors go up to the caller. The button and menu handlers that reach
                    // this method catch and log them.
                    throw ex;
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                }
            }
        }

        /// <summary>
        /// Setting None before Ascending means the second assignment always changes the sort order.
        /// The tree then sorts again by DisplaySort after the values were edited in place.
        /// </summary>
        private void ReSort()
        {
            TreeListColumn displaySortColumn = tlFolder.Columns["DisplaySort"];
            displaySortColumn.SortOrder = SortOrder.None;
            displaySortColumn.SortOrder = SortOrder.Ascending;
        }


        /// <summary>
        /// Moves the selection down one step without a BeginUpdate/EndUpdate pair.
        /// </summary>
        private void simpleButton8_Click(object sender, EventArgs e)
        {
            UpDownNode(false, false);
        }

        private void simpleButton9_Click(object sender, EventArgs e)
        {
            DownLevel();
        }

        /// <summary>
        /// Makes the selected rows children of the sibling just before the topmost selected row.
        /// They are appended after that sibling's last existing child, and the new parent is
        /// expanded.
        /// </summary>
        private void DownLevel()
        {
            try
            {
                tlFolder.BeginUpdate();

                RemoveGarbage(tlFolder.Selection);

                if (tlFolder.Selection.Count > 0)
                {
                    List<TreeListNode> nodes = new List<TreeListNode>();

                    foreach (TreeListNode nodeItem in tlFolder.Selection)
                    {
                        nodes.Add(nodeItem);
                    }

                    if (nodes.Count > 1)
                    {
                        //先对选中行进行排序。
                        SortTreeListNodesByDisplaySort(nodes);

                    }

                    // Example: siblings A, B, C with B and C selected. A becomes the parent, and B
                    // and C get display sorts following A's last child, or 10 and 20 when A had no
                    // children. If the topmost row has no previous sibling, only a prompt is
                    // shown.
                    TreeListNode childUpNode = nodes[0].PrevNode;
                    if (childUpNode != null)
                    {
                        TreeListNode childUpLastNode = null;
                        if (childUpNode.HasChildren)
                        {
                            childUpLastNode = childUpNode.Nodes[childUpNode.Nodes.Count - 1];
                        }

                        MoveNodes(nodes, childUpLastNode, childUpNode);

                        childUpNode.Expanded = true;
                    }
                    else
                    {
                        DialogForm.ShowPrompt("选取的行中的第一行之前，没有行了，无法下降一级。\r\n请确认选取的行中的第一行之前至少有一行后重试。", this);
                    }

                    CheckNodeDisplaySort(childUpNode);

                    ReSort();

                }
                else
                {
                    DialogForm.ShowPrompt("请选择行后重试。", this);
                }
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        private void simpleButton10_Click(object sender, EventArgs e)
        {
            UpLevel();
        }

        /// <summary>
        /// Promotes the selected rows one level: they become siblings of their former parent and
        /// are placed right after it.
        /// </summary>
        private void UpLevel()
        {
            try
            {
                tlFolder.BeginUpdate();

                RemoveGarbage(tlFolder.Selection);

                if (tlFolder.Selection.Count > 0)
                {
                    //选择的第一条记录的父节点
                    TreeListNode firstSelectedParentNode = tlFolder.Selection[0].ParentNode;

                    if (firstSelectedParentNode != null)
                    {
                        List<TreeListNode> nodes = new List<TreeListNode>();

                        foreach (TreeListNode nodeItem in tlFolder.Selection)
                        {
                            nodes.Add(nodeItem);
                        }


                        if (nodes.Count > 1)
                        {
                            //先对选中行进行排序。
                            SortTreeListNodesByDisplaySort(nodes);

                        }

                        // The former parent is passed as the target so the rows are placed after
                        // it. The grandparent becomes the new parent.
                        MoveNodes(nodes, firstSelectedParentNode, firstSelectedParentNode.ParentNode);


                        // The former parent may have lost some or all of its children, so the
                        // state images of it and its subtree are checked again.
                        CheckChildrenNodeStateImageIndex(firstSelectedParentNode);



                        CheckNodeDisplaySort(firstSelectedParentNode.ParentNode);

                    }

                    ReSort();

                }
                else
                {
                    DialogForm.ShowPrompt("请选择行后重试。", this);

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                tlFolder.EndUpdate();
            }

        }

        /// <summary>
        /// Recomputes state images recursively. A node without children gets 2, and a node with
        /// children gets 1 and has its children checked. Only nodes whose index is at most 2 are
        /// touched; a node with a higher index keeps it, and its subtree is not visited. Example: a
        /// folder at 1 that lost all its children becomes 2.
        /// </summary>
        private void CheckChildrenNodeStateImageIndex(TreeListNode theNode)
        {
            if (theNode != null)
            {
                if (theNode.StateImageIndex <= 2)
                {
                    if (theNode.HasChildren == false)
                    {
                        theNode.StateImageIndex = 2;
                    }
                    else
                    {
                        if (theNode.StateImageIndex != 1)
                        {
                            theNode.StateImageIndex = 1;
                        }

                        foreach (TreeListNode childNode in theNode.Nodes)
                        {
                            CheckChildrenNodeStateImageIndex(childNode);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Moves sourceNodes under focusedParentNode and gives them DisplaySort values in steps of
        /// 10 after targetNode's value. Parent and sort are written for each node through one
        /// database transaction. Errors are logged, not thrown.
        /// </summary>
        private void MoveNodes(List<TreeListNode> sourceNodes
            , TreeListNode targetNode
            , TreeListNode focusedParentNode)
        {
            try
            {
                //sourceNodes 必须按照 displaysort 从小到大排序。
                //targetNode 是目标级别的焦点节点，添加到该节点的后面。
                //如果是降级操作，则 focusedParentNode 是 targetNode的子节点
                //如果是升级操作，则 focusedParentNode 是 targetNode的父节点

                int newParentNodeRID = 0;
                int newDisplaySort = 0;



                newParentNodeRID = GetNodeRID(focusedParentNode);
                if (targetNode != null)
                {
                    // With no target, as when the new parent has no children, the base is 0, so
                    // the moved nodes get 10, 20 and so on.
                    newDisplaySort = GetNodeDisplaySortValue(targetNode);
                }

                //计算新插入节点数量由原来的 1 变为 sourceNodes 中的个数（升降级）
                int offsetValue = sourceNodes.Count * 10 + 10;

                if (offsetValue < 120)
                {
                    offsetValue = 120;
                }

                //目标节点下降的幅度之所以设为 120 是因为  10 的偏移会导致重叠
                AddNextNodedisplaySort(newParentNodeRID, newDisplaySort + 1, offsetValue);



                // BeginTransaction(60000) on the file manager and EndTransaction in the finally
                // block bracket the work. The node updates themselves run on a new connection with
                // its own transaction, committed only after every node was written.
                mDecsDocFileManager.BeginTransaction(60000);


                var conn = mDecsDocFileManager.GetNewDbConnection();

                var trans = conn.BeginTransaction();

                try
                {
                    mIsBatchUpdateDisplaySort = true;
                    foreach (TreeListNode nodeItem in sourceNodes)
                    {
                        // Example: target sort 30 and two nodes. The first gets 40 and the second
                        // 50, in the order of sourceNodes, which is why callers sort the list
                        // first.
                        newDisplaySort += 10;

                        tlFolder.MoveNode(nodeItem, focusedParentNode);


                        int currentNodeRID = GetNodeRID(nodeItem);


                        try
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn
                                , currentNodeRID, newParentNodeRID, newDisplaySort);
                            // The node's DisplaySort cell is set only after its database update
                            // returned without an exception.
                            nodeItem["DisplaySort"] = newDisplaySort;
                        }
                        catch (System.Data.SQLite.SQLiteException ex)
                        {
                            throw ex;
                        }
                        targetNode = nodeItem;
                    }


                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // On any failure the connection's transaction is rolled back and the error is
                    // logged instead of thrown, so the caller goes on to its display-sort check
                    // and ReSort.
                    trans.Rollback();
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                    mDecsDocFileManager.EndTransaction();
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Does nothing while mIsDataLoading is set. On each focus change, editing of Topic is
        /// turned off, the node being left is removed if its trimmed Topic is empty, cell controls
        /// are hidden, and listeners are told the new node's RID and Topic.
        /// </summary>
        private void tlFolder_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            try
            {
                if (!mIsDataLoading)
                {
                    TreeListColumn topicColumn = GetColumn("Topic");
                    if (topicColumn.OptionsColumn.AllowEdit)
                    {
                        topicColumn.OptionsColumn.AllowEdit = false;
                    }

                    if (e.OldNode != null)
                    {
                        int oldNodeRID = GetNodeRID(e.OldNode);

                        //Topic 值为空时，删除字段 Topic 为空的节点。
                        //如果是充满空格，则 trim 一下。
                        if (GetColumnValue(e.OldNode, "Topic") == "")
                        {
                            RemoveNode(e.OldNode);
                        }


                    }

                    HideCellControlFormClick();


                    DoNodeRIDChangeed(e.Node);
                    tlFolder.RefreshNode(e.Node);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void ShowRowMemo()
        {
            if (tlFolder.FocusedNode != null)
            {
                DoNodeRIDChangeed(tlFolder.FocusedNode);
            }
        }

        /// <summary>
        /// Raises onNodeRIDChangeed with the node's RID and trimmed Topic, but only when a handler
        /// is attached.
        /// </summary>
        void DoNodeRIDChangeed(TreeListNode node)
        {
            if (onNodeRIDChangeed != null)
            {
                int rid = GetNodeRID(node);
                string nodeTopic = GetColumnValue(node, "Topic");
                onNodeRIDChangeed(rid, nodeTopic);
            }
        }



        /// <summary>
        /// Returns "" for a null node or a null cell; otherwise the value as a trimmed string. A
        /// whitespace-only value and a DBNull value, whose ToString is empty, both read as "".
        /// </summary>
        private string GetColumnValue(TreeListNode treeListNode, string ColumnName)
        {
            string ret = "";
            if (treeListNode != null)
            {
                if (treeListNode[ColumnName] != null)
                {
                    ret = treeListNode[ColumnName].ToString().Trim();
                }
            }
            return ret;
        }
        /// <summary>
        /// Looks the row up through mTreeListNodesWithRID and returns "" when the RID is not there.
        /// Unlike GetColumnValue, the value is not trimmed.
        /// </summary>
        private string GetRowColValue(int RID, string FieldName)
        {
            if (mTreeListNodesWithRID.ContainsKey(RID))
            {
                return mTreeListNodesWithRID[RID][FieldName].ToString();
            }

            return "";
        }


        private void simpleButton17_Click(object sender, EventArgs e)
        {
        }



        private void simpleButton13_Click(object sender, EventArgs e)
        {
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// The menu command handlers share one pattern: ResetPopupMenuHitTreeList first, then the
        /// command, with any exception logged.
        /// </summary>
        internal void cmdAddNewNode_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                AddNewNode();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// AddNode is called with (false, false) here, (true, false) for AddNewNodeBefore and
        /// (true, true) for AddNewSubNode.
        /// </summary>
        private void AddNewNode()
        {
            AddNode(false, false);
        }

        private void AddNewNodeBefore()
        {
            AddNode(true, false);
        }

        internal void cmdAddNewSubNode_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                AddNewSubNode();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void AddNewSubNode()
        {
            AddNode(true, true);
        }

        internal void cmdDeleteNode_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DeleteNodeToGarbage();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void cmdMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DoMoveUp();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// There is no catch here: cmdMoveUp_Click logs errors, and the finally block always pairs
        /// EndUpdate with BeginUpdate.
        /// </summary>
        private void DoMoveUp()
        {
            try
            {
                tlFolder.BeginUpdate();
                UpDownNode(true, false);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        internal void cmdMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DoMoveDown();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 下移一个或多个连续行
        /// </summary>
        private void DoMoveDown()
        {
            try
            {
                tlFolder.BeginUpdate();
                UpDownNode(false, false);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        internal void cmdUpLevel_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();

                UpLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void cmdDownLevel_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();

                DownLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void cmdCut_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DoCut();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// The shared field mIsCopy is set on every call, false for cut and true for copy, before
        /// CopyNodes runs.
        /// </summary>
        private void DoCut()
        {
            mIsCopy = false;
            CopyNodes();
        }

        internal void cmdCopy_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DoCopy();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        internal void chkIsUseABBrowser_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The checked state is written to mTreeExcelConfig and then read back, and the
                // value read back sets both the checkbox style and whether checkboxes show.
                bool isUseCheckList = ((CheckEdit)sender).Checked;
                mTreeExcelConfig.IsUseCheckList = isUseCheckList;
                isUseCheckList = mTreeExcelConfig.IsUseCheckList;
                tlFolder.BeginUpdate();
                if (isUseCheckList)
                {
                    tlFolder.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;

                }
                else
                {
                    tlFolder.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Default;

                }
                tlFolder.OptionsView.ShowCheckBoxes = isUseCheckList;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        private void DoCopy()
        {
            mIsCopy = true;
            CopyNodes();
        }

        internal void cmdPaste_Click(object sender, EventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                Paste();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// These toolbar buttons repeat cut, copy and paste without calling
        /// ResetPopupMenuHitTreeList.
        /// </summary>
        private void simpleButton14_Click(object sender, EventArgs e)
        {
            mIsCopy = false;
            CopyNodes();
        }

        private void simpleButton15_Click(object sender, EventArgs e)
        {
            mIsCopy = true;
            CopyNodes();
        }

        private void simpleButton16_Click(object sender, EventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// 列宽度改变
        /// </summary>
        private void tlFolder_ColumnWidthChanged(object sender, ColumnChangedEventArgs e)
        {
            try
            {
                // A width is saved only while the control is visible and mIsSettingColumnWidth is
                // false, so widths applied by code are not written back.
                if (this.Visible && !mIsSettingColumnWidth)
                {
                    TreeListColumn tc = e.Column;
                    string cn = tc.FieldName;
                    // Convert.ToByte throws for a visible index below 0 or above 255. The catch
                    // logs it and nothing is saved.
                    byte vi = Convert.ToByte(tc.VisibleIndex);
                    int vw = tc.Width;

                    LTAnalysisDAL.tTreeColumnConfigAdd(mDecsDocFileManager, cn, vi, vw);

                    HideControls();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tlFolder_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            try
            {
                // A change on Topic only updates its read-only state: read-only when the focused
                // node is the garbage node. It returns before any layout is saved and before
                // HideControls.
                if (e.Column.FieldName == "Topic")
                {
                    bool isReadOnly = IsGarbageNode(tlFolder.FocusedNode);

                    GetColumn("Topic").OptionsColumn.ReadOnly = isReadOnly;
                    return;
                }

                if (this.Visible && !mIsSettingColumnWidth)
                {
                    if (e.Column == null)
                    {
                        return;
                    }

                    // A column that was just hidden is made visible again.
                    if (!e.Column.Visible)
                    {
                        e.Column.Visible = true;
                    }

                    foreach (TreeListColumn childColumn in this.tlFolder.Columns)
                    {
                        if (childColumn.Visible == true)
                        {
                            // mColumnVisibleIndex caches the last saved visible index per field.
                            // Only columns whose current index differs are written, and the cache
                            // is then updated.
                            if (mColumnVisibleIndex[childColumn.FieldName] != childColumn.VisibleIndex)
                            {
                                string cn = childColumn.FieldName;
                                byte vi = Convert.ToByte(childColumn.VisibleIndex);
                                int vw = childColumn.Width;

                                LTAnalysisDAL.tTreeColumnConfigAdd(mDecsDocFileManager, cn, vi, vw);
                                mColumnVisibleIndex[childColumn.FieldName] = childColumn.VisibleIndex;
                            }
                        }
                    }
                }

                HideControls();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tlFolder_StateImageClick(object sender, NodeClickEventArgs e)
        {
            try
            {
                // Clicking a state image toggles the node between expanded and collapsed.
                e.Node.Expanded = !e.Node.Expanded;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void cmdChangeCellControl_Click(object sender, EventArgs e)
        {
            try
            {
                DoChangeCellControl();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void DoChangeCellControl()
        {
            try
            {
                TreeListColumn firstColumn = tlFolder.FocusedColumn;
                ChangeCellControl(firstColumn);

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Opens the cell-control dialog for the focused row. The column is the one under the last
        /// recorded hit in mTreeListHitInfo, or the focused column when there was no hit or no
        /// column at the hit.
        /// </summary>
        private void ChangeCellControl(TreeListColumn focusedColumn)
        {
            Solrerex.EvneVan.Utility.ShowDialogManager showDialogManager = new ShowDialogManager(this);

            try
            {
                TreeListNode currentNode = tlFolder.FocusedNode;
                TreeListColumn currentColumn = null;

                if (mTreeListHitInfo != null)
                {
                    if (mTreeListHitInfo.Column != null)
                    {
                        currentColumn = mTreeListHitInfo.Column;
                    }
                    else
                    {
                        currentColumn = focusedColumn;
                    }
                }
                else
                {
                    currentColumn = focusedColumn;
                }

                if (currentNode != null && currentColumn != null)
                {
                    string ori = mColumnsOriginalCaption[currentColumn.AbsoluteIndex];

                    // A column qualifies only when its original caption, looked up by
                    // AbsoluteIndex, is one character long. If it fails, the focused column's
                    // current caption is tested instead, and that column is used.
                    bool valid = ori.Length == 1;
                    if (!valid && focusedColumn != null)
                    {
                        //如果老的列头标题是大于1个字符，则尝试使用当前列头（可能是交换生成的新列）
                        currentColumn = focusedColumn;
                        ori = currentColumn.Caption;
                        valid = ori.Length == 1;


                    }

                    if (valid)
                    {
                        int rid = GetNodeRID(currentNode);
                        // The row must have a positive RID; otherwise the user is asked to pick a
                        // row again.
                        if (rid > 0)
                        {
                            string topic = GetColumnValue(currentNode, "Topic");

                            // The form is created and initialised once and then reused. Its
                            // per-call properties are set again before each showing.
                            if (mfrmCellControl == null)
                            {
                                mfrmCellControl = new frmCellControl();
                                mfrmCellControl.IniColumnsData();
                                mfrmCellControl.mUCDecsDocument = this;
                            }

                            mfrmCellControl.mDecsDocFileManager = mDecsDocFileManager;

                            mfrmCellControl.AbsoluteIndex = currentColumn.AbsoluteIndex;
                            mfrmCellControl.NodeRID = rid;
                            mfrmCellControl.Topic = topic;
                            mfrmCellControl.FolderColumns = tlFolder.Columns;
                            mfrmCellControl.ColumnOriginalCation = ori;
                            mfrmCellControl.ColumnCurrentCation = currentColumn.Caption;
                            mfrmCellControl.ShowClearButton();

                            showDialogManager.ShowDialog(mfrmCellControl);


                            mfrmCellControl.ShowDialog();
                            showDialogManager.Close();

                        }
                        else
                        {
                            DialogForm.ShowPrompt("重新选择某一行后重试。", this);
                        }
                    }
                    else
                    {
                        DialogForm.ShowPrompt("只能对 A 到 Z 列设置单元格的输入组件。重新选择列后重试。", this);

                    }
                }
                else
                {
                    DialogForm.ShowPrompt("重新选择某一行后重试。", this);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // Close is also called here, so it runs on the prompt paths and after an
                // exception.
                showDialogManager.Close();
            }
        }

        /// <summary>
        /// Runs once per start, since it disables its own timer first. Every cell control gets
        /// HideAfterShow, then the delayed controls flagged visible are shown, and layout is
        /// resumed.
        /// </summary>
        private void tmrHideAfterShow_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrHideAfterShow.Enabled = false;


                foreach (BaseCellControl2 ccItem in mBaseCellControlWithRID.Values)
                {
                    ccItem.HideAfterShow();
                }


                // The visible row count is read once. Each column below mCellControlsCount and
                // each row below that count is checked, and a control is shown only where its flag
                // is set and a control exists.
                int treeVisibleNodesCount = mTreeVisibleNodesCount;

                for (int currentColumnIndex = 0; currentColumnIndex < mCellControlsCount; currentColumnIndex++)
                {
                    for (int currentRowIndex = 0; currentRowIndex < treeVisibleNodesCount; currentRowIndex++)
                    {
                        if (mColumnCellControlVisible[currentColumnIndex, currentRowIndex])
                        {
                            if (mDelayShowColumnCellControls[currentColumnIndex, currentRowIndex] != null)
                            {
                                mDelayShowColumnCellControls[currentColumnIndex, currentRowIndex].Visible = true;
                            }
                        }
                    }
                }
                // ResumeLayout(false) resumes layout without forcing an immediate layout pass, and
                // mIsSuspendLayout is cleared after it.
                this.ResumeLayout(false);


                mIsSuspendLayout = false;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }

        /// <summary>
        /// Clears the recorded popup-menu hit before DoShortcut handles the key, and logs any
        /// error.
        /// </summary>
        internal void frmTree_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ResetPopupMenuHitTreeList();
                DoShortcut(e);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
