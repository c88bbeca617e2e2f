/*
 * Runs the edit commands and tree events of the document tree tlFolder. The add, delete, move,
 * level, cut, copy and paste handlers each call ResetPopupMenuHitTreeList, hand off to a private
 * routine, and log any exception instead of letting it reach the UI. Nodes are found by RID
 * through mTreeListNodesWithRID and reported to listeners as an RID plus a topic path of up to
 * three levels. Column moves and resizes are saved through LTAnalysisDAL, and row filtering, check
 * boxes and temporary highlights are switched on the live tree. Cell input editors are picked
 * through a dialog and shown as a reusable floating form or a modal form, each tied to a
 * single-letter column.
 */
namespace Solrerex.MyType.TreeExcel
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Solrerex.Data.QUAVABEX.LTAnalysis;
    using Solrerex.EvneVan.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Windows.Forms;

    public partial class UCDecsDocument : XtraUserControl
    {
        private void DoOnURLChanged(TreeListNode TreeListNode1)
        {
            // Only PURL and ChatGPT documents react, and only while Ctrl or Shift is held, so a
            // plain click on the node does nothing here.
            if ((this.mDocumentType == DocumentTypeEnum.PURL) || (this.mDocumentType == DocumentTypeEnum.ChatGPT))
            {
                if (((Control.ModifierKeys & Keys.Control) == Keys.Control) || ((Control.ModifierKeys & Keys.Shift) == Keys.Shift))
                {
                    // PURL documents open the node's own URL, while ChatGPT documents take the
                    // text from the GgoToURL_1 column and pass it on through OnURLChanged.
                    if (this.mDocumentType == DocumentTypeEnum.PURL)
                    {
                        this.GgoToURL(TreeListNode1);
                    }
                    else
                    {
                        string txtValue = GetColumnValue(TreeListNode1, GgoToURL_1).Trim();
                        // After trimming, a blank cell means there is nothing to send, so the
                        // method returns without raising OnURLChanged or moving focus.
                        if (txtValue == "")
                        {
                            return;
                        }
                        this.OnURLChanged(txtValue, false, "");
                        // Focus goes back to tlFolder only after OnURLChanged returns and a 300 ms
                        // pause has passed.
                        System.Threading.Thread.Sleep(300);
                        this.tlFolder.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Raises the RID-changed notification again for the focused node so listeners can reload
        /// its memo. With no focused node, nothing is raised.
        /// </summary>
        public void ShowRowMemo()
        {
            if (this.tlFolder.FocusedNode != null)
            {
                this.DoNodeRIDChangeed(this.tlFolder.FocusedNode);
            }
        }

        private void DoNodeRIDChangeed(TreeListNode node)
        {
            // With no subscriber, the method skips the RID lookup and the topic-path work
            // entirely.
            if (this.onNodeRIDChangeed != null)
            {
                int nodeRID = this.GetNodeRID(node);
                string topicWithNear3 = GetTopicWithNear3(node);
                this.onNodeRIDChangeed(nodeRID, topicWithNear3, node);
            }
        }

        private void DoNodeTopicChangeed(TreeListNode node)
        {
            if (this.onNodeTopicChangeed != null)
            {
                int rID = this.GetNodeRID(node);
                // The Topic value read here is the one the node holds when this runs, and it is
                // passed to listeners as the old text.
                string oldText = GetColumnValue(node, "Topic");
                string topicWithNear3 = GetTopicWithNear3(node);
                this.onNodeTopicChangeed(rID, topicWithNear3, node, oldText);
            }
        }

        /// <summary>
        /// Returns "" when the node is null or the cell holds null, so callers never get null. Any
        /// other value comes back as its ToString text.
        /// </summary>
        public static string GetColumnValue(TreeListNode treeListNode, string ColumnName)
        {
            string columnValue = "";
            if ((treeListNode != null) && (treeListNode[ColumnName] != null))
            {
                columnValue = treeListNode[ColumnName].ToString();
            }
            return columnValue;
        }

        private string GetRowColValue(int RID, string FieldName)
        {
            // An unknown RID gives "" rather than an exception. For a known RID, the named field
            // of the mapped node is read.
            if (this.mTreeListNodesWithRID.ContainsKey(RID))
            {
                return this.mTreeListNodesWithRID[RID][FieldName].ToString();
            }
            return "";
        }

        public TreeListNode GetNodeByRID(int RID)
        {
            // Returns null for an RID that mTreeListNodesWithRID does not hold, so callers must
            // check the result.
            if (this.mTreeListNodesWithRID.ContainsKey(RID))
            {
                return this.mTreeListNodesWithRID[RID];
            }
            return null;
        }

        public void MakeNodeVisible(TreeListNode TreeListNode1)
        {
            // Selects and scrolls to the node, then clears focus so the node stands out by
            // selection and by its Judgement value instead of by focus.
            try
            {
                // mIsMakeNodeVisibleing stays true while the tree is changed and is reset in
                // finally, even if a step throws.
                this.mIsMakeNodeVisibleing = true;
                this.tlFolder.ClearSelection();
                this.tlFolder.SelectNode(TreeListNode1);
                this.tlFolder.MakeNodeVisible(TreeListNode1);
                this.tlFolder.FocusedNode = null;
                int color = GetRowColor(TreeListNode1);
                // Only the first value recorded for a node is kept. A second highlight before
                // DelayRestoreColor runs would otherwise store 3 and lose the value to restore.
                if (!this.mNodeOldColor.ContainsKey(TreeListNode1))
                {
                    this.mNodeOldColor.Add(TreeListNode1, color);
                }
                // Judgement 3 is the highlight value, and DelayRestoreColor later replaces it with
                // the recorded value.
                TreeListNode1.SetValue("Judgement", 3);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.mIsMakeNodeVisibleing = false;
            }
        }

        public void DelayRestoreColor()
        {
            // Writes each recorded value back into the node's Judgement and then empties the map,
            // so later MakeNodeVisible calls record fresh values.
            Dictionary<TreeListNode, int> nodeOldColor = this.mNodeOldColor;
            foreach (KeyValuePair<TreeListNode, int> pair in nodeOldColor)
            {
                pair.Key.SetValue("Judgement", pair.Value);
            }
            nodeOldColor.Clear();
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

        public void cmdAddNewNode_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.AddNewNode();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void AddNewNode()
        {
            // AddNode's two flags select the variant: (false,false) here, (true,false) for
            // AddNewNodeBefore and (true,true) for AddNewSubNode.
            this.AddNode(false, false);
        }

        private void AddNewNodeBefore()
        {
            this.AddNode(true, false);
        }

        public void cmdAddNewSubNode_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.AddNewSubNode();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void AddNewSubNode()
        {
            this.AddNode(true, true);
        }

        public void cmdDeleteNode_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                // Delete routes the node through DeleteNodeToGarbage, so it goes to the garbage
                // branch rather than being removed outright.
                this.DeleteNodeToGarbage();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        public void cmdMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.DoMoveUp();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void DoMoveUp()
        {
            // Up and down moves share UpDownNode, and the first argument selects the direction:
            // true moves up, false moves down.
            this.UpDownNode(true, false);
        }

        public void cmdMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.DoMoveDown();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void DoMoveDown()
        {
            this.UpDownNode(false, false);
        }

        public void cmdUpLevel_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.UpLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        public void cmdDownLevel_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.DownLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        public void cmdCut_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.DoCut();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void DoCut()
        {
            // mIsCopy is set before CopyNodes runs, so one routine serves both commands: DoCut
            // leaves it false and DoCopy sets it true.
            this.mIsCopy = false;
            this.CopyNodes();
        }

        public void cmdCopy_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetPopupMenuHitTreeList();
                this.DoCopy();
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
                bool Checked = ((CheckEdit)sender).Checked;
                // The value is read back from the config right after it is written, so the tree
                // shows whatever IsUseCheckList holds, not the raw check state.
                this.mTreeExcelConfig.IsUseCheckList = Checked;
                Checked = this.mTreeExcelConfig.IsUseCheckList;
                // BeginUpdate is paired with EndUpdate in finally, so the tree is redrawn once
                // even if setting the options throws.
                this.tlFolder.BeginUpdate();
                this.tlFolder.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Default;
                this.tlFolder.OptionsView.ShowCheckBoxes = Checked;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.tlFolder.EndUpdate();
            }
        }

        public void chkRowFilter_CheckedChanged(object sender, EventArgs e)
        {
            bool useRowFilter = ((CheckEdit)sender).Checked;
            this.RowFilter_CheckedChangedl(useRowFilter);
        }

        public void RowFilter_CheckedChanged_ForFlowChartControl()
        {
            // This path flips its own mIschkRowFilter field. The check-box path passes the check
            // state directly and does not change this field, so the two toggles track state
            // separately.
            this.mIschkRowFilter = !this.mIschkRowFilter;
            bool useRowFilter = this.mIschkRowFilter;
            this.RowFilter_CheckedChangedl(useRowFilter);
        }

        public void RowFilter_CheckedChangedl(bool useRowFilter)
        {
            try
            {
                // Wait cursor, BeginUpdate and mIsDataLoading are all set before the config
                // changes and are all undone in finally.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.tlFolder.BeginUpdate();
                this.mIsDataLoading = true;
                this.mTreeExcelConfig.IsUseRowFilter = useRowFilter;
                useRowFilter = this.mTreeExcelConfig.IsUseRowFilter;
                if (useRowFilter)
                {
                    // A pending find-panel filter is cancelled first, so only the auto-filter row
                    // filters the tree.
                    if (this.tlFolder.FindFilterText != "")
                    {
                        this.CancelFilter();
                    }
                    // mIsSetedRowFilterEvent keeps ColumnFilterChanged subscribed at most once,
                    // however many times the filter is switched on.
                    if (!this.mIsSetedRowFilterEvent)
                    {
                        this.tlFolder.ColumnFilterChanged += new EventHandler(this.TlFolder_ColumnFilterChanged);
                        this.mIsSetedRowFilterEvent = true;
                    }
                    this.tlFolder.OptionsBehavior.EnableFiltering = true;
                    this.tlFolder.OptionsView.ShowAutoFilterRow = true;
                    this.tlFolder.OptionsFilter.AllowFilterEditor = false;
                    this.tlFolder.OptionsFilter.ExpandNodesOnFiltering = true;
                    // ParentBranch mode keeps the ancestors of each matching node visible, and
                    // ExpandNodesOnFiltering opens them so the matches can be seen.
                    this.tlFolder.OptionsFilter.FilterMode = FilterMode.ParentBranch;
                    this.tlFolder.OptionsFilter.ShowCustomFunctions = DefaultBoolean.False;
                    this.tlFolder.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                }
                else
                {
                    if (this.mIsSetedRowFilterEvent)
                    {
                        // The flag is cleared and the handler removed together, so the next time
                        // the filter is switched on it subscribes again.
                        this.mIsSetedRowFilterEvent = false;
                        this.tlFolder.ColumnFilterChanged -= new EventHandler(this.TlFolder_ColumnFilterChanged);
                    }
                    // When mIsCancelingRowFilter is set, the auto-filter row and its conditions
                    // are left as they are. CancelFilter still runs in both cases.
                    if (!this.mIsCancelingRowFilter)
                    {
                        this.tlFolder.OptionsView.ShowAutoFilterRow = false;
                        this.tlFolder.OptionsBehavior.EnableFiltering = false;
                        this.tlFolder.OptionsFilter.FilterMode = FilterMode.Default;
                        this.tlFolder.ResetAutoFilterConditions();
                    }
                    this.CancelFilter();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.mIsDataLoading = false;
                this.tlFolder.EndUpdate();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            // RefreshFolder runs after the finally block, so it sees the tree after EndUpdate and
            // still runs when the try block threw and was logged.
            this.RefreshFolder();
        }

        private void DoCopy()
        {
            this.mIsCopy = true;
            this.CopyNodes();
        }

        public void cmdPaste_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.ResetPopupMenuHitTreeList();
                // Paste(false) runs under a wait cursor that is restored in finally.
                this.Paste(false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private void simpleButton14_Click(object sender, EventArgs e)
        {
            // Unlike cmdCut_Click, this handler does not reset the popup hit state and has no
            // try/catch, so an exception from CopyNodes goes to the caller.
            this.mIsCopy = false;
            this.CopyNodes();
        }

        private void simpleButton15_Click(object sender, EventArgs e)
        {
            // Copy variant of the handler above: it sets mIsCopy to true, with the same lack of
            // reset and exception handling.
            this.mIsCopy = true;
            this.CopyNodes();
        }

        private void simpleButton16_Click(object sender, EventArgs e)
        {
            // Pastes with the same false flag as cmdPaste_Click, but without the wait cursor,
            // popup reset or try/catch.
            this.Paste(false);
        }

        private void tlFolder_ColumnWidthChanged(object sender, ColumnChangedEventArgs e)
        {
            try
            {
                TreeListColumn col;
                // Resizes made while the control is hidden, or while mIsSettingColumnWidth is set
                // during programmatic sizing, are not saved.
                if (this.Visible && !this.mIsSettingColumnWidth)
                {
                    col = e.Column;
                    string name = col.FieldName;
                    // Convert.ToByte throws for a VisibleIndex outside 0–255, for example -1 on a
                    // hidden column. The catch then logs it and nothing is saved.
                    byte fldVisibleIndex = Convert.ToByte(col.VisibleIndex);
                    int fldWidth = col.Width;
                    // Alignment is stored as 1 for Near and 2 for every other value, so Center and
                    // Far both come back as 2.
                    byte fldHAlignment = (col.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near) ? ((byte)1) : ((byte)2);
                    LTAnalysisDAL.tTreeColumnConfigAdd(this.mDecsDocFileManager, name, fldVisibleIndex, fldWidth, this.mTreeExcelRootID, fldHAlignment);
                    this.HideControls();
                }
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        private void tlFolder_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            try
            {
                TreeListColumn column;
                if (this.mIsSettingColumnWidth)
                {
                    return;
                }
                // A change on the Topic column only updates its read-only state: Topic is locked
                // while the focused node belongs to the garbage branch. No layout is saved in this
                // case.
                if (e.Column.FieldName == "Topic")
                {
                    bool isReadOnly = this.IsGarbageNode(this.tlFolder.FocusedNode);
                    this.GetColumn("Topic").OptionsColumn.ReadOnly = isReadOnly;
                    return;
                }
                if (this.Visible && !this.mIsSettingColumnWidth)
                {
                    if (e.Column == null)
                    {
                        return;
                    }
                    // A column the user hid is made visible again, so each column stays on screen.
                    if (!e.Column.Visible)
                    {
                        e.Column.Visible = true;
                    }
                    // One move shifts the VisibleIndex of other columns too, so every visible
                    // column is compared with the cached mColumnVisibleIndex. Example: dragging
                    // the column at index 2 to index 0 pushes the columns at 0 and 1 to 1 and 2,
                    // and all three are saved and re-cached.
                    foreach (TreeListColumn column2 in this.tlFolder.Columns)
                    {
                        if (column2.Visible && this.mColumnVisibleIndex[column2.FieldName] != column2.VisibleIndex)
                        {
                            column = column2;
                            string name = column.FieldName;
                            byte fldVisibleIndex = Convert.ToByte(column.VisibleIndex);
                            int fldWidth = column.Width;
                            byte fldHAlignment = (column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near) ? ((byte)1) : ((byte)2);
                            LTAnalysisDAL.tTreeColumnConfigAdd(this.mDecsDocFileManager, name, fldVisibleIndex, fldWidth, this.mTreeExcelRootID, fldHAlignment);
                            this.mColumnVisibleIndex[column.FieldName] = column.VisibleIndex;
                        }
                    }
                }
                this.HideControls();
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        private void tlFolder_StateImageClick(object sender, NodeClickEventArgs e)
        {
            try
            {
                // Nodes with a negative Id are left alone. For any other node, clicking its state
                // image toggles expand and collapse.
                if (e.Node.Id < 0)
                {
                    return;
                }
                e.Node.Expanded = !e.Node.Expanded;
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        public void cmdChangeCellControl_Click(object sender, EventArgs e)
        {
            try
            {
                // The floating fast editor is hidden first so it does not sit over the selection
                // dialog.
                if (this.mfrmFastCellControl != null)
                {
                    this.mfrmFastCellControl.Hide();
                }

                ShowDialogManager waitingForm = new ShowDialogManager(this);
                try
                {
                    frmSelectInputyTypeForm frm = new frmSelectInputyTypeForm();
                    // The selection form is registered with the ShowDialogManager before it is
                    // shown modally. The waiting form is closed in finally whatever choice is
                    // made.
                    waitingForm.ShowDialog(frm);
                    frm.ShowDialog();
                    var inputyType = frm.InputyType;
                    // Choice 1 opens the floating fast editor and choice 2 opens the modal
                    // cell-control form. Any other value, such as a cancelled dialog, does
                    // nothing.
                    switch (inputyType)
                    {
                        case 1:
                            this.ShowFastCellControl(false);
                            break;

                        case 2:
                            this.DoChangeCellControl();
                            break;
                    }

                    frm.Close();
                }
                catch (Exception exception1)
                {
                    Logger.WriteAppErrorLog(exception1);
                }                
                finally
                {
                    waitingForm.Close();
                }                
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        private void DoChangeCellControl()
        {
            try
            {
                // Passing false tells GetFocusedColumn the request did not come from a menu. The
                // catch keeps a failure in the column lookup from reaching the caller.
                TreeListColumn currentColumn = this.GetFocusedColumn(false);
                this.ChangeCellControl(currentColumn);
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        private void ShowFastCellControl2()
        {
            // Refreshes the fast editor for the newly focused cell, but only if it already exists
            // and is visible. It never opens the editor.
            if ((this.mfrmFastCellControl != null) && this.mfrmFastCellControl.Visible)
            {
                this.ShowFastCellControl(false);
            }
        }

        private void ShowFastCellControl(bool IsFromMenu)
        {
            try
            {
                TreeListColumn currentColumn = this.GetFocusedColumn(IsFromMenu);
                TreeListNode focusedNode = this.tlFolder.FocusedNode;
                if ((focusedNode != null) && (currentColumn != null))
                {
                    // A column qualifies when its original caption, or else its current caption,
                    // is one character long. Example: a column captioned "B" qualifies, while
                    // "Topic" fails both tests and is replaced by ColA.
                    string originalCation = mColumnsOriginalCaption[currentColumn.AbsoluteIndex];
                    bool isOk = originalCation.Length == 1;
                    if (!isOk && (currentColumn != null))
                    {
                        originalCation = currentColumn.Caption;
                        isOk = originalCation.Length == 1;
                    }
                    if (!isOk)
                    {
                        currentColumn = this.tlFolder.Columns["ColA"];
                        isOk = true;
                    }
                    if (isOk)
                    {
                        int RID = this.GetNodeRID(focusedNode);
                        // Only rows with a positive RID can carry a cell control. Other rows get a
                        // prompt instead.
                        if (RID > 0)
                        {
                            string topic = GetTopicWithNear3(focusedNode);
                            // The fast editor is created once and then reused. Its parent form,
                            // file manager and owner are set only at creation.
                            if (this.mfrmFastCellControl == null)
                            {
                                this.mfrmFastCellControl = new frmFastCellControl();
                                this.mfrmFastCellControl.ParentForm = DialogForm.GetParentForm(this);
                                this.mfrmFastCellControl.mDecsDocFileManager = this.mDecsDocFileManager;
                                this.mfrmFastCellControl.mUCDecsDocument = this;
                            }
                            this.mfrmFastCellControl.FolderColumns = this.tlFolder.Columns;
                            // mIsCanShowClearButton is false while SetCell loads the new cell and
                            // is set back to true afterwards. The form is shown modeless and
                            // top-most so the tree stays usable.
                            this.mfrmFastCellControl.mIsCanShowClearButton = false;
                            this.mfrmFastCellControl.SetCell(focusedNode, currentColumn, RID);
                            this.mfrmFastCellControl.TreeExcelRootID = this.mTreeExcelRootID;
                            this.mfrmFastCellControl.Topic = topic;
                            this.mfrmFastCellControl.mIsCanShowClearButton = true;
                            this.mfrmFastCellControl.TopMost = true;
                            this.mfrmFastCellControl.Show();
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
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        private void ChangeCellControl(TreeListColumn currentColumn)
        {
            ShowDialogManager waitingForm = new ShowDialogManager(this);
            try
            {
                TreeListNode focusedNode = this.tlFolder.FocusedNode;
                if ((focusedNode != null) && (currentColumn != null))
                {
                    // The column check here is the same as in ShowFastCellControl, but the
                    // fallback also sets the caption to "A" so it matches ColA.
                    string originalCation = mColumnsOriginalCaption[currentColumn.AbsoluteIndex];
                    bool isOk = originalCation.Length == 1;
                    if (!isOk && (currentColumn != null))
                    {
                        originalCation = currentColumn.Caption;
                        isOk = originalCation.Length == 1;
                    }
                    if (!isOk)
                    {
                        originalCation = "A";
                        currentColumn = this.tlFolder.Columns["ColA"];
                        isOk = true;
                    }
                    if (isOk)
                    {
                        int RID = this.GetNodeRID(focusedNode);
                        if (RID > 0)
                        {
                            string topic = GetTopicWithNear3(focusedNode);
                            // The modal form is created once and reused, so AbsoluteIndex and
                            // IniColumnsData are set again below on every call to match the chosen
                            // column.
                            if (this.mfrmCellControl == null)
                            {
                                this.mfrmCellControl = new frmCellControl();
                                this.mfrmCellControl.FolderColumns = this.tlFolder.Columns;
                                this.mfrmCellControl.mDecsDocFileManager = this.mDecsDocFileManager;
                                this.mfrmCellControl.AbsoluteIndex = currentColumn.AbsoluteIndex;
                                this.mfrmCellControl.mUCDecsDocument = this;
                            }
                            this.mfrmCellControl.mIsCanShowClearButton = false;
                            this.mfrmCellControl.AbsoluteIndex = currentColumn.AbsoluteIndex;
                            this.mfrmCellControl.IniColumnsData();
                            this.mfrmCellControl.NodeRID = RID;
                            this.mfrmCellControl.TreeExcelRootID = this.mTreeExcelRootID;
                            this.mfrmCellControl.Topic = topic;
                            this.mfrmCellControl.ColumnOriginalCation = originalCation;
                            this.mfrmCellControl.ColumnCurrentCation = currentColumn.Caption;
                            this.mfrmCellControl.mIsCanShowClearButton = true;
                            this.mfrmCellControl.ShowClearButton();
                            // The form is registered with the waiting form and then shown modally,
                            // so the rest of this block runs only after the user closes it.
                            waitingForm.ShowDialog(this.mfrmCellControl);
                            this.mfrmCellControl.ShowDialog();
                            waitingForm.Close();
                            // After the dialog closes, the cell-control data is reloaded and the
                            // tree refreshed so the edits show at once.
                            this.IniCellControlData();
                            PinUICommon.CheckShowForm(this);
                            this.RefreshFolder();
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
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
            finally
            {
                waitingForm.Close();
            }
        }

        /// <summary>
        /// Builds the node's Topic followed by its parent's and grandparent's, joined with
        /// backslashes. Example: node C under B under A gives "C\B\A", and a top-level node gives
        /// just its own topic. The node itself must not be null.
        /// </summary>
        internal static string GetTopicWithNear3(TreeListNode focusedNode)
        {
            string topic = GetColumnValue(focusedNode, "Topic");
            if (focusedNode.ParentNode != null)
            {
                topic = topic + @"\" + GetColumnValue(focusedNode.ParentNode, "Topic");
                if (focusedNode.ParentNode.ParentNode != null)
                {
                    topic = topic + @"\" + GetColumnValue(focusedNode.ParentNode.ParentNode, "Topic");
                }
            }
            return topic;
        }

        private void tmrHideAfterShow_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer turns itself off first, so each start gives a single tick.
                this.tmrHideAfterShow.Enabled = false;
                foreach (BaseCellControl control1 in this.mBaseCellControlWithRID.Values)
                {
                    control1.HideAfterShow();
                }
                int treeVisibleNodesCount = this.mTreeVisibleNodesCount;
                Control[,] controls = this.mDelayShowColumnCellControls;
                bool[,] columnCellControlVisible = this.mColumnCellControlVisible;
                // Walks the mCellControlsCount by mTreeVisibleNodesCount grid and sets Visible
                // only where it differs from the wanted value in mColumnCellControlVisible. Empty
                // slots are skipped.
                for (int i = 0; i < mCellControlsCount; i++)
                {
                    for (int j = 0; j < treeVisibleNodesCount; j++)
                    {
                        if ((controls[i, j] != null) && (controls[i, j].Visible != columnCellControlVisible[i, j]))
                        {
                            controls[i, j].Visible = columnCellControlVisible[i, j];
                        }
                    }
                }
                // Ends the layout suspension marked by mIsSuspendLayout. Passing false resumes
                // layout without forcing an immediate layout pass.
                base.ResumeLayout(false);
                mIsSuspendLayout = false;
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
        }

        private void frmTree_KeyDown(object sender, KeyEventArgs e)
        {
            this.frmTree_KeyDown(e);
        }

        public bool frmTree_KeyDown(KeyEventArgs e)
        {
            // Returns whether DoShortcut handled the key. If it throws, the result stays false and
            // the error is logged.
            bool IsHandle = false;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.ResetPopupMenuHitTreeList();
                IsHandle = this.DoShortcut(e);
            }
            catch (Exception exception1)
            {
                Logger.WriteAppErrorLog(exception1);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return IsHandle;
        }
    }
}
