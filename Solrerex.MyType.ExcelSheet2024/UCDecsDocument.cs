using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.Entity.ESAnalysis;
using ESAnalysisDAL = Solrerex.Data.QUAVABEX.ESAnalysis.ESAnalysisDAL;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.ExcelSheet2024.Properties;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 决策单（2024）：构造、加载和节点的基本操作，表格右侧为 UCTreeExcel2024 显示当前行的工作簿
    /// </summary>
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        #region 字段

        /// <summary>
        /// 当前行改变：行号、主题
        /// </summary>
        public event Action<int, string> onNodeRIDChangeed;

        private event Action OnRowsCountChangeEventHandler;

        /// <summary>
        /// 粘贴是否正在执行或已结束
        /// </summary>
        private bool mInputIsProcessOK = true;
        /// <summary>
        /// 搜索当前位置
        /// </summary>
        private int mCurrentSearch = 1;
        /// <summary>
        /// 记录搜索前节点的展开情况
        /// </summary>
        private Dictionary<int, bool> mFolderNodeExpandStatus = new Dictionary<int, bool>();
        private List<TreeListNode> mFolderNodeForExpandStatus = new List<TreeListNode>();

        /// <summary>
        /// 各列控件
        /// </summary>
        private Dictionary<int, ColumnCellControlInformation> mColumnCellControls = new Dictionary<int, ColumnCellControlInformation>();
        /// <summary>
        /// 子行控件
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mSubNodesControls = new Dictionary<int, Dictionary<int, CellControlInformation>>();
        /// <summary>
        /// 单行单元格的控件
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mCellControls = new Dictionary<int, Dictionary<int, CellControlInformation>>();

        internal int CellControlEndAbsoluteIndex = 31;

        /// <summary>
        /// 单行单元格的控件:缓存共用
        /// </summary>
        private Dictionary<int, BaseCellControl2> mBaseCellControlWithRID = new Dictionary<int, BaseCellControl2>();

        /// <summary>
        /// 窗口显示的行数
        /// </summary>
        private int mTreeVisibleNodesCount = 1;
        private bool[,] mColumnCellControlVisible = new bool[26, 1];
        private bool mHideControlsIsUsed = true;

        private List<TreeListNode> mFilteringAddNode = new List<TreeListNode>();
        private Dictionary<string, int> mColumnVisibleIndex = new Dictionary<string, int>();

        /// <summary>
        /// 上一个文件夹双击的时间
        /// </summary>
        private DateTime mLastFolderClick = DateTime.Now;
        private bool mIsDataLoading = true;

        private Dictionary<int, TreeListNode> mTreeListNodesWithRID = new Dictionary<int, TreeListNode>();
        private List<TreeListNode> mDragDropTreeListNodes = new List<TreeListNode>();
        private List<TreeListNode> mCopyTreeListNodes = new List<TreeListNode>();

        private bool mIsFormLoading = true;

        /// <summary>
        /// 上一次粘贴时间
        /// </summary>
        private DateTime mLastPasetTime = DateTime.Now.AddDays(-1);
        #endregion

        #region 构造函数
        public UCDecsDocument(UCTreeExcel2024 ucWindowViewr, int UserType, TreeExcelConfig treeExcelConfig)
        {
            mFolderType = UserType;
            mUCWindowViewr = ucWindowViewr;
            mTreeExcelConfig = treeExcelConfig;
            InitializeComponent();

            this.OnRowsCountChangeEventHandler += new Action(UCDecsDocument_OnRowsCountChangeEventHandler);

            tmrDelayForDoEnterTopicColumnEdtor = new Timer();
            tmrDelayForDoEnterTopicColumnEdtor.Interval = 100;
            tmrDelayForDoEnterTopicColumnEdtor.Tick += new EventHandler(TmrDelayForDoEnterTopicColumnEdtor_Tick);

            tmrDelayShowCellControllWithScrool = new Timer();
            tmrDelayShowCellControllWithScrool.Interval = 200;
            tmrDelayShowCellControllWithScrool.Tick += new EventHandler(TmrDelayShowCellControllWithScrool_Tick);

            tmrDelayInput = new Timer();
            tmrDelayInput.Interval = 31;
            tmrDelayInput.Tick += new EventHandler(tmrDelayInput_Tick);

            imageList1 = new ImageList();
            imageList1.Images.Add("FolderOpen", Resources.Open_16);
            imageList1.Images.Add("FolderClose", Resources.Close_16);
            imageList1.Images.Add("Leaf", Resources.NoSubNode);
            imageList1.Images.Add("garbage", Resources.delete);
            images = imageList1.Images;
            tlFolder.StateImageList = imageList1;
        }
        #endregion

        #region 属性

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DecsDocFileManager CurrentDecsDocFileManager
        {
            get { return mDecsDocFileManager; }
            set
            {
                mDecsDocFileManager = value;
                // Assigning null leaves the timer as it was.
                if (value != null)
                {
                    tmrOpenTimeCounter.Enabled = mFolderType > 0;
                }
            }
        }

        private int DBChangeCount
        {
            get { return mDBChangeCount; }
            set
            {
                mDBChangeCount = value;
                // After more than 30 changes the counter returns to 0. The open-time timer is
                // switched off and back on, but only when mFolderType > 0.
                if (mDBChangeCount > 30)
                {
                    mDBChangeCount = 0;
                    tmrOpenTimeCounter.Enabled = false;
                    tmrOpenTimeCounter.Enabled = mFolderType > 0;
                }
            }
        }
        #endregion

        #region 加载

        private void UCDecsDocument_Load(object sender, EventArgs e)
        {
            try
            {
                // mIsSuspendLayout is set to true here and is not cleared anywhere in this method.
                this.tlFolder.BeginUnboundLoad();
                mIsSuspendLayout = true;
                this.IniUCFolder();
                // The A–Z range is read from the columns themselves rather than fixed numbers, so
                // it follows the designer's column order.
                this.CellControlStartAbsoluteIndex = this.tlFolder.Columns["ColA"].AbsoluteIndex;
                this.CellControlEndAbsoluteIndex = this.tlFolder.Columns["ColZ"].AbsoluteIndex;
                this.mDelayShowColumnCellControls = new Control[this.CellControlEndAbsoluteIndex, 1];
                tlFolder.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Multiple;
                this.ReadData();
                this.IniCellControlData();
                tlFolder.FocusedColumn = GetColumn("Topic");
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // EndUnboundLoad and clearing mIsFormLoading run even when loading failed, so the
                // tree does not stay locked.
                this.tlFolder.EndUnboundLoad();
                mIsFormLoading = false;
            }
            try
            {
                // These handlers are attached only after the data is loaded, so loading does not
                // fire them. This block runs even if loading failed.
                this.tlFolder.ColumnChanged += new ColumnChangedEventHandler(this.tlFolder_ColumnChanged);
                this.tlFolder.ColumnWidthChanged += new DevExpress.XtraTreeList.ColumnWidthChangedEventHandler(this.tlFolder_ColumnWidthChanged);
                this.tlFolder.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.tlFolder_CustomDrawNodeCell);
                this.IniMenu();
                if (tlFolder.Nodes.Count > 0)
                {
                    tlFolder.FocusedNode = tlFolder.Nodes[0];
                    ShowRowMemo();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void UCDecsDocument_OnRowsCountChangeEventHandler()
        {
            this.tmrAddAlarm.Enabled = true;
        }

        private void TmrDelayShowCellControllWithScrool_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer stops itself first, so each start gives exactly one refresh. The
                // scrolling flag is true only during that refresh.
                this.tmrDelayShowCellControllWithScrool.Enabled = false;
                this.mIsShowCellControllWithScrooling = true;
                this.tlFolder.Refresh();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.mIsShowCellControllWithScrooling = false;
            }
        }

        private void mCheckEditCellControl_StringCellValueChangedEvent(string arg1, TreeListNode arg2, string arg3)
        {
            this.StringCellValueChanged(arg1, arg2, arg3);
        }

        /// <summary>
        /// 行号与节点的对照表（拷贝、检索用）
        /// </summary>
        private void IniUCFolder()
        {
            // AddRow writes these columns by position 0, 1 and 2, so their order must not change.
            this.mdtData = new DataTable();
            this.mdtData.Columns.Add("TreeListNode0", typeof(object));
            this.mdtData.Columns.Add(new DataColumn("NodeName", typeof(string)) { MaxLength = 100 });
            this.mdtData.Columns.Add(new DataColumn("NodeRID", typeof(int)) { DefaultValue = 0 });
        }
        #endregion

        #region 编辑

        private void tlFolder_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (tlFolder.FocusedNode == null || IsGarbageNode(tlFolder.FocusedNode))
                {
                    return;
                }
                mLastFolderClick = DateTime.Now;
                TreeListColumn theColumn = GetColumn("Topic");
                theColumn.OptionsColumn.AllowEdit = true;
                tlFolder.FocusedColumn = theColumn;
                tlFolder.ShowEditor();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tlFolder_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void tlFolder_ShowingEditor(object sender, CancelEventArgs e)
        {
            //回收站和锁定的行不能编辑
            TreeListNode node = tlFolder.FocusedNode;
            // Checked rows count as locked. Cancelling here also covers editors opened by
            // keyboard, not only by double-click.
            if (node == null || IsGarbageNode(node) || node.CheckState == CheckState.Checked)
            {
                e.Cancel = true;
            }
        }

        private TreeListNode GetCurrentNode()
        {
            // A node hit by the popup menu takes precedence over the focused row. It is used once
            // and then cleared, so the next call falls back to the focused row.
            TreeListNode node = PopupMenuHitTreeList != null ? PopupMenuHitTreeList : tlFolder.FocusedNode;
            PopupMenuHitTreeList = null;
            return node;
        }

        internal void ResetPopupMenuHitTreeList()
        {
            PopupMenuHitTreeList = null;
        }

        private TreeListNode AppendNode(int RID, object nodeData, TreeListNode parentNode)
        {
            TreeListNode retNode = tlFolder.AppendNode(nodeData, parentNode);
            // RID 0 marks a row that is not yet saved. It stays out of the RID lookup, which rows
            // are matched against after a sort shift.
            if (RID > 0)
            {
                mTreeListNodesWithRID[RID] = retNode;
            }
            return retNode;
        }

        private void AddRow(int RID, TreeListNode node, string Topic)
        {
            DataRow row = mdtData.NewRow();
            row[0] = node;
            // The cut to 100 characters matches MaxLength on the NodeName column. A longer string
            // would make the DataTable throw.
            row[1] = Topic.Length <= 100 ? Topic : Topic.Substring(0, 100);
            row[2] = RID;
            mdtData.Rows.Add(row);
        }

        /// <summary>
        /// The nodes in this list are not compared themselves, only their descendants. The result
        /// is true only when theNode lies below one of them.
        /// </summary>
        private bool CheckSubNode(TreeListNode theNode, List<TreeListNode> CheckSubNodeTreeListNodes)
        {
            foreach (TreeListNode checkNode in CheckSubNodeTreeListNodes)
            {
                if (checkNode.HasChildren && CheckSubNode(theNode, checkNode.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckSubNode(TreeListNode theNode, TreeListNodes CheckSubNodeTreeListNodes)
        {
            foreach (TreeListNode checkNode in CheckSubNodeTreeListNodes)
            {
                // This overload also compares each node, so a match at any depth ends the search.
                if (checkNode == theNode || (checkNode.HasChildren && CheckSubNode(theNode, checkNode.Nodes)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 新增一行（在当前行后、前或作为下级），进入主题的编辑；主题输入后才存入文档
        /// </summary>
        private void AddNode(bool isInsertBefore, bool isAddSubNode)
        {
            try
            {
                tlFolder.BeginUpdate();
                TreeListNode focusedNode = GetCurrentNode();
                if (focusedNode != null && IsGarbageNode(focusedNode))
                {
                    //回收站中不能新增：加在回收站前
                    focusedNode = null;
                    isAddSubNode = false;
                }
                TreeListNode parentNode;
                TreeListNode prevNode;
                if (isAddSubNode && focusedNode != null)
                {
                    parentNode = focusedNode;
                    // A sub row goes after the existing last child, or gets sort 100 when the
                    // parent has none.
                    prevNode = parentNode.HasChildren ? parentNode.Nodes[parentNode.Nodes.Count - 1] : null;
                }
                else if (focusedNode != null)
                {
                    parentNode = focusedNode.ParentNode;
                    // Inserting before the first row leaves prevNode null, so the new row gets
                    // sort 100.
                    prevNode = isInsertBefore ? focusedNode.PrevNode : focusedNode;
                }
                else
                {
                    //加在回收站前
                    parentNode = null;
                    prevNode = mGarbageNode == null ? null : mGarbageNode.PrevNode;
                }
                // isMoveNextNodes is always true here. The siblings are shifted in the document
                // before the new row itself is saved.
                int displaySort = GetDisplaySortAfter(GetNodeRID(parentNode), prevNode, true);
                // The index writes below go up to 35, so ShowColumnsCount must be at least 36.
                object[] itemNode = new object[ShowColumnsCount];
                for (int index = 0; index < ShowColumnsCount; index++)
                {
                    itemNode[index] = "";
                }
                // RID 0 marks the row as unsaved until a topic is entered.
                itemNode[0] = 0;
                itemNode[1] = displaySort;
                itemNode[3] = 0;
                itemNode[4] = 0;
                itemNode[5] = 0;
                itemNode[33] = DateTime.Now;
                itemNode[34] = DateTime.Now;
                itemNode[35] = 0;
                //行按显示顺序排列，回收站总在最后
                TreeListNode retNode = this.AppendNode(0, itemNode, parentNode);
                retNode.StateImageIndex = (int)StateImageIndex.Leaf;
                if (parentNode != null)
                {
                    parentNode.Expanded = true;
                    if (parentNode.StateImageIndex == (int)StateImageIndex.Leaf)
                    {
                        parentNode.StateImageIndex = (int)StateImageIndex.FolderOpen;
                    }
                }
                tlFolder.FocusedNode = retNode;
                TreeListColumn column = GetColumn("Topic");
                tlFolder.FocusedColumn = column;
                column.OptionsColumn.AllowEdit = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
                // Returning here skips ShowEditor when the row could not be added. The finally
                // block still ends the update.
                return;
            }
            finally
            {
                tlFolder.EndUpdate();
            }
            try
            {
                //新添加，自动进入编辑状态，方便输入
                tlFolder.ShowEditor();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Null gives 0, which is the parent ID used for root rows.
        /// </summary>
        public int GetNodeRID(TreeListNode node)
        {
            if (node == null)
            {
                return 0;
            }
            return Convert.ToInt32(node.GetValue("RID"));
        }

        internal static int GetRowColor(TreeListNode node)
        {
            return node == null ? 0 : Convert.ToInt32(node.GetValue("Judgement"));
        }

        /// <summary>
        /// 放在 currrentNode 的前一行之后的显示顺序：currrentNode 后面还有行时，之后的兄弟行在文档中后移
        /// </summary>
        private int GetDisplaySort(int parentID, TreeListNode currrentNode)
        {
            return GetDisplaySortAfter(parentID, currrentNode == null ? null : currrentNode.PrevNode, currrentNode != null && currrentNode.NextNode != null);
        }

        /// <summary>
        /// A new row gets prevNode's sort + 100, or 100 when there is no prevNode. For example,
        /// after a row at 300 the new row gets 400, and the sibling shift is asked to add 200
        /// starting from 301.
        /// </summary>
        private int GetDisplaySortAfter(int parentID, TreeListNode prevNode, bool isMoveNextNodes)
        {
            int retValue = prevNode == null ? 0 : GetNodeDisplaySortValue(prevNode);
            if (isMoveNextNodes)
            {
                // The shift is written to the document first. The rows it changed are then read
                // back and copied into the loaded nodes.
                this.AddNextNodedisplaySort(parentID, retValue + 1, 200);
            }
            return retValue + 100;
        }

        private void AddNextNodedisplaySort(int parentID, int prevNodedisplaySort, int addValue)
        {
            try
            {
                LTAnalysisDAL.tTreeDocumentUpdateNextNodeDisplaySort(this.mDecsDocFileManager, prevNodedisplaySort, parentID, addValue);
            }
            catch (SQLiteException ex)
            {
                this.ProcessSQLiteException(ex, this.mDecsDocFileManager.DecsFullFileName, this);
                // The exception is rethrown after it is reported, so AddNode stops in its catch
                // and no node is appended.
                throw;
            }

            DataTable theTable = LTAnalysisDAL.tTreeDocumentSelectWithDisplaySort(this.mDecsDocFileManager, prevNodedisplaySort, parentID);
            try
            {
                // This flag is raised only while DisplaySort is being written into nodes, and the
                // finally block always clears it.
                mIsBatchUpdateDisplaySort = true;
                foreach (DataRow row in theTable.Rows)
                {
                    int ThisNodeRID = Convert.ToInt32(row[0]);
                    // Only rows registered with a RID are updated. A new row that is not yet saved
                    // has RID 0 and is never registered.
                    if (mTreeListNodesWithRID.ContainsKey(ThisNodeRID))
                    {
                        mTreeListNodesWithRID[ThisNodeRID]["DisplaySort"] = row[1];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsBatchUpdateDisplaySort = false;
            }
        }

        public int GetNodeDisplaySortValue(TreeListNode node)
        {
            int retValue = Convert.ToInt32(node.GetValue("DisplaySort"));
            return retValue == int.MaxValue ? 0 : retValue;
        }

        /// <summary>
        /// 删除选中的行：移到回收站
        /// </summary>
        private void DeleteNodeToGarbage()
        {
            // Rows whose parent is the recycle bin are left out. If nothing remains, no question
            // is asked.
            RemoveGarbage(tlFolder.Selection);
            List<TreeListNode> theTreeListNodes = new List<TreeListNode>();
            foreach (TreeListNode currNode in tlFolder.Selection)
            {
                if (currNode.ParentNode != mGarbageNode)
                {
                    theTreeListNodes.Add(currNode);
                }
            }
            if (theTreeListNodes.Count == 0)
            {
                return;
            }
            string theTopics = "";
            // At most 8 topics are listed, each cut to 30 characters, to keep the dialog short.
            for (int i = 0; i < theTreeListNodes.Count && i < 8; i++)
            {
                string theTopic = GetColumnValue(theTreeListNodes[i], "Topic");
                theTopics = theTopics + "\r\n" + (i + 1).ToString() + "：" + (theTopic.Length > 30 ? theTopic.Substring(0, 30) : theTopic);
            }
            if (!DialogForm.Confirm("确定要删除吗？" + theTopics + " \r\n将移到回收站。", this))
            {
                return;
            }

            // The new focus is chosen before the rows move: the previous sibling, then the next
            // one, then the parent.
            TreeListNode theNewFocusedNode = theTreeListNodes[0].PrevNode ?? theTreeListNodes[0].NextNode ?? theTreeListNodes[0].ParentNode;
            SQLiteConnection conn = mDecsDocFileManager.GetNewDbConnection();
            // All rows go to the recycle bin in one transaction. If any write fails, none of them
            // is moved in the tree.
            SQLiteTransaction tran = conn.BeginTransaction();
            try
            {
                DateTime opDateTime = DateTime.Now;
                foreach (TreeListNode currNode in theTreeListNodes)
                {
                    // int.MaxValue is passed as the row's sort in the document.
                    LTAnalysisDAL.tTreeDocumentDeleteToGarbageWithRID(conn, GetNodeRID(currNode), opDateTime, int.MaxValue);
                    currNode["ModifyDate"] = opDateTime;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                Logger.WriteAppErrorLog(ex);
                return;
            }
            foreach (TreeListNode itemNode in theTreeListNodes)
            {
                tlFolder.MoveNode(itemNode, mGarbageNode);
            }
            DBChangeCount++;
            // The chosen node is focused only while it still belongs to a tree.
            if (theNewFocusedNode != null && theNewFocusedNode.TreeList != null)
            {
                tlFolder.Selection.Clear();
                tlFolder.FocusedNode = theNewFocusedNode;
            }
        }

        private TreeListNode CopyNodeAndSubNode(SQLiteConnection connection, TreeListNode SourceNode, TreeListNode ParentNode, int DisplaySort)
        {
            TreeDocumentEntity theEntity = new TreeDocumentEntity();
            theEntity.ParentID = GetNodeRID(ParentNode);
            theEntity.Topic = SourceNode["Topic"].ToString();
            theEntity.Memo255 = SourceNode["Memo255"].ToString();
            theEntity.CreateDate = DateTime.Now;
            theEntity.ModifyDate = theEntity.CreateDate;
            theEntity.DisplaySort = DisplaySort;
            TreeListNode retNode = AddCopiedNode(connection, theEntity, ParentNode);
            // If the row is not stored, its whole subtree is skipped and null is returned.
            if (retNode != null)
            {
                retNode.StateImageIndex = SourceNode.StateImageIndex;
                // Copied children are renumbered 10, 20, 30… under the new parent, whatever their
                // sort was in the source.
                DisplaySort = 0;
                foreach (TreeListNode subNode in SourceNode.Nodes)
                {
                    DisplaySort += 10;
                    CopyNodeAndSubNode(connection, subNode, retNode, DisplaySort);
                }
            }
            return retNode;
        }

        /// <summary>
        /// 拷贝的行存入文档并加到表格中（免费版行数限制同新增）
        /// </summary>
        private TreeListNode AddCopiedNode(SQLiteConnection connection, TreeDocumentEntity theEntity, TreeListNode ParentNode)
        {
            // The next RID is taken from mNodesCount, which is raised only when the insert reports
            // exactly one row.
            theEntity.RID = mNodesCount;
            // Convert.ToByte throws when mFolderType is outside 0–255.
            theEntity.Rstatus = Convert.ToByte(mFolderType);
            if (ESAnalysisDAL.tTreeDocumentAdd(connection, theEntity) != 1)
            {
                return null;
            }
            mNodesCount += 1;
            object[] itemNode = new object[ShowColumnsCount];
            for (int index = 0; index < ShowColumnsCount; index++)
            {
                itemNode[index] = "";
            }
            itemNode[0] = theEntity.RID;
            itemNode[1] = theEntity.DisplaySort;
            itemNode[2] = theEntity.Topic;
            itemNode[3] = 0;
            itemNode[4] = 0;
            itemNode[5] = 0;
            itemNode[32] = theEntity.Memo255;
            itemNode[33] = theEntity.CreateDate;
            itemNode[34] = theEntity.ModifyDate;
            itemNode[35] = 0;
            TreeListNode retNode = AppendNode(theEntity.RID, itemNode, ParentNode);
            retNode.StateImageIndex = (int)StateImageIndex.Leaf;
            AddRow(theEntity.RID, retNode, theEntity.Topic);
            return retNode;
        }

        private void EnabledPaste(bool isEnabled)
        {
            // The menu image and state change only when the state differs. The viewer is told
            // every time.
            if (mnuPaste.Enabled != isEnabled)
            {
                mnuPaste.Image = isEnabled ? Resources.Paste : Resources.PasteDisabe;
                mnuPaste.Enabled = isEnabled;
            }
            mUCWindowViewr.EnabledPaste(isEnabled);
        }
        #endregion
    }
}
