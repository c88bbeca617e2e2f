/*
 * Keeps a tree of rows and a document store in step with each other. It copies rows with their
 * subtrees, adds new rows at a chosen position, and renumbers sibling sort values, with the
 * database and the visible tree changing together. Each row written to the database is appended to
 * the tree list and recorded in two places: the RID-keyed node dictionary and the DataTable
 * `mdtData` passed to the viewer. `IniUCFolder` must build `mdtData` before any row is added, and
 * the load handler runs it before reading data. Several WinForms timers are stopped and restarted
 * to defer cache clearing, cell-control display and editor entry until the current burst of
 * changes is over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Win32;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System.Web;
using System.Collections;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 决策单
    /// </summary>
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        #region 复制、剪切、粘贴等的相关方法函数

        /// <summary>
        /// Copies `SourceNode` and its whole subtree under `ParentNode`, writing one database
        /// record per node. Returns the new top node, or null when the insert did not report
        /// exactly one affected row; in that case no children are copied. `DisplaySort` is used
        /// only for the top copy, and children are renumbered from scratch.
        /// </summary>
        private TreeListNode CopyNodeAndSubNode(SQLiteConnection connection, TreeListNode SourceNode, TreeListNode ParentNode, int DisplaySort)
        {
            TreeListNode retNode = null;
            int newRID = 0;
            //取出Topic
            string theTopic = SourceNode["Topic"].ToString();
            string theMemo255 = SourceNode["Memo255"].ToString();
            TreeDocumentEntity beanTreeDocument = new TreeDocumentEntity();
            // The parent RID comes from `GetNodeRID`, so a null or negative-Id parent puts the
            // copy at the document root ID.
            beanTreeDocument.ParentID = GetNodeRID(ParentNode);
            beanTreeDocument.Topic = theTopic;
            beanTreeDocument.Memo255 = theMemo255;
            beanTreeDocument.CreateDate = DateTime.Now;
            beanTreeDocument.ModifyDate = beanTreeDocument.CreateDate;
            beanTreeDocument.DisplaySort = DisplaySort;
            beanTreeDocument.ColW = SourceNode["ColW"].ToString();
            beanTreeDocument.ColX = SourceNode["ColX"].ToString();
            // These cells must hold values `Convert.ToByte` accepts; a non-numeric or out-of-range
            // value throws before anything is written.
            beanTreeDocument.Judgement = Convert.ToByte(SourceNode["Judgement"]);
            beanTreeDocument.DecisionStatus = Convert.ToByte(SourceNode["DecisionStatus"]);
            beanTreeDocument.DecisionStage = Convert.ToByte(SourceNode["DecisionStage"]);

            bool IsSuccess = false;
            try
            {
                // The data layer is expected to fill `beanTreeDocument.RID`, which is read back
                // below as the new node's key.
                IsSuccess = LTAnalysisDAL.tTreeDocumentAdd(connection, beanTreeDocument) == 1;
            }
            catch (SQLiteException ex)
            {
                // The exception is reported against the document file and then rethrown, so a
                // failed insert stops the whole recursive copy at this node.
                this.ProcessSQLiteException(ex, this.mDecsDocFileManager.DecsFullFileName);
                throw;
            }

            if ((IsSuccess))
            {
                newRID = beanTreeDocument.RID;
                // Every cell starts as an empty string, so columns not set below do not carry over
                // values from the source node.
                object[] itemNode = new object[ShowColumnsCount];
                for (int index = 0; index < ShowColumnsCount; index++)
                {
                    itemNode[index] = "";
                }
                // The slot layout follows the tree list's column order: 0 is RID, 1 is the sort
                // value, 2 the topic, 3 to 5 the status, stage and judgement bytes, 8 the memo, 28
                // and 29 ColW and ColX, and 33 and 34 the create and modify dates.
                itemNode[0] = newRID;
                itemNode[1] = DisplaySort;
                itemNode[2] = theTopic;
                itemNode[3] = beanTreeDocument.DecisionStatus;
                itemNode[4] = beanTreeDocument.DecisionStage;
                itemNode[5] = beanTreeDocument.Judgement;
                itemNode[8] = theMemo255;
                itemNode[28] = beanTreeDocument.ColW;
                itemNode[29] = beanTreeDocument.ColX;
                itemNode[33] = beanTreeDocument.CreateDate;
                itemNode[34] = beanTreeDocument.ModifyDate;
                itemNode[35] = 0;
                // Registers the node by its new RID and then adds the matching `mdtData` row, so
                // both lookups see the copy before its children are created.
                retNode = AppendNode(newRID, itemNode, ParentNode);
                this.AddRow(newRID, retNode, theTopic, false, true);

                // Check boxes are configured only when a check-list field is in use. The trimmed
                // ColW text picks a check-box style or a radio style for the node's children; any
                // other ColW value leaves the default style.
                if (mCheckListFieldName != "")
                {
                    switch (beanTreeDocument.ColW.Trim())
                    {
                        case "子行多选":
                            retNode.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;
                            break;
                        case "子行单选":
                            retNode.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Radio;
                            break;
                    }
                }

                //图标
                retNode.StateImageIndex = SourceNode.StateImageIndex;

                if (SourceNode.HasChildren)
                {
                    // Children are renumbered 10, 20, 30 and so on in source order, whatever their
                    // original sort values. A source node with three children gives copies sorted
                    // 10, 20 and 30 under the new parent.
                    DisplaySort = 0;
                    foreach (TreeListNode subNode in SourceNode.Nodes)
                    {
                        DisplaySort += 10;
                        // Recursing with `retNode` as the parent keeps the copied subtree's shape.
                        // A failure deeper down throws out of every level, leaving the nodes
                        // copied so far in place.
                        CopyNodeAndSubNode(connection, subNode, retNode, DisplaySort);
                    }
                    // Turning the timer off and on restarts its 30 ms countdown, so a large copy
                    // clears the controls cache once after the last subtree finishes rather than
                    // once per node.
                    tmrDelayClearCache.Enabled = false;
                    tmrDelayClearCache.Enabled = true;
                }
            }
            return retNode;
        }

        /// <summary>
        /// Adds a node to the tree list and indexes it by RID. Only positive RIDs are indexed; an
        /// RID already present has its entry replaced with the new node, so the dictionary always
        /// points at the most recent node for that RID.
        /// </summary>
        private TreeListNode AppendNode(int RID, object nodeData, TreeListNode parentNode)
        {
            TreeListNode retNode = null;

            retNode = tlFolder.AppendNode(nodeData, parentNode);
            //加入到Dict中 
            if (RID > 0)
            {
                if (!mTreeListNodesWithRID.ContainsKey(RID))
                {
                    mTreeListNodesWithRID.Add(RID, retNode);
                }
                else
                {
                    mTreeListNodesWithRID[RID] = retNode;
                }
            }
            return retNode;
        }

        /// <summary>
        /// Adds the `mdtData` row that mirrors a tree node. The value positions must match the five
        /// columns built in `IniUCFolder`.
        /// </summary>
        private void AddRow(int RID, TreeListNode node, string Topic, bool IsInheritRowMemo, bool IsInheritExcel)
        {
            DataRow row = mdtData.NewRow();
            row[0] = node;
            // `NodeName` has a `MaxLength` of 100, and a longer string would make the DataRow
            // throw. The topic is cut to its first 100 characters here, so a 150-character topic
            // is stored as characters 0 to 99.
            if (Topic.Length <= 100)
            {
                row[1] = Topic;
            }
            else
            {
                row[1] = Topic.Substring(0, 100);
            }
            row[2] = RID;
            row[3] = IsInheritRowMemo;
            row[4] = IsInheritExcel;
            mdtData.Rows.Add(row);
        }

        /// <summary>
        /// Searches for `theNode` among the descendants of the listed nodes, not among the listed
        /// nodes themselves. It returns true on the first hit and false for an empty list.
        /// </summary>
        private bool CheckSubNode(TreeListNode theNode, List<TreeListNode> CheckSubNodeTreeListNodes)
        {
            bool isFound = false;
            foreach (TreeListNode checkNode in CheckSubNodeTreeListNodes)
            {
                // Only nodes with children are descended into; the overload below compares each
                // child and recurses further.
                if (checkNode.HasChildren && CheckSubNode(theNode, checkNode.Nodes))
                {
                    isFound = true;
                    break;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Depth-first search of a node collection and all its descendants for the same node
        /// instance. It stops at the first match.
        /// </summary>
        private bool CheckSubNode(TreeListNode theNode, TreeListNodes CheckSubNodeTreeListNodes)
        {
            bool isFound = false;
            foreach (TreeListNode checkNode in CheckSubNodeTreeListNodes)
            {
                if (checkNode == theNode)
                {
                    isFound = true;
                }
                else if (checkNode.HasChildren && CheckSubNode(theNode, checkNode.Nodes))
                {
                    isFound = true;
                }
                if (isFound)
                {
                    break;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Public notifications for RID, selection and topic changes. Handlers receive the RID,
        /// text and node involved.
        /// </summary>
        public event Action<int, string, TreeListNode> onNodeRIDChangeed;
        public event Action<List<TreeListNode>> onNodeSelectionChangeed;
        public event Action<int, string, TreeListNode, string> onNodeTopicChangeed;

        /// <summary>
        /// Private event wired in the constructor to
        /// `UCDecsDocument_OnRowsCountChangeEventHandler`, which starts `tmrAddAlarm`.
        /// </summary>
        private event Action OnRowsCountChangeEventHandler;

        private DocumentTypeEnum mDocumentType = DocumentTypeEnum.TreeExcel;

        /// <summary>
        /// 由ID跳转过来的列的URL跳转参数
        /// </summary>
        private Dictionary<string, string> mColumnURLParameters = new Dictionary<string, string>();

        /// <summary>
        /// 子行单元格：公式计算线程
        /// </summary>
        private Dictionary<int, FormulaCellControl> mFormulaCellControl = new Dictionary<int, FormulaCellControl>();

        /// <summary>
        /// g_Formula Lock Object
        /// </summary>
        private Object lockObjectg_Formula = new Object();

        /// <summary>
        /// 选中节点历史
        /// </summary>
        private Queue<TreeListNode> mSelectedHistory = new Queue<TreeListNode>();
        /// <summary>
        /// Starts at -1 while no history entry is being shown.
        /// </summary>
        private int mCurrentHistorySelectedTreeListNodeShow = -1;

        /// <summary>
        /// 粘贴是否正在执行货代结束
        /// </summary>
        private bool mInputIsProcessOK = true;
        /// <summary>
        /// Holds the find-filter text between keystrokes, with `tmrDelayShowFindFilter` (2000 ms)
        /// providing the delay.
        /// </summary>
        private string mDelayShowFindFilter = "";
        /// <summary>
        /// 搜索当前位置
        /// </summary>
        private int mCurrentSearch = 1;
        /// <summary>
        /// 用自定义的行过滤方式显示结果集
        /// </summary>
        private bool mIsUseFilterText = true;
        /// <summary>
        /// 记录节点明晰时的扩展情况
        /// </summary>
        private Dictionary<int, bool> mFolderNodeExpandStatus = new Dictionary<int, bool>();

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
        /// <summary>
        /// 下属所有分支
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mAllSubNodesControls = new Dictionary<int, Dictionary<int, CellControlInformation>>();
        /// <summary>
        /// 下属所有分支：子行中最末尾一级行的单元格内容
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mSubEndNodesControls = new Dictionary<int, Dictionary<int, CellControlInformation>>();

        /// <summary>
        /// Default column range for cell controls. The load handler replaces both values with the
        /// absolute indexes of the `ColA` and `ColZ` columns once the tree is set up.
        /// </summary>
        internal int CellControlStartAbsoluteIndex = 6;
        internal int CellControlEndAbsoluteIndex = 31; //_xx列需要显示

        /// <summary>
        /// 下属所有分支：子行中最末尾一级行的单元格内容缓存：由于在OnControlNeedValue内部清了内容，而DevExpress的Invalidate，在还没绘制完时又触发了新控件内容的内容显示事件，故搞个缓存来存旧数据
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mSubEndNodesControlsCache = new Dictionary<int, Dictionary<int, CellControlInformation>>();
        /// <summary>
        /// 下属所有分支：子行中最末尾一级行的单元格内容缓存：由于在OnControlNeedValue内部清了内容，而DevExpress的Invalidate，在还没绘制完时又触发了新控件内容的内容显示事件，故搞个缓存来存旧数据
        /// </summary>
        private Dictionary<int, Dictionary<int, CellControlInformation>> mAllSubNodesControlsCache = new Dictionary<int, Dictionary<int, CellControlInformation>>();


        /// <summary>
        /// 单行单元格的控件:缓存共用，增加效率
        /// </summary>
        private Dictionary<int, BaseCellControl> mBaseCellControlWithRID = new Dictionary<int, BaseCellControl>();

        /// <summary>
        /// 窗口显示的行数
        /// </summary>
        private int mTreeVisibleNodesCount = 1;

        /// <summary>
        /// 子行控件的可视状态:用于重复判断的，防止重复的隐藏和显示控件
        /// </summary>
        private bool[,] mColumnCellControlVisible = new bool[26, 1];

        /// <summary>
        /// 可以开启先隐藏控件以提高滚动性能
        /// </summary>
        private bool mHideControlsIsUsed = true;

        private string mNoSaveDataFileName = "";

        private List<TreeListNode> mFilteringAddNode = new List<TreeListNode>();

        private Dictionary<string, int> mColumnVisibleIndex = new Dictionary<string, int>();

        /// <summary>
        /// Field names used to look up per-row flags, all starting empty. An empty
        /// `mCheckListFieldName` turns off check-box styling in `CopyNodeAndSubNode`.
        /// </summary>
        public string mAutoExplanFieldName = "";
        public string mIsHaveMemoFieldName = "";
        public string mIsHaveExcelFieldName = "";
        public string mIsHaveSQLFieldName = "";
        internal string mCheckListFieldName = "";


        /// <summary>
        /// 上一个文件夹双击的时间
        /// </summary>
        private DateTime mLastFolderClick = DateTime.Now;

        /// <summary>
        /// 是否加载数据
        /// </summary>
        private bool mIsDataLoading = true;

        /// <summary>
        /// 树节点
        /// </summary>
        private Dictionary<int, TreeListNode> mTreeListNodesWithRID = new Dictionary<int, TreeListNode>();
        /// <summary>
        /// Node lists for the drag-and-drop and copy operations. `CheckSubNode` can test a target
        /// against their descendants.
        /// </summary>
        private List<TreeListNode> mDragDropTreeListNodes = new List<TreeListNode>();
        private List<TreeListNode> mCopyTreeListNodes = new List<TreeListNode>();


        /// <summary>
        /// Stays true until the load handler's first `finally` block runs, whether or not loading
        /// succeeded.
        /// </summary>
        private bool mIsFormLoading = true;


        /// <summary>
        /// Maps each node to a stored integer color value, keyed by node instance.
        /// </summary>
        private Dictionary<TreeListNode, int> mNodeOldColor = new Dictionary<TreeListNode, int>();

        /// <summary>
        /// 上一次粘贴时间
        /// </summary>
        private DateTime mLastPasetTime = DateTime.Now.AddDays(-1);
        #endregion

        #region 构造函数
        /// <summary>	
        /// 构造函数	
        /// </summary> 
        public UCDecsDocument(ITreeDataCopy ucWindowViewr, int UserType, TreeExcelConfig treeExcelConfig, int TreeExcelRootID)
        {
            // All constructor arguments are stored before `InitializeComponent`. The control is
            // hidden until it is shown elsewhere.
            mTreeExcelRootID = TreeExcelRootID;
            mFolderType = UserType;
            mUCWindowViewr = ucWindowViewr;
            mTreeExcelConfig = treeExcelConfig;
            this.Visible = false;
            InitializeComponent();

            // Wires the private row-count event to its handler so raising it starts the alarm
            // timer.
            this.OnRowsCountChangeEventHandler += new Action(UCDecsDocument_OnRowsCountChangeEventHandler);


            // Each delay timer below is created once, with only its interval and Tick handler set.
            // None is enabled here; each starts only when some later code sets `Enabled`.
            tmrDelayForDoEnterTopicColumnEdtor = new System.Windows.Forms.Timer();
            tmrDelayForDoEnterTopicColumnEdtor.Interval = 100;
            tmrDelayForDoEnterTopicColumnEdtor.Tick += new EventHandler(TmrDelayForDoEnterTopicColumnEdtor_Tick);

            //第一行默认为选中状态：每次加载时选择第一行，不需要再保存为数据库记录，因为没有太多的业务价值，反而很害人
            tmrDelayOpenFirstRow = new System.Windows.Forms.Timer();
            tmrDelayOpenFirstRow.Interval = 100;
            tmrDelayOpenFirstRow.Tick += new EventHandler(tmrDelayOpenFirstRow_Tick);

            tmrDelayShowCellControllWithScrool = new System.Windows.Forms.Timer();
            tmrDelayShowCellControllWithScrool.Interval = 200;
            tmrDelayShowCellControllWithScrool.Tick += new EventHandler(TmrDelayShowCellControllWithScrool_Tick);

            // 30 ms delay used by the off/on restart pattern so cache clearing runs once after a
            // burst of node changes.
            tmrDelayClearCache = new System.Windows.Forms.Timer();
            tmrDelayClearCache.Interval = 30;
            tmrDelayClearCache.Tick += new EventHandler(tmrDelayClearCache_Tick);

            // Focus and leave handlers on the tree are attached after `InitializeComponent`, which
            // created `tlFolder`.
            this.tlFolder.GotFocus += new EventHandler(TlFolder_GotFocus);
            this.tlFolder.Leave += new EventHandler(TlFolder_Leave);
        }

        private void TlFolder_Leave(object sender, EventArgs e)
        {
        }

        private void TlFolder_GotFocus(object sender, EventArgs e)
        {
            try
            {
                // Runs on every tree focus; any exception is logged rather than allowed to escape
                // the focus event.
                this.EnabledPasteCheckFromClipbarod(false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #endregion
        ~UCDecsDocument()
        {

        }
        /// <summary>
        /// Tears the control down: stops timers, drops references, empties the tree and table,
        /// optionally compacts the database file and closes helper forms. A failure partway through
        /// is logged and skips the remaining steps.
        /// </summary>
        public void CloseDecsDocument()
        {
            try
            {
                // Set first, before anything is cleared, to put the control back into its loading
                // state while it is torn down.
                mIsDataLoading = true;
                this.tmrDelayForDoEnterTopicColumnEdtor.Enabled = false;
                this.tmrDelayShowCellControllWithScrool.Enabled = false;

                this.mUCWindowViewr = null;
                this.imageList1 = null;
                this.images = null;
                this.mtxtSearch = null;

                this.tlFolder.ClearNodes();
                this.tlFolder.StateImageList = null;
                if (this.mdtData != null)
                {
                    this.mdtData.Clear();
                }
                mdtData = null;
                // Compaction runs only after more than five deleted rows. It must come before
                // `mDecsDocFileManager` is set to null below, and its own failure is logged
                // without stopping the close.
                try
                {
                    //没删除记录，知道没啥用
                    if (this.mDeleteRowCount > 5)
                    {
                        LTAnalysisDAL.VACUUM(this.mDecsDocFileManager);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }

                // The tree is disposed after `ClearNodes`, and the timers below are each stopped
                // before being disposed.
                this.tlFolder.Dispose();
                this.mDecsDocFileManager = null;

                this.tmrOpenTimeCounter.Enabled = false;
                this.tmrOpenTimeCounter.Dispose();
                this.tmrHideAfterShow.Enabled = false;
                this.tmrHideAfterShow.Dispose();
                this.tmrAfterRowFilter.Enabled = false;
                this.tmrAfterRowFilter.Dispose();
                this.tmrAfterTopRowChanged.Enabled = false;
                this.tmrAfterTopRowChanged.Dispose();
                this.tmrDealyLeftCoordChanged.Enabled = false;
                this.tmrDealyLeftCoordChanged.Dispose();
                this.tmrDealyLIniMenu.Enabled = false;
                this.tmrDealyLIniMenu.Dispose();
                // Each helper form is closed only if it was created, then its field is reset so
                // later code sees no open form.
                if (mfrmColumnCaption != null)
                {
                    mfrmColumnCaption.Close();
                    mfrmColumnCaption = null;
                }
                if (mfrmColumnWidth != null)
                {
                    mfrmColumnWidth.Close();
                    mfrmColumnWidth = null;
                }
                if (mfrmCellControl != null)
                {
                    mfrmCellControl.Close();
                    mfrmCellControl = null;
                }
                if (mfrmURLParameter != null)
                {
                    mfrmURLParameter.Close();
                    mfrmURLParameter = null;
                }
                if (mfrmFastCellControl != null)
                {
                    mfrmFastCellControl.Close();
                    mfrmFastCellControl = null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #region 属性

        /// <summary>
        /// Hidden from designer serialization. Setting a non-null manager starts the open-time
        /// timer only when the folder type is positive; a null value leaves that timer as it was.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DecsDocFileManager CurrentDecsDocFileManager
        {
            get
            {
                return mDecsDocFileManager;
            }
            set
            {
                this.mDecsDocFileManager = value;
                if (value != null)
                {
                    tmrOpenTimeCounter.Enabled = mFolderType > 0;
                }
            }
        }

        /// <summary>
        /// The getter returns the counter. Once more than 30 changes have been counted, the counter
        /// goes back to 0 and the open-time timer is switched off and, for a positive folder type,
        /// on again, which restarts its countdown.
        /// </summary>
        private int DBChangeCount
        {
            get { return mDBChangeCount; }
            set
            {
                mDBChangeCount = mDBChangeCount + 1;
                if (mDBChangeCount > 30)
                {
                    mDBChangeCount = 0;
                    tmrOpenTimeCounter.Enabled = false;
                    tmrOpenTimeCounter.Enabled = mFolderType > 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// 决策单加载完毕：从一开始就放到UCDecsDocument的Load也行
        /// </summary>
        public event Action OnTreeExcelLoaded;

        /// <summary>
        /// Builds the data table, reads the document and hands the table to the viewer.
        /// Column-change and drawing handlers are attached only after loading, so the initial fill
        /// does not run them.
        /// </summary>
        private void UCDecsDocument_Load(object sender, EventArgs e)
        {

            try
            {
                DateTime now = DateTime.Now;
                if (this.mtxtSearch != null)
                {
                    this.mtxtSearch.Height = 28;
                }
                // Unbound load mode is paired with `EndUnboundLoad` in the `finally` block, so the
                // tree leaves that mode even when reading fails.
                this.tlFolder.BeginUnboundLoad();
                mIsSuspendLayout = true;
                // `mdtData` must exist before `ReadData` adds rows to it and before it is passed
                // to the viewer at `SetdtData`.
                this.IniUCFolder();
                // The cell-control range is taken from the actual column positions, which replaces
                // the 6 and 31 defaults. The delayed-control array is then sized to the end index.
                this.CellControlStartAbsoluteIndex = this.tlFolder.Columns["ColA"].AbsoluteIndex;
                this.CellControlEndAbsoluteIndex = this.tlFolder.Columns["ColZ"].AbsoluteIndex;
                this.mDelayShowColumnCellControls = new Control[this.CellControlEndAbsoluteIndex, 1];
                this.TreeVisibleNodesCountForControls = 1;

                tlFolder.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Multiple;
                // Elapsed milliseconds for each load phase are written to the run log, with `now`
                // reset between phases.
                Solrerex.EvneVan.Utility.Logger.WriteRunLog("UCDecsDocument_Load1=" + (DateTime.Now - now).TotalMilliseconds.ToString());
                now = DateTime.Now;
                this.ReadData(false);
                this.IniCellControlData();
                Solrerex.EvneVan.Utility.Logger.WriteRunLog("ReadData=" + (DateTime.Now - now).TotalMilliseconds.ToString());
                now = DateTime.Now;

                this.mUCWindowViewr.SetdtData(mdtData);
                // Opening the first row is left to a 100 ms timer, so it runs after loading
                // finishes.
                this.tmrDelayOpenFirstRow.Enabled = true;

                if (this.OnTreeExcelLoaded != null)
                {
                    this.OnTreeExcelLoaded();
                }
                Solrerex.EvneVan.Utility.Logger.WriteRunLog("UCDecsDocument_Load2=" + (DateTime.Now - now).TotalMilliseconds.ToString());

                // The bar manager is bound to the hosting form only when one is found.
                Form tmpForm = PinUICommon.GetParentForm(this);
                if (tmpForm != null)
                {
                    this.barManager1.Form = tmpForm;
                }


            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.tlFolder.EndUnboundLoad();
                // Cleared in `finally` so the control leaves the form-loading state even after a
                // load error.
                mIsFormLoading = false;
            }
            try
            {

                this.tlFolder.ColumnChanged += new ColumnChangedEventHandler(this.tlFolder_ColumnChanged);
                this.tlFolder.ColumnWidthChanged += new DevExpress.XtraTreeList.ColumnWidthChangedEventHandler(this.tlFolder_ColumnWidthChanged);
                this.tlFolder.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tlFolder_CustomDrawNodeCell);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // The menu initialization timer is started whatever happened above, including a
                // failure to attach handlers.
                this.tmrDealyLIniMenu.Enabled = true;
            }
        }

        private void tmrDelayClearCache_Tick(object sender, EventArgs e)
        {
            try
            {
                // One-shot timer: it disables itself before clearing, so a burst of restarts ends
                // in a single cache clear.
                this.tmrDelayClearCache.Enabled = false;
                this.ClearodesControlsCache();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 滚动条滚动中：可以开始显示单元格了
        /// </summary>
        private void TmrDelayShowCellControllWithScrool_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stops itself so the forced refresh runs once per scroll pause.
                this.tmrDelayShowCellControllWithScrool.Enabled = false;

                // The flag is true only for the duration of the synchronous `Refresh`, and the
                // `finally` block resets it even if drawing throws.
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

        /// <summary>
        /// Nodes.Count?计算全部
        /// </summary>
        private void UCDecsDocument_OnRowsCountChangeEventHandler()
        {
            // Any row-count change only starts `tmrAddAlarm`; the work itself is done in that
            // timer's handler.
            this.tmrAddAlarm.Enabled = true;
        }

        /// <summary>
        /// Write-only property, hidden from designer serialization. It expects a non-null list,
        /// because it reads `value.Images` to keep `images` in step with the tree's state image
        /// list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageList FolderStateImageList
        {
            set
            {
                this.tlFolder.StateImageList = value;
                this.images = value.Images;
            }
        }

        /// <summary>
        /// Passes a string cell change from a check-edit cell control to the shared
        /// `StringCellValueChanged` handler.
        /// </summary>
        private void mCheckEditCellControl_StringCellValueChangedEvent(string arg1, TreeListNode arg2, string arg3)
        {
            this.StringCellValueChanged(arg1, arg2, arg3);
        }

        /// <summary>
        /// Creates the input and find-filter timers and builds the five-column `mdtData`. The
        /// column order here is the positional layout `AddRow` writes into.
        /// </summary>
        private void IniUCFolder()
        {
            this.tmrDelayInput = new System.Windows.Forms.Timer();
            // Short delay for processing input, and a 2-second delay before the find filter is
            // applied.
            this.tmrDelayInput.Interval = 31;
            this.tmrDelayInput.Tick += new EventHandler(this.tmrDelayInput_Tick);

            this.tmrDelayShowFindFilter = new System.Windows.Forms.Timer();
            this.tmrDelayShowFindFilter.Interval = 2000;
            this.tmrDelayShowFindFilter.Tick += new EventHandler(this.tmrDelayShowFindFilter_Tick);


            this.mdtData = new DataTable();
            DataColumn dtCol = new DataColumn();
            // Declared as `object` so the column can hold the `TreeListNode` instance itself.
            dtCol.ColumnName = "TreeListNode0";
            object o = new object();
            dtCol.DataType = o.GetType();
            this.mdtData.Columns.Add(dtCol);

            DataColumn dtCol1 = new DataColumn();
            dtCol1.ColumnName = "NodeName";
            dtCol1.DataType = System.Type.GetType("System.String");
            // Topics longer than this are truncated by `AddRow` before they are stored.
            dtCol1.MaxLength = 100;
            this.mdtData.Columns.Add(dtCol1);

            DataColumn dtCol2 = new DataColumn();
            dtCol2.ColumnName = "NodeRID";
            dtCol2.DataType = System.Type.GetType("System.Int32");
            // Numeric and boolean columns have defaults, so a row that does not set them gets 0 or
            // false.
            dtCol2.DefaultValue = 0;
            this.mdtData.Columns.Add(dtCol2);

            DataColumn dtCol3 = new DataColumn();
            dtCol3.ColumnName = "InheritRowMemo";
            dtCol3.DataType = System.Type.GetType("System.Boolean");
            dtCol3.DefaultValue = false;
            this.mdtData.Columns.Add(dtCol3);

            DataColumn dtCol4 = new DataColumn();
            dtCol4.ColumnName = "InheritExcel";
            dtCol4.DataType = System.Type.GetType("System.Boolean");
            dtCol4.DefaultValue = false;
            this.mdtData.Columns.Add(dtCol4);
        }

        private void tlFolder_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        private void tlFolder_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Returns the node a command should act on: the popup-menu hit node if one is set,
        /// otherwise the focused node. Nodes with a negative Id count as no node. The popup hit is
        /// cleared on every call, so it applies to one command only.
        /// </summary>
        private TreeListNode GetCurrentNode()
        {
            TreeListNode node = PopupMenuHitTreeList != null ? PopupMenuHitTreeList : tlFolder.FocusedNode;
            if (node != null)
            {
                if (node.Id < 0)
                {
                    node = null;
                }
            }

            PopupMenuHitTreeList = null;

            return node;
        }
        internal void ResetPopupMenuHitTreeList()
        {
            if (PopupMenuHitTreeList != null)
            {
                PopupMenuHitTreeList = null;
            }
        }

        /// <summary>
        /// Inserts an empty row before or after the current node, or as the current node's last
        /// child. It then focuses the `Topic` cell and opens the editor. The new node starts with
        /// RID 0, so `AppendNode` does not index it.
        /// </summary>
        private void AddNode(bool isInsertBefore, bool isAddSubNode)
        {
            try
            {
                int displaySort = 0;
                tlFolder.BeginUpdate();
                int topVisibleNodeIndex = tlFolder.TopVisibleNodeIndex;
                TreeListNode focusedNode = GetCurrentNode();
                int focusedIndex = tlFolder.GetNodeIndex(focusedNode);
                // With no current node, `GetNodeRID(null)` yields the root ID and the row is added
                // at top level.
                int parentRID = GetNodeRID(focusedNode != null ? focusedNode.ParentNode : null);
                //在选中的前面插入就是[Idx]，后面插入就是[Idx+1]。
                if (!isInsertBefore)
                {
                    focusedIndex = focusedIndex + 1;
                }
                TreeListNode parentNode;
                if (isAddSubNode)
                {
                    // For a child row the sort value is 100 past the last existing child, so a
                    // parent whose last child is sorted 300 gets a new child at 400. A parent with
                    // no children, or no current node, gives 100.
                    parentNode = focusedNode;
                    if (parentNode != null && parentNode.HasChildren)
                    {
                        //添加到最后一个子孙行
                        TreeListNode subLastNode = parentNode.Nodes[parentNode.Nodes.Count - 1];
                        displaySort = GetNodeDisplaySortValue(subLastNode) + 100;
                    }
                    else
                    {
                        displaySort = 100;
                    }
                }
                else
                {
                    // For a sibling row, `GetDisplaySort` picks the value and may shift the
                    // following siblings in the database.
                    displaySort = GetDisplaySort(isInsertBefore, parentRID, focusedNode);

                    if (focusedNode != null)
                    {
                        parentNode = focusedNode.ParentNode;
                    }
                    else
                    {
                        parentNode = null;
                    }
                }
                // New rows start as empty strings, with RID 0, the chosen sort value, zero status,
                // stage and judgement, and current create and modify times.
                object[] itemNode = new object[ShowColumnsCount];
                for (int index = 0; index < ShowColumnsCount; index++)
                {
                    itemNode[index] = "";
                }
                itemNode[0] = 0;
                itemNode[1] = displaySort;

                itemNode[3] = 0;
                itemNode[4] = 0;
                itemNode[5] = 0;

                itemNode[33] = DateTime.Now;
                itemNode[34] = DateTime.Now;
                itemNode[35] = 0;

                TreeListNode retNode = this.AppendNode(0, parentNode, itemNode);

                // Restarting the 30 ms timer defers the controls cache clear until after this
                // insertion.
                this.tmrDelayClearCache.Enabled = false;
                this.tmrDelayClearCache.Enabled = true;
                if (retNode != null)
                {
                    // The new node gets state image 2, and its parent is switched to image 0 when
                    // its current index is 2 or lower.
                    retNode.StateImageIndex = 2;

                    retNode.Visible = true;
                    if (parentNode != null)
                    {
                        if (parentNode.StateImageIndex <= 2)
                        {
                            parentNode.StateImageIndex = 0;
                        }
                    }
                    tlFolder.FocusedNode = retNode;
                    // When inserting before a top-level node, the saved scroll position is
                    // restored so the view does not jump.
                    if (isInsertBefore)
                    {
                        //移到头
                        if (retNode.TreeList != null)
                        {
                            if (retNode.Level == 0)
                            {
                                tlFolder.TopVisibleNodeIndex = topVisibleNodeIndex;
                            }
                        }
                    }

                    TreeListColumn column = GetColumn("Topic");
                    tlFolder.FocusedColumn = column;
                    column.OptionsColumn.AllowEdit = true;
                }
                else
                {
                    // Returning inside `try` still runs `EndUpdate` in `finally`, but skips
                    // opening the editor below.
                    return;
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
        /// A null node, or one with a negative Id, stands for the document root and returns
        /// `mTreeExcelRootID`. Otherwise the RID is parsed from the node's displayed `RID` text,
        /// which must be numeric.
        /// </summary>
        public int GetNodeRID(TreeListNode node)
        {
            if (node == null || node.Id < 0)
            {
                return mTreeExcelRootID;
            }
            else
            {
                return Convert.ToInt32(node.GetDisplayText("RID"));
            }
        }

        /// <summary>
        /// The row color value is the node's `Judgement` cell as an int, or 0 when there is no
        /// node.
        /// </summary>
        internal static int GetRowColor(TreeListNode node)
        {
            if (node == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(node.GetValue("Judgement"));
            }
        }

        /// <summary>
        /// Returns a sort value for a new node placed at `currrentNode`, with the node before it as
        /// the lower neighbour. With a previous node sorted 300 and a following node present, it
        /// returns 400 and asks the data layer to shift later siblings (threshold 301, step 200).
        /// With no previous node it returns 100.
        /// </summary>
        private int GetDisplaySort(int parentID, TreeListNode currrentNode)
        {
            int retValue = 0;
            int addValue = 0;
            bool hasPrev = false;
            bool hasNext = false;
            if (currrentNode != null)
            {
                hasPrev = currrentNode.PrevNode != null;
                hasNext = currrentNode.NextNode != null;
            }
            if (hasPrev)
            {
                retValue = GetNodeDisplaySortValue(currrentNode.PrevNode);
            }
            if (hasNext)
            {
                GetNodeDisplaySortValue(currrentNode.NextNode);
            }
            if (hasPrev)
            {
                if (hasNext)
                {
                    addValue = retValue + 100;
                    this.AddNextNodedisplaySort(parentID, retValue + 1, 200);
                }
                else
                {
                    addValue = retValue + 100;
                }
            }
            else
            {
                if (hasNext)
                {
                    addValue = 100;
                    this.AddNextNodedisplaySort(parentID, 0, 200);
                }
                else
                {
                    addValue = 100;
                }
            }
            return addValue;
        }

        /// <summary>
        /// Same calculation, but the neighbours depend on the side. Inserting before uses the
        /// node's previous sibling and the node itself; inserting after uses the node and its next
        /// sibling. With a null current node, neither neighbour exists and the result is 100.
        /// </summary>
        private int GetDisplaySort(bool isInsertBefore, int parentID, TreeListNode currrentNode)
        {
            int retValue = 0;
            int addValue = 0;
            bool hasPrev = false;
            bool hasNext = false;
            TreeListNode prevNode = null;
            TreeListNode nextNode = null;
            if (currrentNode != null)
            {
                if (isInsertBefore)
                {
                    prevNode = currrentNode.PrevNode;
                    nextNode = currrentNode;
                }
                else
                {
                    prevNode = currrentNode;
                    nextNode = currrentNode.NextNode;
                }
                hasPrev = prevNode != null;
                hasNext = nextNode != null;
            }
            if (hasPrev)
            {
                retValue = GetNodeDisplaySortValue(prevNode);
            }
            if (hasNext)
            {
                GetNodeDisplaySortValue(nextNode);
            }
            if (hasPrev)
            {
                if (hasNext)
                {
                    addValue = retValue + 100;
                    // The shift threshold is one past the previous node's value, and the step is
                    // 200. Example: previous 300, so the new node is 400, and the data layer is
                    // asked to move siblings past 301 by 200.
                    this.AddNextNodedisplaySort(parentID, retValue + 1, 200);
                }
                else
                {
                    addValue = retValue + 100;
                }
            }
            else
            {
                if (hasNext)
                {
                    addValue = 100;
                    // With no previous node the threshold is 0, so the shift request covers the
                    // siblings from the start.
                    this.AddNextNodedisplaySort(parentID, 0, 200);
                }
                else
                {
                    addValue = 100;
                }
            }
            return addValue;
        }

        /// <summary>
        /// Sends the sort shift to the database, then re-reads the rows selected by the same
        /// threshold and parent. Their new sort values are copied into the matching tree nodes.
        /// </summary>
        private void AddNextNodedisplaySort(int parentID, int prevNodedisplaySort, int addValue)
        {
            try
            {
                LTAnalysisDAL.tTreeDocumentUpdateNextNodeDisplaySort(this.mDecsDocFileManager, prevNodedisplaySort, parentID, addValue);
            }
            catch (SQLiteException ex)
            {
                // A database error is reported against the document file and rethrown, so no tree
                // nodes are updated after a failed shift.
                this.ProcessSQLiteException(ex, this.mDecsDocFileManager.DecsFullFileName);
                throw ex;
            }

            DataTable theTable = LTAnalysisDAL.tTreeDocumentSelectWithDisplaySort(this.mDecsDocFileManager, prevNodedisplaySort, parentID);
            try
            {
                // The flag is set only while the re-read values are written into the tree, and the
                // `finally` block always clears it.
                mIsBatchUpdateDisplaySort = true;
                DateTime now = DateTime.Now;
                foreach (DataRow row in theTable.Rows)
                {
                    // Each re-read row holds the RID in column 0 and the sort value in column 1.
                    // Rows whose RID has no indexed node are skipped.
                    int ThisNodeRID = Convert.ToInt32(row[0]);
                    if (mTreeListNodesWithRID.ContainsKey(ThisNodeRID))
                    {
                        mTreeListNodesWithRID[ThisNodeRID][mString2] = row[1];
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

        /// <summary>
        /// Reads the node's sort value from the `mString2` column. A value equal to
        /// `GetGarbageNodeID()` is reported as 0. The node must be non-null.
        /// </summary>
        public int GetNodeDisplaySortValue(TreeListNode node)
        {
            int retValue = Convert.ToInt32(node.GetValue(mString2));
            if (retValue == GetGarbageNodeID())
            {
                retValue = 0;
            }
            return retValue;
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            TreeListColumnCollection lo_Columns = tlFolder.Columns;
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void simpleButton5_Click(object sender, EventArgs e)
        {
            // Adds a sibling row before the current one.
            AddNode(true, false);
        }

        private void simpleButton6_Click(object sender, EventArgs e)
        {
            // Adds a child row under the current node as its last child.
            AddNode(true, true);
        }
        /// <summary>
        /// Ignores clicks when the focused node has a negative Id or is the garbage node. It raises
        /// the selection event only when at most one node is visible.
        /// </summary>
        private void TlFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (tlFolder.FocusedNode != null)
                {
                    if (tlFolder.FocusedNode.Id < 0)
                    {
                        return;
                    }
                    if (IsGarbageNode(tlFolder.FocusedNode))
                    {
                        return;
                    }
                    if (tlFolder.VisibleNodesCount <= 1 && tlFolder.FocusedNode != null)
                    {
                        RaiseOnNodeSelectionChangeedEvent();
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
