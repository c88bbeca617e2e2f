/*
 * Builds a tree of document rows from a DataTable and lets the user move or copy those rows by
 * drag-and-drop and by copy/paste, writing each change to the SQLite document. DisplayNode
 * recursively turns the rows under one ParentID into TreeListNodes and sets their check state,
 * state icons, expansion and child check-box style. For dragging, DragOver picks the cursor effect
 * and DragDrop records the source and collects the selected nodes into mDragDropTreeListNodes with
 * a copy flag. AfterDragNode then passes them to DragNodes, which reparents or copies them inside
 * one transaction and renumbers the siblings through CheckNodeDisplaySort. CopyNodes fills
 * mCopyTreeListNodes, and Paste checks those nodes and moves or copies them under or beside the
 * focused node, falling back to PasteFromClip when the list is empty. The garbage node is filtered
 * out at each step, and display-sort values are spaced in steps of 100.
 */
using Solrerex.Common;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using System.Data.SQLite;
using DevExpress.XtraTreeList;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType;
using DevExpress.Utils;
using DevExpress.Utils.Menu;


namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Adds, depth first, every row whose ParentID equals parentNodeId under parentNode, so
        /// each node's whole subtree is built before its next sibling. dt must hold ParentID, RID,
        /// IsLockEdit, Topic and DecisionStage and at least 36 columns. Rows come back ordered by
        /// the sort expression in mString2, and the node column of that same name is the one
        /// DragNodes and Paste write display-sort values into.
        /// </summary>
        private void DisplayNode(DataTable dt, int parentNodeId, TreeListNode parentNode)
        {
            string filter = "ParentID=" + parentNodeId.ToString();
            DataRow[] results = dt.Select(filter, mString2);
            // An exception at this level is logged and the remaining siblings at this level are
            // skipped; each recursive call catches its own exceptions, so a failing child subtree
            // does not stop its parent's loop.
            try
            {
                if (results.Length == 0)
                {
                    return;
                }

                bool tmpIsInherit;
                bool tmpIsInheritExcel;
                TreeListNode tmpTreeListNode;

                // An empty field name switches off the matching feature: no auto-expansion when
                // mAutoExplanFieldName is empty, and no child check-box style when
                // mCheckListFieldName is empty.
                string tmpAutoExplanFieldName = mAutoExplanFieldName;
                bool sw = tmpAutoExplanFieldName != "";
                string tmpCheckListFieldName = mCheckListFieldName;
                bool sw2 = tmpCheckListFieldName != "";

                foreach (DataRow tmpRow in results)
                {
                    int rid = Convert.ToInt32(tmpRow["RID"]);

                    // The first 36 columns are copied by position, so the column order of dt has
                    // to match the tree's column order.
                    object[] nodeItems = new object[36];

                    for (int i = 0; i < 36; i++)
                    {
                        nodeItems[i] = tmpRow[i];
                    }
                    tmpTreeListNode = AppendNode(rid, parentNode, nodeItems);

                    // Only an IsLockEdit value of 1 gives a checked box and every other number
                    // leaves it unchecked; a DBNull value makes Convert.ToInt32 throw, which ends
                    // this level through the catch below.
                    tmpTreeListNode.CheckState = Convert.ToInt32(tmpRow["IsLockEdit"]) == 1 ? System.Windows.Forms.CheckState.Checked :System.Windows.Forms.CheckState.Unchecked;


                    // Two separate flags go to AddRow: one comes from UCRTF.GetIsInherit, the
                    // other from the local GetIsInherit(DataRow), which reads IsHaveAttach.
                    tmpIsInherit = UCRTF.GetIsInherit(tmpRow);
                    tmpIsInheritExcel = GetIsInherit(tmpRow);
                    AddRow(rid, tmpTreeListNode, tmpRow["Topic"].ToString(), tmpIsInherit, tmpIsInheritExcel);
                    int decisionStage = Convert.ToInt32(tmpRow["DecisionStage"]);

                    string key = "";
                    // 2 is the state image used when no icon key applies.
                    int stateIndex = 2;

                    // Among the root's direct children only the garbage row gets a key, and that
                    // node is kept in mGarbageNode for the IsGarbageNode checks; deeper rows take
                    // their key from DecisionStage.
                    if (parentNodeId == mTreeExcelRootID)
                    {
                        if (rid == GetGarbageNodeID())
                        {
                            key = "garbage";
                            mGarbageNode = tmpTreeListNode;
                        }
                    }
                    else
                    {
                        key = GetIconKey(decisionStage);
                    }
                    if (key != "")
                    {
                        // For example, DecisionStage 3 gives key "T13", and GetStateImageIndex
                        // turns that key into the image index.
                        stateIndex = GetStateImageIndex(key);
                    }
                    tmpTreeListNode.StateImageIndex = stateIndex;

                    // The recursion has to run before the HasChildren test, because the child
                    // nodes do not exist until it returns.
                    DisplayNode(dt, rid, tmpTreeListNode);
                    if (tmpTreeListNode.HasChildren)
                    {
                        // A node that ends up with children and has an index of 2 or lower is
                        // switched to image 0, while indices above 2 from a decision-stage key are
                        // kept.
                        if (tmpTreeListNode.StateImageIndex <= 2)
                        {
                            tmpTreeListNode.StateImageIndex = 0;
                        }
                    }

                    

                    // When the auto-expand column holds "1", the node is expanded only if it has
                    // children, and then every ancestor is expanded up to the top so that the node
                    // can be seen.
                    if ((sw) && tmpRow[tmpAutoExplanFieldName].ToString() == "1")
                    {
                        tmpTreeListNode.Expanded = tmpTreeListNode.HasChildren;

                        TreeListNode parentNodeTemp = tmpTreeListNode;

                        // Walks ParentNode upward and stops after the top-level node, whose
                        // ParentNode is null.
                        do
                        {
                            parentNodeTemp = parentNodeTemp.ParentNode;
                            if (parentNodeTemp != null)
                            {
                                if (!parentNodeTemp.Expanded)
                                {
                                    parentNodeTemp.Expanded = true;
                                }
                            }

                        } while (parentNodeTemp != null);


                        
                    }
                    if ((sw2))
                    {
                        // The trimmed text sets how this node's children show check boxes: "子行多选"
                        // gives check boxes and "子行单选" gives radio buttons. Any other value leaves
                        // the style unchanged.
                        switch (tmpRow[tmpCheckListFieldName].ToString().Trim())
                        {
                            case "子行多选":
                                tmpTreeListNode.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;

                                break;
                            case "子行单选":
                                tmpTreeListNode.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Radio;
                                break;
                            default:
                                break;
                        }
                    }


                }
            }
            catch (Exception e)
            {
                Logger.WriteAppErrorLog(e);
            }
        }
        /// <summary>
        /// Returns true only when IsHaveAttach reads exactly "1". Trace: "1" becomes "true" and
        /// parses to true; "0", "", "2" and "true" all become "0", which bool.TryParse rejects,
        /// leaving false. A null row also gives false.
        /// </summary>
        public static bool GetIsInherit(DataRow node)
        {
            bool isInherit = false;
            if (node != null)
            {
                string isInheritStr = node["IsHaveAttach"].ToString();
                

                if (isInheritStr == "" || isInheritStr != "1")
                {
                    isInheritStr = "0";
                }
                if (isInheritStr == "1")
                {
                    isInheritStr = "true";
                }


                bool.TryParse(isInheritStr, out isInherit);
            }
            return isInherit;
        }

        /// <summary>
        /// Unboxes InheritExcel directly, so a DBNull or non-bool value throws InvalidCastException
        /// here; a null view gives false.
        /// </summary>
        public static bool GetIsInherit(DataRowView node)
        {
            bool isInherit = false;
            if (node != null)
            {
                isInherit = (bool)node["InheritExcel"];
            }
            return isInherit;
        }
        /// <summary>
        /// Stages 1 to 5 map to "T11" through "T15"; 0, negative values and anything above 5 return
        /// an empty key, so the caller keeps its default image.
        /// </summary>
        private string GetIconKey(int decisionStage)
        {
            string key = "";
            if (decisionStage > 0 && decisionStage <= 5)
            {
                key = "T1" + decisionStage.ToString();
            }
            return key;
        }

        /// <summary>
        /// Forwards to the overload that takes the node data before the parent node.
        /// </summary>
        public TreeListNode AppendNode(int RID, TreeListNode parentNode, object nodeData)
        {
            return AppendNode(RID, nodeData, parentNode);
        }


       

        #region 拖动
        

        /// <summary>
        /// 拖动过程中鼠标的样式 不能删除，因为要调用 tlFolder_DragDrop
        /// </summary>
        private void tlFolder_DragEnter(object sender, DragEventArgs e)
        {

        }
        /// <summary>
        /// Sets the drag effect to None when the pointer is over the garbage node or the garbage
        /// node is being dragged. Otherwise it sets Copy only while Ctrl is held; without Ctrl the
        /// effect is left as it was.
        /// </summary>
        private void tlFolder_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // 获取在拖放操作过程中鼠标所在处的节点的信息
                TreeListNode dropNode = tlFolder.CalcHitInfo(tlFolder.PointToClient(new Point(e.X, e.Y))).Node;

                if (IsGarbageNode(dropNode))
                {
                    e.Effect = DragDropEffects.None;

                }
                else
                {
                    // The "as" cast yields null when the data object holds no TreeListNode. Bit
                    // 0x08 of KeyState is the Ctrl key.
                    TreeListNode dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
                    if (IsGarbageNode(dragNode))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {

                        // 判断用户是否按住 Ctrl 键，实现复制功能
                        if ((e.KeyState & 0x08) == 0x08)
                        {
                            // 设置鼠标的样式
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 进行实际的拖放操作
        /// </summary>
        private void tlFolder_DragDrop(object sender, DragEventArgs e)
        {

            try
            {
                // This handler only records what the drop involves: the source node, its parent
                // and index, the copy flag and the node list. The tree and database changes happen
                // later in tlFolder_AfterDragNode through DragNodes.
                mGragSourceNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;

                mGragSourceNodeParentNode = mGragSourceNode.ParentNode;
                mGragSourceNodeIndex = tlFolder.GetNodeIndex(mGragSourceNode);


                TreeListNode dropNode = tlFolder.CalcHitInfo(tlFolder.PointToClient(new Point(e.X, e.Y))).Node;
                // A drop counts as a copy only when Ctrl is held and the drag source also allows
                // Copy.
                mIsGragDropWithCopy = (e.KeyState & 0x08) == 0x08 && ((int)e.AllowedEffect & (int)DragDropEffects.Copy) == (int)DragDropEffects.Copy;
                bool isCanDrag = true;
                // A copy onto a node that shares the source's parent, or where both are top-level,
                // is refused: the effect becomes None and mDragDropTreeListNodes is not rebuilt.
                if (mIsGragDropWithCopy)
                {
                    if (dropNode != null)
                    {
                        if (mGragSourceNodeParentNode != null && dropNode.ParentNode != null)
                        {
                            if (mGragSourceNodeParentNode == dropNode.ParentNode)
                            {
                                e.Effect = DragDropEffects.None;
                                isCanDrag = false;
                            }
                        }
                        else if (mGragSourceNodeParentNode == null && dropNode.ParentNode == null)
                        {
                            e.Effect = DragDropEffects.None;
                            isCanDrag = false;
                        }
                    }
                }

                // This is the same list object as the field that tlFolder_AfterDragNode reads, so
                // filling listNodes fills that field.
                List<TreeListNode> listNodes = mDragDropTreeListNodes;

                if (isCanDrag)
                {
                    listNodes.Clear();
                    // Garbage is removed from the selection first, then only non-garbage selected
                    // nodes are collected. The focused node is appended if it is not already
                    // there, so selection {A, B} with focus on C gives {A, B, C}.
                    RemoveGarbage(tlFolder.Selection);
                    TreeListNode focusedNode = tlFolder.FocusedNode;

                    foreach (TreeListNode node in tlFolder.Selection)
                    {
                        if (!IsGarbageNode(node))
                        {
                            listNodes.Add(node);
                        }
                    }

                    bool isInList = false;
                    foreach (TreeListNode node in listNodes)
                    {
                        if (node == focusedNode)
                        {
                            isInList = true;
                            break;
                        }
                    }
                    if (!isInList && !IsGarbageNode(tlFolder.FocusedNode))
                    {
                        listNodes.Add(tlFolder.FocusedNode);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }





        }

        /// <summary>
        /// Runs after the control has completed the drag and uses the focused node as the drop
        /// target. Nothing is done on the garbage node; otherwise the nodes collected in
        /// tlFolder_DragDrop are moved or copied, and the selection is cleared either way.
        /// </summary>
        private void tlFolder_AfterDragNode(object sender, NodeEventArgs e)
        {
            try
            {
                TreeListNode dropNode = tlFolder.FocusedNode;
                if (IsGarbageNode(dropNode)) { return; }
               


                if (mDragDropTreeListNodes.Count > 0)
                {
                    DragNodes(mDragDropTreeListNodes, dropNode, mIsGragDropWithCopy);
                }
                tlFolder.Selection.Clear();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 拖动 节点到一个新的父节点
        /// </summary>
        /// <param name="sourceNodes">被拖动的节点</param>
        /// <param name="targetNode">拖放到的节点，节点放到它的父节点下</param>
        /// <param name="isCopy">是否是复制</param>
        private void DragNodes(List<TreeListNode> sourceNodes, TreeListNode targetNode, bool isCopy)
        {
            // DragNodes places the source nodes under targetNode's parent, not under targetNode
            // itself, by moving them or, when isCopy is set, by copying them with their subtrees.
            TreeListNode targetNodeParentNode = targetNode.ParentNode;
            try
            {

                // BeginUnboundLoad is paired with EndUnboundLoad in the outer finally, so the
                // early return on the garbage node also ends the batch load.
                tlFolder.BeginUnboundLoad();

                // Sorting by display-sort value keeps the nodes in their original relative order
                // when they are given new values.
                if (sourceNodes.Count > 1)
                {
                    SortTreeListNodesByDisplaySort(sourceNodes);
                }
                if (IsGarbageNode(targetNode) || IsGarbageNode(targetNodeParentNode))
                {
                    return;
                }

                int parentNodeRID = 0;
                int displaySort = 0;
                // In copy mode the target node itself is taken out of the tree before the copies
                // are added. Turning Enabled off and on restarts the cache-clearing timer's
                // countdown.
                if (isCopy)
                {
                    tlFolder.Nodes.Remove(targetNode);
                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;
                }

                parentNodeRID = GetNodeRID(targetNodeParentNode);

                // The base value is the last sibling's display sort when the parent has children,
                // 100 when it has none, and stays 0 when the target is top-level.
                if (targetNodeParentNode != null)
                {
                    if (targetNodeParentNode.HasChildren)
                    {
                        TreeListNode nodeInfo = targetNodeParentNode.Nodes[targetNodeParentNode.Nodes.Count - 1];
                        displaySort = GetNodeDisplaySortValue(nodeInfo);
                    }
                    else
                    {
                        displaySort = 100;
                    }
                }

                AddNextNodedisplaySort(parentNodeRID, displaySort + 1, 100);

                // The file manager's 10-minute transaction wraps a separate SQLite transaction on
                // a new connection; EndTransaction in the finally closes it whether the commit
                // succeeds or not.
                mDecsDocFileManager.BeginTransaction(10 * 60 * 1000);//设定10分钟
                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                SQLiteTransaction trans = conn.BeginTransaction();

                try
                {
                    // The base is raised by 100 here and again before each node, so the first node
                    // gets base+200. Example: last sibling 500 gives the moved nodes 700, 800,
                    // 900.
                    displaySort += 100;
                    // The flag stays set for the whole batch and is cleared in the finally below.
                    mIsBatchUpdateDisplaySort = true;
                    foreach (TreeListNode nodeInfo in sourceNodes)
                    {
                        displaySort += 100;
                        if (isCopy)
                        {
                            CopyNodeAndSubNode(conn, nodeInfo, targetNodeParentNode, displaySort);
                        }
                        else
                        {
                            // A move updates three things in order: the tree position, the row's
                            // ParentID and display sort in the database, and then the node's
                            // mString2 column so that the tree matches the database.
                            tlFolder.MoveNode(nodeInfo, targetNodeParentNode);
                            int rid = GetNodeRID(nodeInfo);
                            try
                            {
                                LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, rid, parentNodeRID, displaySort);
                                nodeInfo[mString2] = displaySort;
                            }
                            catch (System.Data.SQLite.SQLiteException exsql)
                            {
                                // SQLite errors are first passed to ProcessSQLiteException
                                // together with the document file name, then rethrown so that the
                                // catch below rolls back the transaction.
                                ProcessSQLiteException(exsql, this.mDecsDocFileManager.DecsFullFileName);
                                throw exsql;
                            }
                        }



                    }

                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure rolls back the database transaction, tells the user the document
                    // must be reopened, logs the error and exits the application.
                    trans.Rollback();
                    DialogForm.ShowErrorPrompt("出现出错，需要关闭重新打开文档", this);
                    Logger.WriteAppErrorLog(ex);
                    Application.Exit();
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                    this.mDecsDocFileManager.EndTransaction();//结束掉
                }
				
                // After the commit, the siblings under the target parent are renumbered 200, 300
                // and so on. The state icons of the selection's original parent, captured in
                // tlFolder_SelectionChanged, are then rechecked, and that field is cleared.
                CheckNodeDisplaySort(targetNodeParentNode);
                CheckChildrenNodeStateImageIndex(mSelectedSourceNodeParentNode);
                mSelectedSourceNodeParentNode = null;

                // Counted once per drag operation, whatever the number of nodes.
                DBChangeCount++;
                return;

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
                return;
            }
            finally
            {
                tlFolder.EndUnboundLoad();
            }

        }

        /// <summary>
        /// Renumbers the children of parentNode, or the top-level nodes when parentNode is null, by
        /// copying them into a list for the overload below.
        /// </summary>
        private void CheckNodeDisplaySort(TreeListNode parentNode)
        {
            TreeListNodes nodes;
            if (parentNode == null)
            {
                nodes = tlFolder.Nodes; //如果为空，表示根的子节点；
            }
            else
            {
                nodes = parentNode.Nodes;//如果不为空，表示子节点
            }
            List<TreeListNode> needCheckList = new List<TreeListNode>();

            foreach (TreeListNode node in nodes)
            {
                needCheckList.Add(node);
            }
            CheckNodeDisplaySort(needCheckList);
        }

        /// <summary>
        /// 检查节点的排序值是否正确，并修改TreeListNode中的值
        /// </summary>
        /// <param name="NeedCheckNodes"></param>
        private void CheckNodeDisplaySort(List<TreeListNode> NeedCheckNodes)
        {
            // Sorts by current value and gives the non-garbage nodes 200, 300, 400 and so on. The
            // garbage node keeps its value and does not use a slot, so 700, 150, 300 become 400,
            // 200, 300. An empty list opens no transaction.
            int displaySort = 0;
            if (NeedCheckNodes.Count > 0)
            {
                SortTreeListNodesByDisplaySort(NeedCheckNodes);
                displaySort = 100;
                mIsBatchUpdateDisplaySort = true;
                mDecsDocFileManager.BeginTransaction(60 * 1000);
                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                SQLiteTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (TreeListNode nodeInfo in NeedCheckNodes)
                    {
                        if (!IsGarbageNode(nodeInfo))
                        {
                            int rid = GetNodeRID(nodeInfo);
                            displaySort += 100;
                            LTAnalysisDAL.tTreeDocumentUpdateDisplaySortWithRID(conn, rid, displaySort);
                            nodeInfo[mString2] = displaySort;
                        }
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // Unlike DragNodes and Paste, a failure here is only rolled back and logged,
                    // and ReSort still runs afterwards.
                    trans.Rollback();
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                    this.mDecsDocFileManager.EndTransaction();//结束掉
                }
                ReSort();
            }

        }
        /// <summary>
        /// Orders the list in place, ascending by display-sort value; List.Sort is not stable, so
        /// nodes with equal values may swap.
        /// </summary>
        private void SortTreeListNodesByDisplaySort(List<TreeListNode> NeedSortTreeListNodes)
        {
            NeedSortTreeListNodes.Sort(
            delegate (TreeListNode info1, TreeListNode info2)
            {
                int displaySort1 = GetNodeDisplaySortValue(info1);
                int displaySort2 = GetNodeDisplaySortValue(info2);
                return displaySort1.CompareTo(displaySort2);
            }
            );
        }

        /// <summary>
        /// 去掉回收箱里的节点
        /// </summary>
        /// <param name="selection"></param>
        private void RemoveGarbage(TreeListMultiSelection selection)
        {
            // Only the first garbage node found is removed. The loop breaks before Remove because
            // a collection cannot be changed while it is being enumerated.
            TreeListNode garbageNode = null;
            foreach (TreeListNode tmpNode in selection)
            {
                if (IsGarbageNode(tmpNode))
                {
                    garbageNode = tmpNode;
                    break;
                }
            }
            if (garbageNode != null)
            {
                selection.Remove(garbageNode);
            }
        }
        #endregion
        #region  节点选择

        /// <summary>
        /// Ignored during bulk loading, while a node is being made visible, and while the focused
        /// node has a negative Id. Otherwise it keeps the selection to siblings of
        /// firstSelectedNode, repaints the selection, raises onNodeSelectionChangeed and refreshes
        /// the edit area.
        /// </summary>
        private void tlFolder_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsDataLoading || mIsMakeNodeVisibleing) //批量数据裁入的时候，及将要显示指定节点的时候不处理
                {
                    return;
                }
                if (tlFolder.Selection.Count>0 && tlFolder.FocusedNode != null && tlFolder.FocusedNode.Id < 0)
                {
                    return;
                }
                RemoveGarbage(tlFolder.Selection);
                TreeListMultiSelection treeListMultiSelection = tlFolder.Selection;
                // A single selection resets the anchor and records its parent for DragNodes and
                // CopyNodes to use. With several nodes selected, an anchor is taken only if none
                // exists yet.
                if (treeListMultiSelection.Count == 1)
                {
                    firstSelectedNode = (TreeListNode)treeListMultiSelection[0];
                    mSelectedSourceNodeParentNode = firstSelectedNode.ParentNode;
                }
                else if (firstSelectedNode == null && treeListMultiSelection.Count > 0)
                {
                    //意味着程序创建，而不是手动选择
                    firstSelectedNode = (TreeListNode)treeListMultiSelection[0];
                }

                // Nodes whose parent differs from the anchor's parent are dropped from the
                // selection, or any non-top-level node when the anchor is top-level, so a
                // multi-selection never mixes levels.
                if (treeListMultiSelection.Count > 1)
                {

                    TreeListNode firstNodeParentNode = firstSelectedNode.ParentNode;
                    List<TreeListNode> waitRemovedNodes = new List<TreeListNode>();
                    foreach (TreeListNode node in treeListMultiSelection)
                    {
                        if (firstNodeParentNode != null)
                        {
                            if (node.ParentNode != firstNodeParentNode)
                            {
                                waitRemovedNodes.Add(node);
                            }
                        }
                        else
                        {
                            if (node.ParentNode != null)
                            {
                                waitRemovedNodes.Add(node);
                            }
                        }
                    }
                    // Removal happens after enumeration for the same reason as in RemoveGarbage.
                    foreach (TreeListNode node in waitRemovedNodes)
                    {
                        treeListMultiSelection.Remove(node);
                    }

                }
                //节点背景色响应(RefreshNode必须在许多节点的时候才会刷新)
                treeListMultiSelection = tlFolder.Selection;
                // Each selected node is repainted so that its background colour follows the new
                // selection.
                foreach (TreeListNode tmpNode in treeListMultiSelection)
                    tlFolder.RefreshNode(tmpNode);
                RaiseOnNodeSelectionChangeedEvent();

                tlFolder_SelectionChanged();// 编辑区的刷新

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Subscribers receive a new list holding the selected nodes; the list is only built when
        /// someone has subscribed.
        /// </summary>
        private void RaiseOnNodeSelectionChangeedEvent()
        {
            List<TreeListNode> nodes;
            if (onNodeSelectionChangeed != null)
            {
                nodes = new List<TreeListNode>();
                TreeListMultiSelection treeListMultiSelection = tlFolder.Selection;
                foreach (TreeListNode node in treeListMultiSelection)
                {
                    nodes.Add(node);
                }
                onNodeSelectionChangeed(nodes);
            }
        }
        #endregion
        #region 复制
        /// <summary>
        /// 复制节点到剪贴板
        /// </summary>
        private void CopyNodes()
        {
            // Fills mCopyTreeListNodes from the non-garbage selection and places it on the
            // clipboard. An empty selection shows a prompt. Paste is enabled exactly when the list
            // is not empty, and the source parent is kept for refreshing state icons after a cut.
            // This method does not set mIsCopy, which Paste reads to choose between copying and
            // moving.
            System.Windows.Forms.Clipboard.Clear(); //先清空剪贴板
            //剪贴板相关

            mCopyTreeListNodes.Clear();
            RemoveGarbage(tlFolder.Selection);
            if (tlFolder.Selection.Count > 0)
            {
                foreach (TreeListNode node in tlFolder.Selection)
                {
                    mCopyTreeListNodes.Add(node);
                }
                CopyToClip(mCopyTreeListNodes);
            }
            else
            {
                DialogForm.ShowPrompt("请选择行后重试。",this);
            }
            if (mCopyTreeListNodes.Count > 0)
            {
                EnabledPaste(true);
                mCutOrCopySourceNodeParentNode = mSelectedSourceNodeParentNode;
            }
            else
            {
                EnabledPaste(false);
            }
        }
        #endregion
        #region 粘贴

        /// <summary>
        /// 粘贴节点
        /// 你需要先手动从剪贴板获取数据到内存中来，并存放到mCopyTreeListNodes里面
        /// </summary>
        /// <param name="IsPasteWithBrother"></param>
        private void Paste(bool IsPasteWithBrother = false)
        {
            //你需要先手动从剪贴板获取数据到内存中来
            EnabledPasteCheckFromClipbarod(true);
            // nodeTemp is the same list as mCopyTreeListNodes, so clearing nodeTemp also empties
            // the field.
            List<TreeListNode> nodeTemp = mCopyTreeListNodes;

            if (mCopyTreeListNodes.Count > 0)
            {
                bool isTrue = true;
                // With more than one node, all must still share one parent, or all be top-level;
                // firstParentNode stays null when the first node is top-level. A node under P
                // mixed with one under Q shows a prompt and clears the list.
                if (nodeTemp.Count > 1)
                {
                    TreeListNode firstParentNode = null;
                    TreeListNode parentNode = nodeTemp[0].ParentNode;
                    if (nodeTemp[0].ParentNode != null)
                    {
                        firstParentNode = parentNode;
                    }
                    foreach (TreeListNode node in nodeTemp)
                    {
                        parentNode = node.ParentNode;
                        if (parentNode != null)
                        {
                            if (parentNode == firstParentNode)
                            {
                                continue;
                            }
                            else
                            {
                                isTrue = false;
                                break;
                            }

                        }
                        else
                        {
                            if (firstParentNode != null)
                            {
                                isTrue = false;
                                break;
                            }
                        }
                    }

                    if (!isTrue)
                    {
                        DialogForm.ShowPrompt("剪切或复制的行发生了变化。请重新剪切或复制后重试。",this);
                        nodeTemp.Clear();
                    }

                }
                if (isTrue)
                {
                    SortTreeListNodesByDisplaySort(nodeTemp);
                    TreeListNode focusedNode = this.tlFolder.FocusedNode;
                    // Nothing happens without a focused node, and nothing happens on the garbage
                    // node. Pasting onto one of the nodes being pasted, or onto a descendant of
                    // one (CheckSubNode), sets isTrue false, so the final block is skipped after
                    // the prompt.
                    if (focusedNode != null)
                    {
                        if (IsGarbageNode(focusedNode)) { return; }
                        foreach (TreeListNode node in nodeTemp)
                        {
                            if (node == focusedNode)
                            {
                                isTrue = false;
                                DialogForm.ShowPrompt("当前选中的行包含在要剪贴板的行中，无法完成操作。请重新选其它行后重试。",this);
                                break;

                            }
                        }
                        if (CheckSubNode(focusedNode, nodeTemp))
                        {
                            isTrue = false;
                            DialogForm.ShowPrompt("当前选中的行是剪贴板中的行的子行，无法完成剪贴操作。请重新选其它行后重试。",this);

                        }
                        TreeListNode prevNode = null; //指定节点的上一个节点;
                        int offset = 60;
                        int RID = 0;
                        int displaySort = 0;
                        // A sibling paste uses the focused node's parent as the target and offset
                        // 1, so nodes after a sibling at 400 get 401, 402 and so on. A child paste
                        // with 3 children, the last at 400, uses offset 300 and gives 700, 1000.
                        // With no children it gives 60, 120. CheckNodeDisplaySort renumbers all of
                        // these afterwards.
                        if (IsPasteWithBrother)
                        {
                            displaySort = GetNodeDisplaySortValue(focusedNode);
                            focusedNode = focusedNode.ParentNode;
                            RID = GetNodeRID(focusedNode);
                            offset = 1;
                        }
                        else
                        {
                            RID = GetNodeRID(focusedNode);
                            if (focusedNode.HasChildren)
                            {
                                prevNode = focusedNode.Nodes[focusedNode.Nodes.Count - 1];
                                offset = focusedNode.Nodes.Count * 100;
                                if (offset < 100) { offset = 100; }
                                displaySort = GetNodeDisplaySortValue(prevNode);
                            }
                        }
                        bool isOpenLogDelete = false;

                        // Folder types 1 to 3 always allow the paste; type 0 allows it only while
                        // mNodesCount is at most 194. In every other case the paste stops and
                        // OnRowsCountChangeEventHandler is raised if it has a subscriber.
                        if (mFolderType == 1 || mFolderType == 2 || mFolderType == 3)
                        {
                            isOpenLogDelete = true;
                        }
                        else if (mFolderType == 0 && this.mNodesCount <= 194)
                        {
                            isOpenLogDelete = true;
                        }
                        if (!isOpenLogDelete)
                        {
                            if (OnRowsCountChangeEventHandler != null)
                            {
                                OnRowsCountChangeEventHandler();
                                return;
                            }
                            return;
                        }

                        if (isTrue)
                        {
                            try
                            {
                                bool ok = false;

                                // The count includes all descendants. More than 2500 rows is
                                // refused, 101 to 500 needs one confirmation, more than 500 needs
                                // two, and 100 or fewer goes ahead directly; 600 rows, for
                                // example, asks twice.
                                int totalCount = GetRowsCount(nodeTemp);
                                if (totalCount > 2500)
                                {
                                    DialogForm.ShowPrompt("不能复制或剪切超过2500行的数据",this);
                                    return;
                                }
                                if (totalCount > 100)
                                {
                                   if( DialogForm.Confirm("要复制或剪切的行数：" + totalCount.ToString() + "，\r\n需要较长的时间，确定要继续吗？ ",this))
                                    {
                                        if (totalCount > 500)
                                        {
                                            if (DialogForm.Confirm("要复制或剪切的行数：" + totalCount.ToString() + "，\r\n需要很长的时间，确定要继续吗？ ",this))
                                            {
                                                ok = true;
                                            }
                                        }
                                        else
                                        {
                                            ok = true;
                                        }
                                    }
                                }
                                else
                                {
                                    ok = true;
                                }
                                if (!ok)
                                {
                                    return;
                                }

                                // mIsDataLoading makes tlFolder_SelectionChanged ignore the
                                // selection changes caused by moving nodes. It is reset together
                                // with EndUnboundLoad and the cursor in the outer finally.
                                mIsDataLoading = true;
                                Cursor.Current = Cursors.WaitCursor;
                                tlFolder.BeginUnboundLoad();
                                mDecsDocFileManager.BeginTransaction(10 * 60 * 1000);//设定10分钟

                                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                                SQLiteTransaction trans = conn.BeginTransaction();

                                try
                                {
                                    mIsBatchUpdateDisplaySort = true;

                                    List<TreeListNode> List_NodesToCheckShow = new List<TreeListNode>();
                                    foreach (TreeListNode node in nodeTemp)
                                    {
                                        displaySort = displaySort + offset;
                                        // A copy inserts a new subtree under the target and
                                        // records the returned node; a move reparents the original
                                        // node and writes the target's RID and the new sort value
                                        // to the database.
                                        if (mIsCopy)
                                        {
                                            TreeListNode tmpNode = CopyNodeAndSubNode(conn, node, focusedNode, displaySort);
                                            List_NodesToCheckShow.Add(tmpNode);
                                        }
                                        else
                                        {
                                            tlFolder.MoveNode(node, focusedNode);
                                            List_NodesToCheckShow.Add(node);
                                            int rid = GetNodeRID(node);
                                            try
                                            {
                                                LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, rid, RID, displaySort);

                                                node[mString2] = displaySort;

                                            }
                                            catch (System.Data.SQLite.SQLiteException exsql)
                                            {
                                                ProcessSQLiteException(exsql, this.mDecsDocFileManager.DecsFullFileName);
                                                throw exsql;
                                            }
                                        }
                                        if (!node.Visible)
                                        {
                                            node.Visible = true;
                                        }
                                    }
                                    tmrDelayClearCache.Enabled = false;
                                    tmrDelayClearCache.Enabled = true;
                                    trans.Commit();
                                }
                                catch (Exception ex)
                                {
                                    // Same failure handling as in DragNodes: roll back, show the
                                    // error prompt, log the error and exit the application.
                                    trans.Rollback();
                                    DialogForm.ShowErrorPrompt("出现出错，需要关闭重新打开文档",this);
                                    Logger.WriteAppErrorLog(ex);
                                    Application.Exit();
                                }
                                finally
                                {
                                    mIsBatchUpdateDisplaySort = false;
                                    this.mDecsDocFileManager.EndTransaction();//结束掉
                                }
                                // After the commit the target is expanded, the clipboard list is
                                // emptied and Paste disabled, the change counter is incremented,
                                // and the target's children are renumbered in steps of 100.
                                if (focusedNode != null)
                                {
                                    focusedNode.Expanded = true;
                                }
                                nodeTemp.Clear();
                                EnabledPaste(false);
                                DBChangeCount++;
                                this.CheckNodeDisplaySort(focusedNode);
                            }
                            finally
                            {

                                mIsDataLoading = false;
                                tlFolder.EndUnboundLoad();
                                Cursor.Current = Cursors.Default;
                            }

                            // These steps run after the batch load has ended. After a cut the old
                            // parent's state icons are also rechecked, because it may have lost
                            // its last child; the target's icons are always rechecked.
                            ChangedNeedReCalcFormulas_FromNodeChanged();
                            if (!mIsCopy)
                            {
                                CheckChildrenNodeStateImageIndex(mCutOrCopySourceNodeParentNode);
                                mCutOrCopySourceNodeParentNode = null;
                            }


                            CheckChildrenNodeStateImageIndex(focusedNode);
                            this.RefreshFolder();
                        }
                    }
                }
            }
            else
            {
                PasteFromClip(IsPasteWithBrother);
            }
        }
        /// <summary>
        /// Counts the listed nodes plus all of their descendants. Two nodes, one having 3 children
        /// that each have 1 child, give 2 + 3 + 3 = 8.
        /// </summary>
        private int GetRowsCount(List<TreeListNode> copyTreeListNodes)
        {

            int count = copyTreeListNodes.Count;
            foreach (TreeListNode node in copyTreeListNodes)
            {
                if (node.HasChildren)
                {
                    count = count + GetRowsCount(node.Nodes);
                }
            }

            return count;
        }
        /// <summary>
        /// Same recursive count for a TreeListNodes collection, which the list overload uses for
        /// child levels.
        /// </summary>
        private int GetRowsCount(TreeListNodes copyTreeListNodes)
        {

            int count = copyTreeListNodes.Count;
            foreach (TreeListNode node in copyTreeListNodes)
            {

                if (node.HasChildren)
                {
                    count = count + GetRowsCount(node.Nodes);
                }
            }

            return count;
        }

        /// <summary>
        /// Reports false while the paste menu item has not been created.
        /// </summary>
        public bool IsEnabledPaste {
            get {
                return mnuPaste != null && mnuPaste.Enabled;
            }
        }

        /// <summary>
        /// The menu image and both paste items are updated only when the state changes, but the
        /// window viewer is notified on every call.
        /// </summary>
        private void EnabledPaste(bool isEnabled)
        {
            if (mnuPaste.Enabled != isEnabled)
            {
                Image img = isEnabled ? Properties.Resources.Paste : Properties.Resources.PasteDisabe;
                mnuPaste.Image = img;
                mnuPaste.Enabled = isEnabled;
                mnuPasteBrother.Enabled = isEnabled;
            }
            mUCWindowViewr.EnabledPaste(isEnabled);
        }
        #endregion
    }
}
