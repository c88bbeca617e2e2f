/*
 * Deletes, recycles, reorders and re-parents rows of the tlFolder tree, and keeps four things in
 * step: the SQLite document store reached through LTAnalysisDAL, the in-memory table mdtData, the
 * RID-to-node map mTreeListNodesWithRID, and the visible tree. A soft delete moves nodes under the
 * level-0 garbage node, while a permanent delete gathers each chosen node's RID plus every
 * descendant RID, deletes them in the store, then drops the matching table rows, map entries and
 * tree nodes. Moves and level changes write new parent IDs and values of the column named by
 * mString2, then re-sort that column so sibling order follows those values. After a change the
 * delay timer tmrDelayClearCache is restarted and DBChangeCount is incremented, and public events
 * tell listeners what moved. Focus changes switch Topic editing back off and can remove a
 * previously focused node whose Topic was left empty.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 用户自定义的文档.
    /// </summary>
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        #region tlFolder_DoubleClick
        /// <summary>
        /// Double-clicking switches on editing of the Topic column for the focused node and opens
        /// the editor. Nodes with a negative Id and the garbage root are ignored.
        /// </summary>
        private void tlFolder_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A null focused node passes this check, and IsGarbageNode returns false for null,
                // so the code below still runs in that case.
                if (tlFolder.FocusedNode != null && tlFolder.FocusedNode.Id < 0)
                {
                    return;
                }
                if (IsGarbageNode(tlFolder.FocusedNode))
                {
                    return;
                }

                TreeListColumn theColumn = GetColumn("Topic");
                // AllowEdit is only enabled here; tlFolderFocusedNodeChanged1 switches it off
                // again when focus moves, which keeps editing limited to the row that was
                // double-clicked.
                theColumn.OptionsColumn.AllowEdit = true;
                tlFolder.FocusedColumn = theColumn;
                // PURL and ChatGPT documents treat a Ctrl- or Shift-double-click as a request to
                // re-run focus handling for the current node instead of starting an in-place edit.
                if (mDocumentType == DocumentTypeEnum.PURL || mDocumentType == DocumentTypeEnum.ChatGPT)
                {
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control
                        || (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        TreeListNode theNode = GetCurrentNode();
                        if (theNode != null)
                        {
                            // Passing null as the old node skips the empty-Topic removal step in
                            // tlFolderFocusedNodeChanged1, so only the new node's RID, refresh and
                            // URL handling run again.
                            tlFolderFocusedNodeChanged1(theNode, null);
                        }
                    }
                    else
                    {
                        tlFolder.ShowEditor();
                    }
                }
                else
                {
                    tlFolder.ShowEditor();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion

        #region simpleButton2_Click_1
        /// <summary>
        /// Empties the whole recycle bin after the user confirms.
        /// </summary>
        private void simpleButton2_Click_1(object sender, EventArgs e)
        {
            ClearGarbage();
        }
        /// <summary>
        /// 删除节点（从垃圾箱直接删除）
        /// </summary>
        private void DeleteNodeFromGarbage()
        {
            // Permanent delete, used for nodes already inside the recycle bin. RemoveGarbage is
            // applied to the selection before it is counted, so the count and both loops below
            // work on the selection as that call leaves it.
            RemoveGarbage(tlFolder.Selection);
            if (tlFolder.Selection.Count > 0)
            {
                // The confirmation text lists at most 8 topics, each cut to 30 characters. For
                // example, 10 selected rows produce lines "1：…" through "8：…" followed by a line
                // of "。。。".
                string theTopics = "";
                int theIndexCount = 0;
                foreach (TreeListNode itemNode in tlFolder.Selection)
                {
                    string theTopic = GetColumnValue(itemNode, "Topic");
                    if (theTopic.Length > 30)
                    {
                        theTopic = theTopic.Substring(0, 30);
                    }
                    theIndexCount++;
                    theTopics = theTopics + "\r\n" + theIndexCount.ToString() + "：" + theTopic;
                    if (theIndexCount >= 8)
                    {
                        theTopics += "\r\n。。。";
                        break;
                    }
                }

                if (MessageBox.Show("确定要真正删除吗？"
                                    + theTopics + " \r\n删除后将不可恢复。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) != DialogResult.OK)
                {
                    return;
                }

                // Each selected node's RID is added, followed by all of its descendants' RIDs in
                // depth-first order. If a parent and its child are both selected, the child's RID
                // appears twice. The duplicate is harmless below: its row is already gone, so the
                // filter count is 0, and its map entry is already removed, so ContainsKey is
                // false.
                List<int> theNodeRIDs = new List<int>();
                List<TreeListNode> theTreeListNodes = new List<TreeListNode>();
                foreach (TreeListNode currNode in tlFolder.Selection)
                {
                    int theNodeRID = GetNodeRID(currNode);
                    theNodeRIDs.Add(theNodeRID);
                    // Only the top-level selected nodes are kept for removal from the tree;
                    // descendants are covered through theNodeRIDs.
                    GetSubNodeRIDs(currNode, theNodeRIDs);
                    theTreeListNodes.Add(currNode);
                }

                // The parent of the first selected node is captured before anything is deleted,
                // because after deletion the node is detached and its parent can no longer be
                // read. The parent's state icon is recomputed afterwards.
                TreeListNode theParentNode = null;
                if (theTreeListNodes.Count > 0)
                {
                    theParentNode = theTreeListNodes[0].ParentNode;
                }

                //先删数据
                bool succ = false;
                try
                {
                    // Success means the DAL reported at least one affected row. Only then are the
                    // table, the map and the tree changed. A SQLiteException goes to
                    // ProcessSQLiteException and leaves succ false, so nothing in memory is
                    // touched.
                    succ = LTAnalysisDAL.tTreeDocumentDelete(mDecsDocFileManager, theNodeRIDs, IsNavigation) >= 1;
                    if (succ)
                    {
                        //删除表格中的节点
                        try
                        {
                            // The RID list and the filtered view are used to delete rows from
                            // mdtData. The map variable refers to the same Dictionary object as
                            // the field, so removals here remove entries from
                            // mTreeListNodesWithRID itself.
                            DataView theDataView = new DataView(mdtData);
                            Dictionary<int, TreeListNode> theTreeListNodesWithRID = mTreeListNodesWithRID;
                            foreach (int itemRID in theNodeRIDs)
                            {
                                // The filter is reset for each RID. A row is deleted only when
                                // exactly one row matches, and mDeleteRowCount counts the rows
                                // actually removed.
                                theDataView.RowFilter = "NodeRID=" + itemRID.ToString();
                                if (theDataView.Count == 1)
                                {
                                    theDataView[0].Delete();
                                    mDeleteRowCount++;
                                }
                                if (theTreeListNodesWithRID.ContainsKey(itemRID))
                                {
                                    theTreeListNodesWithRID.Remove(itemRID);
                                }
                            }
                            // AcceptChanges finalises the deletions so the rows leave mdtData
                            // instead of staying in the Deleted state.
                            mdtData.AcceptChanges();
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteAppErrorLog(ex);
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
                }
                // Tree nodes are removed one at a time so that a failure on one node is logged and
                // does not stop the rest.
                if (succ)
                {
                    //删除树中的节点
                    foreach (TreeListNode itemNode in theTreeListNodes)
                    {
                        try
                        {
                            tlFolder.DeleteNode(itemNode);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteAppErrorLog(ex);
                        }
                    }

                    // Disabling and then re-enabling the timer restarts its interval, so the
                    // delayed cache clear is timed from this change.
                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;
                    DBChangeCount++;

                    // With its children gone, the former parent falls back to the leaf icon if it
                    // now has no children (see CheckChildrenNodeStateImageIndex).
                    CheckChildrenNodeStateImageIndex(theParentNode);
                    RefreshFolder();
                }
            }
        }


        /// <summary>
        /// 当完成删除节点到回收站后的事件
        /// </summary>
        public event Action<List<TreeListNode>> onDeletedNodeToGarbage = null;
        /// <summary>
        /// 删除节点（到回收站）
        /// </summary>
        private void DeleteNodeToGarbage()
        {
            // Soft delete into the recycle bin. First the ancestors of the first selected node are
            // walked up to the top. If any ancestor is the garbage root, the selection is already
            // in the bin and the call turns into a permanent delete.
            bool inGarbage = false;
            RemoveGarbage(tlFolder.Selection);
            if (tlFolder.Selection.Count > 0)
            {
                // The walk starts at the parent, not at the node itself, and stops when ParentNode
                // returns null above a top-level node.
                var currNode = tlFolder.Selection[0];
                do
                {
                    currNode = currNode.ParentNode;
                    if (IsGarbageNode(currNode))
                    {
                        inGarbage = true;
                        break;
                    }

                } while (currNode != null);
            }
            if (inGarbage)
            {
                DeleteNodeFromGarbage();
                return;
            }

            if (tlFolder.Selection.Count > 0)
            {
                string theTopics = "";
                int theIndexCount = 0;
                foreach (TreeListNode itemNode in tlFolder.Selection)
                {
                    string theTopic = GetColumnValue(itemNode, "Topic");
                    if (theTopic.Length > 30)
                    {
                        theTopic = theTopic.Substring(0, 30);
                    }
                    theIndexCount++;
                    theTopics = theTopics + "\r\n" + theIndexCount.ToString() + "：" + theTopic;
                    if (theIndexCount >= 8)
                    {
                        theTopics += "\r\n。。。";
                        break;
                    }
                }

                if (MessageBox.Show("确定要删除吗？"
                                    + theTopics + " \r\n将移到回收站。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    return;
                }


                List<int> theNodeRIDs = new List<int>();
                List<TreeListNode> theTreeListNodes = new List<TreeListNode>();
                #region 先删数据
                {
                    // The file manager's transaction, a new connection and a SQLite transaction
                    // wrap the whole batch. EndTransaction always runs in finally. On any
                    // exception the batch is rolled back and the method returns before the tree is
                    // changed, so the nodes stay where they were.
                    mDecsDocFileManager.BeginTransaction(60000);
                    SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                    SQLiteTransaction tran = conn.BeginTransaction();
                    try
                    {
                        // One timestamp is shared by every node in the batch, so all recycled rows
                        // carry the same ModifyDate.
                        DateTime opDateTime = DateTime.Now;
                        foreach (TreeListNode currNode in tlFolder.Selection)
                        {
                            // The garbage root itself is never recycled. Only nodes whose update
                            // the DAL reports as affecting a row are collected, and only those are
                            // moved in the tree below.
                            if (!IsGarbageNode(currNode))
                            {
                                int theNodeRID = GetNodeRID(currNode);
                                if (LTAnalysisDAL.tTreeDocumentDeleteToGarbageWithRID(conn, theNodeRID, opDateTime, GetGarbageNodeID()) > 0)
                                {
                                    theTreeListNodes.Add(currNode);
                                    currNode["ModifyDate"] = opDateTime;
                                }
                            }
                        }

                        tran.Commit();

                        // Listeners are notified after the commit but before the nodes are moved
                        // under mGarbageNode, so they still see the nodes at their old positions.
                        if (this.onDeletedNodeToGarbage != null)
                        {
                            this.onDeletedNodeToGarbage(theTreeListNodes);
                        }
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        Logger.WriteAppErrorLog(ex);
                        return;
                    }
                    finally
                    {
                        mDecsDocFileManager.EndTransaction();
                    }
                }
                #endregion
                #region 再处理表格中的节点

                // The scroll position is saved here and restored before RefreshFolder, so the view
                // does not jump when rows disappear.
                int theTopVisibleNodeIndex = tlFolder.TopVisibleNodeIndex;
                TreeListNode theNewFocusedNode = null;
                TreeListNode theFocusedNode = tlFolder.FocusedNode;
                // If nothing is focused, the first recycled node is used as the reference for
                // choosing the new selection.
                if (theFocusedNode == null && theTreeListNodes.Count > 0)
                {
                    theFocusedNode = theTreeListNodes[0];
                }
                TreeListNode theParentNode = null;
                if (theFocusedNode != null)
                {
                    theParentNode = theFocusedNode.ParentNode;
                    // The new selection is the previous sibling, or else the next sibling, or else
                    // the parent. For example, recycling the only child of a node selects that
                    // node.
                    if (theFocusedNode.PrevNode != null)
                    {
                        theNewFocusedNode = theFocusedNode.PrevNode;
                    }
                    else
                    {
                        if (theFocusedNode.NextNode != null)
                        {
                            theNewFocusedNode = theFocusedNode.NextNode;
                        }
                        else
                        {
                            theNewFocusedNode = theFocusedNode.ParentNode;
                        }
                    }
                }

                foreach (TreeListNode itemNode in theTreeListNodes)
                {
                    try
                    {
                        // Each recycled node becomes a child of mGarbageNode. A node that fails to
                        // move is logged and skipped.
                        tlFolder.MoveNode(itemNode, mGarbageNode);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteAppErrorLog(ex);
                    }
                }

                // When the bin node is hidden, the moved nodes and all of their descendants are
                // hidden as well, so they do not show up as visible rows under an invisible
                // parent.
                if (!mGarbageNode.Visible)
                {
                    HideDeletedNodes(theTreeListNodes);
                }

                tmrDelayClearCache.Enabled = false;
                tmrDelayClearCache.Enabled = true;
                // The selection is replaced by the single chosen neighbour, which drops the
                // recycled nodes from the selection.
                if (theNewFocusedNode != null)
                {
                    tlFolder.Selection.Clear();
                    tlFolder.Selection.Add(theNewFocusedNode);
                }

                if (theParentNode != null)
                {
                    CheckChildrenNodeStateImageIndex(theParentNode);
                }

                tlFolder.TopVisibleNodeIndex = theTopVisibleNodeIndex;
                //单元格控件按删除后的可见行重新显示
                RefreshFolder();
                tlFolder.Focus();
                #endregion
                DBChangeCount++;
                // Marks the document as changed and flags formulas for recalculation, because
                // recycled rows no longer take part in the visible sheet.
                ChangedNeedReCalcFormulas_FromNodeChanged();
            }
        }

        /// <summary>
        /// Hides a list of nodes and, through the TreeListNodes overload, every descendant at every
        /// depth.
        /// </summary>
        private void HideDeletedNodes(List<TreeListNode> DeletedNodes)
        {
            foreach (var itemNode in DeletedNodes)
            {
                itemNode.Visible = false;
                if (itemNode.HasChildren)
                {
                    HideDeletedNodes(itemNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Recursive companion overload that walks a node collection instead of a List.
        /// </summary>
        private void HideDeletedNodes(TreeListNodes DeletedNodes)
        {
            foreach (TreeListNode itemNode in DeletedNodes)
            {
                itemNode.Visible = false;
                if (itemNode.HasChildren)
                {
                    HideDeletedNodes(itemNode.Nodes);
                }
            }
        }
        /// <summary>
        /// 清空回收站
        /// </summary>
        private void ClearGarbage()
        {
            // Permanent delete of everything under mGarbageNode. It runs the same pipeline as
            // DeleteNodeFromGarbage: delete in the store first, then table rows and map entries,
            // then tree nodes.
            if (MessageBox.Show("确定要清除回收站吗？\r\n 清空后不能恢复！！！", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) != DialogResult.OK)
            {
                return;
            }

            List<int> theNodeRIDs = new List<int>();
            List<TreeListNode> theTreeListNodes = new List<TreeListNode>();
            // Every direct child of the bin is collected together with all of its descendants'
            // RIDs. The bin node itself is not included.
            foreach (TreeListNode currNode in mGarbageNode.Nodes)
            {
                int theNodeRID = GetNodeRID(currNode);
                theNodeRIDs.Add(theNodeRID);
                GetSubNodeRIDs(currNode, theNodeRIDs);
                theTreeListNodes.Add(currNode);
            }


            //先删数据
            bool succ = false;
            try
            {
                // A SQLiteException is handled by ProcessSQLiteException and leaves succ false, so
                // the table and tree stay unchanged.
                succ = LTAnalysisDAL.tTreeDocumentDelete(mDecsDocFileManager, theNodeRIDs, IsNavigation) >= 1;
                if (succ)
                {
                    //删除表格中的节点
                    try
                    {
                        DataView theDataView = new DataView(mdtData);
                        Dictionary<int, TreeListNode> theTreeListNodesWithRID = mTreeListNodesWithRID;
                        foreach (int itemRID in theNodeRIDs)
                        {
                            theDataView.RowFilter = "NodeRID=" + itemRID.ToString();
                            if (theDataView.Count == 1)
                            {
                                theDataView[0].Delete();
                                mDeleteRowCount++;
                            }
                            if (theTreeListNodesWithRID.ContainsKey(itemRID))
                            {
                                theTreeListNodesWithRID.Remove(itemRID);
                            }
                        }
                        mdtData.AcceptChanges();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteAppErrorLog(ex);
                    }
                }
            }
            catch (SQLiteException ex)
            {
                ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
            }
            // Unlike DeleteNodeFromGarbage, no parent state icon is recomputed here; only the
            // cache timer, the change count and the folder view are updated.
            if (succ)
            {
                //删除树中的节点
                foreach (TreeListNode itemNode in theTreeListNodes)
                {
                    try
                    {
                        tlFolder.DeleteNode(itemNode);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteAppErrorLog(ex);
                    }
                }

                tmrDelayClearCache.Enabled = false;
                tmrDelayClearCache.Enabled = true;
                DBChangeCount++;

                RefreshFolder();
            }
        }



        #region GetSubNodeRIDs
        /// <summary>
        /// 获取所有子节点的ID
        /// </summary>
        /// <param name="currrentNode">当前节点</param>
        /// <param name="subNodeRIDs">子节点的ID</param>
        private void GetSubNodeRIDs(TreeListNode currrentNode, List<int> subNodeRIDs)
        {
            // Appends descendant RIDs in depth-first pre-order. For example, with A containing B
            // (which holds C) and D, a caller that has already added A's RID ends with A, B, C, D.
            if (currrentNode.HasChildren)
            {
                foreach (TreeListNode itemNode in currrentNode.Nodes)
                {
                    int theNodeRID = GetNodeRID(itemNode);
                    subNodeRIDs.Add(theNodeRID);

                    if (itemNode.HasChildren)
                    {
                        GetSubNodeRIDs(itemNode, subNodeRIDs);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region 鼠标移动的处理
        private void tlFolder_MouseMove(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region 节点上下级
        /// <summary>
        /// Moves the selection up by one step; any exception, including a rethrown SQLiteException,
        /// is logged.
        /// </summary>
        private void simpleButton7_Click(object sender, EventArgs e)
        {
            try
            {
                UpDownNode(true, false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        /// <summary>
        /// 上下移动节点
        /// </summary>
        /// <param name="isUp">是否向上</param>
        /// <param name="isMoveUpToToporBottom">是否移动到顶部或底部</param>
        private bool UpDownNode(bool isUp, bool isMoveUpToToporBottom)
        {
            // Returns true only when a one-step move actually took place. With no selection, the
            // user is prompted and false is returned.
            bool theIsOK = false;
            RemoveGarbage(tlFolder.Selection);
            if (tlFolder.Selection.Count > 0)
            {
                // Moving to the very top or bottom is only allowed for a single node; a multi-row
                // selection falls back to a one-step move.
                if (tlFolder.Selection.Count > 1)
                {
                    isMoveUpToToporBottom = false;
                }
                // The selection is copied into a List so it can be sorted and indexed by
                // UpDownNode2.
                List<TreeListNode> theSelectionNodes = new List<TreeListNode>();
                foreach (TreeListNode itemNode in tlFolder.Selection)
                {
                    theSelectionNodes.Add(itemNode);
                }
                theIsOK = UpDownNode2(isUp, isMoveUpToToporBottom, theSelectionNodes);
            }
            else
            {
                DialogForm.ShowPrompt("请选择行后重试。", this);
            }

            return theIsOK;
        }

        /// <summary>
        /// 字段DISPLAY_SORT进行了修改后的事件
        /// </summary>
        public event Action<TreeListNode> onChangedDisplaySort = null;

        /// <summary>
        /// 上下移动节点
        /// </summary>
        /// <param name="isUp">是否向上</param>
        /// <param name="isMoveUpToToporBottom">是否移动到顶部或底部</param>
        /// <param name="selectionNodes">当前选择的节点</param>
        private bool UpDownNode2(bool isUp, bool isMoveUpToToporBottom, List<TreeListNode> selectionNodes)
        {
            // Moves a block of sibling nodes one step or to an end. With several nodes, they are
            // first ordered by their sort values so that index 0 is the first row and the last
            // index is the last row.
            bool theIsOK = false;
            bool isUpDown = true;
            int selectionNodesCount = selectionNodes.Count;
            if (selectionNodesCount > 1)
            {
                SortTreeListNodesByDisplaySort(selectionNodes);
            }

            // CheckNodeDisplaySort runs on the siblings of the first node (the root nodes when it
            // is top-level) before any sort values are read for swapping.
            if (selectionNodesCount > 0)
            {
                if (selectionNodes[0].ParentNode == null)
                {
                    var rootNodes = GetRootNode();
                    CheckNodeDisplaySort(rootNodes);
                }
                else
                {
                    CheckNodeDisplaySort(selectionNodes[0].ParentNode);
                }
            }
            // Moving up is blocked when the first node has no previous sibling. Moving down is
            // blocked when the last node has no next sibling or when that sibling is the garbage
            // root, so nodes never pass below the bin.
            if (isUp)
            {
                if (selectionNodes[0].PrevNode == null)
                {
                    isUpDown = false;
                }
            }
            else
            {
                TreeListNode theNodeNext = selectionNodes[selectionNodesCount - 1].NextNode;
                if (theNodeNext == null)
                {
                    isUpDown = false;
                }
                else
                {
                    if (IsGarbageNode(theNodeNext))
                    {
                        isUpDown = false;
                    }
                }

            }

            if (isUpDown)
            {
                #region 执行上下移动
                // Upward moves run first to last and downward moves run last to first, so each
                // node swaps with a neighbour outside the block. ReSort runs after each swap,
                // which keeps NextNode up to date. Example: siblings A,B,C,D with B and C moving
                // down. C swaps with D to give A,B,D,C, then B swaps with D to give A,D,B,C.
                // Running B first would instead give A,C,B,D and then A,B,C,D, which undoes the
                // move.
                if (isUp)
                {
                    for (int i = 0; i < selectionNodesCount; i++)
                    {
                        UpDownNode(selectionNodes[i], isUp, isMoveUpToToporBottom);
                    }
                }
                else
                {
                    for (int i = selectionNodesCount - 1; i >= 0; i--)
                    {
                        UpDownNode(selectionNodes[i], isUp, isMoveUpToToporBottom);
                    }
                }

                RefreshFolder();
                #endregion
                #region 显示顺序修改后的事件
                // The event receives only the first node of the moved block.
                if (onChangedDisplaySort != null)
                {
                    var itemNode = selectionNodes[0];
                    onChangedDisplaySort(itemNode);
                }
                #endregion
            }
            // A move to the top or bottom always reports false, even when it succeeded.
            theIsOK = isUpDown;

            if (isMoveUpToToporBottom)
            {
                theIsOK = false;
            }
            return theIsOK;
        }

        /// <summary>
        /// 是否是垃圾节点，在回收站里的节点
        /// </summary>
        private bool IsGarbageNode(TreeListNode node)
        {
            // The garbage root is recognised as a level-0 node whose RID equals GetGarbageNodeID.
            // A null node is never treated as garbage.
            return node != null && node.Level == 0 && GetNodeRID(node) == GetGarbageNodeID();
        }

        private int GetGarbageNodeID()
        {
            // The garbage RID is derived from the root ID. For example, an mTreeExcelRootID of 5
            // gives 2147483647 − 5 = 2147483642.
            return int.MaxValue - mTreeExcelRootID;
        }

        /// <summary>
        /// 上下移动节点
        /// </summary>
        /// <param name="curretNode">当前选择的节点</param>
        /// <param name="isUp">是否向上(false表示向下)</param>
        /// <param name="isMoveUpToToporBottom">移动绝顶、绝底</param>
        private void UpDownNode(TreeListNode curretNode, bool isUp, bool isMoveUpToToporBottom)
        {
            // Swaps the sort value of one node with a partner sibling. The partner is the adjacent
            // sibling, or for a top/bottom move the farthest sibling in that direction that is not
            // the garbage root.
            TreeListNode theAnotherNode;
            TreeListNode tempAnothreNode = null;
            // For a top/bottom move, the loop walks siblings while the one beyond is non-null and
            // not garbage. Example: siblings G (garbage), A, B, C with C moving to the top; the
            // walk stops at A because A's previous sibling is G. If the first step lands on the
            // garbage root, the partner becomes null and nothing moves.
            if (isUp)
            {
                theAnotherNode = curretNode;
                if (isMoveUpToToporBottom)
                {
                    do
                    {
                        theAnotherNode = theAnotherNode.PrevNode;
                        if (theAnotherNode == null)
                        {
                            break;
                        }

                        if (!IsGarbageNode(theAnotherNode))
                        {
                            tempAnothreNode = theAnotherNode.PrevNode;
                            if (IsGarbageNode(tempAnothreNode))
                            {
                                tempAnothreNode = null;
                            }
                        }
                        else
                        {
                            theAnotherNode = null;
                            tempAnothreNode = null;
                        }
                    } while (tempAnothreNode != null);
                }
                else
                {
                    theAnotherNode = curretNode.PrevNode;
                }
            }
            else//向下的情况
            {
                theAnotherNode = curretNode;
                if (isMoveUpToToporBottom)
                {
                    do
                    {
                        theAnotherNode = theAnotherNode.NextNode;
                        if (theAnotherNode == null)
                        {
                            break;
                        }

                        if (!IsGarbageNode(theAnotherNode))
                        {
                            tempAnothreNode = theAnotherNode.NextNode;
                            if (IsGarbageNode(tempAnothreNode))
                            {
                                tempAnothreNode = null;
                            }
                        }
                        else
                        {
                            theAnotherNode = null;
                            tempAnothreNode = null;
                        }
                    } while (tempAnothreNode != null);
                }
                else
                {
                    theAnotherNode = curretNode.NextNode;
                }
            }

            // Neither the moving node nor its partner may be the garbage root.
            if (theAnotherNode != null)
            {
                if (IsGarbageNode(curretNode))
                {
                    return;
                }
                if (IsGarbageNode(theAnotherNode))
                {
                    return;
                }


                int theAnotherNodeRID = GetNodeRID(theAnotherNode);
                int theAnotherNodeDisplaySort;
                int theNodeRID = GetNodeRID(curretNode);
                int theNodeDisplaySort;

                theAnotherNodeDisplaySort = GetNodeDisplaySortValue(theAnotherNode);
                theNodeDisplaySort = GetNodeDisplaySortValue(curretNode);
                // Equal values are pushed one apart so the swap actually changes the order. For
                // example, both at 300 moving up gives partner 299 and current 301; after the
                // exchange below, the current node holds 299 and the partner holds 301.
                if (theAnotherNodeDisplaySort == theNodeDisplaySort)
                {
                    if (isUp)
                    {
                        theAnotherNodeDisplaySort--;
                        theNodeDisplaySort++;
                    }
                    else
                    {
                        theAnotherNodeDisplaySort++;
                        theNodeDisplaySort--;
                    }
                }

                // For a top/bottom move, the partner keeps its own value and the moving node is
                // placed one beyond it. The temporary swap only exists so that the in-memory
                // exchange further down assigns the values that way round.
                if (isMoveUpToToporBottom)
                {
                    if (isUp)
                    {
                        // Up example: partner at 100 → the moving node gets 99 and the partner
                        // keeps 100. Values below zero are clamped to 0.
                        theNodeDisplaySort = theAnotherNodeDisplaySort - 1;
                        if (theNodeDisplaySort < 0)
                        {
                            theNodeDisplaySort = 0;
                        }
                        int tempValue = theAnotherNodeDisplaySort;
                        theAnotherNodeDisplaySort = theNodeDisplaySort;
                        theNodeDisplaySort = tempValue;
                    }
                    else
                    {
                        // Down example: the last sibling at 900 → the moving node gets 901 and the
                        // partner keeps 900.
                        theNodeDisplaySort = theAnotherNodeDisplaySort + 1;
                        int tempValue = theAnotherNodeDisplaySort;
                        theAnotherNodeDisplaySort = theNodeDisplaySort;
                        theNodeDisplaySort = tempValue;
                    }
                }

                // mIsBatchUpdateDisplaySort stays raised for the length of the write and is
                // cleared in finally, even when the SQLiteException is rethrown to the caller.
                try
                {
                    mIsBatchUpdateDisplaySort = true;
                    int theUpDownResult = LTAnalysisDAL.tTreeDocumentUpdateExchangeDisplaySort(mDecsDocFileManager, theAnotherNodeRID, theAnotherNodeDisplaySort, theNodeRID, theNodeDisplaySort);
                    if (theUpDownResult > 0)
                    {
                        // The values are exchanged crosswise in memory: the partner takes the
                        // moving node's computed value and the moving node takes the partner's.
                        // Example: current 300 and previous sibling 200 become 200 and 300. The
                        // column is then re-sorted so row order matches.
                        theAnotherNode[mString2] = theNodeDisplaySort;
                        curretNode[mString2] = theAnotherNodeDisplaySort;
                        ReSort();
                    }
                    return;
                }
                catch (SQLiteException ex)
                {
                    ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
                    throw ex;
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                }
            }
        }

        /// <summary>
        /// Setting SortOrder to None and then Ascending forces the tree to re-sort on the mString2
        /// column even if it was already ascending.
        /// </summary>
        private void ReSort()
        {
            TreeListColumn theColumn = tlFolder.Columns[mString2];
            theColumn.SortOrder = SortOrder.None;
            theColumn.SortOrder = SortOrder.Ascending;
        }

        /// <summary>
        /// Moves the selection down by one step.
        /// </summary>
        private void simpleButton8_Click(object sender, EventArgs e)
        {
            UpDownNode(false, false);
        }

        /// <summary>
        /// Demotes the selection one level.
        /// </summary>
        private void simpleButton9_Click(object sender, EventArgs e)
        {
            DownLevel();
        }

        /// <summary>
        /// 降级
        /// </summary>
        private void DownLevel()
        {
            // Makes the selected nodes children of the previous sibling of the first selected
            // node, appended after that sibling's last existing child. Painting is suspended for
            // the duration and resumed in finally.
            TreeListNode theParentNode = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tlFolder.BeginUpdate();
                RemoveGarbage(tlFolder.Selection);
                if (tlFolder.Selection.Count > 0)
                {
                    List<TreeListNode> selectionNodes = new List<TreeListNode>();
                    foreach (TreeListNode itemNode in tlFolder.Selection)
                    {
                        selectionNodes.Add(itemNode);
                    }
                    if (selectionNodes.Count > 1)
                    {
                        SortTreeListNodesByDisplaySort(selectionNodes);
                    }

                    // The first selected node's previous sibling becomes the new parent. If there
                    // is none, the user is prompted and nothing moves.
                    theParentNode = selectionNodes[0].PrevNode;
                    if (theParentNode != null)
                    {
                        TreeListNode theFocusedParentNode = null;
                        if (theParentNode.HasChildren)
                        {
                            // The new parent's last child serves as the reference for sort values,
                            // so the moved nodes are numbered after it. If the new parent has no
                            // children, numbering starts from 0, giving 100, 200 and so on.
                            theFocusedParentNode = theParentNode.Nodes[theParentNode.Nodes.Count - 1];
                        }

                        MoveNodes(selectionNodes, theFocusedParentNode, theParentNode);

                        // Icons are recomputed for the new parent, its former last child and each
                        // moved node, because their child counts have changed.
                        theParentNode.StateImageIndex = GetStatusStageJudgementImageIndex(theParentNode);
                        theParentNode.Expanded = true;
                        if (theFocusedParentNode != null)
                        {
                            theFocusedParentNode.StateImageIndex = GetStatusStageJudgementImageIndex(theFocusedParentNode);
                        }

                        foreach (var itemNode in selectionNodes)
                        {
                            itemNode.StateImageIndex = GetStatusStageJudgementImageIndex(itemNode);
                        }
                    }
                    else
                    {
                        DialogForm.ShowPrompt("选取的行中的第一行之前，没有行了，无法下降一级。\r\n请确认选取的行中的第一行之前至少有一行后重试。", this);
                    }

                    CheckNodeDisplaySort(theParentNode);
                }
                else
                {
                    DialogForm.ShowPrompt("请选择行后重试。", this);
                }
            }
            finally
            {
                tlFolder.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        private void simpleButton10_Click(object sender, EventArgs e)
        {
            UpLevel();
        }

        /// <summary>
        /// Promotes the selection one level, making the nodes siblings of their former parent and
        /// placing them after it. If the first selected node is top-level, nothing happens and no
        /// prompt is shown.
        /// </summary>
        private void UpLevel()
        {
            TreeListNode selectionFocusedParentNode = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tlFolder.BeginUpdate();
                RemoveGarbage(tlFolder.Selection);
                if (tlFolder.Selection.Count > 0)
                {
                    // Only the first selected node's parent is used as the old parent for the
                    // whole selection.
                    selectionFocusedParentNode = tlFolder.Selection[0].ParentNode;
                    if (selectionFocusedParentNode != null)
                    {
                        List<TreeListNode> selectionNodes = new List<TreeListNode>();
                        foreach (TreeListNode itemNode in tlFolder.Selection)
                        {
                            selectionNodes.Add(itemNode);
                        }
                        if (selectionNodes.Count > 1)
                        {
                            SortTreeListNodesByDisplaySort(selectionNodes);
                        }

                        // The old parent is passed as the sort reference and the grandparent as
                        // the new parent, so the moved nodes are numbered directly after the old
                        // parent's value.
                        MoveNodesForWithUpLevel(selectionNodes, selectionFocusedParentNode, selectionFocusedParentNode.ParentNode);
                        CheckChildrenNodeStateImageIndex(selectionFocusedParentNode);
                        CheckNodeDisplaySort(selectionFocusedParentNode.ParentNode);

                        selectionFocusedParentNode.StateImageIndex = GetStatusStageJudgementImageIndex(selectionFocusedParentNode);
                        if (selectionFocusedParentNode.ParentNode != null)
                        {
                            selectionFocusedParentNode.ParentNode.StateImageIndex = GetStatusStageJudgementImageIndex(selectionFocusedParentNode.ParentNode);
                        }
                    }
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
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Recomputes state icons in a subtree, but only for nodes whose index is 2 or less. A leaf
        /// gets 2; a node with children gets 1, and its children are checked in turn. Nodes with a
        /// higher index, and everything below them, are left unchanged.
        /// </summary>
        private void CheckChildrenNodeStateImageIndex(TreeListNode theNode)
        {
            if (theNode != null)
            {
                if (theNode.StateImageIndex <= 2)
                {
                    if (!theNode.HasChildren)
                    {
                        theNode.StateImageIndex = 2;
                        return;
                    }
                    else
                    {
                        if (theNode.StateImageIndex != 1)
                        {
                            theNode.StateImageIndex = 1;
                        }
                        foreach (TreeListNode itemNode in theNode.Nodes)
                        {
                            CheckChildrenNodeStateImageIndex(itemNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves nodes under focusedParentNode and numbers them after targetNode's sort value. It
        /// is the same as MoveNodes except that no onMovedNodes event is raised.
        /// </summary>
        private void MoveNodesForWithUpLevel(List<TreeListNode> sourceNodes, TreeListNode targetNode, TreeListNode focusedParentNode)
        {
            try
            {
                // Example: reference value 500 and three nodes. AddNextNodedisplaySort is given
                // start 501 and span 3×100+100 = 400, and the nodes are written as 600, 700 and
                // 800.
                int theSorceNodeRID_Parent = 0;
                int theNewDisplaySortValue = 0;
                theSorceNodeRID_Parent = GetNodeRID(focusedParentNode);
                if (targetNode != null)
                {
                    theNewDisplaySortValue = GetNodeDisplaySortValue(targetNode);
                }

                // AddNextNodedisplaySort runs before the transaction below begins, so it is not
                // part of the rollback.
                int theAddNextNodedisplaySort = sourceNodes.Count * 100 + 100;
                AddNextNodedisplaySort(theSorceNodeRID_Parent, theNewDisplaySortValue + 1, theAddNextNodedisplaySort);
                mDecsDocFileManager.BeginTransaction(60000);
                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    mIsBatchUpdateDisplaySort = true;
                    foreach (var itemNode in sourceNodes)
                    {
                        theNewDisplaySortValue = theNewDisplaySortValue + 100;
                        // Each node is moved in the tree before its row is updated. The list
                        // order, already sorted by the caller, becomes the new child order.
                        tlFolder.MoveNode(itemNode, focusedParentNode);
                        int itemRID = GetNodeRID(itemNode);
                        try
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, itemRID, theSorceNodeRID_Parent, theNewDisplaySortValue);
                            itemNode[mString2] = theNewDisplaySortValue;
                        }
                        catch (SQLiteException ex)
                        {
                            ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
                            throw ex;
                        }
                    }
                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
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
        /// 进行了节点移动需要执行的事件
        /// </summary>
        public event Action<List<TreeListNode>> onMovedNodes = null;
        /// <summary>
        /// 移动节点
        /// </summary>
        private void MoveNodes(List<TreeListNode> sourceNodes, TreeListNode targetNode, TreeListNode focusedParentNode)
        {
            // Moves nodes under focusedParentNode with new parent IDs and sort values, numbered in
            // steps of 100 after targetNode's value (0 when targetNode is null). onMovedNodes is
            // raised only after a successful commit.
            try
            {
                int theSorceNodeRID_Parent = 0;
                int theNewDisplaySortValue = 0;
                theSorceNodeRID_Parent = GetNodeRID(focusedParentNode);
                if (targetNode != null)
                {
                    theNewDisplaySortValue = GetNodeDisplaySortValue(targetNode);
                }

                // Example: the last child of the new parent at 700 and two moved nodes. The span
                // is 300 starting at 701, and the nodes receive 800 and 900.
                int theAddNextNodedisplaySort = sourceNodes.Count * 100 + 100;
                AddNextNodedisplaySort(theSorceNodeRID_Parent, theNewDisplaySortValue + 1, theAddNextNodedisplaySort);
                mDecsDocFileManager.BeginTransaction(60000);
                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    mIsBatchUpdateDisplaySort = true;
                    foreach (var itemNode in sourceNodes)
                    {
                        theNewDisplaySortValue = theNewDisplaySortValue + 100;
                        tlFolder.MoveNode(itemNode, focusedParentNode);
                        int itemRID = GetNodeRID(itemNode);
                        try
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, itemRID, theSorceNodeRID_Parent, theNewDisplaySortValue);
                            itemNode[mString2] = theNewDisplaySortValue;
                        }
                        catch (SQLiteException ex)
                        {
                            ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
                            throw ex;
                        }

                        targetNode = itemNode;
                    }
                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;
                    tran.Commit();

                    #region 进行了节点移动需要执行的事件
                    // The event runs after the commit, so listeners see the stored state.
                    if (this.onMovedNodes != null)
                    {
                        this.onMovedNodes(sourceNodes);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    tran.Rollback();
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
        #endregion

        /// <summary>
        /// Focus changes are ignored while data is loading and for null or negative-Id nodes.
        /// Otherwise the shared handler runs, and then the fast cell control is shown.
        /// </summary>
        private void tlFolder_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                // Without this guard, focus changes raised while data is loading would run the
                // node handlers before loading has finished.
                if (mIsDataLoading)
                {
                    return;
                }

                if (e.Node == null)
                {
                    return;
                }

                if (e.Node.Id < 0)
                {
                    return;
                }

                tlFolderFocusedNodeChanged1(e.Node, e.OldNode);
                ShowFastCellControl2();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        /// <summary>
        /// Shared focus handler, also called from the Ctrl/Shift double-click path. It ends any
        /// Topic editing, may remove the node that just lost focus, and then updates everything
        /// that depends on the newly focused node.
        /// </summary>
        private void tlFolderFocusedNodeChanged1(TreeListNode TreeListNode1, TreeListNode OldNode1)
        {
            try
            {
                if (!mIsDataLoading)
                {
                    TreeListColumn colTopic = GetColumn("Topic");
                    if (colTopic != null)
                    {
                        if (colTopic.OptionsColumn.AllowEdit)
                        {
                            colTopic.OptionsColumn.AllowEdit = false;
                        }
                        // If the node losing focus has a negative Id, the method returns here and
                        // skips all of the new node's handling below.
                        if (OldNode1 != null)
                        {
                            if (OldNode1.Id < 0)
                            {
                                return;
                            }

                            int theNodeRID = GetNodeRID(OldNode1);
                            // A previously focused node whose Topic is empty is removed, so blank
                            // rows do not stay behind once focus moves on.
                            if (GetColumnValue(OldNode1, "Topic") == "")
                            {
                                RemoveNode(OldNode1);
                            }
                        }
                        // The cell control form is hidden before the RID change, the node refresh
                        // and the URL update for the new node run.
                        HideCellControlFormClick();
                        DoNodeRIDChangeed(TreeListNode1);
                        tlFolder.RefreshNode(TreeListNode1);
                        mLastNotShowInCellControol_TreeListNode = null;
                        DoOnURLChanged(TreeListNode1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
