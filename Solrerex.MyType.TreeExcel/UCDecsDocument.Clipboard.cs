/*
 * Builds and raises navigation URLs for tree nodes, recalculates formula cell controls, and copies
 * and pastes subtrees through the system clipboard. GgoToURL reads link text from the columns
 * named by the static GgoToURL_* fields, with GetBaseURL and GetColParameter walking up parent
 * nodes for inherited values, and per-column templates from the URL parameter dictionary, then
 * raises OnURLChanged. The ChangedNeedReCalcFormulas_* entry points share the mIsCalcingFormulas
 * and mIsDataLoading guards and all end in CalcFormulas, which runs on the UI thread. CopyToClip
 * flattens selected subtrees into a "decs" DataTable, puts it on the clipboard behind the
 * WyzDecsKey prefix, and caches it in mCopyedData. GetDataTableFromClipboard reads it back,
 * falling back to that cache, and feeds both the paste-menu state check and the PasteFromClip
 * path.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using RibbonButtonMenu = Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.EvneVan.Utility;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using System.Threading.Tasks;
using DevExpress.Utils.Menu;
using Solrerex.MyType.TreeExcel.Properties;


namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : XtraUserControl
    {
        #region SetGoto from design window

        /// <summary>
        /// Field names that GgoToURL reads from each node: _1 holds the link text, _2 skips
        /// navigation when its value is "1", _3 holds a base URL inherited from ancestors, and _4
        /// holds the query key for the link text.
        /// </summary>
        public static string GgoToURL_1;
        public static string GgoToURL_2;
        public static string GgoToURL_3;
        public static string GgoToURL_4;

        #endregion

        #region  Field indents the

        private bool mIsCalcingFormulas;
        /// <summary>
        /// Prefix put in front of the serialized table on the clipboard; GetDataTableFromClipboard
        /// only accepts text that starts with it, ignoring case.
        /// </summary>
        private const string WyzDecsKey = "{decs}";
        private TreeListNode mLastAddedHistory;
        private const int MaxHistorySelectedTreeListNodeCount = 100;
        private TreeListNode[] maryHistorySelectedTreeListNode;
        private bool mIsGotoing;

        #endregion
        
        #region 	GgoTo

        public RibbonButtonMenu.RibbonMenuButton cmdGotoRight;
        public RibbonButtonMenu.RibbonMenuButton cmdGotoLeft;
        private frmGotoHistory mfrmGotoHistory1;
        private System.Windows.Forms.Timer tmrDelayInput;
        private System.Windows.Forms.Timer tmrDelayShowFindFilter;
        public TextEdit mtxtSearch;
        public bool mIsCancelingRowFilter;
        private bool mIsSearching;
        private int mBeforeFilterTopVisibleNodeIndex;
        private bool mIsAddExpandAndRowFilterEvent;

        #endregion

        #region  Field indents the

        private DataTable mdtData;
        private bool mIsCustomDrawNodeCelling;
        private TreeListNode mLastNotShowInCellControol_TreeListNode;
        private TreeListColumn mLastNotShowInCellControol_TreeListColumn;

        #endregion

        #region  ParametersSelect WindowsStyle of showField

        private const int IniTreeVisibleNodesCount = 1;
        private const int mCellControlsCount = 26;
        private Control[,] mDelayShowColumnCellControls;
        private int TreeVisibleNodesCountForControls;
        private System.Windows.Forms.Control mCurrentCellControlFormClick;
        private int CellControlFormClick_Index;
        private int CellControlFormClick_ControlIndex;

        #endregion

        #region  Field indents the

        private bool mIsSeetingFileNameData;
        private int mNodesCount;

        #endregion

        #region  Design Window generatedField

        internal static DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1_RID;
        internal TreeExcelConfig mTreeExcelConfig;
        private bool mIsSettingColumnWidth;

        #endregion

        #region  DesignerControl

        private DXMenuItem mnuRowCount;
        private DXMenuItem mnuAddWithAfter;
        private DXMenuItem mnuAddWithBefore;
        private DXMenuItem mnuAddSubNode;
        private DXMenuItem mnuAddBatch;
        private DXMenuItem mnuDeleteNode;
        private DXMenuItem mnuClearGarbage;
        private DXSubMenuItem mnuShowCloseSubNode;
        private DXMenuItem mnuShowSubAllNode;
        private DXMenuItem mnuCloseSubNode;
        private DXMenuItem mnuShowSub1Node;
        private DXMenuItem mnuShowSub2Node;
        private DXMenuItem mnuShowSub3Node;
        private DXMenuItem mnuShowSub4Node;
        private DXMenuItem mnuExplandAll;
        private DXMenuItem mnuCloseAllExpland;
        private DXMenuItem mnuMoveUp;
        private DXMenuItem mnuMoveDown;
        private DXMenuItem mnuMoveUpToTop;
        private DXMenuItem mnuMoveDownToBottom;
        private DXMenuItem mnuUpLevel;
        private DXMenuItem mnuUpToRoot;
        private DXMenuItem mnuDownLevel;
        private DXMenuItem mnuCut;
        private DXMenuItem mnuCopy;
        private DXMenuItem mnuPaste;
        private DXMenuItem mnuPasteBrother;
        private DXMenuItem mnuShowTreeConfig;
        private DXMenuItem mnuSetDefaultColumnOrder;
        private DXMenuItem mnuShowCellControl;
        private DXMenuItem mnuShowFastCellControl;
        private DXSubMenuItem mnuCellControlForm;
        private DXSubMenuItem mnuTools;
        private DXMenuItem mnuChangeColumnCaption;
        private DXMenuItem mnuChangeColumnWidth;
        private DXMenuItem mnuCopyColumnFormula;
        private DXMenuItem mnuClearColumnContent;
        private DXMenuItem mnuResetTopicColumnSelect;
        private DXMenuItem mnuChangeURLParameter;
        private DXMenuCheckItem mnuRowFilter;
        private DXMenuItem mnuExportToPDF;
        private DXMenuItem mnuYearPlan;
        private DXMenuItem mnuTools_Weeks;
        private DXMenuItem mnuYearMonthDay;
        private DXMenuItem mnuRefreshTree;
        private frmColumnCaption mfrmColumnCaption;
        private frmURLParameter mfrmURLParameter;
        private frmColumnWidth mfrmColumnWidth;
        private TreeListHitInfo mTreeListHitInfo;
        private TreeListNode PopupMenuHitTreeList;
        private TreeListNode mLastFocusedNode;
        private int mTreeExcelRootID;
        private const int ShowColumnsCount = 36;
        private TreeListNode mGarbageNode;
        private TreeListNode mGragSourceNodeParentNode;
        private int mGragSourceNodeIndex;
        private TreeListNode mGragSourceNode;
        private bool mIsGragDropWithCopy;
        private TreeListNode mSelectedSourceNodeParentNode;
        private TreeListNode mCutOrCopySourceNodeParentNode;
        private TreeListNode firstSelectedNode;
        private bool mIsCopy;
        private const int DefaultDisplaySortNear = 100;
        private System.Windows.Forms.ImageList imageList1;
        internal ImageList.ImageCollection images;
        private ITreeDataCopy mUCWindowViewr;
        internal DecsDocFileManager mDecsDocFileManager;
        private int mDBChangeCount;
        private System.Windows.Forms.Timer tmrDelayShowCellControllWithScrool;
        private System.Windows.Forms.Timer tmrDelayClearCache;
        private bool mIsShowCellControllWithScrooling;
        private bool mIsBatchUpdateDisplaySort;
        private int mDeleteRowCount;
        private Dictionary<TreeListNode, bool> mNodesIsVisible;
        private bool mIsMakeNodeVisibleing;
        private bool mIsSetedRowFilterEvent;
        private bool mIschkRowFilter;
        private frmCellControl mfrmCellControl;
        private frmFastCellControl mfrmFastCellControl;
        private System.Windows.Forms.Timer tmrDelayForDoEnterTopicColumnEdtor;
        private System.Windows.Forms.Timer tmrDelayOpenFirstRow;
        private bool mListboxIsShow;
        private bool IsSetedColumnWidth;
        private bool mIsChangingAfterCheckNode;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public TreeList tlFolder;
        private SimpleButton simpleButton12;
        private ListBoxControl listBoxControl1;
        private System.Windows.Forms.Timer tmrOpenTimeCounter;
        private System.Windows.Forms.Timer tmrHideAfterShow;
        private System.Windows.Forms.Timer tmrDealyLeftCoordChanged;
        private System.Windows.Forms.Timer tmrAddAlarm;
        private System.Windows.Forms.Timer tmrShowNewAdd;
        private System.Windows.Forms.Timer tmrAfterRowFilter;
        private System.Windows.Forms.Timer tmrAfterTopRowChanged;
        private System.Windows.Forms.Timer tmrDealyLIniMenu;
        private System.Windows.Forms.Timer tmrDelayFormDoSearch;
        private DevExpress.XtraBars.BarManager barManager1;

        #endregion

        #region	 CellControlParameters

        /// <summary>
        /// CellControlURL
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="URLParameer"></param>
        internal void AddURLParameterManager(String FieldName, String URLParameer)
        {
            // Insert or overwrite, so setting a field's parameter twice keeps only the latest
            // value.
            if (mColumnURLParameters.ContainsKey(FieldName))
            {
                mColumnURLParameters[FieldName] = URLParameer;
            }
            else
            {
                mColumnURLParameters.Add(FieldName, URLParameer);
            }
        }
        internal string GetURLParameterManager(String FieldName)
        {
            // These three columns never yield a URL parameter, whatever is stored for them, so
            // GgoToURL skips them when building the query.
            if (FieldName == "ColA" || FieldName == "ColB" || FieldName == "ColC")
            {
                return "";
            }
            else
            {
                if (mColumnURLParameters.ContainsKey(FieldName))
                {
                    return mColumnURLParameters[FieldName];
                }
                else
                {
                    return "";
                }
            }
        }

        #endregion

        #region OnURLChanged

        /// <summary>
        /// Raised by GgoToURL with the final URL, true when the Control key was held during the
        /// call, and the node's raw link text.
        /// </summary>
        public event System.Action<string, //URL
                bool, //IsThisForm
                string //Original value
                > OnURLChanged;

        #endregion 

        /// <summary>
        /// Set actions in form controlDocument type
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DocumentTypeEnum DocumentType
        {
            get { return this.mDocumentType; }
            set { this.mDocumentType = value; }
        }


        #region GgoTo

        /// <summary>
        /// GgoToURLThe main method of example:
        ///
        ///  UCDecsDocument.GgoToURL_1 = "ColF";
        ///  UCDecsDocument.GgoToURL_2 = "ColE";
        ///  UCDecsDocument.GgoToURL_3 = "gotourl";
        ///  UCDecsDocument.GgoToURL_4 = "time";
        /// </summary>
        /// <param name="theNode"></param>
        internal void GgoToURL(TreeListNode theNode)
        {
            string URL = "";
            // The link text comes from the column named by GgoToURL_1; an empty value means the
            // node has nothing to open.
            string OriginalURL = GetColumnValue(theNode, GgoToURL_1).Trim();
            if (OriginalURL == "") return;

            // A "1" in the GgoToURL_2 column suppresses navigation for this node.
            if (GetColumnValue(theNode, GgoToURL_2).Trim() == "1") return;

            #region No

            // Text that already starts with "http" (any case) is used unchanged; anything else is
            // treated as a value to send to an inherited base URL.
            if (!OriginalURL.StartsWith("http", System.StringComparison.OrdinalIgnoreCase)) //notURLlink
            {
                string BaseURL = GetBaseURL(theNode);
                if (BaseURL != "")
                {
                    string baseParameter = "";
                    // The key is cleaned of any "=" and full-width question marks are turned into
                    // ASCII ones, which are removed later before joining.
                    string baseTime = GetColParameter(theNode, GgoToURL_4).Trim().Replace("=", "")
                        .Replace("？", "?");
                    if (baseTime != "")
                    {
                        // The link text is URL-encoded as the value, e.g. key "q" and text "a b"
                        // give "q=a+b".
                        baseParameter = baseTime + "=" + HttpUtility.UrlEncode(OriginalURL);
                    }

                    //CurrentURL=The target column value URLRelated column values

                    DevExpress.XtraTreeList.Columns.TreeListColumnCollection colColl = tlFolder.Columns;

                    string columnParameter = "";
                    string fieldName;
                    string t_columnValue = "";
                    string t_t_URL = "";

                    string t_columnParameter;



                    // Each visible column whose template has "=" after its first character
                    // contributes "template + encoded value", where the value may be inherited
                    // from ancestors via GetColParameter.
                    for (int i = 0; i < (colColl.Count - 1); i++)
                    {


                        if (colColl[i].Visible)
                        {

                            fieldName = colColl[i].FieldName;
                            t_columnParameter = GetURLParameterManager(fieldName);

                            if (t_columnParameter.IndexOf("=") > 0)
                            {

                                t_columnValue = GetColParameter(theNode, fieldName).Trim();

                                if (t_columnValue != "")
                                {
                                    // Question marks are stripped from the value so it cannot
                                    // start a second query string.
                                    t_columnValue = t_columnValue.Replace("？", "?").Replace("?", "");
                                }

                                if (t_columnValue != "")
                                {
                                    var t_urlParameter = t_columnParameter + HttpUtility.UrlEncode(t_columnValue);

                                    // A template starting with "?" is kept apart and later placed
                                    // first in the column parameters; if several columns have one,
                                    // the last such column wins.
                                    if (t_columnParameter.StartsWith("?"))
                                    {
                                        t_t_URL = t_urlParameter;
                                    }
                                    else if (columnParameter == "")
                                    {
                                        columnParameter = t_urlParameter;
                                    }
                                    else
                                    {
                                        columnParameter += "&" + t_urlParameter;
                                    }

                                }
                            }

                        }


                    }

                    //URLConnectivity and shortening
                    string NewURL = "";




                    if (t_t_URL != "")
                    {
                        columnParameter = t_t_URL + "&" + columnParameter;
                    }

                    // Every "?" is removed from both parameter parts, so the only "?" in the
                    // result is the separator added below or one already in BaseURL.
                    columnParameter = columnParameter.Replace("?", "");
                    baseParameter = baseParameter.Replace("?", "");

                    // The separator depends on BaseURL: without a "?" the parameters start a query
                    // string, otherwise they are appended with "&". Example: BaseURL "B",
                    // baseParameter "q=abc", columnParameter "k=v" gives "B?q=abc&k=v".
                    if (BaseURL.IndexOf("?") < 0)
                    {
                        if (baseParameter != "")
                        {
                            if (columnParameter != "")
                            {
                                NewURL = BaseURL + "?" + baseParameter + "&" + columnParameter;
                            }
                            else
                            {
                                NewURL = BaseURL + "?" + baseParameter;
                            }
                        }
                        else if (columnParameter != "")
                        {
                            NewURL = BaseURL + "?" + columnParameter;
                        }
                        else
                        {
                            NewURL = BaseURL;
                        }
                    }
                    else
                    {
                        if (baseParameter != "")
                        {
                            if (columnParameter != "")
                            {
                                NewURL = BaseURL + "&" + baseParameter + "&" + columnParameter;
                            }
                            else
                            {
                                NewURL = BaseURL + "&" + baseParameter;
                            }
                        }
                        else if (columnParameter != "")
                        {
                            NewURL = BaseURL + "&" + columnParameter;
                        }
                        else
                        {
                            NewURL = BaseURL;
                        }
                    }

                    // Two passes collapse runs of up to four ampersands left by the joins into
                    // one; "&&&&" becomes "&&" and then "&".
                    NewURL = NewURL.Replace("&&", "&").Replace("&&", "&");

                    URL = NewURL;
                }
                else
                {
                    //The default location of the website
                    URL = "http://docs.example/purl.htm?t=" + System.DateTime.Now.ToString("yyyyMMdd");
                }
            }
            else
            {
                URL = OriginalURL;
            }

            #endregion No

            // Nothing is raised when no handler is attached or the URL came out empty.
            if (OnURLChanged != null && URL != "")
            {
                bool NeedOpenInNewTab = false;
                // Holding Control while navigating sets the second event argument to true.
                if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    NeedOpenInNewTab = true;
                }

                OnURLChanged(URL, NeedOpenInNewTab, OriginalURL);
                // The calling thread pauses for 300 ms after the handlers return, then focus is
                // moved back to the tree.
                System.Threading.Thread.Sleep(300);
                this.tlFolder.Focus();
            }
        }

        /// <summary>
        /// Finds the parent node,GgoToURLAddress, which has the value from low to high
        /// </summary>
        private string GetBaseURL(TreeListNode theNode)
        {
            // Recursive walk toward the root: returns the first non-empty GgoToURL_3 value found
            // on the node or an ancestor, or "" when none has one or the node is null.
            string result = "";
            if (theNode != null)
            {
                var gotoURL = GetColumnValue(theNode, UCDecsDocument.GgoToURL_3).Trim();

                if (gotoURL == "")
                {
                    gotoURL = GetBaseURL(theNode.ParentNode);
                    if (gotoURL != "")
                    {
                        result = gotoURL;
                    }
                }
                else
                {
                    result = gotoURL;
                }
            }
            return result;
        }

        /// <summary>
        /// Like GetBaseURL, but for any field: an empty value is inherited from the parent unless
        /// this node's ColC value is "1", which stops the climb and yields "".
        /// </summary>
        private string GetColParameter(TreeListNode theNode, string FieldName)
        {
            string result = "";

            if (theNode != null)
            {
                string parameter = GetColumnValue(theNode, FieldName).Trim();

                if (parameter == "")
                {
                    if (GetColumnValue(theNode, "ColC").Trim() != "1")
                    {
                        parameter = GetColParameter(theNode.ParentNode, FieldName);
                        if (parameter != "")
                        {
                            result = parameter;
                        }
                    }
                }
                else
                {
                    result = parameter;
                }
            }
            return result;
        }

        #endregion GgoTo

        #region   Formulas

        /// <summary>
        /// Update the formula
        /// </summary>

        internal void ChangedNeedReCalcFormulas_FromNodeCheck() //ChangedNeedReCalcFormulas_FromNodeCheckFromIn thenodeCalculation formula after checking
        {
            // All recalculation triggers share these guards so a change made while formulas are
            // being calculated, or while data loads, does not start another pass.
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading && this.mFormulaCellControl.Count > 0)
            {
                this.CalcFormulas();
            }
        }
        internal void ChangedNeedReCalcFormulas_FromNodeChanged()
        {
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading && this.mFormulaCellControl.Count > 0)
            {
                this.CalcFormulas();
            }
        }
        private void ChangedNeedReCalcFormulas_FromColumnContectChanged(string fieldName)
        {
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading && this.mFormulaCellControl.Count > 0)
            {
                // Only fields whose name ends in a letter from A to R trigger recalculation; e.g.
                // "ColF" ends in 'F' and qualifies. The name must be non-empty, since its last
                // character is read.
                char lastFieldChar = fieldName[fieldName.Length - 1];
                if (lastFieldChar >= 'A' && lastFieldChar <= 'R')
                {
                    // The recalculation is started on a worker task; CalcFormulas then marshals
                    // back to the UI thread with Invoke, and any exception is logged rather than
                    // lost in the task.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            ChangedNeedReCalcFormulas_FromColumnContectChanged0();
                        }
                        catch (Exception ex)
                        {
                            EvneVan.Utility.Logger.WriteAppErrorLog(ex);
                        }
                    }, System.Threading.Tasks.TaskCreationOptions.PreferFairness);
                }
            }
        }

        private void ChangedNeedReCalcFormulas_TopicChanged(string Topic)
        {
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading && this.mFormulaCellControl.Count > 0)
            {
                try
                {
                    // A topic only triggers recalculation when TreeFormula parses it to a non-zero
                    // number; parse failures are logged.
                    var value = TreeFormula.GetDecimalValue(Topic);
                    if (value != 0)
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                ChangedNeedReCalcFormulas_FromColumnContectChanged0();
                            }
                            catch (Exception ex)
                            {
                                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
                            }
                        }, System.Threading.Tasks.TaskCreationOptions.PreferFairness);
                    }
                }
                catch (Exception ex)
                {
                    EvneVan.Utility.Logger.WriteAppErrorLog(ex);
                }

            }
        }
        /// <summary>
        /// Rechecks the guards because it runs later on a worker task, when a calculation or data
        /// load may have started since the trigger.
        /// </summary>
        private void ChangedNeedReCalcFormulas_FromColumnContectChanged0()
        {
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading)
            {
                this.CalcFormulas();
            }
        }
        /// <summary>
        /// Unlike the other triggers, this one does not require any formula cell controls to exist.
        /// </summary>
        internal void ChangedNeedReCalcFormulas_FromFormulaConfigChanged()
        {
            if (!this.mIsCalcingFormulas && !this.mIsDataLoading)
            {
                this.CalcFormulas();
            }
        }
        /// <summary>
        /// Runs all formula cell controls on the UI thread in ascending priority order, so
        /// lower-priority-number formulas refresh before the ones that may read their results.
        /// </summary>
        internal void CalcFormulas()
        {
            try
            {
                // Invoke blocks the caller until the work finishes on the UI thread, so a worker
                // task waits for the whole pass.
                this.Invoke(new Action(() =>
                {
                    lock (lockObjectg_Formula)
                    {
                        try
                        {
                            DateTime bingdate = DateTime.Now;
                            // Set before any refresh and cleared in finally, so refreshes that
                            // change cells do not re-enter through the ChangedNeedReCalcFormulas_*
                            // guards, even when a refresh throws.
                            this.mIsCalcingFormulas = true;
                            int columnPriority;

                            Dictionary<int, FormulaCellControl> mFormulaCellControl = this.mFormulaCellControl;
                            TreeFormula treeFormula;



                            // Buckets indexed 1 to 10 by priority; slot 0 is never filled or read.
                            List<FormulaCellControl>[] FormulaCellControlCollector = new List<FormulaCellControl>[11]; //Start at 1

                            FormulaCellControl fcControl;

                            for (int i = 1; i < 11; i++)
                            {
                                FormulaCellControlCollector[i] = new List<FormulaCellControl>();
                            }

                            // Controls without a TreeFormula are not refreshed at all.
                            foreach (var control in mFormulaCellControl)
                            {
                                fcControl = control.Value;

                                treeFormula = fcControl.mTreeFormula;

                                if (treeFormula != null)
                                {
                                    columnPriority = treeFormula.Priority;

                                    // A missing or non-positive priority falls into the middle
                                    // bucket 5. A priority above 10 would index past the array;
                                    // that throws, is logged below, and ends the pass.
                                    if (columnPriority <= 0)
                                    {
                                        columnPriority = 5;
                                    }

                                    FormulaCellControlCollector[columnPriority].Add(fcControl);
                                }
                            }

                            for (int i = 1; i < 11; i++)
                            {
                                foreach (FormulaCellControl fcc in FormulaCellControlCollector[i])
                                {
                                    fcc.RefreshFomula();
                                }
                            }

                            // The elapsed time of the pass is written to the run log in
                            // milliseconds.
                            double t = (DateTime.Now - bingdate).TotalMilliseconds;
                            EvneVan.Utility.Logger.WriteRunLog("CalcFormulas=" + t.ToString());
                        }
                        catch (Exception ex)
                        {
                            EvneVan.Utility.Logger.WriteAppErrorLog(ex);
                        }
                        finally
                        {
                            this.mIsCalcingFormulas = false;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
        }

        #endregion

        #region Paste from system clipboard

        /// <summary>
        /// Decides whether the paste menu items are enabled, based on decs data on the clipboard or
        /// in the local copy cache, and keeps the internal copy list consistent with it.
        /// </summary>
        public void EnabledPasteCheckFromClipbarod(bool IsClear)
        {
            if (mnuPaste == null) return;

            IsClear = false;
            // Reads without clearing, so checking the menu state leaves the clipboard and cache
            // intact.
            DataTable dt = GetDataTableFromClipboard(IsClear);

            {
                // A non-null table can also come from the mCopyedData fallback when the clipboard
                // holds no decs data.
                bool enabledPaste = dt != null;
                if (enabledPaste)
                {
                    //Validates the copied content
                    if (mCopyTreeListNodes.Count > 0)
                    {
                        // The internal copy list only matches the clipboard when the row count of
                        // its subtrees equals the table's row count and every listed node's Topic
                        // appears in the table.
                        bool isCopyedRowsFromSystemClipbord = GetRowsCount(mCopyTreeListNodes) == dt.Rows.Count;


                        if (isCopyedRowsFromSystemClipbord)
                        {
                            var dv = dt.DefaultView;
                            //Constraint text must match

                            foreach (TreeListNode node in mCopyTreeListNodes)
                            {
                                string Topic = GetColumnValue(node, "Topic");
                                // Single quotes are doubled so the Topic is a valid RowFilter
                                // literal, e.g. O'Neil becomes Topic='O''Neil'.
                                dv.RowFilter = "Topic='" + (Topic ?? "").Replace("'", "''") + "'";
                                if (dv.Count == 0)
                                {
                                    isCopyedRowsFromSystemClipbord = false;
                                    break;
                                }
                            }
                        }
                        // When the clipboard holds something else, the internal node list is
                        // dropped and mIsCopy is set.
                        if (!isCopyedRowsFromSystemClipbord)
                        {
                            mIsCopy = true;
                            mCopyTreeListNodes.Clear();
                        }
                    }
                    else
                    {
                        mIsCopy = true;
                    }
                }
                else
                {
                    // Without clipboard or cached data, paste depends only on whether the internal
                    // copy list has nodes.
                    enabledPaste = mCopyTreeListNodes.Count > 0;
                }


                // The image and enabled state of both paste items change only when the state
                // actually changes.
                if (mnuPaste.Enabled != enabledPaste)
                {
                    var img = enabledPaste ? Solrerex.MyType.TreeExcel.Properties.Resources.Paste : Solrerex.MyType.TreeExcel.Properties.Resources.PasteDisabe;
                    mnuPaste.Image = img;

                    mnuPaste.Enabled = enabledPaste;
                    mnuPasteBrother.Enabled = enabledPaste;
                }

                // The hosting viewer is told the paste state on every call, not only on a change.
                mUCWindowViewr.EnabledPaste(enabledPaste);
            }
        }

        #endregion

        #region Copy to the clipboard

        /// <summary>
        /// Flattens each selected node and its descendants into a fresh decs table, caches it as
        /// mCopyedData, and puts it on the clipboard behind WyzDecsKey; failures are logged and
        /// leave the clipboard unchanged.
        /// </summary>
        private void CopyToClip(List<TreeListNode> copyTreeListNodes)
        {
            try
            {
                DataTable mDtData = GetIniDecsDataTable();
                // IDs restart at 1 for every copy and are shared across all roots, so each row
                // gets a distinct ID within the table.
                int CurrentID = 1;

                foreach (TreeListNode rootNode in copyTreeListNodes)
                {
                    #region UpdateVersion procedure

                    // Roots get ParentID 0, so a paste can tell top-level rows from children.
                    WriteNodeData(mDtData, rootNode, ref CurrentID, 0);

                    #endregion
                }

                mDtData.AcceptChanges();

                if (mCopyedData != null)
                {
                    // Rows of the previous cached table are removed before the cache is replaced.
                    mCopyedData.Rows.Clear();
                }

                mCopyedData = mDtData;


                if (mDtData.Rows.Count > 0)
                {
                    // Nothing is written to the clipboard for an empty selection;
                    // GetDataTableFromClipboard decodes this text with ReadDataTableFromBase64.
                    System.Windows.Forms.Clipboard.SetText(WyzDecsKey + EvneVan.Utility.Zip.GetDataTableBytes(mDtData));
                }
            }
            catch (Exception ex)
            {
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Builds the empty schema for clipboard copies; the table name "decs" is what
        /// GetDataTableFromClipboard checks before accepting data.
        /// </summary>
        private static DataTable GetIniDecsDataTable()
        {
            DataTable mDtData = new DataTable("decs");
            DataColumn IDColumn = new DataColumn();
            IDColumn.ColumnName = "ID";
            IDColumn.DataType = System.Type.GetType("System.Int32");
            IDColumn.DefaultValue = 0;
            mDtData.Columns.Add(IDColumn);

            DataColumn ParentIDColumn = new DataColumn();
            ParentIDColumn.ColumnName = "ParentID";
            ParentIDColumn.DataType = System.Type.GetType("System.Int32");
            ParentIDColumn.DefaultValue = 0;
            mDtData.Columns.Add(ParentIDColumn);

            DataColumn TopicColumn = new DataColumn();
            TopicColumn.ColumnName = "Topic";
            TopicColumn.DataType = System.Type.GetType("System.String");
            // Topic and Memo255 are limited to 255 characters, so adding a row with a longer value
            // throws, which CopyToClip catches and logs.
            TopicColumn.MaxLength = 255;
            mDtData.Columns.Add(TopicColumn);

            DataColumn Memo255 = new DataColumn();
            Memo255.ColumnName = "Memo255";
            Memo255.DataType = System.Type.GetType("System.String");
            Memo255.MaxLength = 255;
            mDtData.Columns.Add(Memo255);
            {
                DataColumn theColumn = new DataColumn();
                theColumn.ColumnName = mString2;
                theColumn.DataType = System.Type.GetType("System.Int32");
                theColumn.DefaultValue = 0;
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "ColW";
                theColumn.DataType = System.Type.GetType("System.String");
                theColumn.DefaultValue = "";
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "ColX";
                theColumn.DataType = System.Type.GetType("System.String");
                theColumn.DefaultValue = "";
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "Judgement";
                theColumn.DataType = System.Type.GetType("System.Byte");
                theColumn.DefaultValue = 0;
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "DecisionStatus";
                theColumn.DataType = System.Type.GetType("System.Byte");
                theColumn.DefaultValue = 0;
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "DecisionStage";
                theColumn.DataType = System.Type.GetType("System.Byte");
                theColumn.DefaultValue = 0;
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "CreateDate";
                theColumn.DataType = System.Type.GetType("System.DateTime");
                // The date defaults are fixed when the table is built, not when each row is added;
                // WriteNodeData copies the node's own dates anyway.
                theColumn.DefaultValue = System.DateTime.Now;
                mDtData.Columns.Add(theColumn);

                theColumn = new DataColumn();
                theColumn.ColumnName = "ModifyDate";
                theColumn.DataType = System.Type.GetType("System.DateTime");
                theColumn.DefaultValue = System.DateTime.Now;
                mDtData.Columns.Add(theColumn);
            }

            return mDtData;
        }

        /// <summary>
        /// Depth-first, parent before children: a node takes the next ID, then its children are
        /// written with that ID as ParentID. Example: roots A (child A1) and B give A=1/0, A1=2/1,
        /// B=3/0 as ID/ParentID.
        /// </summary>
        private void WriteNodeData(DataTable dtData, TreeListNode node, ref int CurrentID, int ParentID)
        {
            int ID = CurrentID++;
            string Topic = node["Topic"].ToString();
            string Memo255 = node["Memo255"].ToString();
            // The mString2 value is cast straight to int, so a null or non-integer value throws
            // and the whole copy is abandoned by CopyToClip.
            int dds = (int)node[mString2];
            string ColW = node["ColW"].ToString();
            string ColX = node["ColX"].ToString();

            DataRow row = dtData.NewRow();

            row["ID"] = ID;
            row["ParentID"] = ParentID;
            row["Topic"] = Topic;
            row["Memo255"] = Memo255;
            row[mString2] = dds;
            row["ColW"] = ColW;
            row["ColX"] = ColX;

            row["Judgement"] = node["Judgement"];
            row["DecisionStatus"] = node["DecisionStatus"];
            row["DecisionStage"] = node["DecisionStage"];
            row["CreateDate"] = node["CreateDate"];
            row["ModifyDate"] = node["ModifyDate"];

            dtData.Rows.Add(row);

            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    // CurrentID is passed by reference so numbering continues through siblings and
                    // later roots instead of restarting per branch.
                    WriteNodeData(dtData, childNode, ref CurrentID, ID);
                }
            }
        }

        #endregion

        #region Paste from clipboard

        /// <summary>
        /// Pastes clipboard or cached decs data under the focused node, or beside it when
        /// IsAddWithBrother is true, subject to the folder type.
        /// </summary>
        private void PasteFromClip(bool IsAddWithBrother = false)
        {
            try
            {
                TreeListNode focusedNode = tlFolder.FocusedNode;
                if (focusedNode == null)
                {
                    return;
                }

                // Nothing can be pasted into the garbage node.
                if (IsGarbageNode(focusedNode))
                {
                    return;
                }

                // A non-positive folder type clears the clipboard, shows a prompt and stops.
                if (mFolderType <= 0)
                {
                    System.Windows.Forms.Clipboard.Clear();
                    DialogForm.ShowPrompt("文档间复制功能，需要升级到VIP会员版才能使用。",this);
                    return;
                }

                bool Do = false;

                // Only folder types 1, 2 and 3 paste; any other positive value just raises
                // OnRowsCountChangeEventHandler when a handler is attached.
                switch (mFolderType)
                {
                    case 1:
                    case 2:
                    case 3:
                        Do = true;
                        break;
                    default:
                        Do = false;
                        break;
                }

                if (Do)
                {
                    // Clearing on read empties the clipboard and cache once a clipboard table is
                    // taken, so the same data is not pasted again.
                    bool IsClear = true;
                    DataTable dtData = GetDataTableFromClipboard(IsClear);
                    PasteFromClip2(focusedNode, dtData, IsAddWithBrother);
                }
                else
                {
                    if (OnRowsCountChangeEventHandler != null)
                    {
                        OnRowsCountChangeEventHandler();
                    }
                }
            }
            catch (Exception ex)
            {
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Applies row-count limits and confirmations, then hands the table to the PasteFromClip
        /// overload that takes the target node; a null table does nothing.
        /// </summary>
        internal void PasteFromClip2(TreeListNode focusedNode, DataTable dtData, bool IsAddWithBrother = false, bool isNeedConfirm = true)
        {
            try
            {
                // The wait cursor is restored in finally, which also covers the early returns
                // below.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                if (dtData != null)
                {

                    bool isNeedDo = false;
                    int rowsCount = dtData.Rows.Count;
                    // More than 2500 rows are always refused, even when isNeedConfirm is false.
                    if (rowsCount > 2500)
                    {
                        DialogForm.ShowPrompt("不能复制或剪切超过2500行的数据", this);
                        return;
                    }

                    // With confirmation on: up to 100 rows proceed directly, 101 to 500 need one
                    // confirmation, and more than 500 need two; e.g. 600 rows asks twice and stops
                    // on either refusal.
                    if (isNeedConfirm)
                    {
                        if (rowsCount > 100)
                        {
                            if (DialogForm.Confirm(
                                    "要复制或剪切的行数：" + rowsCount + "，\r\n" +
                                    "需要较长的时间，" +
                                    "确定要继续吗？ "
                                , this))
                            {
                                if (rowsCount > 500)
                                {
                                    if (DialogForm.Confirm(
                                            "要复制或剪切的行数：" + rowsCount + "，\r\n" +
                                            "需要很长的时间，" +
                                            "确定要继续吗？ "
                                        , this))
                                    {
                                        isNeedDo = true;
                                    }
                                }
                                else
                                {
                                    isNeedDo = true;
                                }
                            }
                        }
                        else
                        {
                            isNeedDo = true;
                        }
                    }
                    else
                    {
                        isNeedDo = true;
                    }

                    if (!isNeedDo)
                    {
                        return;
                    }


                    if (isNeedDo)
                    {
                        PasteFromClip(focusedNode, dtData, IsAddWithBrother);
                        // The cached copy is dropped after a paste, so it can only be pasted once.
                        mCopyedData = null;
                        // After pasting as children the target is expanded to show them; a sibling
                        // paste leaves it as it was.
                        if (!IsAddWithBrother)
                        {
                            focusedNode.Expand(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the decs table from the clipboard when present and valid, otherwise the cached
        /// mCopyedData, which may be null.
        /// </summary>
        private DataTable GetDataTableFromClipboard(bool IsClear)
        {
            DataTable dtData = null;
            try
            {
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    string PastText = System.Windows.Forms.Clipboard.GetText();

                    // The text must be longer than the key and start with it, ignoring case;
                    // anything else on the clipboard is ignored.
                    if (PastText != null && PastText != "" && PastText.Length > WyzDecsKey.Length &&
                        PastText.StartsWith(WyzDecsKey, System.StringComparison.OrdinalIgnoreCase))
                    {
                        PastText = PastText.Substring(WyzDecsKey.Length); //Verify that the string content copied from the clipboard actually contains decs

                        DataTable data = null;
                        data = EvneVan.Utility.Zip.ReadDataTableFromBase64(PastText);

                        if (data != null)
                        {
                            // Only a table named "decs", as built by GetIniDecsDataTable, is
                            // accepted.
                            if (data.TableName == "decs")
                            {
                                dtData = data;
                                // Same check as in EnabledPasteCheckFromClipbarod: if the
                                // clipboard no longer matches the internal copy list by row count
                                // and Topics, that list is dropped and mIsCopy is set.
                                if (mCopyTreeListNodes.Count > 0)
                                {
                                    //Validates the copied content

                                    bool isCopyedRowsFromSystemClipbord = GetRowsCount(mCopyTreeListNodes) == dtData.Rows.Count;


                                    if (isCopyedRowsFromSystemClipbord)
                                    {
                                        var dv = dtData.DefaultView;
                                        //Constraint text must match

                                        foreach (TreeListNode node in mCopyTreeListNodes)
                                        {
                                            string Topic = GetColumnValue(node, "Topic");
                                            dv.RowFilter = "Topic='" + (Topic ?? "").Replace("'", "''") + "'";
                                            if (dv.Count == 0)
                                            {
                                                isCopyedRowsFromSystemClipbord = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (!isCopyedRowsFromSystemClipbord)
                                    {
                                        mIsCopy = true;
                                        mCopyTreeListNodes.Clear();
                                    }
                                }

                                // The cache is cleared only when a valid clipboard table was
                                // found, so the returned table is not lost and the fallback below
                                // is not used.
                                if (IsClear)
                                {
                                    //Cleanup after copying subcaches to clipboard
                                    mCopyedData = null;
                                    System.Windows.Forms.Clipboard.Clear();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A decode failure is only logged, and the method falls through to the cached
                // copy.
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }

            if (dtData == null)
            {
                dtData = mCopyedData;
            }

            return dtData;
        }

        #endregion
    }
}
