/*
 * Handles keyboard shortcuts, deferred timer work, password dialogs, batch node creation, layout
 * and check-state changes for the tree-list document control. DoShortcut tests key groups in a
 * fixed order: Ctrl alone, then Shift alone, then keys without a modifier test, then Ctrl+Shift.
 * The mIsEnd flag stops the later groups once one group has handled a key, and most tree actions
 * return early unless tlFolder has focus. Timers defer some work: opening the Topic editor, a
 * one-shot backup copy of the document file, a node-count threshold check, and re-showing newly
 * added nodes while a search is active. Check-state changes are saved per node and then climb
 * through parent nodes.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Win32;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel;
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this control, not kept per document.
        /// </summary>
        internal static bool mIsSuspendLayout = false;
        internal static int ColumnAAbsoluteIndex = 6; //文件夹或文件所在列号，相对编辑器0起始专用
        /// <summary>
        /// A plain field holder with no behaviour. It describes a control placed in one cell, keyed
        /// by record, column and node identifiers, together with its type and content.
        /// </summary>
        internal class CellControlInformation
        {//单元格相关控件信息
            internal int RID;
            internal int ColumnIndex;
            internal int NodeRID;
            internal int ControlType;
            internal int ShowType; //1按钮 2复选框 3图片
            internal string ItemContent;
        }
        /// <summary>
        /// Has the same shape as CellControlInformation but without ColumnIndex and NodeRID, so it
        /// is not tied to a single cell.
        /// </summary>
        internal class ColumnCellControlInformation
        {
            internal int RID;
            internal int ControlType;
            internal int ShowType; //1按钮 2复选框 3图片
            internal string ItemContent;
        }
        /// <summary>
        /// Static and null until some code assigns it, so all instances share one array.
        /// </summary>
        internal static string[] mColumnsOriginalCaption = null;
        /// <summary>
        ///快捷键操作
        /// </summary>
        /// <param name="e"></param>
        void DoShortcut(KeyEventArgs e)
        {
            // mIsEnd records that a key was consumed, so each later switch group is skipped. The
            // group order (Ctrl, Shift, plain, Ctrl+Shift) decides which action wins.
            bool mIsEnd = false;
            // Modifiers is compared by equality, so Ctrl alone matches here but Ctrl+Shift does
            // not. Those combinations pass on to the last block, which tests e.Control and e.Shift
            // instead.
            Keys xModifers = e.Modifiers;
            if (xModifers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.N:
                        // Returning early when the tree lacks focus leaves the key unhandled for
                        // whichever control has focus, and it also skips every later group.
                        if (!tlFolder.Focused) return;
                        AddNewNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    // Ctrl+Enter and Ctrl+F3 both add a child under the current node and mark the
                    // key handled.
                    case Keys.Enter:
                        if (!tlFolder.Focused) return;
                        AddNewSubNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    case Keys.F3:
                        if (!tlFolder.Focused) return;
                        AddNewSubNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    // Copy, cut and the move and level actions set mIsEnd but leave e.Handled
                    // false.
                    case Keys.C:
                        if (!tlFolder.Focused) return;
                        DoCopy();
                        mIsEnd = true;
                        break;
                    case Keys.Y:
                        if (!tlFolder.Focused) return;
                        DoCut();
                        mIsEnd = true;
                        break;
                    case Keys.V:
                        // Paste is throttled. A second Ctrl+V within one second of the last
                        // accepted one breaks out with mIsEnd still false, and no later group
                        // handles V. The timestamp is updated before the focus check, so a Ctrl+V
                        // while the tree is unfocused still restarts the one-second window.
                        if ((DateTime.Now - mLastPasetTime).TotalSeconds <= 1)
                        {
                            break;
                        }
                        mLastPasetTime = DateTime.Now;
                        if (!tlFolder.Focused) return;
                        Paste();
                        mIsEnd = true;
                        break;
                    // Ctrl+F runs whatever has focus, as do Ctrl+R, Ctrl+P and Ctrl+E below.
                    case Keys.F:
                        FocusSearchTextbox();
                        mIsEnd = true;
                        break;
                    case Keys.U:
                        if (!tlFolder.Focused) return;
                        DoMoveUp();
                        mIsEnd = true;
                        break;
                    case Keys.D:
                        if (!tlFolder.Focused) return;
                        DoMoveDown();
                        mIsEnd = true;
                        break;
                    case Keys.L:
                        if (!tlFolder.Focused) return;
                        UpLevel();//左移
                        mIsEnd = true;
                        break;
                    case Keys.R:
                        DownLevel();//右移
                        mIsEnd = true;
                        break;
                    case Keys.P:
                        DoChangeCellControl();
                        mIsEnd = true;
                        break;
                    case Keys.E:
                        // The Topic editor is opened from the timer's tick, after this key handler
                        // has returned, not inside it.
                        tmrDelayForDoEnterTopicColumnEdtor.Enabled = true;
                        mIsEnd = true;
                        break;
                }
            }
            if (!mIsEnd)
            {
                // Shift+Enter and Shift+F3 insert a node before the current one. Shift+F4 and
                // Shift+F5 mirror plain F4 and F5 but move up and outdent instead of down and
                // indent.
                if (xModifers == Keys.Shift)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:
                            if (!tlFolder.Focused) return;
                            AddNewNodeBeforeShortcut();
                            e.Handled = true;
                            mIsEnd = true;
                            break;
                        case Keys.F3:
                            if (!tlFolder.Focused) return;
                            AddNewNodeBeforeShortcut();
                            e.Handled = true;
                            mIsEnd = true;
                            break;
                        case Keys.F4:
                            if (!tlFolder.Focused) return;
                            DoMoveUp();
                            mIsEnd = true;
                            break;
                        case Keys.F5:
                            if (!tlFolder.Focused) return;
                            UpLevel();//左移
                            mIsEnd = true;
                            break;
                        // Shift+Right expands and Shift+Left collapses the current node. Neither
                        // moves the node.
                        case Keys.Right:
                            DoShiftRigthLeftShortcut(false);//右
                            mIsEnd = true;
                            break;
                        case Keys.Left:
                            DoShiftRigthLeftShortcut(true);//左
                            mIsEnd = true;
                            break;
                    }
                }
            }
            // This block does not test Modifiers, so it also runs for any combination left
            // unconsumed above. For example, Alt+Enter adds a node, and Ctrl+Delete deletes like
            // Delete.
            if (!mIsEnd)
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        if (!tlFolder.Focused) return;
                        AddNewNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    case Keys.F3:
                        if (!tlFolder.Focused) return;
                        AddNewNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    case Keys.Insert:
                        if (!tlFolder.Focused) return;
                        AddNewSubNodeWithShortcut();
                        e.Handled = true;
                        mIsEnd = true;
                        break;
                    case Keys.F4:
                        if (!tlFolder.Focused) return;
                        DoMoveDown();
                        mIsEnd = true;
                        break;
                    case Keys.F5:
                        if (!tlFolder.Focused) return;
                        DownLevel();//右移
                        mIsEnd = true;
                        break;
                    case Keys.F6:
                        DoChangeCellControl();
                        mIsEnd = true;
                        break;
                    case Keys.F8:
                        FocusSearchTextbox();
                        mIsEnd = true;
                        break;
                    case Keys.F9:
                        DoCancelFilter_Click();//关闭检索
                        mIsEnd = true;
                        break;
                    case Keys.Delete:
                        if (!tlFolder.Focused) return;
                        // The menu handler is called with null sender and arguments.
                        mnuDeleteNode_Click(null, null);
                        mIsEnd = true;
                        break;
                }
            }
            // Reached only when nothing above consumed the key. These three cases set neither
            // mIsEnd nor e.Handled.
            if (!mIsEnd && e.Control && e.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.F11:
                        // Each press flips visibility. BringToFront places the list box above the
                        // tree before it is shown.
                        mListboxIsShow = !mListboxIsShow;
                        listBoxControl1.BringToFront();
                        listBoxControl1.Visible = mListboxIsShow;
                        break;
                    case Keys.F12:
                        // Opens the batch node-creation dialog with null arguments.
                        bsiSetOpenFolder_ItemClick(null, null);
                        break;
                    case Keys.End:
                        GC.Collect();
                        break;
                }
            }
        }

        private void TmrDelayForDoEnterTopicColumnEdtor_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is disabled first, so each Ctrl+E yields one tick and no repeat, even
                // if opening the editor throws.
                tmrDelayForDoEnterTopicColumnEdtor.Enabled = false;
                DoEnterTopicColumnEdtor();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(ex);
            }
        }
        void DoEnterTopicColumnEdtor()
        {
            // Does nothing when no Topic column is found.
            TreeListColumn xColumn = GetColumn("Topic");
            if (xColumn != null)
            {
                // The tree and the column are focused, and editing allowed, before ShowEditor.
                // ActiveEditor is read only after ShowEditor has opened an editor for that cell.
                tlFolder.Focus();
                // AllowEdit is switched on here and left on; this method does not reset it.
                xColumn.OptionsColumn.AllowEdit = true;
                tlFolder.FocusedColumn = xColumn;
                tlFolder.ShowEditor();
                tlFolder.ActiveEditor.Focus();
            }
        }
        /// <summary>
        /// IsLeft true collapses and false expands. A null current node or a node without children
        /// is ignored.
        /// </summary>
        void DoShiftRigthLeftShortcut(bool IsLeft)
        {
            TreeListNode xNode = GetCurrentNode();
            if (xNode != null)
            {
                if (xNode.HasChildren)
                {
                    xNode.Expanded = !IsLeft;
                }
            }
        }

        private void bsiSetOpenFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            // xDialogForm is closed after the form returns and again in finally, so it is closed
            // even if showing the form throws.
            ShowDialogManager xDialogForm = new ShowDialogManager(this);
            try
            {
                frmCreateNodes frmCreateTreeNodes = new frmCreateNodes();
                // Ini receives this control before the form is shown modally.
                frmCreateTreeNodes.Ini(this);
                xDialogForm.ShowDialog(frmCreateTreeNodes);
                frmCreateTreeNodes.ShowDialog();
                xDialogForm.Close();
            }
            catch (Exception xe)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(xe);
            }
            finally
            {
                xDialogForm.Close();
            }
        }
        /// <summary>
        /// Creates NodesCount nodes under the focused node, with topics "0", "1", ... and
        /// DisplaySort equal to each index. A count of zero or less creates nothing but still
        /// expands and re-sorts. EndUpdate in finally re-enables painting even when creation fails.
        /// </summary>
        internal void CreateNodes(int NodesCount)
        {
            try
            {
                tlFolder.BeginUpdate();
                // With no focused node, null is passed on as the parent and nothing is expanded.
                TreeListNode xFatherNode = tlFolder.FocusedNode;
                for (int i = 0; i < NodesCount; i++)
                {
                    CreateNodes(i.ToString(), xFatherNode, i);
                }
                if (xFatherNode != null) xFatherNode.Expanded = true;
                ReSort();
            }
            catch (Exception xe)
            {
                Cursor.Current = Cursors.Default;
                Logger.WriteAppErrorLog(xe);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }
        /// <summary>
        /// Builds one entity: parent RID taken from the given node, an empty Memo255, and equal
        /// create and modify dates. It then passes the entity to AddCopiedNode with a new
        /// connection from mDecsDocFileManager.
        /// </summary>
        void CreateNodes(string topic, TreeListNode ParentNode, int DisplaySort)
        {
            string xControlList18 = "";
            TreeDocumentEntity xNodeDef = new TreeDocumentEntity();
            xNodeDef.ParentID = GetNodeRID(ParentNode);
            xNodeDef.Topic = topic;
            xNodeDef.Memo255 = xControlList18;
            xNodeDef.CreateDate = DateTime.Now;
            // Copies CreateDate instead of reading the clock again, so both timestamps are
            // identical.
            xNodeDef.ModifyDate = xNodeDef.CreateDate;
            xNodeDef.DisplaySort = DisplaySort;
            AddCopiedNode(mDecsDocFileManager.GetNewDbConnection(), xNodeDef, ParentNode);
        }
        void FocusSearchTextbox()
        {
            // SelectAll lets the user type over the previous search text at once.
            mtxtSearch.Focus();
            mtxtSearch.SelectAll();
        }
        void AddNewSubNodeWithShortcut()
        {
            // PostEditor commits any open cell edit before the new node is added.
            tlFolder.PostEditor();
            AddNewSubNode();
        }
        void AddNewNodeWithShortcut()
        {
            tlFolder.PostEditor();
            AddNewNode();
        }
        void AddNewNodeBeforeShortcut()
        {
            tlFolder.PostEditor();
            AddNewNodeBefore();
        }

        private void simpleButton4_Click_1(object sender, EventArgs e)
        {
            SetPassword();
        }
        void SetPassword()
        {
            ShowDialogManager xDialogForm = new ShowDialogManager(this);
            try
            {
                frmSetDecsPassword xFrmPassword = new frmSetDecsPassword();
                xDialogForm.ShowDialog(xFrmPassword);
                xFrmPassword.ShowDialog();
                xDialogForm.Close();
                // Nothing changes when the dialog is cancelled.
                if (!xFrmPassword.IsCancel)
                {
                    // Only folder type 3 attempts the change. For other types the dialog is shown,
                    // but no change and no prompt follow.
                    if (mFolderType == 3)
                    {
                        // A false result is reported as a possibly wrong old password.
                        if (mDecsDocFileManager.ChangeEncrypt(xFrmPassword.OldPassword, xFrmPassword.NewPassword) == true)
                        {
                            DialogForm.ShowPrompt("密码设置成功！", this);
                        }
                        else
                        {
                            DialogForm.ShowPrompt("密码设置失败，可能是旧密码不正确。", this);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged; the user sees no prompt.
                Logger.WriteAppErrorLog(e);
            }
            finally
            {
                xDialogForm.Close();
            }
        }

        void RemovePassword()
        {
            ShowDialogManager xDialogForm = new ShowDialogManager(this);
            try
            {
                frmDecsPassword xFrmPassword = new frmDecsPassword();
                xDialogForm.ShowDialog(xFrmPassword);
                xFrmPassword.ShowDialog();
                xDialogForm.Close();
                // Unlike SetPassword, removal does not check mFolderType before calling
                // RemoveEncrypt.
                if (!xFrmPassword.IsCancel)
                {
                    string xPassword = xFrmPassword.Password;
                    if (mDecsDocFileManager.RemoveEncrypt(xPassword) == true)
                    {
                        DialogForm.ShowPrompt("密码清除成功！", this);
                    }
                    else
                    {
                        DialogForm.ShowPrompt("密码清除失败，可能是旧密码不正确。", this);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteAppErrorLog(e);
            }
            finally
            {
                xDialogForm.Close();
            }
        }

        private void simpleButton18_Click(object sender, EventArgs e)
        {
            RemovePassword();
        }
        private void frmDecsDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            mtxtSearch = null;
        }

        private void UCDecsDocument_SizeChanged(object sender, EventArgs e)
        {
            // Widths under 400 and calls during loading skip layout entirely.
            if (this.ClientSize.Width < 400)
            {
                return;
            }
            if (mIsFormLoading)
            {
                return;
            }
            try
            {
                // The flag is true only while this layout runs and is reset in finally, even on
                // error.
                mIsSettingColumnWidth = true;
                tlFolder.BeginUpdate();
                if (!mIsFormLoading)
                {
                    // The tree is pinned at (2,2) and fills the rest of the client area. For
                    // example, a 1000x600 client gives a 998x598 tree.
                    int xLeft = 2;
                    if (tlFolder.Left != xLeft)
                    {
                        tlFolder.Left = xLeft;
                    }
                    int xTop = 2;
                    if (tlFolder.Top != xTop)
                    {
                        tlFolder.Top = xTop;
                    }
                    tlFolder.Height = this.ClientSize.Height - xTop;
                    tlFolder.Width = this.ClientSize.Width - xLeft;
                    // Column widths are set once, the first time the tree exceeds 300 in both
                    // dimensions. IsSetedColumnWidth stops this from running again on later
                    // resizes.
                    if (tlFolder.Height > 300 && tlFolder.Width > 300 && IsSetedColumnWidth == false)
                    {
                        SetColumnWidth();
                        IsSetedColumnWidth = true;
                    }
                    // Row height is reapplied from the config on every resize when a config
                    // exists.
                    if (mTreeExcelConfig != null)
                    {
                        this.TreeRowHeight = mTreeExcelConfig.TreeRowHeight;
                    }
                }
            }
            catch (Exception xe)
            {
                Logger.WriteAppErrorLog(xe);
            }
            finally
            {
                mIsSettingColumnWidth = false;
                tlFolder.EndUpdate();
            }
        }

        private void tmrOpenTimeCounter_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer turns itself off, so each enabling produces one backup.
                tmrOpenTimeCounter.Enabled = false;
                if (mDecsDocFileManager != null)
                {
                    string mDBPath = mDecsDocFileManager.DecsFullFileName;
                    // Backups go into a maindb subfolder under the backup folder, which is created
                    // on first use.
                    string backupRootPath = SolreRexCommon.GetBackupFolder(mDecsDocFileManager.mFilename);
                    backupRootPath = backupRootPath + @"\maindb";
                    if (!Directory.Exists(backupRootPath))
                        Directory.CreateDirectory(backupRootPath);
                    // The yyyyMMddHHmmssfff stamp gives a name unique to the millisecond that also
                    // sorts in time order.
                    string xBackupFileName = backupRootPath + @"\main" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".pxls";
                    // File.Copy without overwrite throws if the target exists. The exception is
                    // logged and DBChangeCount keeps its value.
                    File.Copy(mDBPath, xBackupFileName);
                    // DBChangeCount is reset only after a successful copy.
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

        private void tmrAddAlarm_Tick(object sender, EventArgs e)
        {
            try
            {
                // One-shot: each enabling runs a single check.
                tmrAddAlarm.Enabled = false;
                bool xIsRight = false;
                // Worked thresholds: xStandardParentCount = 184 + 16 = 200. cancelbutton = 200 + 2
                // - 3 - 5 - 10 = 184. QueryByWeekButton = 600 + 199 - 8 - 10 = 781. btnTodu = 1800
                // + 200 + 3 - 10 - 10 - 10 = 1973.
                int xStandardParentIndex = 16;
                int xStandardParentCount = (184 + xStandardParentIndex);
                int cancelbutton = xStandardParentCount + 2 - 3;
                int QueryByWeekButton = (600 + xStandardParentCount + 2 - 3);
                int btnTodu = (1800 + xStandardParentCount + 3 - 10);
                cancelbutton = cancelbutton - 5 - 10;//非正式版限制
                QueryByWeekButton = QueryByWeekButton - 8 - 10;//非正式版限制
                btnTodu = btnTodu - 10 - 10;//非正式版限制
                // Type 0 compares mNodesCount with 184, type 1 with 781 and type 2 with 1973, and
                // a count equal to the threshold still passes. Type 3 always passes. Any other
                // type leaves xIsRight false, so the prompt appears.
                switch (mFolderType)
                {
                    case 0://知识库
                        if (mNodesCount <= cancelbutton)
                        {
                            xIsRight = true;
                        }
                        else
                        {
                            xIsRight = false;
                        }
                        break;
                    case 1://计数表
                        if (mNodesCount <= QueryByWeekButton)
                        {
                            xIsRight = true;
                        }
                        else
                        {
                            xIsRight = false;
                        }
                        break;
                    case 2://日记本
                        if (mNodesCount <= btnTodu)
                        {
                            xIsRight = true;
                        }
                        else
                        {
                            xIsRight = false;
                        }
                        break;
                    case 3://受限文件
                        xIsRight = true;
                        break;
                }
                if (xIsRight == false)
                {
                    // ProcessStart runs with "register" only if the user confirms. Declining
                    // changes nothing.
                    if (DialogForm.Confirm("行数接近或已经达到免费版的新增限制。\r\n是否立即升级为VIP会员解锁全部功能", this))
                    {
                        UCTreeExcel2024.ProcessStart("register");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        private void tlFolder_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // AfterCheckNode may call itself for each ancestor in turn.
            AfterCheckNode(e.Node);
        }
        void AfterCheckNode(TreeListNode CheckChangedNode)
        {
            try
            {
                // The check state is saved as a byte in IsLockEdit: 1 for Checked, and 0 for
                // Unchecked or Indeterminate.
                ByteCellValueChanged("IsLockEdit", CheckChangedNode, Convert.ToByte(CheckChangedNode.CheckState == CheckState.Checked ? 0x01 : 0x00));
                // The parent becomes checked exactly when all its children are checked. If that
                // changes the parent, the method recurses so the change climbs upward. For
                // example, checking the last unchecked child of A checks A, which may then check
                // A's parent.
                TreeListNode xCheckNode = CheckChangedNode.ParentNode;
                if (xCheckNode != null)
                {
                    TreeListNodes xNodes = xCheckNode.Nodes;
                    bool xCheck = true;
                    // The loop stops at the first unchecked child. The parent's Nodes always
                    // includes CheckChangedNode, so the list is never empty.
                    foreach (TreeListNode xNode in xNodes)
                    {
                        if (xNode.Checked == false)
                        {
                            xCheck = false;
                            break;
                        }
                    }
                    if (xCheckNode.Checked != xCheck)
                    {
                        xCheckNode.Checked = xCheck;
                        AfterCheckNode(xCheckNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tlFolder_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        private void tmrShowNewAdd_Tick(object sender, EventArgs e)
        {
            try
            {
                // While a search is active, finally re-enables the timer. So every 500 ms, nodes
                // in mFilteringAddNode hidden by the filter are made visible again. Once
                // mIsSearching is false, the timer stays off.
                tmrShowNewAdd.Enabled = false;
                if (mIsSearching)
                {
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode xNode in mFilteringAddNode)
                    {
                        if (!xNode.Visible)
                        {
                            xNode.Visible = true;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Logger.WriteAppErrorLog(x);
            }
            finally
            {
                tmrShowNewAdd.Enabled = mIsSearching;
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The timers were created with components as their container, so disposing it also
            // disposes them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlFolder = new DevExpress.XtraTreeList.TreeList();
            this.simpleButton12 = new DevExpress.XtraEditors.SimpleButton();
            this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
            this.tmrOpenTimeCounter = new System.Windows.Forms.Timer(this.components);
            this.tmrHideAfterShow = new System.Windows.Forms.Timer(this.components);
            this.tmrDealyLeftCoordChanged = new System.Windows.Forms.Timer(this.components);
            this.tmrAddAlarm = new System.Windows.Forms.Timer(this.components);
            this.tmrShowNewAdd = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tlFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // tlFolder
            // 
            this.tlFolder.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(244)))), ((int)(((byte)(191)))));
            this.tlFolder.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(244)))), ((int)(((byte)(191)))));
            this.tlFolder.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(244)))), ((int)(((byte)(191)))));
            this.tlFolder.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(244)))), ((int)(((byte)(191)))));
            this.tlFolder.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tlFolder.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.tlFolder.Appearance.SelectedRow.Options.UseForeColor = false;
            this.tlFolder.Appearance.Row.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlFolder.Appearance.Row.Options.UseFont = true;
            this.tlFolder.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlFolder.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.tlFolder.Location = new System.Drawing.Point(0, 0);
            this.tlFolder.LookAndFeel.SkinName = "Visual Studio 2013 Blue";
            this.tlFolder.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tlFolder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlFolder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tlFolder.MinWidth = 29;
            this.tlFolder.Name = "tlFolder";
            this.tlFolder.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlFolder.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.tlFolder.OptionsView.AutoWidth = false;
            this.tlFolder.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Default;
            this.tlFolder.OptionsView.ShowCheckBoxes = false;
            this.tlFolder.OptionsView.ShowIndicator = false;
            this.tlFolder.OptionsView.ShowVertLines = false;
            this.tlFolder.RowHeight = 48;
            this.tlFolder.Size = new System.Drawing.Size(2034, 777);
            this.tlFolder.TabIndex = 0;
            this.tlFolder.TreeLevelWidth = 26;
            this.tlFolder.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.tlFolder_CustomDrawNodeCheckBox);
            this.tlFolder.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlFolder_DragDrop);
            this.tlFolder.DragEnter += new System.Windows.Forms.DragEventHandler(this.tlFolder_DragEnter);
            this.tlFolder.DragOver += new System.Windows.Forms.DragEventHandler(this.tlFolder_DragOver);
            this.tlFolder.DoubleClick += new System.EventHandler(this.tlFolder_DoubleClick);
            this.tlFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tlFolder_MouseClick);
            this.tlFolder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlFolder_MouseDoubleClick);
            this.tlFolder.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlFolder_MouseMove);
            this.tlFolder.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.tlFolder_BeforeExpand);
            this.tlFolder.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.tlFolder_BeforeCollapse);
            this.tlFolder.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.tlFolder_PopupMenuShowing);
            this.tlFolder.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterExpand);
            this.tlFolder.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterCollapse);
            this.tlFolder.StateImageClick += new DevExpress.XtraTreeList.NodeClickEventHandler(this.tlFolder_StateImageClick);
            this.tlFolder.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.tlFolder_AfterDragNode);
            this.tlFolder.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterCheckNode);
            this.tlFolder.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlFolder_FocusedNodeChanged);
            this.tlFolder.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.tlFolder_FocusedColumnChanged);
            this.tlFolder.SelectionChanged += new EventHandler(this.tlFolder_SelectionChanged);
            this.tlFolder.LeftCoordChanged += new EventHandler(this.tlFolder_LeftCoordChanged);
            this.tlFolder.TopVisibleNodeIndexChanged += new EventHandler(this.tlFolder_TopVisibleNodeIndexChanged);
            this.tlFolder.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tlFolder_CellValueChanged);
            this.tlFolder.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tlFolder_ShowingEditor);
            this.tlFolder.Resize += new EventHandler(this.tlFolder_Resize);
            // 
            // simpleButton12
            // 
            this.simpleButton12.Location = new System.Drawing.Point(0, 0);
            this.simpleButton12.Name = "simpleButton12";
            this.simpleButton12.Size = new System.Drawing.Size(75, 23);
            this.simpleButton12.TabIndex = 0;
            // 
            // listBoxControl1
            // 
            this.listBoxControl1.Location = new System.Drawing.Point(1508, 0);
            this.listBoxControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listBoxControl1.Name = "listBoxControl1";
            this.listBoxControl1.Size = new System.Drawing.Size(580, 700);
            this.listBoxControl1.TabIndex = 14;
            this.listBoxControl1.Visible = false;
            // 
            // tmrOpenTimeCounter
            // 
            this.tmrOpenTimeCounter.Interval = 10000;
            this.tmrOpenTimeCounter.Tick += new System.EventHandler(this.tmrOpenTimeCounter_Tick);
            // 
            // tmrHideAfterShow
            // 
            this.tmrHideAfterShow.Interval = mCellControlsCount;
            this.tmrHideAfterShow.Tick += new System.EventHandler(this.tmrHideAfterShow_Tick);
            // 
            // tmrDealyLeftCoordChanged
            // 
            this.tmrDealyLeftCoordChanged.Interval = 62;
            this.tmrDealyLeftCoordChanged.Tick += new System.EventHandler(this.tmrDealyLeftCoordChanged_Tick);
            // 
            // tmrAddAlarm
            // 
            this.tmrAddAlarm.Interval = 1000;
            this.tmrAddAlarm.Tick += new System.EventHandler(this.tmrAddAlarm_Tick);
            // 
            // tmrShowNewAdd
            // 
            this.tmrShowNewAdd.Interval = 500;
            this.tmrShowNewAdd.Tick += new System.EventHandler(this.tmrShowNewAdd_Tick);
            // 
            // UCDecsDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxControl1);
            this.Controls.Add(this.tlFolder);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UCDecsDocument";
            this.Size = new System.Drawing.Size(2698, 1402);
            this.Load += new System.EventHandler(this.UCDecsDocument_Load);
            this.SizeChanged += new EventHandler(this.UCDecsDocument_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTree_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tlFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
