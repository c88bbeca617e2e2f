/*
 * Copies tree nodes to the clipboard, pastes them back into the tree, filters the tree by search
 * text, and keeps folder open/closed icons in step with expand and collapse. Copying flattens the
 * chosen nodes and their descendants into a "decs" DataTable and stores it on the clipboard as XML
 * bytes. Pasting reads that table back and rebuilds the hierarchy under the focused node inside
 * one SQLite transaction, giving each node spaced DisplaySort values. Searching hides or shows the
 * TreeListNode held in each mdtData row using LIKE filters built from the search text. Before the
 * first search it saves folder expand states, and CancelFilter restores them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

using DevExpress.XtraSpreadsheet;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel;
using Solrerex.MyType.ExcelSheet2024;
using Solrerex.MyType.ExcelSheet2024.Properties;


using System.Drawing;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList tlFolder;
        private DevExpress.XtraEditors.SimpleButton simpleButton12;
        private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
        private Timer tmrOpenTimeCounter;
        private Timer tmrHideAfterShow;
        private Timer tmrDealyLeftCoordChanged;
        private Timer tmrAddAlarm;
        private Timer tmrShowNewAdd;
        private Timer tmrDelayInput;
        internal DevExpress.XtraEditors.TextEdit mtxtSearch;

        /// <summary>
        /// True from the first non-empty search until ResumeFolderExpandStatus runs. While it is
        /// true, later searches skip taking a new expand-state snapshot, so the state from before
        /// filtering is kept.
        /// </summary>
        private bool mIsSearching;
        /// <summary>
        /// Scroll position saved when filtering starts. CancelFilter returns to it when no current
        /// node exists.
        /// </summary>
        private int mBeforeFilterTopVisibleNodeIndex;
        /// <summary>
        /// Each row holds its TreeListNode in column 0 and has a NodeName column. DoSearch filters
        /// on NodeName and then shows or hides the node found in column 0.
        /// </summary>
        private DataTable mdtData;
        /// <summary>
        /// Set to mdtData's row count each time GetFolderExpandStatus takes a snapshot.
        /// </summary>
        private int mNodesCount;

        internal int CellControlStartAbsoluteIndex;
        private bool mIsCustomDrawNodeCelling;
        private const int mCellControlsCount = 31;
        private Control[,] mDelayShowColumnCellControls;
        private Control mCurrentCellControlFormClick;
        private int CellControlFormClick_Index;
        private int CellControlFormClick_ControlIndex;

        internal void EnabledPasteCheckFromClipbarod()
        {
            if (mnuPaste == null)
            { return; }

            // Passes false so that checking whether Paste is possible leaves the clipboard data in
            // place.
            DataTable dt = GetDataTableFromClipboard(false);
            bool blIsEnabled = dt != null;

            if (blIsEnabled)
            {
                // When the clipboard holds a table and nodes are remembered as copied, each
                // remembered node's Topic must match some row in the table. If even one Topic is
                // missing, the remembered list is treated as stale and cleared. A null Topic
                // becomes the filter Topic=''.
                if (mCopyTreeListNodes.Count > 0)
                {
                    bool blNotFind = true;
                    DataView dv = dt.DefaultView;
                    string txt;

                    foreach (TreeListNode selectedNode in mCopyTreeListNodes)
                    {
                        txt = GetColumnValue(selectedNode, "Topic");
                        dv.RowFilter = "Topic='" + txt?.Replace("'", "''") + "'";
                        if (dv.Count == 0)
                        {
                            blNotFind = false;
                            break;
                        }
                    }

                    if (!blNotFind)
                    {
                        mCopyTreeListNodes.Clear();
                    }
                }
            }
            else
            {
                // With no readable clipboard table, Paste is enabled only when copied nodes are
                // still remembered.
                blIsEnabled = mCopyTreeListNodes.Count > 0;
            }

            // The menu item's image and Enabled flag are changed only when the state actually
            // differs.
            if (mnuPaste.Enabled != blIsEnabled)
            {
                Image img = blIsEnabled ? Resources.Paste : Resources.PasteDisabe;
                mnuPaste.Image = img;
                mnuPaste.Enabled = blIsEnabled;
            }

            // The window viewer is told the state on every call, even when the menu item is
            // unchanged.
            mUCWindowViewr.EnabledPaste(blIsEnabled);
        }

        #region 拷贝粘贴数据

        /// <summary>
        /// Builds a five-column table named "decs" and writes every selected node and its whole
        /// subtree into it through WriteNodeData. The table is then saved on the clipboard as XML
        /// bytes under the custom format "decs". Any failure is logged and does not reach the
        /// caller.
        /// </summary>
        private void CopyToClip(List<TreeListNode> copyTreeListNodes)
        {
            try
            {
                //创建新表
                DataTable dt = new DataTable("decs");//创建DataTable实例
                DataColumn myDataColumnID = new DataColumn();//创建DataColumn实例
                myDataColumnID.ColumnName = "ID";
                myDataColumnID.DataType = Type.GetType("System.Int32");//设置字段类型
                myDataColumnID.DefaultValue = 0;
                dt.Columns.Add(myDataColumnID);//添加自定义列

                DataColumn myDataColumnParentID = new DataColumn();//创建DataColumn实例
                myDataColumnParentID.ColumnName = "ParentID";
                myDataColumnParentID.DataType = Type.GetType("System.Int32");//设置字段类型
                myDataColumnParentID.DefaultValue = 0;
                dt.Columns.Add(myDataColumnParentID);//添加自定义列

                DataColumn myDataColumnTopic = new DataColumn();//创建DataColumn实例
                myDataColumnTopic.ColumnName = "Topic";
                myDataColumnTopic.DataType = Type.GetType("System.String");//设置字段类型
                myDataColumnTopic.MaxLength = 255;
                dt.Columns.Add(myDataColumnTopic);//添加自定义列

                DataColumn myDataColumnMemo255 = new DataColumn();//创建DataColumn实例
                myDataColumnMemo255.ColumnName = "Memo255";
                myDataColumnMemo255.DataType = Type.GetType("System.String");//设置字段类型
                myDataColumnMemo255.MaxLength = 255;
                dt.Columns.Add(myDataColumnMemo255);//添加自定义列

                DataColumn myDataColumnSort = new DataColumn();//创建DataColumn实例
                myDataColumnSort.ColumnName = "DisplaySort";
                myDataColumnSort.DataType = Type.GetType("System.Int32");//设置字段类型
                myDataColumnSort.DefaultValue = 0;
                dt.Columns.Add(myDataColumnSort);//添加自定义列

                // IDs in the clipboard table start at 1, so ParentID 0 can mark the rows for the
                // top-level copied nodes.
                int CurrentID = 1;
                foreach (TreeListNode theNode in copyTreeListNodes)
                {
                    WriteNodeData(dt, theNode, ref CurrentID, 0);
                }
                dt.AcceptChanges();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // WriteSchema puts the column definitions into the XML.
                    // GetDataTableFromClipboard needs them to rebuild typed columns in a new,
                    // empty DataTable.
                    dt.WriteXml(memoryStream, XmlWriteMode.WriteSchema);

                    byte[] buffer = memoryStream.ToArray();

                    Clipboard.Clear();
                    // Stored as a byte array. GetDataTableFromClipboard reads this same format and
                    // treats the object as byte[].
                    Clipboard.SetData("decs", buffer);
                }
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
        }

        /// <summary>
        /// Writes rows depth-first, in pre-order. Each node takes the next ID before its children
        /// are written, and each child records its parent's ID. For example, copying node A with
        /// children B and C, then node D, gives A=1 (parent 0), B=2 (parent 1), C=3 (parent 1) and
        /// D=4 (parent 0).
        /// </summary>
        void WriteNodeData(DataTable dtData, TreeListNode node, ref int CurrentID, int ParentID)
        {
            int MyID = CurrentID++;

            string Topic = node["Topic"].ToString();
            string Memo255 = node["Memo255"].ToString();
            int DisplaySort = (int)node["DisplaySort"];

            DataRow drNode = dtData.NewRow();
            drNode["ID"] = MyID;
            drNode["ParentID"] = ParentID;
            drNode["Topic"] = Topic;
            drNode["Memo255"] = Memo255;
            drNode["DisplaySort"] = DisplaySort;
            dtData.Rows.Add(drNode);

            if (node.HasChildren)
            {
                foreach (TreeListNode subNode in node.Nodes)
                {
                    WriteNodeData(dtData, subNode, ref CurrentID, MyID);
                }
            }
        }

        #region 剪切粘贴

        /// <summary>
        /// Checks that a non-garbage node is focused, then reads the clipboard table. Reading
        /// clears the clipboard, as for a cut. The larger the table, the more confirmation is asked
        /// before PasteFromClip(node, table) runs.
        /// </summary>
        private void PasteFromClip()
        {
            try
            {
                //不处理置顶服从废置节点
                TreeListNode focusedNode = tlFolder.FocusedNode;
                if (focusedNode == null)
                { return; }
                if (IsGarbageNode(focusedNode))
                { return; }

                DataTable dt = GetDataTableFromClipboard(true);
                if (dt != null)
                {
                    bool blCanInput = false;
                    int rowsCount = dt.Rows.Count;
                    // Over 2500 rows the paste is refused. From 101 to 500 rows one confirmation
                    // is needed, and above 500 a second one. For example, 300 rows asks once and
                    // 800 rows asks twice. Declining either prompt cancels the paste.
                    if (rowsCount > 2500)
                    {
                        DialogForm.ShowPrompt("不能复制或剪切超过2500行的数据", this);
                        return;
                    }
                    if (rowsCount > 100)
                    {
                        if (DialogForm.Confirm("要复制或剪切的行数：" + rowsCount.ToString() + "，\r\n需要较长的时间，确定要继续吗？ ", this))
                        {
                            if (rowsCount > 500)
                            {
                                if (DialogForm.Confirm("要复制或剪切的行数：" + rowsCount.ToString() + "，\r\n需要很长的时间，确定要继续吗？ ", this))
                                {
                                    blCanInput = true;
                                }
                            }
                            else
                            {
                                blCanInput = true;
                            }
                        }
                    }
                    else
                    {
                        blCanInput = true;
                    }
                    if (!blCanInput)
                    { return; }

                    if (blCanInput)
                    {
                        PasteFromClip(focusedNode, dt);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 从剪贴板获取数据对象
        /// </summary>
        /// <param name="IsClear">是否清除剪贴板，true剪贴操作时，false复制操作时</param>
        /// <returns>返回数据表</returns>
        private DataTable GetDataTableFromClipboard(bool IsClear)
        {
            // Stays null when no "decs" data is on the clipboard or reading fails.
            DataTable returnvalue = null;

            try
            {
                object obj = Clipboard.GetData("decs");
                if (obj != null)
                {
                    if (IsClear)
                    {
                        // The clipboard is cleared before its bytes are parsed, so a cut can be
                        // pasted only once.
                        Clipboard.Clear();
                    }
                    using (MemoryStream memoryStream = new MemoryStream(obj as byte[]))
                    {
                        returnvalue = new DataTable();

                        returnvalue.ReadXml(memoryStream);
                    }
                }
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }

            return returnvalue;
        }

        /// <summary>
        /// Inserts the clipboard hierarchy as children of the focused node. All inserts share one
        /// SQLite connection and one transaction. If any insert fails, the transaction is rolled
        /// back and the error logged, but the tree is still expanded, re-sorted and has its icons
        /// refreshed afterwards.
        /// </summary>
        private void PasteFromClip(TreeListNode focusedNode, DataTable dtData)
        {
            try
            {
                int MyRID = GetNodeRID(focusedNode);
                if (MyRID <= 0)
                { return; }


                tlFolder.BeginUnboundLoad();
                TreeListNode theChildNode = null;
                // Gap between the DisplaySort values of pasted siblings. It is 60 by default. When
                // the target already has children it becomes 10 times the child count, never below
                // 60. For example, 3 children still give 60, while 8 children give 80.
                int addValue = 60;
                if (focusedNode.HasChildren)
                {
                    theChildNode = focusedNode.Nodes[focusedNode.Nodes.Count - 1];
                    addValue = focusedNode.Nodes.Count * 10;
                    if (addValue < 60)
                    {
                        addValue = 60;
                    }
                }

                // The starting sort value comes from the parent's RID and its current last child,
                // which is null when the parent has no children.
                int DisplaySort = GetDisplaySort(MyRID, theChildNode);

                mDecsDocFileManager.BeginTransaction(1000 * 60 * 10);
                SQLiteConnection connection = mDecsDocFileManager.GetNewDbConnection();
                System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction();
                try
                {
                    // Marks the inserts as a batch for the time they run. The finally block clears
                    // the flag whether the commit succeeds or not.
                    mIsBatchUpdateDisplaySort = true;

                    int parentID = 0;
                    PasteFromClip(connection, dtData, parentID, focusedNode, DisplaySort, addValue);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    mIsBatchUpdateDisplaySort = false;
                    mDecsDocFileManager.EndTransaction();
                }

                focusedNode.Expanded = true;

                EnabledPaste(false);

                DBChangeCount++;
                ReSort();
            }
            finally
            {
                // Runs even when an exception ends the paste, so the unbound load opened earlier
                // is closed again.
                tlFolder.EndUnboundLoad();
            }

            #region 后期处理
            CheckNodeDisplaySort(focusedNode);

            mCutOrCopySourceNodeParentNode = null;
            CheckChildrenNodeStateImageIndex(focusedNode);
            #endregion
        }

        /// <summary>
        /// Recursively inserts the clipboard rows whose ParentID equals parentID, ordered by
        /// DisplaySort and limited to rows in the Added state. Each new node becomes the parent for
        /// the next level down. Children start counting from 0, so with a start of 100 and a gap of
        /// 60, top-level items get 160 and 220, and each one's children get 60, 120, and so on.
        /// </summary>
        private void PasteFromClip(SQLiteConnection connection, DataTable dtData, int parentID, TreeListNode focusedNode, int displaySort, int addValue)
        {
            string strFilter = "ParentID=" + parentID.ToString();
            DataView dv = new DataView(dtData, strFilter, "[DisplaySort]", DataViewRowState.Added);
            foreach (DataRowView drSourceNode in dv)
            {
                displaySort += addValue;
                TreeListNode theNewNode = CopyNodeAndSubNode(connection, drSourceNode, focusedNode, displaySort);
                // The row's ID in the clipboard table links it to its children's ParentID values.
                // It is not the database RID of the new node.
                int SourceNodeID = Convert.ToInt32(drSourceNode["ID"]);
                PasteFromClip(connection, dtData, SourceNodeID, theNewNode, 0, addValue);
            }
        }

        /// <summary>
        /// Builds a TreeDocumentEntity holding the target parent's RID, the copied Topic and
        /// Memo255, the given DisplaySort and the same timestamp for both creation and
        /// modification. It passes the entity to AddCopiedNode on the shared connection and returns
        /// the node that call produces.
        /// </summary>
        private TreeListNode CopyNodeAndSubNode(SQLiteConnection connection, DataRowView drSourceNode, TreeListNode ParentNode, int DisplaySort)
        {
            TreeListNode returnvalue = null;

            int insertID = 0;
            int ParentID = 0;
            string Topic = drSourceNode["Topic"].ToString();
            string Memo255 = drSourceNode["Memo255"].ToString();

            TreeDocumentEntity theEntity = new TreeDocumentEntity();
            theEntity.ParentID = GetNodeRID(ParentNode);
            theEntity.Topic = Topic;
            theEntity.Memo255 = Memo255;
            theEntity.CreateDate = DateTime.Now;
            theEntity.ModifyDate = theEntity.CreateDate;
            theEntity.DisplaySort = DisplaySort;
            returnvalue = AddCopiedNode(connection, theEntity, ParentNode);

            return returnvalue;
        }

        #endregion

        #endregion

        #region 响应拖放后自动展开,自动收缩

        private void tlFolder_AfterExpand(object sender, NodeEventArgs e)
        {
            try
            {
                TreeListNode theNode = e.Node;
                // Only state icons 0 to 2 (and negative ones) are switched to 1, the open-folder
                // icon. Indexes above 2 are status icons and are left alone. Any exception is
                // ignored.
                if (theNode.StateImageIndex <= 2 && theNode.StateImageIndex != 1)
                {
                    theNode.StateImageIndex = 1;
                }
            }
            catch (Exception)
            {
            }
        }

        private void tlFolder_AfterCollapse(object sender, NodeEventArgs e)
        {
            try
            {
                TreeListNode theNode = e.Node;
                // Works the same way as expanding, but sets icon 0. Status icons above 2 are kept.
                if (theNode.StateImageIndex <= 2 && theNode.StateImageIndex != 0)
                {
                    theNode.StateImageIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 处理整列StateImageIndex显示Bug，见http://www.devexpress.com/Support/Center/p/Q259479.aspx#78146779

        private const int IniTreeVisibleNodesCount = 1;//用于关闭前删除未加载的子节点的差值

        /// <summary>
        /// Looks up the image by its key in the images collection. An unknown key falls back to the
        /// closed-folder icon.
        /// </summary>
        private int GetStateImageIndex(String ImageName)
        {
            int returnvalue = (int)StateImageIndex.FolderClose;
            if (images.ContainsKey(ImageName))
            {
                returnvalue = images.IndexOfKey(ImageName);
            }

            return returnvalue;
        }

        /// <summary>
        /// Starts from the open-folder icon for nodes with children and the leaf icon for the rest.
        /// When GetIconKey returns a non-empty key for the node's DecisionStatus and DecisionStage,
        /// the image for that key is used instead.
        /// </summary>
        private int GetStatusStageJudgementImageIndex(TreeListNode theNode)
        {
            int returnvalue = theNode.HasChildren ? (int)StateImageIndex.FolderOpen : (int)StateImageIndex.Leaf;
            int decisionStatus = Convert.ToInt32(theNode["DecisionStatus"]);
            int decisionStage = Convert.ToInt32(theNode["DecisionStage"]);

            String ImageName = GetIconKey(decisionStatus, decisionStage);
            if (ImageName != "")
            {
                returnvalue = GetStateImageIndex(ImageName);
            }
            return returnvalue;
        }
        #endregion

        #region 所有的FindPanel功能

        internal void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Stops any pending delayed search so that pressing Enter runs exactly one
                    // search now.
                    tmrDelayInput.Enabled = false;

                    Cursor.Current = Cursors.WaitCursor;

                    DoSearch();

                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
        }

        internal void txtSearch_EditValueChanged(DevExpress.XtraEditors.TextEdit txtSearch)
        {
            try
            {
                // The text box is captured the first time its text changes. DoSearch reads
                // mtxtSearch, so a search cannot run before this.
                if (mtxtSearch == null)
                {
                    mtxtSearch = txtSearch; //后加上的，本应用户控件自身带有的，但合成中没找到，所以输入改变的时候加这句
                }

                // Starts the delay timer only when no delayed search is pending or running. The
                // trimmed text must also not be exactly one character long, and must not end with
                // ".". For example, typing "a" starts nothing, while "ab" starts the timer. Empty
                // text does start it, and DoSearch then clears the filter.
                if (!tmrDelayInput.Enabled)
                {
                    if (mInputIsProcessOK)
                    {
                        if (!tmrDelayInput.Enabled)
                        {
                            if (mtxtSearch.Text.Trim().Length != 1)//解决一idan就执行chidan的问题
                            {
                                if (!mtxtSearch.Text.EndsWith("."))
                                {
                                    tmrDelayInput.Enabled = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
        }

        private void tmrDelayInput_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is switched off so each tick runs one search. mInputIsProcessOK stays
                // false during the search so that edits made meanwhile do not restart the timer,
                // and the finally block sets it back.
                tmrDelayInput.Enabled = false;
                mInputIsProcessOK = false;

                DoSearch();
            }
            finally
            {
                mInputIsProcessOK = true;
            }
        }

        internal void cmdFilterFind_Click()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DoSearch();
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Each call takes a new search number. Nodes already handled by this search are stamped
        /// with it, so walking up the ancestors stops at the first stamped node and does not repeat
        /// work for matches that share parents.
        /// </summary>
        private void DoSearch()
        {
            int ThisSearch = mCurrentSearch++;

            try
            {
                tlFolder.BeginUpdate();

                string Str = mtxtSearch.Text.Trim();
                // The tree's own find highlighting gets the text with asterisks removed. The row
                // filter keeps the asterisks as wildcards.
                tlFolder.FindFilterText = Str.Replace("*", "");
                if (Str != "")
                {
                    // Only the first search in a filtering session records the scroll position and
                    // expand states, and starts tmrShowNewAdd. Later searches in the same session
                    // reuse that snapshot.
                    if (!mIsSearching)
                    {
                        mFilteringAddNode.Clear();
                        mIsSearching = true;
                        tmrShowNewAdd.Enabled = true;
                        mBeforeFilterTopVisibleNodeIndex = tlFolder.TopVisibleNodeIndex;

                        GetFolderExpandStatus();
                    }

                    DataView dataView = new DataView(mdtData);
                    // First hides and collapses every node whose row does not match. Matching
                    // nodes and their ancestors are then shown again.
                    dataView.RowFilter = "not (" + GetRowFilter(Str) + ")";
                    foreach (DataRowView drv in dataView)
                    {
                        TreeListNode theNode = (TreeListNode)drv[0];
                        theNode.Visible = false;
                        theNode.Expanded = false;
                    }

                    dataView.RowFilter = GetRowFilter(Str);
                    if (dataView.Count > 0)
                    {
                        List<TreeListNode> HierarchyNodes = new List<TreeListNode>();
                        //行存在
                        bool blIsFocus = false;
                        foreach (DataRowView drv in dataView)
                        {
                            TreeListNode theNode = (TreeListNode)drv[0];
                            theNode.Visible = true;
                            theNode.Expanded = true;

                            // Nodes that match and have children are collected here, so that all
                            // their direct children can be shown once the loop ends.
                            if (theNode.HasChildren)
                            {
                                HierarchyNodes.Add(theNode);//记录多层结构模式的节点名称
                            }

                            TreeListNode parentNode = theNode.ParentNode;
                            while (parentNode != null)
                            {
                                if (parentNode.CurrentSearchCount == ThisSearch)
                                    break;

                                parentNode.Visible = true;
                                parentNode.Expanded = true;
                                parentNode.CurrentSearchCount = ThisSearch;

                                TreeListNode nowNode = parentNode;
                                parentNode = parentNode.ParentNode;
                                // When the walk reaches a top-level ancestor, only the first such
                                // ancestor is scrolled into view. A match that is itself at the
                                // top level starts no walk and so causes no scrolling.
                                if (parentNode == null)
                                {
                                    //将找到的数据定位到可视
                                    if (!blIsFocus)
                                    {
                                        tlFolder.MakeNodeVisible(nowNode);
                                        blIsFocus = true;
                                    }
                                }
                            }
                            theNode.CurrentSearchCount = ThisSearch;
                        }

                        foreach (TreeListNode theNode in HierarchyNodes)
                        {
                            foreach (TreeListNode subNode in theNode.Nodes)
                            {
                                subNode.Visible = true;
                                subNode.Expanded = true;
                            }
                        }
                    }
                    else
                    {
                        // No row matched, so tmrHideAfterShow is started in place of changing any
                        // node.
                        tmrHideAfterShow.Enabled = true;
                    }
                }
                else
                {
                    //清除筛选
                    CancelFilter();
                }
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        /// <summary>
        /// Records, by RID, whether each tracked folder node is expanded, overwriting any earlier
        /// entry. Also stores the current row count.
        /// </summary>
        private void GetFolderExpandStatus()
        {
            int nodeID;
            foreach (TreeListNode theNode in mFolderNodeForExpandStatus)
            {
                nodeID = GetNodeRID(theNode);
                if (!mFolderNodeExpandStatus.ContainsKey(nodeID))
                {
                    mFolderNodeExpandStatus.Add(nodeID, theNode.Expanded);
                }
                else
                {
                    mFolderNodeExpandStatus[nodeID] = theNode.Expanded;
                }
            }
            mNodesCount = mdtData.Rows.Count;
        }

        /// <summary>
        /// Before clearing the filter, the expand state of the current node and each of its
        /// ancestors is recorded. This overrides the pre-search snapshot, so the path to the
        /// current node stays as it was during the search. The tree is then unhidden and the saved
        /// states and scroll position restored.
        /// </summary>
        private void CancelFilter()
        {
            int ftov = 0;
            TreeListNode currentNode = GetCurrentNode();
            TreeListNode nowNode = GetCurrentNode();
            if (nowNode != null)
            {
                do
                {
                    int nodeIDN = GetNodeRID(nowNode);
                    if (!mFolderNodeExpandStatus.ContainsKey(nodeIDN))
                    {
                        mFolderNodeExpandStatus.Add(nodeIDN, nowNode.Expanded);
                    }
                    else
                    {
                        mFolderNodeExpandStatus[nodeIDN] = nowNode.Expanded;
                    }

                    nowNode = nowNode.ParentNode;
                } while (nowNode != null);
            }

            tlFolder.FindFilterText = string.Empty;

            DataView dataView = mdtData.DefaultView;
            TreeListNode theNode;
            bool blIsMuchRow = false;
            foreach (DataRowView item in dataView)
            {
                theNode = (TreeListNode)item[0];
                // A node with no TreeList has left the tree, so its row is deleted. The deletions
                // are committed with AcceptChanges once, and only if any row was deleted.
                if (theNode.TreeList != null)
                {
                    theNode.Visible = true;
                }
                else
                {
                    item.Delete();
                    if (!blIsMuchRow) { blIsMuchRow = true; }
                }
            }
            if (blIsMuchRow)
            {
                mdtData.AcceptChanges();
            }
            ResumeFolderExpandStatus();

            if (currentNode != null)
            {
                // Scrolls so the current node is the top row. Without a current node, the position
                // saved when filtering began is used.
                ftov = tlFolder.GetVisibleIndexByNode(currentNode);
            }
            else
            {
                ftov = mBeforeFilterTopVisibleNodeIndex;
            }

            tlFolder.TopVisibleNodeIndex = ftov;
        }

        /// <summary>
        /// Ends the search session and re-applies each saved expand state to the tracked nodes
        /// still in the tree, keyed by their "RID" value. Detached nodes are gathered first and
        /// removed afterwards, because removing them inside the foreach would change the collection
        /// being enumerated.
        /// </summary>
        private void ResumeFolderExpandStatus()
        {
            mIsSearching = false;
            int nodeID;
            bool blExpand;

            List<TreeListNode> nodes = new List<TreeListNode>();
            foreach (TreeListNode theNode in mFolderNodeForExpandStatus)
            {
                if (theNode.TreeList != null)
                {
                    nodeID = Convert.ToInt32(theNode.GetValue("RID"));
                    if (mFolderNodeExpandStatus.ContainsKey(nodeID))
                    {
                        blExpand = mFolderNodeExpandStatus[nodeID];
                        theNode.Expanded = blExpand;
                    }
                }
                else
                {
                    nodes.Add(theNode);
                }
            }

            foreach (TreeListNode theNode in nodes)
            {
                mFolderNodeForExpandStatus.Remove(theNode);
            }
        }

        /// <summary>
        /// Changes full-width "。" to ".", then splits the text on spaces and joins one NodeName
        /// LIKE condition per non-empty word with "and". A word containing "*" is used as its own
        /// pattern, and any other word is wrapped in % so it matches anywhere. Quotes are doubled.
        /// For example, "ab c*" gives NodeName like '%ab%' and NodeName like 'c*'.
        /// </summary>
        private string GetRowFilter(string searchText)
        {
            searchText=searchText.Replace("。", ".");
            string returnvalue = "";
            string columnFilter;
            foreach (var Str in searchText.Split(' '))
            {
                string theStr = Str;
                if (theStr != "")
                {
                    theStr = theStr.Replace("**", "*");
                    theStr = theStr.Replace("'", "''");
                    if (theStr.IndexOf("*") >= 0)
                    {
                        columnFilter = "NodeName like '" + theStr + "'";
                    }
                    else
                    {
                        columnFilter = "NodeName like '%" + theStr + "%'";
                    }
                    if (returnvalue == "")
                    {
                        returnvalue = columnFilter;
                    }
                    else
                    {
                        returnvalue = returnvalue + " and " + columnFilter;
                    }
                }
            }
            return returnvalue;
        }

        internal void cmdCancelFilter_Click(object sender, EventArgs e)
        {
            DoCancelFilter_Click();
        }

        /// <summary>
        /// Clears the filter between BeginUpdate and EndUpdate so the tree redraws once. Errors are
        /// logged.
        /// </summary>
        private void DoCancelFilter_Click()
        {
            try
            {
                tlFolder.BeginUpdate();
                CancelFilter();
            }
            catch (Exception err)
            {
                Logger.WriteAppErrorLog(err);
            }
            finally
            {
                tlFolder.EndUpdate();
            }
        }

        #endregion

        internal void IniCellControlData()
        {
        }

        internal void DoShiftXshortcut()
        {
            // The sender and event arguments are not used, so passing null is harmless.
            cmdCancelFilter_Click(null, null);
        }

        #region 系统参数

        /// <summary>
        /// Static, so every instance of the control shares one configuration.
        /// </summary>
        internal static TreeExcelConfig mTreeExcelConfig;
        #endregion

        #region 自动调整列宽

        bool mIsSettingColumnWidth = false;

        #endregion

        #region 右键菜单

        private DevExpress.Utils.Menu.DXMenuItem mnuRowCount;

        private DevExpress.Utils.Menu.DXMenuItem mnuAddWithAfter;
        private DevExpress.Utils.Menu.DXMenuItem mnuAddWithBefore;
        private DevExpress.Utils.Menu.DXMenuItem mnuAddSubNode;
        private DevExpress.Utils.Menu.DXMenuItem mnuDeleteNode;
        private DevExpress.Utils.Menu.DXMenuItem mnuClearGarbage;
        private DevExpress.Utils.Menu.DXMenuItem mnuShowSubNode;
        private DevExpress.Utils.Menu.DXMenuItem mnuCloseSubNode;
        private DevExpress.Utils.Menu.DXMenuItem mnuExplandAll;
        private DevExpress.Utils.Menu.DXMenuItem mnuCloseAllExpland;
        private DevExpress.Utils.Menu.DXMenuItem mnuMoveUp;
        private DevExpress.Utils.Menu.DXMenuItem mnuMoveDown;
        private DevExpress.Utils.Menu.DXMenuItem mnuMoveUpToTop;
        private DevExpress.Utils.Menu.DXMenuItem mnuMoveDownToBottom;
        private DevExpress.Utils.Menu.DXMenuItem mnuUpLevel;
        private DevExpress.Utils.Menu.DXMenuItem mnuUpToRoot;
        private DevExpress.Utils.Menu.DXMenuItem mnuDownLevel;
        private DevExpress.Utils.Menu.DXMenuItem mnuCut;
        private DevExpress.Utils.Menu.DXMenuItem mnuCopy;
        private DevExpress.Utils.Menu.DXMenuItem mnuPaste;
        private DevExpress.Utils.Menu.DXMenuItem mnuShowTreeConfig;
        DevExpress.Utils.Menu.DXMenuItem mnuShowCellControl;
        private DevExpress.Utils.Menu.DXMenuItem mnuChangeColumnCaption;
        frmColumnCaption mfrmColumnCaption;

        TreeListHitInfo mTreeListHitInfo;
        /// <summary>
        /// 记录显示菜单时点击所在的节点
        /// </summary>
        TreeListNode PopupMenuHitTreeList;
        TreeListNode mLastFocusedNode;
        #endregion

        #region 显示统计结论

        const int ShowColumnsCount = 36;//显示36列，AC-AK没有显示,最右边显示到最底下了1220
        #endregion

        #region 废置处理

        /// <summary>
        /// 处理置顶服从废置按钮
        /// </summary>
        TreeListNode mGarbageNode;
        #endregion

        #region 存储拖动的节点信息

        TreeListNode mGragSourceNodeParentNode;
        int mGragSourceNodeIndex;
        TreeListNode mGragSourceNode;
        bool mIsGragDropWithCopy;
        #endregion

        #region 剪切复制粘贴
        TreeListNode mSelectedSourceNodeParentNode;
        /// <summary>
        /// Cleared once a paste has finished.
        /// </summary>
        TreeListNode mCutOrCopySourceNodeParentNode;
        TreeListNode firstSelectedNode;
        bool mIsCopy;
        #endregion

        #region 图标列表

        private ImageList imageList1;
        internal ImageList.ImageCollection images;
        #endregion

        #region 切换目录类型

        private UCTreeExcel2024 mUCWindowViewr;
        private int mFolderType;
        #endregion

        #region 批量处理时避免触发大数据排序事件

        private DecsDocFileManager mDecsDocFileManager;
        private int mDBChangeCount;
        #endregion

        #region 延迟显示单元格控件
        private Timer tmrDelayShowCellControllWithScrool;
        bool mIsShowCellControllWithScrooling;

        #endregion

        #region 是否进行批量显示排序，此时需要关闭响应数据变化而排序的事件，以便提高速度
        /// <summary>
        /// Set only while PasteFromClip is inserting rows, and cleared in its finally block.
        /// </summary>
        private bool mIsBatchUpdateDisplaySort;

        #endregion

        #region 当前是否正在进行批量删除
        int mDeleteRowCount = 0;
        #endregion

        Dictionary<TreeListNode, bool> mNodesIsVisible;

        #region 无限级 + 不相关的单元格

        frmCellControl mfrmCellControl;

        #endregion

        #region 延迟进入编辑列

        private Timer tmrDelayForDoEnterTopicColumnEdtor;
        #endregion

        #region 是否已经处理了删除的数据 by 20191106
        bool mListboxIsShow;
        #endregion

        #region 处理总次数by20210221，上次使用了该列宽后，就不再设置，用户可自行设置

        bool IsSetedColumnWidth;

        #endregion
    }
}
