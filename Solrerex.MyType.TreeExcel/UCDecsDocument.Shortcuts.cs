
/*
 * Handles keyboard shortcuts, timers and node creation for a tree-structured document built on a
 * DevExpress TreeList (tlFolder). DoShortcut tries key chords in a fixed order: Ctrl+Shift, then
 * Ctrl alone, then Shift alone, then the key code with any modifiers. Each chord is sent to node
 * creation, copy and paste, moving, level changes, expand or collapse, search or filtering, and
 * most tree edits are refused while the tree lacks focus. New records go through
 * LTAnalysisDAL.tTreeDocumentAdd, and a tree node is appended only when that call returns 1.
 * Several timers turn themselves off on their first tick, so setting Enabled to true gives one
 * deferred run. Other handlers size the tree to the control, keep radio-style check state in the
 * IsLockEdit cell, and copy the database file to a timestamped backup.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Timer = System.Windows.Forms.Timer;

namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : XtraUserControl
    {
        /// <summary>
        /// Runs once each time the timer is switched on, because it turns itself off before opening
        /// the editor. Ctrl+E only switches the timer on, so the Topic editor opens on this tick,
        /// after the key event has finished.
        /// </summary>
        private void TmrDelayForDoEnterTopicColumnEdtor_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDelayForDoEnterTopicColumnEdtor.Enabled = false;
                DoEnterTopicColumnEdtor();
            }
            catch (Exception ex)
            {
                // Puts back the normal cursor in case a wait cursor was set before the failure,
                // then logs the exception instead of letting it reach the UI message loop; the
                // other handlers in this file use the same catch pattern.
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(ex);
            }
        }

        #region 设置打开第一的超链接单元

        /// <summary>
        /// Only switches its own timer off, so each time it is switched on it ticks once.
        /// </summary>
        private void tmrDelayOpenFirstRow_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDelayOpenFirstRow.Enabled = false;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion 设置打开第一的超链接单元

        /// <summary>
        /// Puts the focused node's Topic cell into edit mode. The steps run in a set order: the
        /// tree takes focus, the column is allowed to edit and becomes the focused column, and only
        /// then is ShowEditor called and its active editor focused. AllowEdit is left true
        /// afterwards. If no Topic column is found, nothing happens.
        /// </summary>
        private void DoEnterTopicColumnEdtor()
        {
            TreeListColumn topicColumn = GetColumn("Topic");
            if (topicColumn != null)
            {
                tlFolder.Focus();
                topicColumn.OptionsColumn.AllowEdit = true;
                tlFolder.FocusedColumn = topicColumn;
                tlFolder.ShowEditor();
                tlFolder.ActiveEditor.Focus();
            }
        }

        #region 快捷键
 
        /// <summary>
        /// Maps a key chord to a document command and returns true when it used the key. Returning
        /// false leaves the key to other handlers, and most tree-editing cases return false at once
        /// when tlFolder lacks focus, so the same keys can still act in the search box or another
        /// control. Only some cases also set e.Handled, such as add, copy and delete.
        /// </summary>
        private bool DoShortcut(KeyEventArgs e)
        {
            bool IsHandled = false;
            var key = e.Modifiers;
            // Ctrl+Shift group: the digits 1 to 4 and 0 call their menu handlers with null sender
            // and arguments. F11 shows or hides the list box, V pastes with the sibling flag, N
            // runs the batch-add handler, and the arrow keys run the expand-all and collapse-all
            // handlers.
            if (e.Control && e.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.D1:
                        this.mnuShowSub1Node_Click(null, null);
                        IsHandled = true;
                        break;
                    case  Keys.D2:
                        this.mnuShowSub2Node_Click(null, null);
                        IsHandled = true;
                        break;
                    case Keys.D3:
                        this.mnuShowSub3Node_Click(null, null);
                        IsHandled = true;
                        break;
                    case Keys.D4:
                        this.mnuShowSub4Node_Click_Click(null, null);
                        IsHandled = true;
                        break;
                    case Keys.F11:
                        // Flips the stored flag and applies it to the list box. BringToFront keeps
                        // the list box above the controls next to it when it is shown.
                        mListboxIsShow = !mListboxIsShow;
                        listBoxControl1.BringToFront();
                        listBoxControl1.Visible = mListboxIsShow;
                        IsHandled = true;
                        break;
                    case  Keys.D0:
                        this.bsiSetOpenFolder_ItemClick(null, null);
                        IsHandled = true;
                        break;

                    case Keys.V:
                        // Paste is debounced. A second V within one second of the last accepted
                        // paste breaks out with IsHandled still false, so the method returns
                        // false; for example a repeat 0.4 s later gives 0.4 <= 1. The timestamp is
                        // updated before the focus check, so a press while the tree is unfocused
                        // still starts a new one-second window.
                        if ((DateTime.Now - mLastPasetTime).TotalSeconds <= 1)
                        {
                            break;
                        }
                        mLastPasetTime = DateTime.Now;
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        // Passes true for IsPasteWithBrother, while plain Ctrl+V below passes
                        // false; this flag is the only difference between the two paste chords.
                        this.Paste(IsPasteWithBrother: true);
                        IsHandled = true;
                        break;
                    case Keys.N:
                        this.mnuAddBatch_Click(null, null);
                        IsHandled = true;
                        break;
                    case Keys.Right:
                        this.mnuExplandAll_Click(null, null);
                        IsHandled = true;
                        break;
                    case Keys.Left:
                        this.mnuCloseAllExpland_Click(null, null);
                        IsHandled = true;
                        break;

                }
            }
            if (!IsHandled)
            {
                if (e.Control && !e.Shift)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.N:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            AddNewNodeWithShortcut();
                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.Enter:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            AddNewSubNodeWithShortcut();
                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.F3:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            AddNewSubNodeWithShortcut();
                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.C:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.DoCopy();

                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.Y:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            // Unlike copy, cut does not set e.Handled, although the method still
                            // returns true.
                            this.DoCut();

                            IsHandled = true;
                            break;
                        case Keys.V:
                            // Uses the same one-second debounce as Ctrl+Shift+V and shares
                            // mLastPasetTime with it, so the two paste chords also slow each other
                            // down. For example, Ctrl+Shift+V followed by Ctrl+V half a second
                            // later is ignored.
                            if ((DateTime.Now - mLastPasetTime).TotalSeconds <= 1)
                            {
                                break;
                            }
                            mLastPasetTime = DateTime.Now;
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.Paste(IsPasteWithBrother: false);

                            IsHandled = true;
                            break;
                        case Keys.F:
                            FocusSearchTextbox();
                            IsHandled = true;
                            break;
                        case Keys.Up:
                        case Keys.U:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.DoMoveUp();
                            IsHandled = true;
                            break;
                        case Keys.Down:
                        case Keys.D:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.DoMoveDown();
                            IsHandled = true;
                            break;
                        case Keys.Left:
                        case Keys.L:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.UpLevel();
                            IsHandled = true;
                            break;
                        case Keys.Right:
                        case Keys.R:
                            // Unlike Left/L, Right and R call DownLevel without checking that the
                            // tree has focus.
                            this.DownLevel();
                            IsHandled = true;
                            break;
                        case Keys.P:
                            this.ShowFastCellControl(IsFromMenu: false);
                            IsHandled = true;
                            break;
                        case Keys.E:
                            // Only switches the delay timer on; its tick opens the editor after
                            // this key event has been processed, not inside the key handler.
                            tmrDelayForDoEnterTopicColumnEdtor.Enabled = true;
                            IsHandled = true;
                            break;
                        case Keys.I:
                            this.ShowFastCellControl(IsFromMenu: false);
                            IsHandled = true;
                            break;

                    }
                }
            }
            if (!IsHandled)
            {
                // Shift without Ctrl: Enter and F3 insert a node before the current one, F4 moves
                // the node up, and F5 moves it up a level. The arrow keys go to
                // DoShiftRigthLeftShortcut, which does not check for tree focus.
                if (e.Shift && !e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            AddNewNodeBeforeShortcut();
                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.F3:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            AddNewNodeBeforeShortcut();
                            e.Handled = true;
                            IsHandled = true;
                            break;
                        case Keys.F4:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.DoMoveUp();
                            IsHandled = true;
                            break;
                        case Keys.F5:
                            if (!tlFolder.Focused)
                            {
                                return false;
                            }
                            this.UpLevel();
                            IsHandled = true;
                            break;

                        case Keys.Right:
                            DoShiftRigthLeftShortcut(false);
                            IsHandled = true;
                            break;
                        case Keys.Left:
                            DoShiftRigthLeftShortcut(true);
                            IsHandled = true;
                            break;
                    }
                }
            }
            // Runs for any chord still not handled and matches only the KeyCode, whatever the
            // modifiers. So Ctrl+Shift+Enter, which no earlier group takes, adds a node like plain
            // Enter, and Alt+Delete deletes the node like plain Delete.
            if (!IsHandled)
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        AddNewNodeWithShortcut();
                        e.Handled = true;
                        IsHandled = true;
                        break;
                    case Keys.F3:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        AddNewNodeWithShortcut();
                        e.Handled = true;
                        IsHandled = true;
                        break;
                    case Keys.Insert:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        AddNewSubNodeWithShortcut();
                        e.Handled = true;
                        IsHandled = true;
                        break;
                    // Plain F4 and F5 mirror the Shift chords: Shift+F4 moves up and F4 moves
                    // down, while Shift+F5 moves up a level and F5 moves down a level.
                    case Keys.F4:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        this.DoMoveDown();
                        IsHandled = true;
                        break;
                    case Keys.F5:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        this.DownLevel();
                        IsHandled = true;
                        break;

                    case Keys.F6:
                        this.ShowFastCellControl(IsFromMenu: false);
                        IsHandled = true;
                        break;
                    // F8 does the same as Ctrl+F, and F6 does the same as Ctrl+P and Ctrl+I; none
                    // of these check for tree focus.
                    case Keys.F8:
                        FocusSearchTextbox();
                        IsHandled = true;
                        break;
                    case Keys.F9:
                        this.DoCancelFilter_Click();
                        IsHandled = true;
                        break;
                    case Keys.Delete:
                        if (!tlFolder.Focused)
                        {
                            return false;
                        }
                        this.mnuDeleteNode_Click(null, null);
                        IsHandled = true;
                        break;

                }
            }

            return IsHandled;
        }

        /// <summary>
        /// Shift+Left collapses and Shift+Right expands. A node with children expands or collapses
        /// itself. The one exception is Shift+Left on a node that is already collapsed: its parent
        /// is collapsed and focused instead. A leaf always acts on its parent, which is set to the
        /// new state and focused. Nothing happens when there is no current node, or when the target
        /// would be the parent of a top-level node.
        /// </summary>
        private void DoShiftRigthLeftShortcut(bool IsLeft)
        {
            TreeListNode node = this.GetCurrentNode();
            if (node != null)
            {
                bool ExpandFlg = !IsLeft;
                if (node.HasChildren)
                {
                    if (!ExpandFlg && !node.Expanded)
                    {
                        TreeListNode parentNode = node.ParentNode;
                        if (parentNode != null)
                        {
                            parentNode.Expanded = ExpandFlg;
                            // Sets both the popup-menu hit node and the focused node to the
                            // parent, so later menu commands act on the node the key moved to.
                            PopupMenuHitTreeList = parentNode;
                            tlFolder.FocusedNode = parentNode;
                        }
                    }
                    else
                    {
                        node.Expanded = ExpandFlg;
                    }
                }
                else
                {
                    TreeListNode parentNode = node.ParentNode;
                    if (parentNode != null)
                    {
                        parentNode.Expanded = ExpandFlg;
                        PopupMenuHitTreeList = parentNode;
                        tlFolder.FocusedNode = parentNode;
                    }
                }
            }

        }

        #endregion
        #region 文档结构菜单

        /// <summary>
        /// Opens the frmCreateNodes dialog with this control passed in through Ini, so the dialog
        /// can call back into CreateNodes. The ShowDialogManager is closed in finally, which also
        /// runs when the dialog throws.
        /// </summary>
        private void bsiSetOpenFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            ShowDialogManager mgr = new ShowDialogManager(this);
            try
            {
                frmCreateNodes frm = new frmCreateNodes();
                frm.Ini(this);
                mgr.ShowDialog(frm);
                frm.ShowDialog();
                mgr.Close();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mgr.Close();
            }

        }

        /// <summary>
        /// Adds NodesCount children under the focused node, each written to the database before it
        /// is shown. Topic and DisplaySort come from the loop index: a count of 3 gives topics "0",
        /// "1" and "2" with sorts 0, 1 and 2. A count of zero or less adds nothing but still
        /// restarts the cache timer and re-sorts. EndUpdate is in finally, so repainting resumes
        /// even after an error.
        /// </summary>
        internal void CreateNodes(int NodesCount)
        {

            try
            {

                this.tlFolder.BeginUpdate();
                TreeListNode CurrentNode = this.tlFolder.FocusedNode;
                for (int i = 0; i < NodesCount; i++)
                {
                    CreateNodes(i.ToString(), CurrentNode, i);
                }
                // Switching the timer off and on again restarts its interval, so the cache is
                // cleared one interval after the last change rather than after the first.
                tmrDelayClearCache.Enabled = false;
                tmrDelayClearCache.Enabled = true;

                if (CurrentNode != null)
                {
                    CurrentNode.Expanded = true;
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.tlFolder.EndUpdate();
            }
            // ReSort runs after EndUpdate and outside the try, so an exception from it is not
            // logged here but goes to the caller.
            ReSort();
        }



        /// <summary>
        /// Inserts one record under ParentNode's RID with the given topic and sort. It adds a
        /// matching tree node only when tTreeDocumentAdd returns 1, and that node's RID is read
        /// from newItem after the call. A SQLiteException is passed to ProcessSQLiteException and
        /// leaves IsAddDatabase false, so no node is added. Other exceptions reach the batch loop's
        /// catch, which logs them and ends the batch.
        /// </summary>
        private void CreateNodes(string topic, TreeListNode ParentNode, int DisplaySort)
        {
            int NewRID = 0;


            int i = 0;
            string str = "";

            TreeDocumentEntity newItem = new TreeDocumentEntity();
            newItem.ParentID = GetNodeRID(ParentNode);
            newItem.Topic = topic;
            newItem.Memo255 = str;
            newItem.CreateDate = DateTime.Now;
            newItem.ModifyDate = newItem.CreateDate;
            newItem.DisplaySort = DisplaySort;

            bool IsAddDatabase = false;
            try
            {
                IsAddDatabase = LTAnalysisDAL.tTreeDocumentAdd(mDecsDocFileManager, newItem, true) == 1;
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
            }
            if (IsAddDatabase)
            {
                NewRID = newItem.RID;
                // The row array has ShowColumnsCount slots, all set to empty strings first. Fixed
                // positions are then filled: 0 holds the RID, 2 the topic, 8 the memo, 33 and 34
                // timestamps, and 3 to 5 and 35 zeros. ShowColumnsCount must be at least 36, or
                // the write to index 35 throws.
                object[] values = new object[ShowColumnsCount];
                for (int j = 0; j < ShowColumnsCount; j++)
                {
                    values[j] = "";
                }
                values[0] = NewRID;
                values[1] = i;
                values[2] = topic;
                values[3] = 0;
                values[4] = 0;
                values[5] = 0;
                values[8] = str;
                values[33] = DateTime.Now;
                values[34] = DateTime.Now;
                values[35] = 0;

                TreeListNode addedNode = AppendNode(NewRID, values, ParentNode);
                // Gives a node added from the dialog state image 1; diagram shapes added further
                // down use 2.
                addedNode.StateImageIndex = 1;

                tmrDelayClearCache.Enabled = false;
                tmrDelayClearCache.Enabled = true;
            }

        }

        #endregion

        #region 快捷键系列


        /// <summary>
        /// Selects all text after focusing, so the next text typed replaces the previous search
        /// term.
        /// </summary>
        private void FocusSearchTextbox()
        {
            mtxtSearch.Focus();
            mtxtSearch.SelectAll();
        }



        /// <summary>
        /// PostEditor first saves any value still open in the cell editor, so text typed into the
        /// current node is kept before a new node takes focus. The two methods below do the same
        /// before adding.
        /// </summary>
        private void AddNewSubNodeWithShortcut()
        {
            tlFolder.PostEditor();
            AddNewSubNode();
        }



        private void AddNewNodeWithShortcut()
        {
            tlFolder.PostEditor();
            AddNewNode();
        }

        private void AddNewNodeBeforeShortcut()
        {
            tlFolder.PostEditor();
            AddNewNodeBefore();
        }


        #endregion

        #region 文档密码系列
        private void simpleButton4_Click_1(object sender, EventArgs e)
        {
            SetPassword();
        }

        private void SetPassword()
        {

        }

        private void RemovePassword()
        {

        }


        private void simpleButton18_Click(object sender, EventArgs e)
        {
            RemovePassword();
        }
        #endregion

        #region 界面事件

        private void frmDecsDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.mtxtSearch = null;
        }

        /// <summary>
        /// Stretches the tree to fill the control, leaving a 2-pixel margin at the left and top.
        /// For example, an 800 by 600 client area puts the tree at (2,2) with size 798 by 598. The
        /// method does nothing during form load or when the control is under 400 pixels wide.
        /// Column widths are set only once, the first time the tree is larger than 300 by 300.
        /// mIsSettingColumnWidth stays raised until finally clears it.
        /// </summary>
        private void UCDecsDocument_SizeChanged(object sender, EventArgs e)
        {
            if (this.ClientSize.Width < 400 || mIsFormLoading)
            {
                return;
            }
            try
            {
                mIsSettingColumnWidth = true;
                tlFolder.BeginUpdate();
                if (!mIsFormLoading)
                {
                    int marginLeft = 2;
                    if (tlFolder.Left != marginLeft)
                    {
                        tlFolder.Left = marginLeft;
                    }
                    int marginTop = 2;
                    if (tlFolder.Top != marginTop)
                    {
                        tlFolder.Top = marginTop;
                    }
                    tlFolder.Height = this.ClientSize.Height - marginTop;
                    tlFolder.Width = this.ClientSize.Width - marginLeft;
                    if (tlFolder.Height > 300 && tlFolder.Width > 300 && !IsSetedColumnWidth)
                    {
                        SetColumnWidth();
                        // After this flag is set, later resizes keep the current column widths and
                        // do not apply SetColumnWidth again.
                        IsSetedColumnWidth = true;
                    }
                    if (mTreeExcelConfig != null)
                    {
                        // Applies the configured row height again on each resize once a
                        // configuration is loaded.
                        TreeRowHeight = mTreeExcelConfig.TreeRowHeight;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsSettingColumnWidth = false;
                tlFolder.EndUpdate();
            }
        }

        private void tlFolder_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Ignores check changes raised while data is loading, so loading stored check states
            // does not run the IsLockEdit update or the formula recalculation.
            if (mIsDataLoading)
            {
                return;
            }
            AfterCheckNode(e.Node);
        }

        /// <summary>
        /// Makes radio-style sibling groups exclusive and copies the check state into the
        /// IsLockEdit cell as 1 or 0. When the parent's children use the Radio style, every other
        /// sibling is unchecked and its IsLockEdit set to 0. A call that arrives while
        /// mIsChangingAfterCheckNode is set skips the sibling loop but still updates its own cell.
        /// Formulas that depend on checks are then marked for recalculation.
        /// </summary>
        private void AfterCheckNode(TreeListNode CheckChangedNode)
        {
            try
            {
                if (!mIsChangingAfterCheckNode)
                {
                    mIsChangingAfterCheckNode = true;
                    TreeListNode pNode = CheckChangedNode.ParentNode;
                    if (pNode != null && pNode.ChildrenCheckBoxStyle == NodeCheckBoxStyle.Radio)
                    {
                        foreach (TreeListNode childNode in pNode.Nodes)
                        {
                            if (childNode != CheckChangedNode)
                            {
                                if (childNode.Checked)
                                {
                                    childNode.Checked = false;
                                }
                                ByteCellValueChanged2022("IsLockEdit", childNode, (byte)0);
                            }
                        }
                    }
                }
                // Only CheckState.Checked gives 1, so an indeterminate state is stored as 0, the
                // same as unchecked.
                ByteCellValueChanged2022("IsLockEdit", CheckChangedNode, Convert.ToByte(CheckChangedNode.CheckState == CheckState.Checked ? 1 : 0));
                ChangedNeedReCalcFormulas_FromNodeCheck();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsChangingAfterCheckNode = false;
            }
        }

        #region 其它事件

        /// <summary>
        /// Runs the delayed search once: sets mHideControlsIsUsed, refreshes the folder view, then
        /// restarts tmrHideAfterShow so its countdown starts after the refresh.
        /// </summary>
        private void tmrDelayFormDoSearch_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDelayFormDoSearch.Enabled = false;
                mHideControlsIsUsed = true;
                RefreshFolder();
                tmrHideAfterShow.Enabled = false;
                tmrHideAfterShow.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Makes one backup: it copies the open document's database file into a maindb subfolder of
        /// the backup folder. The copy is named with the document name, a yyyyMMddHHmmssfff stamp
        /// and a .txls extension. Files ending in .kmap, compared without regard to case, are
        /// skipped. DBChangeCount is reset only after File.Copy succeeds; if the copy fails, the
        /// error is logged and the count stays as it was.
        /// </summary>
        private void tmrOpenTimeCounter_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrOpenTimeCounter.Enabled = false;
                if (mDecsDocFileManager != null)
                {
                    string SourceFullFile = mDecsDocFileManager.DecsFullFileName;
                    if (SourceFullFile.EndsWith(".kmap", StringComparison.InvariantCultureIgnoreCase))
                    { 
                        return; /* 思维导图文档不需要这个备份 */
                    }

                    /* 备份文件以时间戳命名 */
                    string BackFilePath = SolreRexCommon.GetBackupFolder(mDecsDocFileManager.DecsFileName);

                    // CreateDirectory also creates any missing parent folders, so the maindb
                    // folder appears the first time a backup is made.
                    BackFilePath += "\\maindb";
                    if (!Directory.Exists(BackFilePath))
                    {
                        Directory.CreateDirectory(BackFilePath);
                    }

                    string CopyFile = BackFilePath + "\\" + mDecsDocFileManager.DecsFileName + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txls";                    

                    // File.Copy without the overwrite flag throws if the target already exists;
                    // the millisecond stamp keeps names apart for copies made at different times.
                    System.IO.File.Copy(SourceFullFile, CopyFile);
                    DBChangeCount = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal void frmMain_SizeChanged(object sender, EventArgs e)
        {
            HideControls();
  
        }

        #endregion

        /// <summary>
        /// Runs once after rows are added and may offer an upgrade. Navigation documents return
        /// before any check. For folder type 0 the limit is traced as follows: HeaderHeight 16
        /// gives Height1 200, FreeReadHeight1 is 199, and subtracting 5 and 10 leaves
        /// Freereadlines1 at 184. So a document with more than 184 nodes sees the prompt. Types 1
        /// to 3 never prompt; any other type leaves flg false and does prompt.
        /// </summary>
        private void tmrAddAlarm_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrAddAlarm.Enabled = false;

                bool flg = false;

                int HeaderHeight = 16;

                int Height1 = 184 + HeaderHeight;

                int FreeReadHeight1 = (Height1 + 2) - 3;
                int Freereadlines1 = FreeReadHeight1;

                int Height2 = 600 + Height1 + 2 - 3;
                int FreeReadHeight2 = Height2;
                int Freereadlines2 = FreeReadHeight2;

                int Height4 = 1800 + Height1 + 3 - 10;
                int FreeReadHeight4 = Height4;
                int Freereadlines4 = FreeReadHeight4;



                Freereadlines1 -= 5;
                Freereadlines1 -= 10;

                if (IsNavigation)
                {
                    return;
                }

                Freereadlines2 -= 8;
                Freereadlines2 -= 10;
                Freereadlines4 -= 10;
                Freereadlines4 -= 10;

                //节点行数接近限定
                switch (mFolderType)
                {
                    case 0: /* 分析文档 */
                        if (mNodesCount <= Freereadlines1)
                        {
                            flg = true;
                        }
                        else
                        {
                            flg = false;
                        }
                        break;
                    case 1: /* 账号目录 */
                    case 2: /* 联系人目录 */
                    case 3: /* 象棋复盘目录 */
                        flg = true;
                        break;
                    default:
                        break;
                }
                if (!flg)
                {
                    // If the user confirms, a new instance of this executable is started with the
                    // quoted argument register.
                    if (DialogForm.Confirm($"行数接近或已经达到新增限制。\r\n是否立即升级为VIP会员解锁全部功能", this)) 
                    {
                        ProcessStart("register");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Starts the running executable again with arg wrapped in double quotes, so an argument
        /// that contains spaces arrives as one command-line argument; quotes inside arg are not
        /// escaped.
        /// </summary>
        internal static void ProcessStart(string arg)
        {
            Process.Start(Application.ExecutablePath, "\"" + arg + "\"");
        }
        #endregion


        #region 查询系列

        /// <summary>
        /// While a search filter is active, makes visible again any node added during the search
        /// that filtering hid. The finally line keeps the timer running only while mIsSearching is
        /// true, so it repeats for the whole search and stops on the first tick after the search
        /// ends.
        /// </summary>
        private void tmrShowNewAdd_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrShowNewAdd.Enabled = false;
                if (mIsSearching)
                {

                    foreach (var item in mFilteringAddNode)
                    {
                        if (!item.Visible)
                        {
                            item.Visible = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                tmrShowNewAdd.Enabled = mIsSearching;
            }
        }
        #endregion

        /// <summary>
        /// Creates one record and tree node for a diagram shape and returns its RID. It returns 0
        /// when parentID is not positive or the insert fails. Null or empty content is replaced by
        /// the current time in yyyy-MM-dd HH:mm:ss form, and the type name is stored in ColA. Node
        /// counts, the RID map, the search list and DBChangeCount change only when the insert
        /// succeeds. OnRowsCountChangeEventHandler is raised whenever parentID is positive.
        /// </summary>
        public int CreateDiagramShapeContent(int parentID, TreeListNode ParentNode, string SharpContent, string sharpEvnevanSharpTypeName)
        {
            int NewRootID = 0;
            if (SharpContent == null || SharpContent == "")
            {
                SharpContent = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }

            if (parentID > 0)
            {
                int RID = 0;

                TreeDocumentEntity newItem = new TreeDocumentEntity();
                newItem.ParentID = parentID;
                newItem.Topic = SharpContent;
                newItem.Memo255 = "";
                newItem.CreateDate = DateTime.Now;
                newItem.ModifyDate = newItem.CreateDate;
                newItem.RID = 0;
                newItem.Creator = "1";
                newItem.Rstatus = (byte)0;
                newItem.ColA = sharpEvnevanSharpTypeName;

                if (ParentNode != null)
                {
                    // Sets the sort to 100 times the number of existing siblings: a parent with 3
                    // children gives 300. Without a parent node, the count of top-level tree nodes
                    // is used.
                    newItem.DisplaySort = ParentNode.Nodes.Count * 100;
                }
                else
                {
                    newItem.DisplaySort = this.tlFolder.Nodes.Count * 100;
                }

                bool IsAddDatabase = false;
                try
                {
                    IsAddDatabase = LTAnalysisDAL.tTreeDocumentAdd(mDecsDocFileManager, newItem, true) == 1;
                }
                catch (System.Data.SQLite.SQLiteException ex)
                {
                    ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
                }
                if (IsAddDatabase)
                {
                    // The node is appended with RID 0 and gets the real RID afterwards through
                    // SetValue. It is then entered in mTreeListNodesWithRID, replacing any earlier
                    // entry for the same RID.
                    TreeListNode addedNode = AddNode_DiagramShape(ParentNode, SharpContent, newItem.DisplaySort, sharpEvnevanSharpTypeName);
                    NodesCount++;
                    mNodesCount++;
                    RID = newItem.RID;
                    addedNode.SetValue("RID", RID);

                    AddRow(RID, addedNode, SharpContent, false, true);

                    if (RID > 0)
                    {
                        if (!mTreeListNodesWithRID.ContainsKey(RID))
                        {
                            mTreeListNodesWithRID.Add(RID, addedNode);
                        }
                        else
                        {
                            mTreeListNodesWithRID[RID] = addedNode;
                        }
                    }
                    addedNode["ModifyDate"] = DateTime.Now;

                    // During a search the node is added to mFilteringAddNode, so that
                    // tmrShowNewAdd keeps it visible despite the filter.
                    if (mIsSearching)
                    {
                        mFilteringAddNode.Add(addedNode);
                    }

                    // Each successful shape insert adds one to DBChangeCount; the backup timer
                    // sets it back to 0.
                    ++DBChangeCount;
                }
                if (OnRowsCountChangeEventHandler != null)
                {
                    OnRowsCountChangeEventHandler.Invoke();
                }
                NewRootID = RID;
            }


            return NewRootID;
        }

        /// <summary>
        /// Appends a row under currrentNode with RID 0, the given sort and topic, zeroed counters,
        /// timestamps in columns 33 and 34, and the shape type in column 6. It returns null if
        /// AppendNode returns null or if an exception is logged. The new node gets state image 2,
        /// and a parent whose state image is 2 or lower is switched to 0.
        /// </summary>
        private TreeListNode AddNode_DiagramShape(TreeListNode currrentNode, string topic, int DisplaySort, string sharpEvnevanSharpTypeName)
        {
            TreeListNode addedNode = null;

            try
            {
                tlFolder.BeginUpdate();
                int index = tlFolder.GetNodeIndex(currrentNode);
                int CurrentRID = GetNodeRID(currrentNode);

                TreeListNode parentNode = currrentNode;
                object[] Values = new object[ShowColumnsCount];
                for (int i = 0; i < ShowColumnsCount; i++)
                {
                    Values[i] = "";
                }
                Values[0] = 0;
                Values[1] = DisplaySort;
                Values[2] = topic;
                Values[3] = 0;
                Values[4] = 0;
                Values[5] = 0;
                Values[33] = DateTime.Now;
                Values[34] = DateTime.Now;
                Values[35] = 0;

                Values[6] = sharpEvnevanSharpTypeName;
                addedNode = AppendNode(0, parentNode, Values);
                if (addedNode == null)
                {
                    return null;
                }
                addedNode.StateImageIndex = 2;
                addedNode.Visible = true;
                if (parentNode != null)
                {
                    if (parentNode.StateImageIndex <= 2)
                    {
                        parentNode.StateImageIndex = 0;
                    }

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
            return addedNode;
        }

        /// <summary>
        /// Deletes the listed RIDs from the document database only, passing along this document's
        /// navigation flag. It does not remove any tree nodes, and errors are logged rather than
        /// rethrown.
        /// </summary>
        public void DeleteDeletedItem_Navigion(List<int> subNodeRIDs)
        {
            try
            {                
                LTAnalysisDAL. tTreeDocumentDelete(mDecsDocFileManager, subNodeRIDs, this.IsNavigation);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base control
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
