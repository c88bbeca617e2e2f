/*
 * Drives the folder tree `tlFolder` of a tree document. It loads rows from `tTreeDocument` into an
 * unbound tree and adds a synthetic "回收站" root node. It builds the context menus, opens the Topic
 * editor on a slow second click, and moves or copies nodes by drag-and-drop or by cut, copy and
 * paste. Drag-and-drop runs in three steps: DragOver decides the effect, DragDrop collects the
 * nodes into `mDragDropTreeListNodes`, and AfterDragNode hands them to `DragNodes` with the
 * focused node as target. `DragNodes` and `Paste` write ParentID and DisplaySort inside one SQLite
 * transaction. `CheckNodeDisplaySort` then renumbers the siblings if any sort values collide.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCDecsDocument : XtraUserControl
    {

        /// <summary>
        /// Records what was right-clicked, then fills the menu by hit type. A column header gets a
        /// short fixed menu and a cell gets the full node menu from `SetFolderMenu`. Any other hit
        /// type leaves `e.Allow` untouched. Exceptions are logged and not rethrown.
        /// </summary>
        private void tlFolder_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            try
            {
                TreeListHitInfo hi = tlFolder.CalcHitInfo(e.Point); //CalcHitInfo左上角为(0,0)
                // `SetFolderMenu` reads `PopupMenuHitTreeList` for its row count, so this must be
                // set before the switch below calls it.
                mTreeListHitInfo = hi;
                if (hi != null)
                {
                    PopupMenuHitTreeList = hi.Node;
                }
                else
                {
                    PopupMenuHitTreeList = null;
                }

                switch (hi.HitInfoType)
                {
                    case DevExpress.XtraTreeList.HitInfoType.Column:
                        {
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Clear();
                            mnuRowCount.Visible = true;
                            // The caption is one less than the row count of `mdtData`. For
                            // example, 11 rows give "10行".
                            mnuRowCount.Caption = (mdtData.Rows.Count - 1).ToString() + "行";
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuRowCount);

                           
                            mnuShowCellControl.Visible = true;
                            mnuShowCellControl.BeginGroup = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuShowCellControl);


                            mnuChangeColumnCaption.BeginGroup = true;
                            mnuChangeColumnCaption.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuChangeColumnCaption);

                            mnuShowTreeConfig.BeginGroup = true;
                            mnuShowTreeConfig.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuShowTreeConfig);

                            // Setting `Allow` lets the rebuilt menu be shown.
                            e.Allow = true;
                            break;
                        }
                    case DevExpress.XtraTreeList.HitInfoType.Cell:
                        {
                            SetFolderMenu(e.Menu, true);
                            e.Allow = true;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// A right click on empty space shows a menu built without the node items. A left click
        /// handles click-to-rename: a second click on the same focused node, 600 ms to 23 s after
        /// the previous one, opens the editor on the Topic column. `mLastFolderClick` and
        /// `mLastFocusedNode` carry this state between clicks.
        /// </summary>
        private void tlFolder_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    TreeListHitInfo hitInfo = tlFolder.CalcHitInfo(e.Location);
                    // Only empty space gets this menu here; a right click on a node is handled by
                    // `tlFolder_PopupMenuShowing`.
                    if (hitInfo.Node == null)
                    {
                        TreeListMenu TreeListMenu = new TreeListMenu(tlFolder);
                        SetFolderMenu(TreeListMenu, false);
                        TreeListMenu.Show(e.Location);
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    TreeListNode tln = tlFolder.FocusedNode;
                    if (tln != null)
                    {
                        TreeListHitInfo hitInfo = tlFolder.CalcHitInfo(e.Location);
                        if (hitInfo.Node != null && hitInfo.Node != tln)
                        {
                            // Clicking a node other than the focused one pushes the last click
                            // time back a day. The next click then falls far outside the window
                            // and cannot start an edit. `mLastFocusedNode` is left as it was.
                            mLastFolderClick = mLastFolderClick.AddDays(-1);
                            return;
                        }
                        bool IsResetTimer = false;
                        DateTime dtIsFolderSelectTime = DateTime.Now;

                        if (mLastFocusedNode != null && mLastFocusedNode == tln)
                        {
                            // After a one-day reset the difference is at least 86,400,000 ms, well
                            // past the 23,000 ms upper bound.
                            double timeMillisecond = Convert.ToInt32((dtIsFolderSelectTime - mLastFolderClick).TotalMilliseconds);
                            // Clicks closer than 600 ms, such as a double click, do not open the
                            // editor. For example, a second click 1,500 ms after the first, on the
                            // same node in the Topic column, opens it.
                            if (timeMillisecond >= 600 && timeMillisecond < 23000)
                            {
                                if (PopupMenuHitTreeList != null)
                                {
                                    PopupMenuHitTreeList = null;
                                }

                                TreeListColumn tlColumn = tlFolder.FocusedColumn;
                                if (tlColumn != null)
                                {
                                    if (tlFolder.FocusedColumn.FieldName == "Topic")
                                    {
                                        // The node tested by `IsGarbageNode` cannot be renamed,
                                        // and a click on it does not reset the timer.
                                        if (!IsGarbageNode(tln))
                                        {
                                            tlColumn.OptionsColumn.AllowEdit = true;
                                            tlFolder.ShowEditor();
                                            IsResetTimer = true;
                                        }
                                    }
                                    else
                                    {
                                        // A slow second click on any other column also resets the
                                        // timer, so a third click does not count as another second
                                        // click.
                                        IsResetTimer = true;
                                    }
                                }

                            }
                        }
                        // After an edit has opened or a non-Topic column was hit, the stored time
                        // is moved back a day so the window starts over. Otherwise this click
                        // becomes the reference for the next one.
                        if (IsResetTimer)
                        {
                            mLastFolderClick = dtIsFolderSelectTime.AddDays(-1);
                        }
                        else
                        {
                            mLastFolderClick = dtIsFolderSelectTime;
                        }
                        mLastFocusedNode = tln;
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Clears `menu` and refills it from the shared menu item fields in a fixed order. `isNode`
        /// adds the items that act on a node: insert, cut/copy/paste, delete, expand and collapse
        /// children, and move or change level. The same item objects are reused across menus, so
        /// `Visible`, `BeginGroup` and `Caption` are set again on every call. `BeginGroup` starts a
        /// separated group.
        /// </summary>
        private void SetFolderMenu(TreeListMenu menu, bool isNode)
        {
            DevExpress.Utils.Menu.DXMenuItemCollection dXMenuItemCollection = menu.Items;
            dXMenuItemCollection.Clear();
            mnuRowCount.Visible = true;
            // This is the default caption. When a node was hit, the block below replaces it with
            // that node's subtree size.
            mnuRowCount.Caption = (mdtData.Rows.Count - 1).ToString() + "行";
            dXMenuItemCollection.Add(mnuRowCount);

            mnuAddWithAfter.Visible = true;
            mnuAddWithAfter.BeginGroup = true;
            dXMenuItemCollection.Add(mnuAddWithAfter);
            if (isNode)
            {
                if (PopupMenuHitTreeList != null)
                {
                    List<TreeListNode> listTreeListNode = new List<TreeListNode>();
                    listTreeListNode.Add(PopupMenuHitTreeList);
                    // Counts the hit node plus all its descendants. A node with two children, one
                    // of which has three children, gives 1 + 2 + 3 = 6, shown as "6行".
                    mnuRowCount.Caption = GetRowsCount(listTreeListNode).ToString() + "行";
                }

                mnuAddWithBefore.Visible = true;
                dXMenuItemCollection.Add(mnuAddWithBefore);
                mnuAddSubNode.Visible = true;
                dXMenuItemCollection.Add(mnuAddSubNode);
                mnuCut.BeginGroup = true;
                mnuCut.Visible = true;
                dXMenuItemCollection.Add(mnuCut);
                mnuCopy.Visible = true;
                dXMenuItemCollection.Add(mnuCopy);
                mnuPaste.Visible = true;
                dXMenuItemCollection.Add(mnuPaste);
                mnuDeleteNode.BeginGroup = true;
                mnuDeleteNode.Visible = true;
                dXMenuItemCollection.Add(mnuDeleteNode);
                mnuClearGarbage.Visible = true;
                dXMenuItemCollection.Add(mnuClearGarbage);

                mnuShowSubNode.BeginGroup = true;
                mnuShowSubNode.Visible = true;
                dXMenuItemCollection.Add(mnuShowSubNode);
                mnuCloseSubNode.Visible = true;
                dXMenuItemCollection.Add(mnuCloseSubNode);
            }

            // The expand-all item opens a new group only when node items were added before it.
            mnuExplandAll.BeginGroup = isNode;
            mnuExplandAll.Visible = true;
            dXMenuItemCollection.Add(mnuExplandAll);
            mnuCloseAllExpland.BeginGroup = false;
            mnuCloseAllExpland.Visible = true;
            dXMenuItemCollection.Add(mnuCloseAllExpland);

            if (isNode)
            {
                mnuMoveUp.BeginGroup = true;
                mnuMoveUp.Visible = true;
                dXMenuItemCollection.Add(mnuMoveUp);
                mnuMoveDown.Visible = true;
                dXMenuItemCollection.Add(mnuMoveDown);
                mnuMoveUpToTop.Visible = true;
                dXMenuItemCollection.Add(mnuMoveUpToTop);
                mnuMoveDownToBottom.Visible = true;
                dXMenuItemCollection.Add(mnuMoveDownToBottom);

                mnuUpLevel.BeginGroup = true;
                mnuUpLevel.Visible = true;
                dXMenuItemCollection.Add(mnuUpLevel);
                mnuDownLevel.Visible = true;
                dXMenuItemCollection.Add(mnuDownLevel);
                mnuUpToRoot.Visible = true;
                dXMenuItemCollection.Add(mnuUpToRoot);
            }

            mnuShowCellControl.BeginGroup = true;
            mnuShowCellControl.Visible = true;
            dXMenuItemCollection.Add(mnuShowCellControl);
            mnuShowTreeConfig.BeginGroup = true;
            mnuShowTreeConfig.Visible = true;
            dXMenuItemCollection.Add(mnuShowTreeConfig);
        }
        
        /// <summary>
        /// Rebuilds the whole tree from the database. It clears the RID map, reads every row,
        /// appends the synthetic 回收站 row, and lets `DisplayNode` build the tree from the roots
        /// down. The `finally` block always calls `EndUnboundLoad` and clears `mIsDataLoading`,
        /// even when the query or the build fails.
        /// </summary>
        private void ReadData()
        {
            try
            {
                this.mTreeListNodesWithRID.Clear();
                // `DisplayNode` copies the first `ShowColumnsCount` fields by position, so this
                // column order must match the order of the tree's columns.
                DataTable dtFolder = LTAnalysisDAL.tTreeDocumentSelect(mDecsDocFileManager, mFolderType, "select RID,DisplaySort,Topic,DecisionStatus,DecisionStage,Judgement,ColA,ColB,ColC,ColD,ColE,ColF,ColG,ColH,ColI,ColJ,ColK,ColL,ColM,ColN,ColO,ColP,ColQ,ColR,ColS,ColT,ColU,ColV,ColW,ColX,ColY,ColZ,Memo255,CreateDate,ModifyDate,IsLockEdit,ParentID From tTreeDocument");
                DataRow newRow = dtFolder.NewRow();
                // RID and DisplaySort of `int.MaxValue` put this row last among the roots.
                // `DisplayNode` recognizes it by this RID, and `CheckNodeDisplaySort` skips this
                // sort value. ParentID 0 makes it a root.
                newRow["RID"] = int.MaxValue;
                newRow["DisplaySort"] = int.MaxValue;
                newRow["Topic"] = "回收站";
                newRow["ParentID"] = 0;
                newRow["DecisionStatus"] = 0;
                newRow["DecisionStage"] = 0;
                newRow["Judgement"] = 0;
                newRow["IsLockEdit"] = 0;
                dtFolder.Rows.Add(newRow);
                // The count includes the synthetic row.
                mNodesCount = dtFolder.Rows.Count;
                mIsDataLoading = true;
                this.tlFolder.BeginUnboundLoad();
                DisplayNode(dtFolder, 0, null);
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
            finally
            {
                mIsDataLoading = false;
                this.tlFolder.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Depth-first build. It selects the rows whose ParentID equals `parentNodeId`, ordered by
        /// DisplaySort, and appends each under `parentNode`. It sets the node's check state and
        /// state image, then recurses with the row's RID as the next parent. Rows whose ParentID
        /// chain does not lead to 0 are never shown. An exception is logged and ends the loop at
        /// that level, so the remaining siblings there are skipped.
        /// </summary>
        private void DisplayNode(DataTable dt, int parentNodeId, TreeListNode parentNode)
        {
            TreeListNode displayTreeListNode;
            int nodeRid;
            // For the first call `parentNodeId` is 0, giving the filter "ParentID=0", which
            // selects the roots.
            string filter = "ParentID=" + parentNodeId.ToString();
            string sort = "DisplaySort";
            DataRow[] dRows = dt.Select(filter, sort);
            try
            {
                foreach (DataRow dr in dRows)
                {
                    nodeRid = Convert.ToInt32(dr["RID"]);
                    // Node values are the first `ShowColumnsCount` columns of the row, by
                    // position, not by name.
                    object[] nodeData = new object[ShowColumnsCount];
                    for (int i = 0; i < ShowColumnsCount; i++)
                    {
                        nodeData[i] = dr[i];
                    }
                    //先添加所有节点
                    displayTreeListNode = AppendNode(nodeRid, parentNode, nodeData);
                    // Only an IsLockEdit value of 1 checks the node; any other value leaves it
                    // unchecked.
                    displayTreeListNode.CheckState = Convert.ToInt32(dr["IsLockEdit"]) == 1 ? CheckState.Checked : CheckState.Unchecked;
                    string title = dr["Topic"].ToString();
                    AddRow(nodeRid, displayTreeListNode, title);


                    int decisionStatus = Convert.ToInt32(dr["DecisionStatus"]);
                    int decisionStage = Convert.ToInt32(dr["DecisionStage"]);
                    int judgement = Convert.ToInt32(dr["Judgement"]);
                    string iconKey = "";
                    // The default state image is 2. Roots other than the 回收站 row keep it, because
                    // no icon key is looked up for them.
                    int stateIndex = 2;
                    if (parentNodeId == 0)
                    {
                        if (nodeRid == int.MaxValue)
                        {
                            //回收站
                            iconKey = "garbage";
                            // Kept in `mGarbageNode` so the 回收站 node can be reached later without
                            // searching.
                            mGarbageNode = displayTreeListNode;
                        }
                    }
                    else
                    {
                        // Only child nodes get an icon from their DecisionStage.
                        iconKey = GetIconKey(decisionStatus, decisionStage);
                    }
                    if (iconKey != "")
                    {
                        stateIndex = GetStateImageIndex(iconKey);
                    }
                    displayTreeListNode.StateImageIndex = stateIndex;

                    //再添加下级内容
                    DisplayNode(dt, nodeRid, displayTreeListNode);
                    // A parent still on a default image of 2 or lower switches to image 0. For
                    // example, a root with children goes from 2 to 0, while a node with a stage
                    // icon above 2 keeps it.
                    if (displayTreeListNode.HasChildren && displayTreeListNode.StateImageIndex <= 2)
                    {
                        displayTreeListNode.StateImageIndex = 0;
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Only `decisionStage` affects the key. Stage 3 gives "T13", and stages 1 to 5 map to
        /// "T11" to "T15". Stage 0, negative values or 6 and above give an empty key, which leaves
        /// the caller's default state image.
        /// </summary>
        private string GetIconKey(int decisionStatus, int decisionStage)
        {
            string iconKey = "";

            if (decisionStage > 0 && decisionStage <= 5)
            {
                iconKey = "T1" + decisionStage.ToString();
            }
            return iconKey;
        }


        /// <summary>
        /// Public wrapper that reorders the arguments to (RID, data, parent) and forwards them to
        /// the other `AppendNode` overload.
        /// </summary>
        public TreeListNode AppendNode(int RID, TreeListNode parentNode, object nodeData)
        {
            return this.AppendNode(RID, nodeData, parentNode);
        }


        private void tlFolder_DragEnter(object sender, DragEventArgs e)
        {
        }
        /// <summary>
        /// Refuses any drop onto the 回收站 node and any drag of it. The Ctrl check switches the
        /// effect to Copy. In every other case `e.Effect` stays as the tree set it.
        /// </summary>
        private void tlFolder_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // `e.X` and `e.Y` are screen coordinates, so they are converted before
                // hit-testing.
                Point p = this.tlFolder.PointToClient(new Point(e.X, e.Y));
                TreeListHitInfo hitInfo = tlFolder.CalcHitInfo(p);
                TreeListNode tln = hitInfo.Node;
                if (this.IsGarbageNode(tln))
                {
                    //不允许放到回收站
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    TreeListNode dragTln = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
                    if (this.IsGarbageNode(dragTln))
                    {
                        //回收桩不允许拖拉
                        e.Effect = DragDropEffects.None;
                    }
                    else if ((e.KeyState & 8) == 8)
                    {
                        //拖动时按住ctrl，执行“拷贝”操作
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Runs before the tree performs its own drop. It remembers the dragged node, its parent
        /// and its index, and decides whether this is a copy. It then collects the nodes to move
        /// into `mDragDropTreeListNodes`, which `tlFolder_AfterDragNode` reads. Exceptions are
        /// logged only.
        /// </summary>
        private void tlFolder_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                this.mGragSourceNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
                mGragSourceNodeParentNode = mGragSourceNode.ParentNode;
                mGragSourceNodeIndex = tlFolder.GetNodeIndex(mGragSourceNode);
                Point p = this.tlFolder.PointToClient(new Point(e.X, e.Y));
                TreeListHitInfo hitInfo = tlFolder.CalcHitInfo(p);
                TreeListNode tlnTarget = hitInfo.Node;

                // A copy needs both the Ctrl key (KeyState bit 8) and a source that allows Copy.
                mIsGragDropWithCopy = (e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy;
                bool isIncludePasteNode = true;
                // Copying onto a node that has the same parent as the source, or where both are
                // roots, is cancelled. When this happens `mDragDropTreeListNodes` keeps its
                // earlier contents.
                if (this.mIsGragDropWithCopy && tlnTarget != null)
                {
                    if (mGragSourceNodeParentNode != null && tlnTarget.ParentNode != null)
                    {
                        if (mGragSourceNodeParentNode == tlnTarget.ParentNode)
                        {
                            e.Effect = DragDropEffects.None;
                            isIncludePasteNode = false;
                        }
                    }
                    else if (mGragSourceNodeParentNode == null && tlnTarget.ParentNode == null)
                    {
                        e.Effect = DragDropEffects.None;
                        isIncludePasteNode = false;
                    }
                }

                List<TreeListNode> selectedNodes = this.mDragDropTreeListNodes;
                if (isIncludePasteNode)
                {
                    selectedNodes.Clear();
                    // Takes the 回收站 node out of the live selection first; the loop below also
                    // filters it as a second guard.
                    RemoveGarbage(tlFolder.Selection);
                    TreeListNode focusedNode = tlFolder.FocusedNode;
                    foreach (TreeListNode tlnTemp in tlFolder.Selection)
                    {
                        if (!IsGarbageNode(tlnTemp))
                        {
                            selectedNodes.Add(tlnTemp);
                        }
                    }
                    bool isIncludeFocus = false;
                    foreach (TreeListNode tlnTemp in selectedNodes)
                    {
                        if (tlnTemp == focusedNode)
                        {
                            isIncludeFocus = true;
                            break;
                        }
                    }
                    // The focused node is always included unless it is the 回收站 node. For example,
                    // dragging one unselected focused row still yields a one-node list.
                    if (!isIncludeFocus && !this.IsGarbageNode(tlFolder.FocusedNode))
                    {
                        selectedNodes.Add(tlFolder.FocusedNode);
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Runs after the tree has placed the dragged node. The focused node then sits at the drop
        /// position and becomes the target for `DragNodes`. Nothing happens if it is the 回收站 node.
        /// The selection is cleared afterwards even when no nodes were collected.
        /// </summary>
        private void tlFolder_AfterDragNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                TreeListNode tlnFocused = this.tlFolder.FocusedNode;
                if (this.IsGarbageNode(tlnFocused))
                {
                    return;
                }
                if (mDragDropTreeListNodes.Count > 0)
                {
                    this.DragNodes(mDragDropTreeListNodes, tlnFocused, this.mIsGragDropWithCopy);
                }
                tlFolder.Selection.Clear();
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Puts `sourceNodes` next to `targetNode` under the target's parent and writes the result
        /// to the database. `isCopy` copies each node with its subtree through
        /// `CopyNodeAndSubNode`; otherwise each node is moved and its ParentID and DisplaySort are
        /// updated. Both early returns still reach `EndUnboundLoad` through the outer `finally`.
        /// </summary>
        private void DragNodes(List<TreeListNode> sourceNodes, TreeListNode targetNode, bool isCopy)
        {
            try
            {
                tlFolder.BeginUnboundLoad();
                if (sourceNodes.Count > 1)
                {
                    // Sorting by DisplaySort keeps the nodes in their original relative order at
                    // the new place.
                    SortTreeListNodesByDisplaySort(sourceNodes);
                }
                TreeListNode newParentNode = targetNode.ParentNode;
                if (IsGarbageNode(targetNode))
                {
                    return;
                }
                if (IsGarbageNode(newParentNode))
                {
                    return;
                }
                // The previous node and the parent are read before the target may be removed
                // below, while its position is still known.
                TreeListNode prevNode = targetNode.PrevNode;
                int parentRid = 0;
                int prevNodeDisplaySort = 0;
                if (isCopy)
                {
                    // In copy mode the focused node is removed through `tlFolder.Nodes` before the
                    // copies are inserted.
                    tlFolder.Nodes.Remove(targetNode);
                }
                parentRid = GetNodeRID(newParentNode);
                if (prevNode != null)
                {
                    prevNodeDisplaySort = GetNodeDisplaySortValue(prevNode);
                }
                // Gap size is ten per node plus ten, with a minimum of 120. For example, three
                // nodes give 40, raised to 120.
                int displaySort = sourceNodes.Count * 10 + 10;
                if (displaySort < 120)
                {
                    displaySort = 120;
                }
                // Called with the parent RID, the value just after the previous node's
                // DisplaySort, and the gap. This happens before the transaction opens.
                this.AddNextNodedisplaySort(parentRid, prevNodeDisplaySort + 1, displaySort);
                //开启事务后，再对树节点DisplaySort属性赋值
                mDecsDocFileManager.BeginTransaction(600000);
                SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // Continuing the example with the previous sort at 50: the base becomes 170,
                    // and the loop assigns 180, 190 and 200.
                    prevNodeDisplaySort += displaySort;
                    this.mIsBatchUpdateDisplaySort = true;
                    foreach (TreeListNode tlnNew in sourceNodes)
                    {
                        prevNodeDisplaySort += 10;
                        if (isCopy)
                        {
                            prevNode = CopyNodeAndSubNode(conn, tlnNew, newParentNode, prevNodeDisplaySort);
                        }
                        else
                        {
                            tlFolder.MoveNode(tlnNew, newParentNode);
                            int nodeRid = GetNodeRID(tlnNew);
                            try
                            {
                                // The database row and the node's DisplaySort cell get the same
                                // value, so the tree and the table stay in step.
                                LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, nodeRid, parentRid, prevNodeDisplaySort);
                                tlnNew["DisplaySort"] = prevNodeDisplaySort;
                            }
                            catch (SQLiteException se)
                            {
                                throw se;
                            }
                            prevNode = tlnNew;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ee)
                {
                    tran.Rollback();
                    DialogForm.ShowErrorPrompt("出现出错，需要关闭重新打开文档", this);
                    Logger.WriteAppErrorLog(ee);
                    //因为是事务操作，出错需要关闭文档重新显示
                    Application.Exit();
                }
                finally
                {
                    // The batch flag and the file manager transaction are released whether the
                    // commit succeeded or not.
                    this.mIsBatchUpdateDisplaySort = false;
                    mDecsDocFileManager.EndTransaction();
                }
                // Renumbers the new siblings if the inserted values collided. It also refreshes
                // the state images under the parent that `tlFolder_SelectionChanged` recorded,
                // then clears that parent.
                CheckNodeDisplaySort(newParentNode);
                CheckChildrenNodeStateImageIndex(mSelectedSourceNodeParentNode);
                mSelectedSourceNodeParentNode = null;
                // Each finished drag counts as one change to the document.
                this.DBChangeCount++;
                this.ReSort();
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
            finally
            {
                tlFolder.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Snapshots the children into a list before checking them. A null parent, meaning the root
        /// level, is not checked at all.
        /// </summary>
        private void CheckNodeDisplaySort(TreeListNode parentNode)
        {
            if (parentNode == null)
            {
                return;
            }
            List<TreeListNode> nodes = new List<TreeListNode>();
            foreach (TreeListNode tlnTemp in parentNode.Nodes)
            {
                nodes.Add(tlnTemp);
            }
            CheckNodeDisplaySort(nodes);
        }

        /// <summary>
        /// Detects any repeated DisplaySort among the given siblings, ignoring `int.MaxValue`. When
        /// a repeat is found, every sibling except the 回收站 node is renumbered in list order inside
        /// one transaction. Numbering starts at 20 and steps by 10, so 20, 30, 30 becomes 20, 30,
        /// 40. A failure here is rolled back and logged, and unlike `DragNodes` the application
        /// keeps running.
        /// </summary>
        private void CheckNodeDisplaySort(List<TreeListNode> parentNodeNodes)
        {
            List<int> listDisplaySort = new List<int>();
            bool isExists = false;
            int displaySort = 0;
            if (parentNodeNodes.Count > 0)
            {
                foreach (TreeListNode tlnTemp in parentNodeNodes)
                {
                    displaySort = GetNodeDisplaySortValue(tlnTemp);
                    if (displaySort < int.MaxValue)
                    {
                        if (!listDisplaySort.Exists(value => value == displaySort))
                        {
                            listDisplaySort.Add(displaySort);
                        }
                        else
                        {
                            isExists = true;
                            // One repeat is enough to renumber the whole list, so the scan stops
                            // at the first one.
                            break;
                        }
                    }
                }
                if (isExists)
                {
                    this.ReSort();
                    displaySort = 10;
                    this.mIsBatchUpdateDisplaySort = true;
                    mDecsDocFileManager.BeginTransaction(60000);
                    SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                    SQLiteTransaction tran = conn.BeginTransaction();
                    try
                    {
                        foreach (TreeListNode tlnTemp in parentNodeNodes)
                        {
                            if (!IsGarbageNode(tlnTemp))
                            {
                                int nodeRid = GetNodeRID(tlnTemp);
                                displaySort += 10;
                                LTAnalysisDAL.tTreeDocumentUpdateDisplaySortWithRID(conn, nodeRid, displaySort);
                                tlnTemp["DisplaySort"] = displaySort;
                            }
                        }
                        tran.Commit();
                    }
                    catch (Exception ee)
                    {
                        tran.Rollback();
                        Logger.WriteAppErrorLog(ee);
                    }
                    finally
                    {
                        this.mIsBatchUpdateDisplaySort = false;
                        mDecsDocFileManager.EndTransaction();
                    }
                    this.ReSort();
                }
            }
        }

        /// <summary>
        /// Sorts the list in place in ascending DisplaySort order. `List.Sort` is not stable, so
        /// nodes with equal values may come out in either order.
        /// </summary>
        private void SortTreeListNodesByDisplaySort(List<TreeListNode> NeedSortTreeListNodes)
        {
            NeedSortTreeListNodes.Sort((info1, info2) =>
            {
                int result;
                int info1DisplaySort = GetNodeDisplaySortValue(info1);
                int info2DisplaySort = GetNodeDisplaySortValue(info2);
                result = info1DisplaySort.CompareTo(info2DisplaySort);
                return result;
            });
        }

        /// <summary>
        /// Removes at most one node, the first one `IsGarbageNode` accepts. The removal happens
        /// after the loop, so the selection is never changed while it is being enumerated.
        /// </summary>
        private void RemoveGarbage(TreeListMultiSelection selection)
        {
            TreeListNode garbageNode = null;
            foreach (TreeListNode tlnTemp in selection)
            {
                if (this.IsGarbageNode(tlnTemp))
                {
                    garbageNode = tlnTemp;
                    break;
                }
            }
            if (garbageNode != null)
            {
                selection.Remove(garbageNode);
            }
        }

        /// <summary>
        /// Keeps the selection usable for move and copy. It drops the 回收站 node, and remembers the
        /// node and its parent when exactly one node is selected. It then removes every selected
        /// node whose parent differs from that remembered node's parent. The parent is stored in
        /// `mSelectedSourceNodeParentNode`, which `DragNodes` and `CopyNodes` read later. When the
        /// remembered node is a root, no filtering takes place.
        /// </summary>
        private void tlFolder_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.RemoveGarbage(this.tlFolder.Selection);

                TreeListMultiSelection selectedNodes = tlFolder.Selection;
                int selectedCount = selectedNodes.Count;

                if (selectedCount == 1)
                {
                    // `firstSelectedNode` is a field, so later multi-selections are filtered
                    // against the node that was selected alone most recently.
                    firstSelectedNode = selectedNodes[0];
                    this.mSelectedSourceNodeParentNode = firstSelectedNode.ParentNode;
                }
                TreeListNode parentNode = firstSelectedNode?.ParentNode;
                if (parentNode != null)
                {
                    // The nodes to drop are collected first and removed in a second loop, so the
                    // selection is not changed while it is enumerated.
                    List<TreeListNode> listNode = new List<TreeListNode>();
                    foreach (TreeListNode tlnTemp in selectedNodes)
                    {
                        if (tlnTemp.ParentNode != parentNode)
                        {
                            listNode.Add(tlnTemp);
                        }
                    }
                    foreach (TreeListNode tlnTemp in listNode)
                    {
                        selectedNodes.Remove(tlnTemp);
                    }
                }

                selectedCount = selectedNodes.Count;
                selectedNodes = tlFolder.Selection;
                // Each remaining selected node is redrawn.
                foreach (TreeListNode tlnTemp in selectedNodes)
                {
                    this.tlFolder.RefreshNode(tlnTemp);
                }
            }
            catch (Exception ee)
            {
                Logger.WriteAppErrorLog(ee);
            }
        }

        /// <summary>
        /// Snapshots the current selection, without the 回收站 node, into `mCopyTreeListNodes` and
        /// passes it to `CopyToClip`. With nothing selected it shows a prompt and paste is
        /// disabled. On success it enables paste and remembers the source parent, which `Paste`
        /// uses to refresh icons after a cut.
        /// </summary>
        private void CopyNodes()
        {
            mCopyTreeListNodes.Clear();
            this.RemoveGarbage(this.tlFolder.Selection);
            if (tlFolder.Selection.Count > 0)
            {
                foreach (TreeListNode selectedNode in tlFolder.Selection)
                {
                    this.mCopyTreeListNodes.Add(selectedNode);
                }
                CopyToClip(this.mCopyTreeListNodes);
            }
            else
            {
                DialogForm.ShowPrompt("请选择行后重试。", this);
            }

            if (mCopyTreeListNodes.Count > 0)
            {
                this.EnabledPaste(true);
                this.mCutOrCopySourceNodeParentNode = mSelectedSourceNodeParentNode;
            }
            else
            {
                this.EnabledPaste(false);
            }
        }

        /// <summary>
        /// Pastes the remembered nodes as the last children of the focused node. `mIsCopy` copies
        /// each subtree, otherwise the node is moved. The checks require that all nodes share one
        /// parent, that the target is neither the 回收站 node, one of the nodes nor a descendant of
        /// them, and that the target has a positive RID. Large pastes need confirmation. When no
        /// nodes are remembered, `PasteFromClip` is used instead.
        /// </summary>
        private void Paste()
        {
            // This is the same list object as `mCopyTreeListNodes`, so clearing it below also
            // empties the remembered nodes.
            List<TreeListNode> mockTreeListNodes = mCopyTreeListNodes;

            if (mCopyTreeListNodes.Count > 0)
            {
                bool isOk = true;
                if (mockTreeListNodes.Count > 1)
                {
                    //检查是否来自同一父节点
                    TreeListNode parentNode = null;
                    // The first node's parent is the reference for the rest; null means they must
                    // all be roots.
                    TreeListNode prevParentNode = mockTreeListNodes[0].ParentNode;
                    if (mockTreeListNodes[0].ParentNode != null)
                    {
                        parentNode = prevParentNode;
                    }
                    foreach (TreeListNode tlnTemp in mockTreeListNodes)
                    {
                        prevParentNode = tlnTemp.ParentNode;
                        if (prevParentNode != null)
                        {
                            if (prevParentNode == parentNode)
                            {
                                continue;
                            }
                            else
                            {
                                isOk = false;
                                break;
                            }
                        }
                        else
                        {
                            if (parentNode != null)
                            {
                                isOk = false;
                                break;
                            }
                        }
                    }
                    if (!isOk)
                    {
                        DialogForm.ShowPrompt("剪切或复制的行发生了变化。请重新剪切或复制后重试。", this);
                        // A changed structure discards the remembered nodes, so the user has to
                        // cut or copy again.
                        mockTreeListNodes.Clear();
                        return;
                    }
                }

                if (isOk)
                {
                    SortTreeListNodesByDisplaySort(mockTreeListNodes);
                    TreeListNode parentNode = this.tlFolder.FocusedNode;
                    if (parentNode == null)
                    {
                        return;
                    }
                    if (IsGarbageNode(parentNode))
                    {
                        return;
                    }
                    //检查是否选中的节点包含在剪切板中
                    foreach (TreeListNode tlnTemp in mockTreeListNodes)
                    {
                        if (tlnTemp == parentNode)
                        {
                            isOk = false;
                            DialogForm.ShowPrompt("当前选中的行包含在要剪贴板的行中，无法完成操作。请重新选其它行后重试。", this);
                            break;
                        }
                    }
                    //检查是不是子节点
                    if (CheckSubNode(parentNode, mockTreeListNodes))
                    {
                        isOk = false;
                        DialogForm.ShowPrompt("当前选中的行是剪贴板中的行的子行，无法完成剪贴操作。请重新选其它行后重试。", this);
                    }
                    int parentRID = GetNodeRID(parentNode);
                    if (parentRID <= 0)
                    {
                        return;
                    }
                    if (isOk)
                    {
                        try
                        {
                            bool isOkCopy = false;
                            // Counts the remembered nodes plus all their descendants. More than
                            // 2500 is refused, 101 to 500 asks once, and more than 500 asks twice.
                            // 100 or fewer goes ahead without asking.
                            int rowCount = GetRowsCount(mockTreeListNodes);
                            if (rowCount > 2500)
                            {
                                DialogForm.ShowPrompt("不能复制或剪切超过2500行的数据", this);
                                return;
                            }
                            else
                            {
                                if (rowCount > 100)
                                {
                                    if (DialogForm.Confirm("要复制或剪切的行数：" + rowCount.ToString() + "，\r\n需要较长的时间，确定要继续吗？ ", this))
                                    {
                                        if (rowCount > 500)
                                        {
                                            if (DialogForm.Confirm("要复制或剪切的行数：" + rowCount.ToString() + "，\r\n需要很长的时间，确定要继续吗？ ", this))
                                            {
                                                isOkCopy = true;
                                            }
                                        }
                                        else
                                        {
                                            isOkCopy = true;
                                        }
                                    }
                                }
                                else
                                {
                                    isOkCopy = true;
                                }
                            }                            
                            if (!isOkCopy)
                            {
                                return;
                            }
                            this.mIsDataLoading = true;
                            Cursor.Current = Cursors.WaitCursor;
                            this.tlFolder.BeginUnboundLoad();
                            TreeListNode lastChildNode = null;
                            int newDisplaySortValue;
                            // The step between pasted nodes is ten times the target's child count,
                            // with a minimum of 60. For example, 8 existing children give a step
                            // of 80, and no children keep 60.
                            int displaySort = 60;
                            if (parentNode.HasChildren)
                            {
                                lastChildNode = parentNode.Nodes[parentNode.Nodes.Count - 1];
                                displaySort = parentNode.Nodes.Count * 10;
                                if (displaySort < 60)
                                {
                                    displaySort = 60;
                                }
                            }
                            // The starting value comes from `GetDisplaySort` for the parent RID
                            // and the current last child. Each pasted node then adds one step,
                            // giving base + 80, base + 160, and so on.
                            newDisplaySortValue = GetDisplaySort(parentRID, lastChildNode);
                            mDecsDocFileManager.BeginTransaction(600000);
                            SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
                            SQLiteTransaction tran = conn.BeginTransaction();
                            try
                            {
                                this.mIsBatchUpdateDisplaySort = true;
                                foreach (TreeListNode tlnCopy in mockTreeListNodes)
                                {
                                    newDisplaySortValue += displaySort;
                                    if (this.mIsCopy)
                                    {
                                        this.CopyNodeAndSubNode(conn, tlnCopy, parentNode, newDisplaySortValue);
                                    }
                                    else
                                    {
                                        tlFolder.MoveNode(tlnCopy, parentNode);
                                        int nodeRid = GetNodeRID(tlnCopy);
                                        try
                                        {
                                            LTAnalysisDAL.tTreeDocumentUpdateParentIDAndDisplaySortWithRID(conn, nodeRid, parentRID, newDisplaySortValue);
                                            tlnCopy["DisplaySort"] = newDisplaySortValue;
                                        }
                                        catch (SQLiteException se)
                                        {
                                            throw se;
                                        }
                                    }
                                    // Pasted nodes that were hidden are made visible at their new
                                    // place.
                                    if (!tlnCopy.Visible)
                                    {
                                        tlnCopy.Visible = true;
                                    }
                                }
                                tran.Commit();
                            }
                            catch (Exception ee)
                            {
                                tran.Rollback();
                                DialogForm.ShowErrorPrompt("出现出错，需要关闭重新打开文档", this);
                                Logger.WriteAppErrorLog(ee);
                                Application.Exit();
                            }
                            finally
                            {
                                this.mIsBatchUpdateDisplaySort = false;
                                mDecsDocFileManager.EndTransaction();
                            }
                            parentNode.Expanded = true;

                            // Clears the shared list and disables paste, so each cut or copy can
                            // be pasted only once.
                            mockTreeListNodes.Clear();
                            EnabledPaste(false);
                            this.DBChangeCount++;
                            this.ReSort();
                        }
                        finally
                        {
                            this.mIsDataLoading = false;
                            this.tlFolder.EndUnboundLoad();
                            Cursor.Current = Cursors.Default;
                        }
                        // Runs after `EndUnboundLoad`, on the target's children. After a cut, the
                        // old parent's icons are refreshed as well as the new parent's.
                        CheckNodeDisplaySort(parentNode);
                        if (!this.mIsCopy)
                        {
                            CheckChildrenNodeStateImageIndex(mCutOrCopySourceNodeParentNode);
                            this.mCutOrCopySourceNodeParentNode = null;
                        }
                        CheckChildrenNodeStateImageIndex(parentNode);
                    }
                }
            }
            else
            {
                PasteFromClip();
            }
        }

        /// <summary>
        /// Returns the total number of nodes in the list plus all their descendants, recursing
        /// through each node's children. For example, two nodes where one has three children, one
        /// of which has one child, give 2 + 3 + 1 = 6.
        /// </summary>
        private int GetRowsCount(List<TreeListNode> copyTreeListNodes)
        {
            int rowCount = copyTreeListNodes.Count;
            foreach (TreeListNode tlnTemp in copyTreeListNodes)
            {
                if (tlnTemp.HasChildren)
                {
                    rowCount += GetRowsCount(tlnTemp.Nodes);
                }

            }
            return rowCount;
        }
        /// <summary>
        /// Same count for a `TreeListNodes` collection, which the recursion passes down at each
        /// level.
        /// </summary>
        private int GetRowsCount(TreeListNodes copyTreeListNodes)
        {
            int rowCount = copyTreeListNodes.Count;
            foreach (TreeListNode tlnTemp in copyTreeListNodes)
            {
                if (tlnTemp.HasChildren)
                {
                    rowCount += GetRowsCount(tlnTemp.Nodes);
                }

            }
            return rowCount;
        }

        /// <summary>
        /// Paste availability follows the Paste menu item's `Enabled` state, and is false while
        /// that item does not exist.
        /// </summary>
        internal bool IsEnabledPaste
        {
            get
            {
                if (mnuPaste != null)
                {
                    return mnuPaste.Enabled;
                }
                else
                {
                    return false;
                }
            }
        }

    }
}
