/*
 * Hosts a spreadsheet editor beside a form panel and keeps the spreadsheet's worksheets, defined
 * names and the form controls drawn over cells in step with configuration stored per worksheet.
 * OpenFile (through NewTab) builds a TreeExcelConfig and a UCLOCNewOpenShortForRecipe panel in
 * plForm. A view change then picks which split panels show, and the first request to show the
 * spreadsheet creates ucExcel1 once, either loading a document by RGUID or waiting for bytes from
 * ShowExcelFile. UcExcel1_Load then shares spreadsheetControl1, NameManager1 and
 * DecsDocFileManager1 with the form panel and CellControlsManager and subscribes to the
 * spreadsheet's events. Row, column, sheet, zoom and protection changes then resync names and cell
 * controls, and timers spread the resulting saves and repaints.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// Two hosting modes are fixed at construction by isUseInTreeExcel: true defers the workbook
    /// and its worksheet configuration to ShowExcelFile(int, byte[]), false loads both during the
    /// first spreadsheet load.
    /// </summary>
    public class UCTreeExcel2024 : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Built by Ini as a 32-bit, 16x16 list holding one image under the key "defaulticon".
        /// </summary>
        ImageList mTabcontrolImageList;
        ImageList.ImageCollection mTabcontrolImages;
        string xVersion = "x";

        #region “事件”状态

        /// <summary>
        /// Raised through SelectingFileName when CellControlsManager reports a click on a file-link
        /// control; the argument is the clicked UCFileLink.
        /// </summary>
        public event Action<UCFileLink> OnSelectFileClicked;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListNode CurrentNode { set => mCurrentNode = value; }
        TreeListNode mCurrentNode;
        /// <summary>
        /// Invokes OnSelectFileClicked only when a handler is attached, so with no subscribers the
        /// click is silently ignored.
        /// </summary>
        internal void SelectingFileName(UCFileLink UCFileLink1)
        {
            if (OnSelectFileClicked != null)
            {
                OnSelectFileClicked.Invoke(UCFileLink1);
            }
        }

        #endregion

        #region 公共变量

        /// <summary>
        /// Minimum window size in pixels; Ini raises each value to half of the primary screen's
        /// working area when that half is larger.
        /// </summary>
        int mMinWindowWidth = 500;
        int mMinWindowHeight = 500;
        DateTime mLastFindTime = DateTime.Now;

        /// <summary>
        /// 这个值等于true时，切换显示模式时,布局才不发生变化
        /// </summary>
        bool mIsLoading = true;
        bool mIsShowCellWithBrowser = true;
        ImageList imageList1;
        ImageList.ImageCollection images;

        /// <summary>
        /// webchrome是否已经加载成功过了
        /// </summary>
        static bool mIsIniUCWebChrome = false;

        int mFindCount = 0;
        bool mIsClosing = false;
        /// <summary>
        /// 为了在viewRadioGroup1_ViewChanged方法中，不发生splitter的变化
        /// </summary>
        bool mIsUseChangesplitContainerControl2SplitterPosition = false;
        /// <summary>
        /// 如果发生了全屏显示WebChrome控件，为避免发生加载文本，注释的焦点跳转，用此字段做转移。
        /// </summary>
        bool mIsSettedRowMemoSplitterPosition = false;
        /// <summary>
        /// Guard flags: while one is true, the matching SplitterPositionChanged handler does not
        /// write the splitter position back into mTreeExcelConfig.
        /// </summary>
        bool mIsSettingRowMemoSplitterPosition = false;
        bool mIsSettingTreeExcelSplitterPosition = false;
        bool mIsSettingTreeMemolSplitterPosition = false;
        /// <summary>
        /// Set by SetViewWidth and SetViewWidth3 while they move a splitter in code, so both
        /// SplitterPositionChanged handlers return at once instead of saving the position and
        /// re-applying the view.
        /// </summary>
        bool mIsSettingViewWidth = false;
        /// <summary>
        /// Created anew by each NewTab call and holding the saved splitter positions,
        /// IsUseCheckList and IsShowInDesktop; Cloze sets it back to null.
        /// </summary>
        TreeExcelConfig mTreeExcelConfig = null;
        /// <summary>
        /// Chooses the tree mode (document supplied later as bytes) or the windows mode (document
        /// loaded by RGUID) throughout view switching and loading.
        /// </summary>
        bool IsUseInTreeExcel;

        DateTime LoadedBrowserTime = DateTime.Now;

        /// <summary>
        /// 是否是第一次加载excel控件，true表示曾经加载成功过。false表示未加载成功过
        /// </summary>
        bool mIsLoadedExcelControl = false;
        /// <summary>
        /// Excel展示窗体，结点RID
        /// </summary>
        public int mtRowExcelRID = 0;
        /// <summary>
        /// 选中结点GUID
        /// </summary>
        public string RGUID = "";
        /// <summary>
        /// 显示Excel控件
        /// </summary>
        bool mIsShowExcelControl = false;


        #endregion

        /// <summary>
        /// Null until UcExcel1_Load copies mUCLOCNewOpenShortForRecipe into it, so the methods that
        /// use it need the spreadsheet to have been loaded first.
        /// </summary>
        private UCLOCNewOpenShortForRecipe uclocOpenShortForRecipe1;
        #region 类变量
        private bool IsLoadedBrowser = false;
        /// <summary>
        /// Created in the constructor and shared with CellControlsManager, the form panel and the
        /// spreadsheet; it moves worksheet names between the spreadsheet and the configuration
        /// table in both directions.
        /// </summary>
        private NameManager NameManager1 = null;
        /// <summary>
        /// Draws and rebuilds the controls shown over cells; it is given the config table, the
        /// spreadsheet and the visibility flag by this control before each CreateCellControlls
        /// call.
        /// </summary>
        CellControlsManager mCellControlsManager1;
        /// <summary>
        /// File manager copied from the form panel in UcExcel1_Load and passed to every
        /// LTAnalysisDAL call as the target store.
        /// </summary>
        private DecsDocFileManager DecsDocFileManager1;
        /// <summary>
        /// The spreadsheet inside ucExcel1, assigned in UcExcel1_Load; it is null before then.
        /// </summary>
        internal SpreadsheetControl spreadsheetControl1;
        /// <summary>
        /// Static, so one value serves every instance; below 1 limits the insert button, and above
        /// 0 is passed to IniUCExcel as true.
        /// </summary>
        public static int mUserType;

        /// <summary>
        /// Worksheet whose cell controls tmrDelayExcelZoomChanged rebuilds when it fires.
        /// </summary>
        private Worksheet mChangedWorksheet_ZoomChanged;
        private System.Windows.Forms.Timer tmrDelayRefreshSpreadsheetControl;
        /// <summary>
        /// Last worksheet and protection state seen by tmrDetectWorkProtected_Tick, compared on
        /// each tick to spot a change.
        /// </summary>
        private Worksheet lastDetectWorkProtectedWorksheet;
        private bool mIsProtected;
        private DevExpress.Spreadsheet.Cell LastHTMLCell;
        #endregion

        /// <summary>
        /// The cell controls manager is wired before InitializeComponent, and the 200 ms refresh
        /// timer is made in code rather than in the designer container.
        /// </summary>
        public UCTreeExcel2024(bool isUseInTreeExcel)
        {
            IsUseInTreeExcel = isUseInTreeExcel;
            NameManager1 = new NameManager();
            var cellControlsManager1 = new CellControlsManager(NameManager1, this);
            mCellControlsManager1 = cellControlsManager1;
            cellControlsManager1.OnSelectFileClicked += CellControlsManager1_OnSelectFileClicked;
            // ucExcel1 is only created by the two load methods, so when it exists it is handed the
            // same manager.
            if (ucExcel1 != null)
            {
                ucExcel1.CellControlsManager1 = cellControlsManager1;
            }

            InitializeComponent();
            xVersion = xVersion + "1";

            // One-shot: its Tick handler disables it first, so each enable gives a single refresh
            // roughly 200 ms later.
            tmrDelayRefreshSpreadsheetControl = new System.Windows.Forms.Timer();
            tmrDelayRefreshSpreadsheetControl.Interval = 200;
            tmrDelayRefreshSpreadsheetControl.Tick += tmrDelayRefreshSpreadsheetControl_Tick;
        }

        /// <summary>
        /// Forwards the file-link click to this control's subscribers, then brings the hosting form
        /// forward; any exception is logged, not thrown.
        /// </summary>
        private void CellControlsManager1_OnSelectFileClicked(UCFileLink obj)
        {
            try
            {
                SelectingFileName(obj);
                ShowCurrentForm();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 将所在窗体显示到最前
        /// </summary>
        private void ShowCurrentForm()
        {
            // Acts only when the direct parent is a Form; when the control is nested deeper,
            // nothing happens.
            var form = this.Parent as Form;
            if (form != null)
            {
                try
                {
                    // TopMost is switched on just for Show and reset in finally, so the window
                    // comes to the front once without staying above other windows.
                    form.TopMost = true;
                    form.Show();
                }
                finally
                {
                    form.TopMost = false;
                }
            }
        }

        ~UCTreeExcel2024()
        {
        }

        #region 调用方法
        #region 公共属性

        private bool mIsBrowserCurrentCellControl = false;

        /// <summary>
        /// Set by WorkSheetIsProtected; while true, inserting form controls and hiding cell
        /// controls are refused with a message.
        /// </summary>
        internal bool CurrentWorkSheetIsProtected = false;

        /// <summary>
        /// Set by NewTab; LoadExcelControl reads its DecsDocFileManager1, so NewTab must run before
        /// the spreadsheet is first loaded.
        /// </summary>
        public UCLOCNewOpenShortForRecipe mUCLOCNewOpenShortForRecipe = null;

        private Control mCurrentDisplayControl;

        UCLOCNewOpenShortForRecipe CurrentDisplayUCLOCNewOpenShortForRecipe
        {
            set
            {
                mUCLOCNewOpenShortForRecipe = value;
            }
        }
        #endregion

        /// <summary>
        /// 加载,UCLOCNewOpenShortForRecipe界面，如果已经加载了，则显示到最上层
        /// UCLOCNewOpenShortForRecipe --> plForm
        /// </summary>       
        internal void NewTab(int ImageIndex, DecsDocFileManager decsDocFileManage, int UserType)
        {
            try
            {
                mUserType=UserType;
                var fileName = decsDocFileManage.mFilename;
                mTreeExcelConfig = new TreeExcelConfig(decsDocFileManage);
                mTreeExcelConfig.Ini();
                mCellControlsManager1.mTreeExcelConfig1 = mTreeExcelConfig;

                var UCLOCNewOpenShortForRecipe1 = new UCLOCNewOpenShortForRecipe();
                UCLOCNewOpenShortForRecipe1.UCTreeExcel1 = this;
                mCellControlsManager1.UCLOCNewOpenShortForRecipe1 = UCLOCNewOpenShortForRecipe1;
                UCLOCNewOpenShortForRecipe1.Visible = false;
                UCLOCNewOpenShortForRecipe1.SuspendLayout();

                // Rebuilds imageList1 and fills it with the 16-pixel icons; it clears earlier
                // entries, so repeated calls do not collide on keys.
                this.IniImages();


                CurrentDisplayUCLOCNewOpenShortForRecipe = UCLOCNewOpenShortForRecipe1;
                this.plForm.Controls.Add(UCLOCNewOpenShortForRecipe1);
                UCLOCNewOpenShortForRecipe1.Dock = DockStyle.Fill;
                UCLOCNewOpenShortForRecipe1.DecsDocFileManager1 = decsDocFileManage;

                // 有新文件打开了，要切换到当前层面
                CurrentDisplayUCLOCNewOpenShortForRecipe = UCLOCNewOpenShortForRecipe1;


                UCLOCNewOpenShortForRecipe1.Show();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                ucExcel1.SaveExcelFile();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Counts clicks over this control's lifetime, including those made through the keyboard
        /// shortcuts in frmWeb_KeyDown.
        /// </summary>
        int UseNumber_InsertControl = 0;
        /// <summary>
        /// The counter is raised before the check, so refused clicks count too. With mUserType 0,
        /// clicks 1 to 3 go on to the protection check and the fourth and later show the limit
        /// message; user types of 1 or more skip the limit. A protected sheet blocks the insert
        /// whatever the count.
        /// </summary>
        private void cmdInsertControl_Click(object sender, EventArgs e)
        {
            try
            {
                UseNumber_InsertControl++;
                if (mUserType < 1 && UseNumber_InsertControl > 3)
                {
                    Utility.frmMessage.ShowfrmMessage("免费版的慧自白板文档，\r\n每次打开文当，插入组件按钮可以使用5次。\r\n请重新打开后重试。", 3);
                }
                else
                {
                    if (!CurrentWorkSheetIsProtected)
                    {
                        uclocOpenShortForRecipe1.FastInsertControl();
                    }
                    else
                    {
                        Utility.frmMessage.ShowfrmMessage("工作表处于保护状态，不能插入表单组件。请取消保护后重试。", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdImportData_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the import window without blocking, handing it the current node, the
                // spreadsheet, the shared configuration and the document's full file path.
                new Solrerex.MyType.TreeExcel.frmImportData() { mCurrentNode = this.mCurrentNode, mSpreadsheetControl1 = this.spreadsheetControl1, TreeExcelConfig1 = mCellControlsManager1.mTreeExcelConfig1, StartPosition = FormStartPosition.CenterScreen, TopMost = true, mDecsFullFileName = mTreeExcelConfig.mDecsDocFileManager.DecsFullFileName }.Show();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdGotoPageFirst_Click(object sender, EventArgs e)
        {
            try
            {
                // The address goes through NameManager.ToDBC before it is resolved against the
                // document, and the active sheet is then scrolled so that A1 is in view.
                var cellAddress = NameManager.ToDBC("$A$1");

                CellRange aa = spreadsheetControl1.Document.Range[cellAddress];
                this.spreadsheetControl1.ActiveWorksheet.ScrollTo(aa);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        public void EnabledPasteCheckFromClipbarod()
        {
        }

        /// <summary>
        /// Shortens captions to 18 characters plus "..."; a 20-character text becomes its first 18
        /// characters followed by "...", 21 in all, and texts of 18 or fewer come back unchanged.
        /// </summary>
        private string GetPageText(string pageText)
        {
            if (pageText.Length > 18)
            {
                pageText = pageText.Substring(0, 18) + "...";
            }

            return pageText;
        }

        #region frmMainMaxSize方法,窗体最大化代码
        /// <summary>
        /// 窗体最大化代码
        /// </summary>
        public void frmMainMaxSize()
        {
            this.viewRadioGroup1.Width = 300;
        }
        #endregion
        private void tmrRefreshWindowTitle_Tick(object sender, EventArgs e)
        {
        }

        #region IniUCWebChrome
        public void IniUCWebChrome(bool IsIniUCWebChrome)
        {
        }
        #endregion
        internal void FormClosing()
        {
        }
        /// <summary>
        /// Repeats while FindWindows reports a positive count, at most 20 times; FindWindows
        /// returns 0, so the loop ends on the first check.
        /// </summary>
        internal void FindPPTFrameClass()
        {
            try
            {
                int i = 0;
                while (FindWindows(i) > 0 && i < 20)
                    i++;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Order matters: NewTab creates mTreeExcelConfig, which viewRadioGroup1.Ini needs before
        /// IniViewType sets up the view choice.
        /// </summary>
        public void OpenFile(DecsDocFileManager decsDocFileManager,int UserType)
        {
            this.NewTab(0, decsDocFileManager, UserType);
            viewRadioGroup1.Ini(mTreeExcelConfig);
            viewRadioGroup1.IniViewType();
        }
        /// <summary>
        /// Setting Checked raises chkHideCellControl_CheckedChanged when the value differs, which
        /// rebuilds cell controls, so the spreadsheet must already be loaded.
        /// </summary>
        public void IniView()
        {
            this.chkHideCellControl.Checked = mTreeExcelConfig.IsUseCheckList;
            viewRadioGroup1.ForceViewType("Excel");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int FindCount
        {
            set { mFindCount = value; }
        }

        internal int FindWindows(int findCount)
        {
            int i = 0;

            return i;
        }

        private void tabControl_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void UCWindowViewr_Resize(object sender, EventArgs e)
        {
        }

        private void SplitContainerControl2_Resize(object sender, EventArgs e)
        {
            try
            {
                // Below 250 pixels of height, or before NewTab has built a config, the handler
                // does nothing; the flag is always cleared in finally.
                if (this.Height > 250 && mTreeExcelConfig != null)
                {
                    int i = mTreeExcelConfig.RowMemoSplitterPosition;

                    mIsSettingRowMemoSplitterPosition = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsSettingRowMemoSplitterPosition = false;
            }
        }

        private void SplitContainerControl1_Resize(object sender, EventArgs e)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsLoading
        {
            set { mIsLoading = false; }
        }

        private void plForm_SizeChanged(object sender, EventArgs e)
        {
        }

        private void tabControl_Resize(object sender, EventArgs e)
        {
            try
            {
                if (!mIsLoading)
                {
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disables the button and shows a wait cursor, then starts another copy of this program,
        /// passing "pxls" when the workbook has a sheet named "ChatGPT会话" and "pxls2" otherwise.
        /// The three-second sleep blocks the UI thread, so the button stays disabled for that time
        /// before finally enables it again. The button is hidden in the designer.
        /// </summary>
        private void cmdNewDocument_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.cmdNewDocument.Enabled = false;
                this.cmdNewDocument.Refresh();

                if (spreadsheetControl1.Document.Worksheets.Contains("ChatGPT会话"))
                {
                    ProcessStart("pxls");
                }
                else
                {
                    ProcessStart("pxls2");
                }

                Thread.Sleep(3000);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.cmdNewDocument.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// 调起新的进程
        /// </summary>
        /// <param name="arg">参数</param>
        internal static void ProcessStart(string arg)
        {
            // The argument is wrapped in double quotes so the new process receives it as one
            // command-line argument even if it contains spaces.
            Process.Start(Application.ExecutablePath, "\"" + arg + "\"");
        }

        /// <summary>
        /// Copies the active worksheet together with its cell-control configuration. Nothing
        /// happens when the active sheet has no positive RID. The copy's RID is looked up by its Id
        /// with an empty name, stored in its Tag so GetActiveWorksheetWorksheetRID uses it from
        /// then on, and the DAL then copies the configuration rows from the old RID to the new one.
        /// </summary>
        private void cmdCopy_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    Tuple<int, string, int> uu = GetActiveWorksheetWorksheetRID();
                    int WorksheetRID = uu.Item1;
                    int WorksheetId = uu.Item3;
                    if (WorksheetRID > 0)
                    {
                        var newWorksheet = ucExcel1.CopyWorkSheet();

                        if (newWorksheet != null)
                        {
                            var newWorksheetId = newWorksheet.Id;
                            var newWorksheetRID = LTAnalysisDAL.tWorksheetsGetRID(DecsDocFileManager1, mtRowExcelRID, "", newWorksheetId);
                            newWorksheet.Tag = newWorksheetRID;

                            LTAnalysisDAL.tWorksheetsCopyWorkSheetCellControlForExcelSheet(DecsDocFileManager1, mtRowExcelRID, WorksheetRID, newWorksheetRID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdPaste_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Swaps image and enabled state only when the state actually changes, so repeated calls
        /// with the same value do not reload the image.
        /// </summary>
        internal void EnabledPaste(bool isEnabled)
        {
            if (this.cmdPaste.Enabled != isEnabled)
            {
                Image aa = isEnabled ? Solrerex.MyType.ExcelSheet2024.Properties.Resources.Paste : Solrerex.MyType.ExcelSheet2024.Properties.Resources.PasteDisabe;
                this.cmdPaste.Image = aa;
                this.cmdPaste.Enabled = isEnabled;
            }
            return;
        }

        private void cmdReset100_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting the zoom raises ZoomChanged, whose handler hides the zoom label and this
                // button once the value is 100.
                this.spreadsheetControl1.ActiveViewZoom = 100;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tabContextMenu_Opening(object sender, CancelEventArgs e)
        {
        }
        private void UCWindowViewr_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ctrl+I，插入动态表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool frmWeb_KeyDown(object sender, KeyEventArgs e)
        {
            Boolean Suppress = false;
            if (this.Visible)
            {
                if (e.Control)
                {
                    if (e.Shift)
                    {
                        switch (e.KeyCode)
                        {
                            // G and O are matched but leave Suppress false, so these keys reach
                            // the caller's own handling.
                            case Keys.G:
                            case Keys.O:
                                break;
                            case Keys.I:
                                Suppress = true;
                                cmdInsertControl_Click(null, null);
                                break;
                            case Keys.D1:
                                Suppress = true;
                                ucExcel1.EditCell("$B$1");
                                break;
                            case Keys.D2:
                                Suppress = true;
                                ucExcel1.EditCell("$B$2");
                                break;
                            case Keys.D3:
                                Suppress = true;
                                ucExcel1.EditCell("$B$3");
                                break;
                            case Keys.D4:
                                Suppress = true;
                                ucExcel1.EditCell("$B$4");
                                break;
                            case Keys.D5:
                                Suppress = true;
                                ucExcel1.EditCell("$B$5");
                                break;
                            case Keys.D6:
                                Suppress = true;
                                ucExcel1.EditCell("$B$6");
                                break;
                            case Keys.D7:
                                Suppress = true;
                                ucExcel1.EditCell("$B$7");
                                break;
                            case Keys.D8:
                                Suppress = true;
                                ucExcel1.EditCell("$B$8");
                                break;
                            case Keys.D9:
                                Suppress = true;
                                ucExcel1.EditCell("$B$9");
                                break;
                        }
                    }
                    else
                    {
                        //插入表单
                        if (e.KeyCode == Keys.Insert)
                        {
                            Suppress = true;
                            cmdInsertControl_Click(null, null);
                        }
                    }
                }

                if (Suppress)
                {
                    e.Handled = true;
                }
            }

            return Suppress;
        }
        internal void frmMain_SizeChanged(object sender, EventArgs e)
        {
        }
        internal void ucFolder1_OnFileNameChange(string arg1, string arg2)
        {
        }

        /// <summary>
        /// Set true by CellEndEdit and false by CellEditorOpened; CloseEditor reads it and then
        /// clears it.
        /// </summary>
        private bool IsCellEdting = false;

        private void plForm_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Acts only in the WebExcel view: it saves the user's splitter position into
        /// TreeExcelSplitterPosition, then re-applies the view. That call reaches SetViewWidth,
        /// which moves the splitter under mIsSettingViewWidth, so the nested
        /// SplitterPositionChanged returns at its first line instead of recursing.
        /// </summary>
        private void splitContainerControl1_SplitterPositionChanged(object sender, EventArgs e)
        {
            if (mIsSettingViewWidth) return;

            try
            {
                var viewName = viewRadioGroup1.CurrentView;
                if (viewName == "WebExcel")
                {
                    var aa = splitContainerControl1.SplitterPosition;
                    if (viewName == "WebExcel")
                    {
                        if (!mIsSettingTreeExcelSplitterPosition)
                        {
                            mTreeExcelConfig.TreeExcelSplitterPosition = splitContainerControl1.SplitterPosition;
                        }
                    }
                    else
                    {
                        if (!mIsSettingRowMemoSplitterPosition)
                        {
                            mTreeExcelConfig.TreeMemoSplitterPosition = splitContainerControl1.SplitterPosition;
                        }
                    }


                    if (!mIsSettingViewWidth)
                    {
                        viewRadioGroup1_ViewChanged(viewName);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #region splitContainerControl2_SplitterPositionChanged++
        /// <summary>
        /// splitContainerControl2.SplitterPosition改变事件++
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitContainerControl2_SplitterPositionChanged(object sender, EventArgs e)
        {
            // A position change the code did not make itself clears
            // mIsSettedRowMemoSplitterPosition.
            try
            {
                if (!mIsSettingRowMemoSplitterPosition)
                {
                    mIsSettedRowMemoSplitterPosition = false;
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Same pattern as the first splitter, but for the ExcelProperty view: the position is
        /// saved into TreeMemoSplitterPosition, and the re-applied view moves the splitter through
        /// SetViewWidth3 under the guard flag.
        /// </summary>
        private void SplitContainerControl3_SplitterPositionChanged(object sender, EventArgs e)
        {
            if (mIsSettingViewWidth) return;

            try
            {
                var viewName = viewRadioGroup1.CurrentView;
                if (viewName == "ExcelProperty")
                {
                    var aa = splitContainerControl3.SplitterPosition;

                    if (viewName == "ExcelProperty")
                    {
                        if (!mIsSettingTreeExcelSplitterPosition)
                        {
                            mTreeExcelConfig.TreeMemoSplitterPosition = splitContainerControl3.SplitterPosition;
                        }
                    }

                    if (!mIsSettingViewWidth)
                    {
                        viewRadioGroup1_ViewChanged(viewName);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// 用户在视图中切换,要判断是否需要加载excel控件，然后响应对格视图控件的更改
        /// </summary>
        void viewRadioGroup1_ViewChanged(string ViewName)
        {
            bool IsUcLOCNewOpenShortForRecipeVisible = false;
            try
            {
                switch (ViewName)
                {
                    case "Web":
                        IsUcLOCNewOpenShortForRecipeVisible = false;
                        //安装模式
                        if (IsUseInTreeExcel)
                        {
                            IsShowExcelControl_ButNoLoadDocument = false;
                            SetViewWidth(0);
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            this.SetWindowViewApplicationLocation();
                        }
                        //windows模式
                        else
                        {
                            IsShowExcelControl = false;
                            SetViewWidth(0);
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            this.SetWindowViewApplicationLocation();
                        }
                        break;
                    case "WebExcel":
                        IsUcLOCNewOpenShortForRecipeVisible = true;
                        //安装模式
                        if (IsUseInTreeExcel)
                        {
                            IsShowExcelControl_ButNoLoadDocument = true;
                            {
                                SetViewWidth(mTreeExcelConfig.TreeExcelSplitterPosition);
                                this.splitContainerControl1.IsSplitterFixed = false;
                                this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;

                                splitContainerControl3.IsSplitterFixed = true;
                                splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            }
                            this.SetWindowViewApplicationLocation();
                        }
                        //windows模式
                        else
                        {
                            IsShowExcelControl = true;
                            SetViewWidth(mTreeExcelConfig.TreeExcelSplitterPosition);
                            this.splitContainerControl1.IsSplitterFixed = false;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;

                            splitContainerControl3.IsSplitterFixed = true;
                            splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            this.SetWindowViewApplicationLocation();
                        }
                        break;
                    case "Excel":
                        IsUcLOCNewOpenShortForRecipeVisible = false;
                        //安装模式
                        if (IsUseInTreeExcel)
                        {
                            IsShowExcelControl_ButNoLoadDocument = true;
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                            splitContainerControl3.IsSplitterFixed = true;
                            splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            this.SetWindowViewApplicationLocation();
                        }
                        //windows模式
                        else
                        {
                            IsShowExcelControl = true;
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                            splitContainerControl3.IsSplitterFixed = true;
                            splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                            this.SetWindowViewApplicationLocation();
                        }
                        break;
                    case "ExcelProperty":
                        IsUcLOCNewOpenShortForRecipeVisible = false;
                        //安装模式
                        if (IsUseInTreeExcel)
                        {
                            IsShowExcelControl_ButNoLoadDocument = false;
                            SetViewWidth3(mTreeExcelConfig.TreeMemoSplitterPosition);
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                            splitContainerControl3.IsSplitterFixed = false;
                            splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                            this.SetWindowViewApplicationLocation();
                        }
                        //windows模式
                        else
                        {
                            IsShowExcelControl = false;
                            SetViewWidth3(mTreeExcelConfig.TreeMemoSplitterPosition);
                            this.splitContainerControl1.IsSplitterFixed = true;
                            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                            splitContainerControl3.IsSplitterFixed = false;
                            splitContainerControl3.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                            this.SetWindowViewApplicationLocation();
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // In finally, so the form panel's visibility flag is updated even if the layout
                // change threw; only WebExcel sets it true. It is skipped until UcExcel1_Load has
                // filled uclocOpenShortForRecipe1.
                if (uclocOpenShortForRecipe1 != null)
                {
                    uclocOpenShortForRecipe1.IsShowUCLOCNewOpenShortForRecipe = IsUcLOCNewOpenShortForRecipeVisible;
                }
            }
        }

        private void SetWindowViewApplicationLocation()
        {
        }

        /// <summary>
        /// Moves the outer splitter while the guard flag is up, so the SplitterPositionChanged
        /// handler does not save this position or re-apply the view; finally clears the flag even
        /// on failure.
        /// </summary>
        private void SetViewWidth(int SplitterPosition1)
        {
            try
            {
                mIsSettingViewWidth = true;
                splitContainerControl1.SplitterPosition = SplitterPosition1;
            }
            finally
            {
                mIsSettingViewWidth = false;
            }
        }
        /// <summary>
        /// Same guard as SetViewWidth, applied to the inner splitter between the spreadsheet and
        /// the notes group.
        /// </summary>
        private void SetViewWidth3(int SplitterPosition1)
        {
            try
            {
                mIsSettingViewWidth = true;
                splitContainerControl3.SplitterPosition = SplitterPosition1;
            }
            finally
            {
                mIsSettingViewWidth = false;
            }
        }

        // 下面定义一个新的事件，用于通知外部控件内容已更改
        public event EventHandler ContentChanged;
        /// <summary>
        /// Re-raised from ucExcel1's event of the same name, passing its sender and arguments
        /// through.
        /// </summary>
        public event EventHandler DocumentLoaded;
        /// <summary>
        /// Creates the spreadsheet control once and loads the document named by RGUID. The guard
        /// flag is set before the try, so a failed load is logged and never retried. ucExcel1 is
        /// wired, initialised with the form panel's file manager and whether mUserType is above 0,
        /// then docked into the inner splitter's first panel. UcExcel1_Load is called directly
        /// afterwards to share the spreadsheet and attach its events.
        /// </summary>
        internal void LoadExcelControl()
        {
            if (!mIsLoadedExcelControl)
            {
                mIsLoadedExcelControl = true;
                try
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    splitContainerControl3.SuspendLayout();

                    ucExcel1 = new UCExcel2024();

                    ucExcel1.OnExcelChanged += UcExcel1_OnExcelChanged;
                    ucExcel1.CellControlsManager1 = mCellControlsManager1;

                    ucExcel1.SuspendLayout();
                    // ucExcel1
                    ucExcel1.Dock = System.Windows.Forms.DockStyle.Fill;
                    ucExcel1.Location = new System.Drawing.Point(0, 0);
                    ucExcel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
                    ucExcel1.Name = "ucExcel1";
                    ucExcel1.Size = new System.Drawing.Size(334, 1048);
                    ucExcel1.TabIndex = 0;
                    ucExcel1.ContentChanged += UcExcel1_ContentChanged;
                    ucExcel1.DocumentLoaded += UcExcel1_DocumentLoaded;
                    ucExcel1.IniUCExcel(mUCLOCNewOpenShortForRecipe.DecsDocFileManager1, mUserType > 0);
                    splitContainerControl3.Panel1.Controls.Add(ucExcel1);
                    ucExcel1.ResumeLayout(false);
                    splitContainerControl3.ResumeLayout(false);

                    // The document is loaded before UcExcel1_Load attaches the document events, so
                    // this first load does not reach this control's handlers.
                    ucExcel1.ShowExcelFile(RGUID);
                    this.UcExcel1_Load(null, null);
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Excel控件加载后，挂接事件并初始化相关对象
        /// </summary>
        private void UcExcel1_Load(object sender, EventArgs e)
        {
            try
            {
                this.SuspendLayout();
                NameManager1.OnSaveDocument += NameManager_OnSaveDocument;
                uclocOpenShortForRecipe1 = mUCLOCNewOpenShortForRecipe;
                uclocOpenShortForRecipe1.NameManager1 = NameManager1;
                DecsDocFileManager1 = uclocOpenShortForRecipe1.DecsDocFileManager1;
                mCellControlsManager1.DecsDocFileManager1 = DecsDocFileManager1;
                spreadsheetControl1 = ucExcel1.spreadsheetControl1;
                uclocOpenShortForRecipe1.spreadsheetControl1 = spreadsheetControl1;

                spreadsheetControl1.SizeChanged += SpreadsheetControl1_SizeChanged;
                spreadsheetControl1.Document.RowsInserted += Document_RowsInserted;
                spreadsheetControl1.Document.RowsRemoved += Document_RowsRemoved;
                spreadsheetControl1.Document.ColumnsInserted += Document_ColumnsInserted;
                spreadsheetControl1.Document.ColumnsRemoved += Document_ColumnsRemoved;
                spreadsheetControl1.Document.ActiveSheetChanged += Document_ActiveSheetChanged;
                spreadsheetControl1.Document.SheetRenamed += Document_SheetRenamed;
                spreadsheetControl1.CustomDrawCell += spreadsheetControl1_CustomDrawCell;
                spreadsheetControl1.ZoomChanged += SpreadsheetControl1_ZoomChanged;
                spreadsheetControl1.RowHeightChanged += SpreadsheetControl1_RowHeightChanged;
                spreadsheetControl1.ColumnWidthChanged += SpreadsheetControl1_ColumnWidthChanged;
                spreadsheetControl1.SelectionChanged += SpreadsheetControl1_SelectionChanged;
                spreadsheetControl1.CellValueChanged += SpreadsheetControl1_CellValueChanged;
                spreadsheetControl1.CellEditorOpened += SpreadsheetControl1_CellEditorOpened;
                spreadsheetControl1.CellEndEdit += SpreadsheetControl1_CellEndEdit;

                uclocOpenShortForRecipe1.DecsDocFileManager1 = DecsDocFileManager1;
                NameManager1.spreadsheetControl1 = spreadsheetControl1;

                if (!IsUseInTreeExcel)
                {
                    uclocOpenShortForRecipe1.UpdateDictionayWorksheet();
                    uclocOpenShortForRecipe1.UpdateDictionayWorksheet_ChatGPTRoles();
                    var aa2 = GetActiveWorksheetWorksheetRID();
                    var WorksheetRID = aa2.Item1;
                    var WorksheetName = aa2.Item2;
                    //获取表单配置的列表
                    var dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(DecsDocFileManager1, mtRowExcelRID, WorksheetRID, UCLOCNewOpenShortForRecipe.mString1);

                    mCellControlsManager1.mdtCellControlConfig = dt1;

                    NameManager1.SyncWorksheetName_DataTableToExcel(WorksheetName, dt1);

                    uclocOpenShortForRecipe1.IniPower(mtRowExcelRID, WorksheetRID);
                }

                // The manager receives the spreadsheet and the Controls collection of the
                // spreadsheet's grandparent control, where it places its controls.
                mCellControlsManager1.Ini(spreadsheetControl1, spreadsheetControl1.Parent.Parent.Controls);
                uclocOpenShortForRecipe1.OnRowChanged += UclocOpenShortForRecipe1_OnRowChanged;
                uclocOpenShortForRecipe1.OnCellAreaChanged += UclocOpenShortForRecipe1_OnCellAreaChanged;
                // A null sender updates the zoom label and repaints but skips scheduling the
                // delayed cell-control rebuild.
                this.SpreadsheetControl1_ZoomChanged(null, null);
                spreadsheetControl1.Options.TabSelector.Visibility = SpreadsheetElementVisibility.Visible;
                this.ResumeLayout();

                // Records the current time in the document's configuration and then applies the
                // active sheet's protection state to the form panel and checkbox.
                UpdateDbForCanntReNameFile();
                this.WorkSheetIsProtected(spreadsheetControl1.ActiveWorksheet.IsProtected);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Loads another document by key into the existing spreadsheet and reloads its
        /// configuration. The node RID is set first because the RID lookup and the DAL query both
        /// read it. The steps are: refresh the dictionaries, resolve the active sheet's RID, fetch
        /// its cell-control table, write worksheet names from the table into the spreadsheet, set
        /// permissions, then apply the checkbox's hide state. ucExcel1 and uclocOpenShortForRecipe1
        /// must already exist.
        /// </summary>
        public void ShowExcelFile(string RGUID,int tRowExcelRID)
        {
            mtRowExcelRID = tRowExcelRID;
            ucExcel1.IsShowExcelFile = false;
            ucExcel1.ShowExcelFile(RGUID);

            uclocOpenShortForRecipe1.UpdateDictionayWorksheet();
            uclocOpenShortForRecipe1.UpdateDictionayWorksheet_ChatGPTRoles();
            var aa2 = GetActiveWorksheetWorksheetRID();
            var WorksheetRID = aa2.Item1;
            var WorksheetName = aa2.Item2;
            //获取表单配置的列表
            var dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(DecsDocFileManager1, mtRowExcelRID, WorksheetRID, UCLOCNewOpenShortForRecipe.mString1);

            mCellControlsManager1.mdtCellControlConfig = dt1;

            NameManager1.SyncWorksheetName_DataTableToExcel(WorksheetName, dt1);

            uclocOpenShortForRecipe1.IniPower(tRowExcelRID, WorksheetRID);
            var isShowCellControls = !chkHideCellControl.Checked;
            chkCheckListCheckedChanged(isShowCellControls);
        }
        /// <summary>
        /// The tree-mode twin of LoadExcelControl: it builds and wires ucExcel1 the same way and
        /// marks it as used in tree mode, but opens no document; the workbook arrives later through
        /// ShowExcelFile(int, byte[]).
        /// </summary>
        internal void LoadExcelControl_ButNoLoadDocument()
        {
            if (!mIsLoadedExcelControl)
            {
                mIsLoadedExcelControl = true;
                try
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    splitContainerControl3.SuspendLayout();

                    ucExcel1 = new UCExcel2024();

                    ucExcel1.OnExcelChanged += UcExcel1_OnExcelChanged;
                    ucExcel1.CellControlsManager1 = mCellControlsManager1;

                    ucExcel1.SuspendLayout();
                    // ucExcel1
                    ucExcel1.Dock = System.Windows.Forms.DockStyle.Fill;
                    ucExcel1.Location = new System.Drawing.Point(0, 0);
                    ucExcel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
                    ucExcel1.Name = "ucExcel1";
                    ucExcel1.Size = new System.Drawing.Size(334, 1048);
                    ucExcel1.TabIndex = 0;
                    ucExcel1.ContentChanged += UcExcel1_ContentChanged;
                    ucExcel1.DocumentLoaded += UcExcel1_DocumentLoaded;
                    ucExcel1.IniUCExcel(mUCLOCNewOpenShortForRecipe.DecsDocFileManager1, mUserType > 0);
                    ucExcel1.IsUseInTreeExcel = true;
                    splitContainerControl3.Panel1.Controls.Add(ucExcel1);
                    ucExcel1.ResumeLayout(false);
                    splitContainerControl3.ResumeLayout(false);

                    this.UcExcel1_Load(null, null);
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// Hides the cell controls on the current sheet before loading the new bytes. In tree mode
        /// it then fetches the active sheet's configuration, writes the names into the spreadsheet,
        /// sets permissions and applies the checkbox state. In windows mode only the bytes are
        /// loaded and the controls stay hidden.
        /// </summary>
        public void ShowExcelFile(int NodeRID, byte[] excelFileData)
        {
            mtRowExcelRID = NodeRID;
            chkCheckListCheckedChanged(false);
            ucExcel1.ShowExcelFile(NodeRID, excelFileData);
            if (IsUseInTreeExcel)
            {
                uclocOpenShortForRecipe1.UpdateDictionayWorksheet();
                uclocOpenShortForRecipe1.UpdateDictionayWorksheet_ChatGPTRoles();
                var aa2 = GetActiveWorksheetWorksheetRID();
                var WorksheetRID = aa2.Item1;
                var WorksheetName = aa2.Item2;
                //获取表单配置的列表
                var dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(DecsDocFileManager1, mtRowExcelRID, WorksheetRID, UCLOCNewOpenShortForRecipe.mString1);

                mCellControlsManager1.mdtCellControlConfig = dt1;

                NameManager1.SyncWorksheetName_DataTableToExcel(WorksheetName, dt1);

                uclocOpenShortForRecipe1.IniPower(NodeRID, WorksheetRID);
                var isShowCellControls = !chkHideCellControl.Checked;
                chkCheckListCheckedChanged(isShowCellControls);
            }
        }

        private void UcExcel1_DocumentLoaded(object sender, EventArgs e)
        {
            if (DocumentLoaded != null)
            {
                DocumentLoaded.Invoke(sender, e);
            }
        }

        private void UcExcel1_ContentChanged(object sender, EventArgs e)
        {
            if (ContentChanged != null)
            {
                ContentChanged.Invoke(sender, e);
            }
        }

        public event Action<bool> OnExcelChanged;

        private void UcExcel1_OnExcelChanged(bool obj)
        {
            if (OnExcelChanged != null)
            {
                OnExcelChanged.Invoke(obj);
            }
        }

        /// <summary>
        /// Write-only: true triggers the one-time load with a document, and false only records the
        /// value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowExcelControl
        {
            set
            {
                mIsShowExcelControl = value;
                if (value)
                {
                    if (!mIsLoadedExcelControl)
                    {
                        LoadExcelControl();
                    }
                }
            }
        }

        /// <summary>
        /// Shares mIsLoadedExcelControl with IsShowExcelControl, so whichever setter first receives
        /// true decides whether a document is loaded; the other setter then only records the value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowExcelControl_ButNoLoadDocument
        {
            set
            {
                mIsShowExcelControl = value;
                if (value)
                {
                    if (!mIsLoadedExcelControl)
                    {
                        LoadExcelControl_ButNoLoadDocument();
                    }
                }
            }
        }


        /// <summary>
        /// The getter returns false while no config exists; the setter needs NewTab to have created
        /// one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowInDesktop
        {
            get
            {
                bool IsShowInDesktop = false;
                if (mTreeExcelConfig != null)
                {
                    IsShowInDesktop = mTreeExcelConfig.IsShowInDesktop;
                }
                return IsShowInDesktop;
            }
            set
            {
                mTreeExcelConfig.IsShowInDesktop = value;
            }
        }

        #region 表单组件的显示与隐藏
        /// <summary>
        /// On an unprotected sheet the checkbox's inverse becomes the cell controls' visibility; on
        /// a protected sheet a message is shown and the controls stay as they were.
        /// </summary>
        private void chkHideCellControl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!CurrentWorkSheetIsProtected)
                {
                    var isShowCellControls = !chkHideCellControl.Checked;
                    chkCheckListCheckedChanged(isShowCellControls);
                }
                else
                {
                    Utility.frmMessage.ShowfrmMessage("工作表处于保护状态，不能隐藏组件。请取消保护后重试。", 3);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the visibility flag, rebuilds the controls for the active sheet and repaints. The
        /// 200 ms refresh timer is enabled only when showing, which gives a second repaint after
        /// the rebuilt controls settle. In windows mode focus then returns to the spreadsheet.
        /// </summary>
        internal void chkCheckListCheckedChanged(bool isShowCellControls)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                mCellControlsManager1.IsShowCellControls = isShowCellControls;
                Worksheet ws = spreadsheetControl1.ActiveWorksheet;
                mCellControlsManager1.CreateCellControlls(ws);
                RefreshSpreadsheetControl();
                tmrDelayRefreshSpreadsheetControl.Enabled = isShowCellControls;

                if (!IsUseInTreeExcel)
                {
                    ucExcel1.spreadsheetControl1.Focus();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void SpreadsheetControl1_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                mIsBrowserCurrentCellControl = false;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion

        #region 当前工作页的保护状态
        /// <summary>
        /// Polls every 2000 ms; the timer is paused while the check runs and restarted in finally.
        /// It reapplies protection when the active sheet changed, or when the same sheet's
        /// IsProtected differs from the stored value; for example, a sheet going from unprotected
        /// to protected calls WorkSheetIsProtected(true).
        /// </summary>
        private void tmrDetectWorkProtected_Tick(object sender, EventArgs e)
        {
            try
            {
                this.tmrDetectWorkProtected.Enabled = false;
                bool IsRefres = false;
                Worksheet fff = spreadsheetControl1.ActiveWorksheet;
                if (lastDetectWorkProtectedWorksheet != fff)
                {
                    IsRefres = true;
                    lastDetectWorkProtectedWorksheet = fff;
                }

                if (!IsRefres)
                {
                    if (fff.IsProtected != mIsProtected)
                    {
                        IsRefres = true;
                        mIsProtected = fff.IsProtected;
                    }

                }

                if (IsRefres)
                {
                    this.WorkSheetIsProtected(fff.IsProtected);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.tmrDetectWorkProtected.Enabled = true;
            }
        }

        /// <summary>
        /// The flag is set before the checkbox is touched. When Checked turns false, the checkbox
        /// handler sees a protected sheet and does not apply the change, so the explicit call below
        /// shows the cell controls. The form panel is disabled for as long as the sheet is
        /// protected.
        /// </summary>
        void WorkSheetIsProtected(bool isProtected)
        {

            CurrentWorkSheetIsProtected = isProtected;
            uclocOpenShortForRecipe1.Enabled = !isProtected;

            if (isProtected)
            {
                if (chkHideCellControl.Checked)
                {
                    chkHideCellControl.Checked = false;
                    var IsShowCellControls = !chkHideCellControl.Checked;
                    chkCheckListCheckedChanged(IsShowCellControls);
                }
            }

        }
        #endregion


        #region “文档内”的列增加与删除事件
        /// <summary>
        /// Each Enabled false/true pair restarts the 200 ms save countdown, so several column
        /// changes within 200 ms produce one save. The countdown restarts again after the names are
        /// resynchronised so the save is measured from the end of that work. The changed sheet is
        /// found by the name in the event, not by the active sheet.
        /// </summary>
        private void Document_ColumnsInserted(object sender, ColumnsChangedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

                var ChangedWorksheet = spreadsheetControl1.Document.Worksheets[e.SheetName];
                UpdateDefinedNames(ChangedWorksheet);
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// One-shot: disabled first, then NameManager1.ForceSaveDocument runs; failures are logged.
        /// </summary>
        private void tmrDelaySave_Tick(object sender, EventArgs e)
        {
            tmrDelaySave.Enabled = false;
            try
            {
                NameManager1.ForceSaveDocument();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Same restart-the-save-timer pattern as Document_ColumnsInserted, for removed rows.
        /// </summary>
        private void Document_RowsRemoved(object sender, RowsChangedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

                var ChangedWorksheet = spreadsheetControl1.Document.Worksheets[e.SheetName];
                UpdateDefinedNames(ChangedWorksheet);
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Same restart-the-save-timer pattern as Document_ColumnsInserted, for inserted rows.
        /// </summary>
        private void Document_RowsInserted(object sender, RowsChangedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

                var ChangedWorksheet = spreadsheetControl1.Document.Worksheets[e.SheetName];
                UpdateDefinedNames(ChangedWorksheet);
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        private void SpreadsheetControl1_DefinedNameValidating(object sender, DefinedNameEditingEventArgs e)
        {
            ;
        }

        private void SpreadsheetControl1_DefinedNameEditing(object sender, DefinedNameEditingEventArgs e)
        {
            ;
        }

        private void SpreadsheetControl1_DefinedNameConflictResolving(object sender, DefinedNameConflictResolvingEventArgs e)
        {
            ;
        }

        private void SpreadsheetControl1_SizeChanged(object sender, EventArgs e)
        {

        }

        private void spreadsheetControl1_MouseClick(object sender, MouseEventArgs e)
        {

        }

        #region 工作页切换
        /// <summary>
        /// Forwards the old and new sheet names; exceptions are logged so the spreadsheet event
        /// never fails.
        /// </summary>
        private void Document_ActiveSheetChanged(object sender, ActiveSheetChangedEventArgs e)
        {
            try
            {
                ActiveSheetChanged(e.NewActiveSheetName, e.OldActiveSheetName);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Leaving the sheets named "字典表" or "ChatGPT角色" first refreshes the matching dictionary in
        /// the form panel. If the new sheet exists, its RID, permissions and cell-control table are
        /// loaded, names are written from the table into the spreadsheet, and controls are rebuilt
        /// when shown. The table must be set before CreateCellControlls, and protection is checked
        /// last; an unknown name stops after the dictionary step.
        /// </summary>
        internal void ActiveSheetChanged(string NewActiveSheetName, string OldActiveSheetName)
        {
            try
            {
                var cellControlsManager1 = mCellControlsManager1;

                //从字典表页签切出时，要保持字典数据同步
                if (OldActiveSheetName == "字典表")
                {
                    uclocOpenShortForRecipe1.UpdateDictionayWorksheet();
                }

                if (OldActiveSheetName == "ChatGPT角色")
                {
                    uclocOpenShortForRecipe1.UpdateDictionayWorksheet_ChatGPTRoles();
                }


                if (spreadsheetControl1.Document.Worksheets.Contains(NewActiveSheetName))
                {
                    var ws = spreadsheetControl1.Document.Worksheets[NewActiveSheetName];

                    this.ucExcel1.ActiveSheetChanged();
                    var aa2 = GetActiveWorksheetWorksheetRID();
                    var WorksheetRID = aa2.Item1;
                    var WorksheetName = aa2.Item2;
                    uclocOpenShortForRecipe1.IniPower(mtRowExcelRID, WorksheetRID);
                    //获取表单配置的列表
                    var dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(DecsDocFileManager1, mtRowExcelRID, WorksheetRID, UCLOCNewOpenShortForRecipe.mString1);

                    cellControlsManager1.mdtCellControlConfig = dt1;

                    NameManager1.SyncWorksheetName_DataTableToExcel(WorksheetName, dt1);

                    if (cellControlsManager1.IsShowCellControls)
                    {
                        cellControlsManager1.CreateCellControlls(ws);
                    }
                    this.SpreadsheetControl1_ZoomChanged(null, null);
                    this.mChangedWorksheet_ZoomChanged = ws;
                    this.tmrDelayRefreshSpreadsheetControl.Enabled = true;

                    //工作簿中的工作表发生了切换，要检测其保护状态
                    this.WorkSheetIsProtected(ws.IsProtected);

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion
        #region 刷新

        /// <summary>
        /// One-shot: it disables itself before repainting, so enabling it again schedules exactly
        /// one more refresh.
        /// </summary>
        private void tmrDelayRefreshSpreadsheetControl_Tick(object sender, EventArgs e)
        {
            this.tmrDelayRefreshSpreadsheetControl.Enabled = false;
            try
            {
                RefreshSpreadsheetControl();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 单元格值更改事件,注意，此事件在主从表间进行切换时会触发
        /// 进入编辑状态,且不更改值，就会触发此事件
        /// 粘贴数据时也会触发此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetControl1_CellValueChanged(object sender, SpreadsheetCellEventArgs e)
        {
            try
            {
                mCellControlsManager1.CellValueChanged(e);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private Tuple<int, string, int> GetActiveWorksheetWorksheetRID()
        {
            var ActiveWorksheet = spreadsheetControl1.ActiveWorksheet;
            return GetActiveWorksheetWorksheetRID(ActiveWorksheet);
        }
        /// <summary>
        /// The RID is cached in the worksheet's Tag. An untagged sheet is looked up by node RID,
        /// name and Id, and the result is stored; a later call, even after a rename, returns the
        /// cached RID. For example, untagged "Sheet2" with Id 3 and a lookup result of 17 returns
        /// (17, "Sheet2", 3). A result of 0 is cached too, and a Tag that is not an int fails the
        /// cast.
        /// </summary>
        private Tuple<int, string, int> GetActiveWorksheetWorksheetRID(Worksheet Worksheet1)
        {
            int WorksheetRID = 0;
            string WorksheetName = "";

            WorksheetName = Worksheet1.Name;
            int tWorksheetId = Worksheet1.Id;
            if (Worksheet1.Tag == null)
            {
                //处理卡单的表单
                WorksheetRID = LTAnalysisDAL.tWorksheetsGetRID(DecsDocFileManager1, mtRowExcelRID, WorksheetName, tWorksheetId);
                Worksheet1.Tag = WorksheetRID;
            }
            else
            {
                WorksheetRID = (int)Worksheet1.Tag;
            }

            return new Tuple<int, string, int>(WorksheetRID, WorksheetName, tWorksheetId);
        }

        #region 列宽 行高变化
        /// <summary>
        /// Enabling an already running WinForms timer does not restart it, so during a drag the
        /// repaint comes about 200 ms after the first change, not after the last.
        /// </summary>
        private void SpreadsheetControl1_ColumnWidthChanged(object sender, DevExpress.Spreadsheet.ColumnWidthChangedEventArgs e)
        {
            try
            {
                this.tmrDelayRefreshSpreadsheetControl.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Same single delayed repaint as the column-width handler, for row heights.
        /// </summary>
        private void SpreadsheetControl1_RowHeightChanged(object sender, RowHeightChangedEventArgs e)
        {
            try
            {
                this.tmrDelayRefreshSpreadsheetControl.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Stores DateTime.Now.ToString(), in the current culture's format, under the key
        /// "UpdateDbForCanntReNameFile"; failures are logged.
        /// </summary>
        internal void UpdateDbForCanntReNameFile()
        {
            try
            {
                LTAnalysisDAL.tConfigForExcelSheetUpdate(DecsDocFileManager1, "UpdateDbForCanntReNameFile", DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        #endregion
        /// <summary>
        /// At any zoom other than 100 the label shows, for example, "缩放：125%" at left 550 and width
        /// 75, with the reset button at 550 + 75 + 10 = 635; at 100 both are hidden. Only real
        /// events (non-null sender) with cell controls visible remember the sheet and restart the
        /// 1000 ms timer, so the controls are rebuilt one second after the last zoom step.
        /// </summary>
        private void SpreadsheetControl1_ZoomChanged(object sender, EventArgs e)
        {
            try
            {
                int zoom = this.spreadsheetControl1.ActiveViewZoom;
                var zoom2 = zoom * 1.0F / 100;

                if (zoom != 100)
                {
                    lblCurrentZoom.Text = "缩放：" + this.spreadsheetControl1.ActiveViewZoom.ToString("0") + "%";
                    #region 缩放显示
                    lblCurrentZoom.Left = 550;
                    lblCurrentZoom.Width = 75;
                    cmdReset100.Left = lblCurrentZoom.Left + lblCurrentZoom.Width + 10;

                    lblCurrentZoom.Visible = true;
                    cmdReset100.Visible = true;
                    #endregion
                }
                else
                {
                    lblCurrentZoom.Visible = false;
                    cmdReset100.Visible = false;
                }

                if (this.spreadsheetControl1.ActiveWorksheet != null)
                {
                    RefreshSpreadsheetControl();
                }

                if (sender != null)
                {
                    if (!chkHideCellControl.Checked)
                    {
                        this.mChangedWorksheet_ZoomChanged = spreadsheetControl1.ActiveWorksheet;
                        tmrDelayExcelZoomChanged.Enabled = false;
                        tmrDelayExcelZoomChanged.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// One-shot: it rebuilds the cell controls for the sheet remembered at zoom time, repaints,
        /// and then schedules one more repaint 200 ms later.
        /// </summary>
        private void tmrDelayExcelZoomChanged_Tick(object sender, EventArgs e)
        {
            try
            {
                this.tmrDelayExcelZoomChanged.Enabled = false;

                if (this.mChangedWorksheet_ZoomChanged != null)
                {
                    this.mCellControlsManager1.CreateCellControlls(mChangedWorksheet_ZoomChanged);

                    RefreshSpreadsheetControl();
                }

                this.tmrDelayRefreshSpreadsheetControl.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Handler attached to NameManager1.OnSaveDocument in UcExcel1_Load; it writes the workbook
        /// through ucExcel1.
        /// </summary>
        private void NameManager_OnSaveDocument()
        {
            this.ucExcel1.SaveExcelFile();
        }

        /// <summary>
        /// The active sheet's RID, name and Id are used. When the DAL finds no row for that sheet
        /// Id under the current node (a result below 1), the worksheet record is updated with RID
        /// and Id. The save timer is restarted before and after the update, so it runs 200 ms after
        /// the write.
        /// </summary>
        private void Document_SheetRenamed(object sender, SheetRenamedEventArgs e)
        {
            try
            {
                var changedWorksheet = this.spreadsheetControl1.Document.Worksheets[e.NewName];
                var aa2 = GetActiveWorksheetWorksheetRID();
                var WorksheetRID = aa2.Item1;
                var WorksheetName = aa2.Item2;
                var WorksheetId = aa2.Item3;
                if (LTAnalysisDAL.tWorksheetsGetRIDWithWorksheetId(DecsDocFileManager1, mtRowExcelRID, WorksheetId) < 1)
                {
                    tmrDelaySave.Enabled = false;
                    tmrDelaySave.Enabled = true;

                    //给工作表重名加入到结点表单配置表中
                    LTAnalysisDAL.tWorksheetsUpdate(DecsDocFileManager1, WorksheetRID, WorksheetId);

                    tmrDelaySave.Enabled = false;
                    tmrDelaySave.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 表单区域变化后，更新当前工作页的定义名称
        /// </summary>
        private void UclocOpenShortForRecipe1_OnCellAreaChanged()
        {
            // Raised by the form panel; uses the same restart-the-save-timer pattern on the active
            // sheet.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

                var ChangedWorksheet = spreadsheetControl1.ActiveWorksheet;
                UpdateDefinedNames(ChangedWorksheet);
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 更新配置信息后，更新界面UI的工作页显示值
        /// </summary>
        /// <param name="dt"></param>
        internal void UclocOpenShortForRecipe1_OnRowChanged(DataTable dt)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Worksheet ws = this.spreadsheetControl1.ActiveWorksheet;
                string WorksheetName = ws.Name;
                this.mCellControlsManager1.mdtCellControlConfig = dt;

                NameManager1.SyncWorksheetName_DataTableToExcel(WorksheetName, dt);

                if (this.mCellControlsManager1.IsShowCellControls)
                {
                    this.mCellControlsManager1.CreateCellControlls(ws);
                }

                RefreshSpreadsheetControl();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Three repaints separated by 15 ms sleeps, which blocks the UI thread for about 30 ms on
        /// each call; several handlers call it directly and the timers call it later.
        /// </summary>
        public void RefreshSpreadsheetControl()
        {
            spreadsheetControl1.Refresh();
            Thread.Sleep(15);
            spreadsheetControl1.Refresh();
            Thread.Sleep(15);
            spreadsheetControl1.Refresh();
        }

        private void Document_ColumnsRemoved(object sender, ColumnsChangedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;

                var ChangedWorksheet = spreadsheetControl1.Document.Worksheets[e.SheetName];
                UpdateDefinedNames(ChangedWorksheet);
                tmrDelaySave.Enabled = false;
                tmrDelaySave.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Runs in the opposite direction from the other sync paths: names in the spreadsheet are
        /// written into the form panel's table and stored through the file manager. When controls
        /// are visible, the sheet's Tag is parsed as its RID and the controls are rebuilt from that
        /// table. Finally resumes layout and restarts the 3 ms timer, so a repaint follows once
        /// pending messages are handled.
        /// </summary>
        private void UpdateDefinedNames(Worksheet ChangedWorksheet)
        {
            try
            {
                this.SuspendLayout();

                var WorksheetName = ChangedWorksheet.Name;

                //获取界面数据
                var dt = uclocOpenShortForRecipe1.GetData();

                NameManager1.SyncWorksheetName_ExcelToDataTable(WorksheetName, dt, DecsDocFileManager1);

                var CellControlsManager1 = mCellControlsManager1;
                if (CellControlsManager1.IsShowCellControls)
                {
                    int ChangedWorksheetRID = 0;
                    int.TryParse(ChangedWorksheet.Tag.ToString(), out ChangedWorksheetRID);
                    LTAnalysisDAL.tCellControlForExcelSheetSelect(DecsDocFileManager1, mtRowExcelRID, ChangedWorksheetRID, UCLOCNewOpenShortForRecipe.mString1);

                    CellControlsManager1.mdtCellControlConfig = dt;

                    CellControlsManager1.CreateCellControlls(ChangedWorksheet);
               }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.ResumeLayout();

                tmrDelayRefresh.Enabled = false;
                tmrDelayRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// One-shot: disables itself, then repaints the spreadsheet.
        /// </summary>
        private void tmrDelayRefresh_Tick(object sender, EventArgs e)
        {
            try
            {
                this.tmrDelayRefresh.Enabled = false;
                RefreshSpreadsheetControl();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs for every painted cell and lets CellControlsManager draw over it; exceptions are
        /// logged so drawing continues.
        /// </summary>
        private void spreadsheetControl1_CustomDrawCell(object sender, CustomDrawCellEventArgs e)
        {
            try
            {
                mCellControlsManager1.CustomDrawCell(e);

                var spreadsheetControl1 = this.spreadsheetControl1;
                var activeCell = spreadsheetControl1.ActiveCell;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        /// <summary>
        /// 设置查找文本框焦点
        /// </summary>
        public void SettxtSearchFocus()
        {
        }

        public void DoShiftXshortcut()
        {
        }

        /// <summary>
        /// 通知当前界面，屏幕宽度改变了
        /// </summary>
        /// <param name="width">宽度</param>
        public void CheckScreenWidth(int width)
        {
            // Forwards the width to the config, so NewTab must have run and Cloze must not have
            // run.
            mTreeExcelConfig.CheckScreenWidth(width);
        }

        /// <summary>
        /// Builds the 16x16 image list and raises the minimum sizes to half of the working area
        /// when larger. On a 1920x1040 working area, width 500 becomes 960 and height 500 becomes
        /// 520; on one 800 pixels wide, 400 is not larger, so width stays 500.
        /// </summary>
        public void Ini()
        {
            this.mTabcontrolImageList = new System.Windows.Forms.ImageList();
            mTabcontrolImageList.ColorDepth = ColorDepth.Depth32Bit;
            mTabcontrolImageList.ImageSize = new Size(16, 16);
            mTabcontrolImageList.TransparentColor = Color.Transparent;

            xVersion = xVersion + "12";

            mTabcontrolImages = this.mTabcontrolImageList.Images;
            mTabcontrolImages.Add("defaulticon", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.TreeExce);

            if (mMinWindowWidth < System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2)
            {
                mMinWindowWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2;
            }
            xVersion = xVersion + "6l";
            if (mMinWindowHeight < System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2)
            {
                mMinWindowHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2;
            }
        }
        /// <summary>
        /// Uses 16-bit colour, unlike the 32-bit list built by Ini, and fills it through
        /// LoadIcon16.
        /// </summary>
        private void IniImages()
        {
            this.imageList1 = new System.Windows.Forms.ImageList();
            imageList1.ColorDepth = ColorDepth.Depth16Bit;
            imageList1.ImageSize = new Size(16, 16);
            imageList1.TransparentColor = Color.Transparent;

            LoadIcon16();
        }

        public void DoShortcut_Up()
        {
        }

        public void DoShortcut_Down()
        {
        }

        public void DoShortcut_Left()
        {
        }

        public void DoShortcut_Right()
        {
        }
        /// <summary>
        /// Clears the collection before adding, so calling it again, as each NewTab does, never
        /// adds a key twice.
        /// </summary>
        private void LoadIcon16()
        {
            images = this.imageList1.Images;
            images.Clear();
            images.Add("Close", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Close_16);
            images.Add("Open2", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Open_16);
            images.Add("NoSubNode", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.NoSubNode);

            images.Add("T11", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P54);
            images.Add("T12", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J45);
            images.Add("T13", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J54);
            images.Add("T14", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J72);
            images.Add("T15", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J63);

            images.Add("garbage", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.imageres_dll_I0036_0409);
        }

        /// <summary>
        /// The form panel's UnLoad runs before the workbook is written.
        /// </summary>
        public void SaveExcel()
        {
            uclocOpenShortForRecipe1.UnLoad();
            this.ucExcel1.SaveExcelFile();
        }
        /// <summary>
        /// 检测是否要自动保存Excel文件
        /// </summary>
        public void AotoSaveExcelFile()
        {
            this.ucExcel1.AotoSaveExcelFile();
        }

        /// <summary>
        /// Codes 100 to 103 select the Web, WebExcel, Excel and ExcelProperty views; any other code
        /// is ignored.
        /// </summary>
        public void ForceView(int id)
        {
            switch (id)
            {
                case 100:
                    this.viewRadioGroup1.ForceViewType("Web");
                    break;
                case 101:
                    this.viewRadioGroup1.ForceViewType("WebExcel");
                    break;
                case 102:
                    this.viewRadioGroup1.ForceViewType("Excel");
                    break;
                case 103:
                    this.viewRadioGroup1.ForceViewType("ExcelProperty");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drops the display control and config and empties the 16-pixel images; any later call
        /// that reads mTreeExcelConfig needs a new NewTab first.
        /// </summary>
        public void Cloze()
        {
            this.mCurrentDisplayControl = null;
            this.mTreeExcelConfig = null;
            images.Clear();
        }

        /// <summary>
        /// Replaces the image list contents with 32-pixel versions of the same first three keys,
        /// plus a larger set of keyed images.
        /// </summary>
        private void LoadIcon32()
        {
            images = this.imageList1.Images;
            images.Clear();
            images.Add("Close", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Close_32);
            images.Add("Open2", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Open_32);
            images.Add("NoSubNode", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.NoSubNode_32);

            images.Add("Z9", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z9_32);
            images.Add("Z18", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z18_32);
            images.Add("Z27", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z27_32);
            images.Add("Z36", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z36_32);
            images.Add("Z54", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z54_32);
            images.Add("Z63", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z63_32);
            images.Add("Z72", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z72_32);
            images.Add("Z81", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.Z81_32);

            images.Add("J9", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J9_32);
            images.Add("J18", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J18_32);
            images.Add("J27", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J27_32);
            images.Add("J36", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J36_32);
            images.Add("J45", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J45_32);
            images.Add("J54", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J54_32);
            images.Add("J63", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J63_32);
            images.Add("J72", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.J72_32);
            images.Add("P9", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P9_32);
            images.Add("P13", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P13_32);
            images.Add("P20", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P20_32);
            images.Add("P22", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P22_32);
            images.Add("P27", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P27_32);
            images.Add("P36", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P36_32);
            images.Add("P45", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P45_32);
            images.Add("P54", (System.Drawing.Image)Solrerex.MyType.ExcelSheet2024.Properties.Resources.P54_32);
        }
        #endregion
        #endregion

        #region 文档操作
        public void UnLoad()
        {
            mUCLOCNewOpenShortForRecipe.UnLoad();
        }

        internal DataRow GetDataRow(int RID)
        {
            return uclocOpenShortForRecipe1.GetDataRow(RID);
        }

        /// <summary>
        /// Loads the file into the spreadsheet, then SaveExcel unloads the form panel and writes
        /// the workbook.
        /// </summary>
        public void LoadDocumentAndSaveExcel(string fileName)
        {
            ucExcel1.LoadDocument(fileName);
            SaveExcel();
        }

        /// <summary>
        /// Writes the workbook into the caller's stream as Xlsx; the caller owns the stream.
        /// </summary>
        public void SaveDocument(MemoryStream ms)
        {
            spreadsheetControl1.SaveDocument(ms, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
        }

        public void CreateNewDocument()
        {
            spreadsheetControl1.CreateNewDocument();
        }

        /// <summary>
        /// 关闭单元格编辑器，返回关闭前是否处于编辑状态
        /// </summary>
        /// <returns></returns>
        public bool CloseEditor()
        {
            bool isEditing = spreadsheetControl1.IsCellEditorActive || IsCellEdting;
            spreadsheetControl1.CloseCellEditor(CellEditorEnterValueMode.Default);
            IsCellEdting = false;
            return isEditing;
        }

        private void SpreadsheetControl1_CellEndEdit(object sender, SpreadsheetCellValidatingEventArgs e)
        {
            IsCellEdting = true;
        }

        private void SpreadsheetControl1_CellEditorOpened(object sender, CellEditorOpenedEventArgs e)
        {
            IsCellEdting = false;
        }
        #endregion

        /// <summary>
        /// Disposing the designer container also disposes the components created with it, including
        /// the four designer timers and the tooltip controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top strip: toolbar buttons and checkbox on the left, the view switcher docked right.
        /// Below, the outer splitter holds plForm on the left and the inner splitter on the right;
        /// the inner splitter's first panel stays empty until ucExcel1 is added, and its second
        /// panel is the notes group. The paste, new-document and save buttons start hidden, and
        /// only the protection timer starts enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.viewRadioGroup1 = new ViewRadioGroup();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.cmdPaste = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdCopy = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdNewDocument = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.plForm = new DevExpress.XtraEditors.PanelControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cmdSave = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.chkHideCellControl = new DevExpress.XtraEditors.CheckEdit();
            this.cmdInsertControl = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.lblCurrentZoom = new DevExpress.XtraEditors.LabelControl();
            this.cmdReset100 = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdImportData = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdGotoPageFirst = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.tmrDelayRefresh = new System.Windows.Forms.Timer(this.components);
            this.tmrDetectWorkProtected = new System.Windows.Forms.Timer(this.components);
            this.tmrDelayExcelZoomChanged = new System.Windows.Forms.Timer(this.components);
            this.tmrDelaySave = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCellControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.panelControl4);
            this.panelControl1.Controls.Add(this.panelControl3);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(2010, 48);
            this.panelControl1.TabIndex = 11;
            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.viewRadioGroup1);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl4.Location = new System.Drawing.Point(1345, 0);
            this.panelControl4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(440, 48);
            this.panelControl4.TabIndex = 1;
            // 
            // viewRadioGroup1
            // 
            this.viewRadioGroup1.CurrentView = null;
            this.viewRadioGroup1.Location = new System.Drawing.Point(4, 13);
            this.viewRadioGroup1.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.viewRadioGroup1.Name = "viewRadioGroup1";
            this.viewRadioGroup1.Size = new System.Drawing.Size(500, 35);
            this.viewRadioGroup1.TabIndex = 43;
            this.viewRadioGroup1.ViewChanged += new System.Action<string>(this.viewRadioGroup1_ViewChanged);
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.chkHideCellControl);
            this.panelControl3.Controls.Add(this.cmdPaste);
            this.panelControl3.Controls.Add(this.cmdCopy);
            this.panelControl3.Controls.Add(this.cmdNewDocument);
            this.panelControl3.Controls.Add(this.cmdSave);
            this.panelControl3.Controls.Add(this.lblCurrentZoom);
            this.panelControl3.Controls.Add(this.cmdReset100);
            this.panelControl3.Controls.Add(this.cmdImportData);
            this.panelControl3.Controls.Add(this.cmdInsertControl);
            this.panelControl3.Controls.Add(this.cmdGotoPageFirst);
            this.panelControl3.Location = new System.Drawing.Point(10, -5);
            this.panelControl3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(1224, 62);
            this.panelControl3.TabIndex = 28;
            // 
            // cmdPaste
            // 
            this.cmdPaste.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdPaste.BackColor = System.Drawing.Color.Transparent;
            this.cmdPaste.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdPaste.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdPaste.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdPaste.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdPaste.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdPaste.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdPaste.Enabled = false;
            this.cmdPaste.FadingSpeed = 20;
            this.cmdPaste.FlatAppearance.BorderSize = 0;
            this.cmdPaste.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPaste.Font = new System.Drawing.Font("宋体", 9.5F);
            this.cmdPaste.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdPaste.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdPaste.Image = global::Solrerex.MyType.ExcelSheet2024.Properties.Resources.PasteDisabe;
            this.cmdPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdPaste.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdPaste.ImageOffset = 2;
            this.cmdPaste.IsPressed = false;
            this.cmdPaste.KeepPress = false;
            this.cmdPaste.Location = new System.Drawing.Point(81, 15);
            this.cmdPaste.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdPaste.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdPaste.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdPaste.Name = "cmdPaste";
            this.cmdPaste.Radius = 4;
            this.cmdPaste.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdPaste.Size = new System.Drawing.Size(28, 29);
            this.cmdPaste.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdPaste.SplitDistance = 0;
            this.cmdPaste.TabIndex = 42;
            this.toolTipController1.SetTitle(this.cmdPaste, "将剪贴板的一行或多行，粘贴到当前行，作为其子行，且放到已有子行的最后");
            this.cmdPaste.Title = "粘贴";
            this.cmdPaste.UseVisualStyleBackColor = true;
            this.cmdPaste.Click += new System.EventHandler(this.cmdPaste_Click);
            this.cmdPaste.Visible = false;
            // 
            // cmdCopy
            // 
            this.cmdCopy.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdCopy.BackColor = System.Drawing.Color.Transparent;
            this.cmdCopy.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdCopy.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdCopy.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdCopy.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdCopy.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdCopy.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdCopy.FadingSpeed = 20;
            this.cmdCopy.FlatAppearance.BorderSize = 0;
            this.cmdCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCopy.Font = new System.Drawing.Font("宋体", 9.5F);
            this.cmdCopy.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdCopy.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdCopy.Image = global::Solrerex.MyType.ExcelSheet2024.Properties.Resources.Copy;
            this.cmdCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCopy.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdCopy.ImageOffset = 2;
            this.cmdCopy.IsPressed = false;
            this.cmdCopy.KeepPress = false;
            this.cmdCopy.Location = new System.Drawing.Point(0, 13);
            this.cmdCopy.Location = new System.Drawing.Point(893, 13);
            this.cmdCopy.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdCopy.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdCopy.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Radius = 4;
            this.cmdCopy.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdCopy.Size = new System.Drawing.Size(183, 34);
            this.cmdCopy.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdCopy.SplitDistance = 0;
            this.cmdCopy.TabIndex = 41;
            this.toolTipController1.SetTitle(this.cmdCopy, "复制当前工作表");
            this.cmdCopy.Title = "";
            this.cmdCopy.Text = "复制当前工作表";
            this.cmdCopy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // cmdNewDocument
            // 
            this.cmdNewDocument.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdNewDocument.BackColor = System.Drawing.Color.Transparent;
            this.cmdNewDocument.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdNewDocument.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdNewDocument.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdNewDocument.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdNewDocument.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdNewDocument.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdNewDocument.FadingSpeed = 20;
            this.cmdNewDocument.FlatAppearance.BorderSize = 0;
            this.cmdNewDocument.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdNewDocument.Font = new System.Drawing.Font("宋体", 9.5F);
            this.cmdNewDocument.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdNewDocument.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdNewDocument.Image = global::Solrerex.MyType.ExcelSheet2024.Properties.Resources.New_32x32;
            this.cmdNewDocument.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdNewDocument.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdNewDocument.ImageOffset = 2;
            this.cmdNewDocument.IsPressed = false;
            this.cmdNewDocument.KeepPress = false;
            this.cmdNewDocument.Location = new System.Drawing.Point(0, 13);
            this.cmdNewDocument.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdNewDocument.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdNewDocument.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdNewDocument.Name = "cmdNewDocument";
            this.cmdNewDocument.Radius = 4;
            this.cmdNewDocument.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdNewDocument.Size = new System.Drawing.Size(83, 34);
            this.cmdNewDocument.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdNewDocument.SplitDistance = 0;
            this.cmdNewDocument.TabIndex = 41;
            this.toolTipController1.SetTitle(this.cmdNewDocument, "新建文档");
            this.cmdNewDocument.Title = "";
            this.cmdNewDocument.Text = "新建";
            this.cmdNewDocument.UseVisualStyleBackColor = true;
            this.cmdNewDocument.Click += new System.EventHandler(this.cmdNewDocument_Click);
            this.cmdNewDocument.Visible = false;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Location = new System.Drawing.Point(4, -5);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(359, 62);
            this.panelControl2.TabIndex = 27;
            // 
            // plForm
            // 
            this.plForm.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plForm.Location = new System.Drawing.Point(0, 0);
            this.plForm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.plForm.Name = "plForm";
            this.plForm.Size = new System.Drawing.Size(650, 1048);
            this.plForm.TabIndex = 15;
            this.plForm.SizeChanged += new System.EventHandler(this.plForm_SizeChanged);
            this.plForm.Paint += new System.Windows.Forms.PaintEventHandler(this.plForm_Paint);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 48);
            this.splitContainerControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.plForm);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl3);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(2010, 1048);
            this.splitContainerControl1.SplitterPosition = 650;
            this.splitContainerControl1.TabIndex = 16;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.splitContainerControl1.SplitterPositionChanged += new System.EventHandler(this.splitContainerControl1_SplitterPositionChanged);
            this.splitContainerControl1.Resize += new System.EventHandler(this.SplitContainerControl1_Resize);
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainerControl3.Name = "splitContainerControl3";
            // 
            // splitContainerControl3.Panel1
            // 
            this.splitContainerControl3.Panel1.Text = "Panel1";
            // 
            // splitContainerControl3.Panel2
            // 
            this.splitContainerControl3.Panel2.Controls.Add(this.groupControl1);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(1353, 1048);
            this.splitContainerControl3.SplitterPosition = 334;
            this.splitContainerControl3.TabIndex = 3;
            this.splitContainerControl3.SplitterPositionChanged += new System.EventHandler(this.SplitContainerControl3_SplitterPositionChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1012, 295);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "文档备注";
            // 
            // cmdSave
            // 
            this.cmdSave.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdSave.BackColor = System.Drawing.Color.Transparent;
            this.cmdSave.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdSave.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdSave.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdSave.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdSave.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdSave.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdSave.FadingSpeed = 20;
            this.cmdSave.FlatAppearance.BorderSize = 0;
            this.cmdSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSave.Font = new System.Drawing.Font("宋体", 9.5F);
            this.cmdSave.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdSave.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdSave.Image = global::Solrerex.MyType.ExcelSheet2024.Properties.Resources.Save;
            this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSave.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdSave.ImageOffset = 2;
            this.cmdSave.IsPressed = false;
            this.cmdSave.KeepPress = false;
            this.cmdSave.Location = new System.Drawing.Point(180, 10);
            this.cmdSave.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdSave.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Radius = 4;
            this.cmdSave.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdSave.Size = new System.Drawing.Size(38, 40);
            this.cmdSave.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdSave.SplitDistance = 0;
            this.cmdSave.TabIndex = 47;
            this.toolTipController1.SetTitle(this.cmdSave, "快捷键：Ctrl + S");
            this.cmdSave.Title = "";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            this.cmdSave.Visible = false;
            // 
            // chkHideCellControl
            // 
            this.chkHideCellControl.Location = new System.Drawing.Point(225, 12);
            this.chkHideCellControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkHideCellControl.Name = "chkHideCellControl";
            this.chkHideCellControl.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkHideCellControl.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkHideCellControl.Properties.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.chkHideCellControl.Properties.Appearance.Options.UseBackColor = true;
            this.chkHideCellControl.Properties.Appearance.Options.UseFont = true;
            this.chkHideCellControl.Properties.Appearance.Options.UseForeColor = true;
            this.chkHideCellControl.Properties.Caption = "隐藏表单组件";
            this.chkHideCellControl.Size = new System.Drawing.Size(163, 30);
            this.chkHideCellControl.TabIndex = 47;
            this.chkHideCellControl.CheckedChanged += new System.EventHandler(this.chkHideCellControl_CheckedChanged);
            // 
            // cmdInsertControl
            // 
            this.cmdInsertControl.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdInsertControl.BackColor = System.Drawing.Color.Transparent;
            this.cmdInsertControl.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdInsertControl.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdInsertControl.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdInsertControl.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdInsertControl.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdInsertControl.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdInsertControl.FadingSpeed = 20;
            this.cmdInsertControl.FlatAppearance.BorderSize = 0;
            this.cmdInsertControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdInsertControl.Font = new System.Drawing.Font("宋体", 12F);
            this.cmdInsertControl.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdInsertControl.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdInsertControl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdInsertControl.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdInsertControl.ImageOffset = 2;
            this.cmdInsertControl.IsPressed = false;
            this.cmdInsertControl.KeepPress = false;
            this.cmdInsertControl.Location = new System.Drawing.Point(600, 13);
            this.cmdInsertControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdInsertControl.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdInsertControl.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdInsertControl.Name = "cmdInsertControl";
            this.cmdInsertControl.Radius = 4;
            this.cmdInsertControl.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdInsertControl.Size = new System.Drawing.Size(168, 40);
            this.cmdInsertControl.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdInsertControl.SplitDistance = 0;
            this.cmdInsertControl.TabIndex = 47;
            this.toolTipController1.SetTitle(this.cmdInsertControl, "快捷键：Ctrl + Insert");
            this.cmdInsertControl.Text = "插入表单组件";
            this.cmdInsertControl.UseVisualStyleBackColor = true;
            this.cmdInsertControl.Click += new System.EventHandler(this.cmdInsertControl_Click);
            // 
            // lblCurrentZoom
            // 
            this.lblCurrentZoom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentZoom.Location = new System.Drawing.Point(750, 10);
            this.lblCurrentZoom.Margin = new System.Windows.Forms.Padding(4);
            this.lblCurrentZoom.Name = "lblCurrentZoom";
            this.lblCurrentZoom.Size = new System.Drawing.Size(162, 32);
            this.lblCurrentZoom.TabIndex = 45;
            this.lblCurrentZoom.Text = "当前缩放：100%";
            // 
            // cmdReset100
            // 
            this.cmdReset100.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdReset100.BackColor = System.Drawing.Color.Transparent;
            this.cmdReset100.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdReset100.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdReset100.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdReset100.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdReset100.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdReset100.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdReset100.FadingSpeed = 20;
            this.cmdReset100.FlatAppearance.BorderSize = 0;
            this.cmdReset100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdReset100.Font = new System.Drawing.Font("宋体", 9.5F);
            this.cmdReset100.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdReset100.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdReset100.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdReset100.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdReset100.ImageOffset = 2;
            this.cmdReset100.IsPressed = false;
            this.cmdReset100.KeepPress = false;
            this.cmdReset100.Location = new System.Drawing.Point(803, 18);
            this.cmdReset100.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdReset100.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdReset100.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdReset100.Name = "cmdReset100";
            this.cmdReset100.Radius = 4;
            this.cmdReset100.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdReset100.Size = new System.Drawing.Size(127, 29);
            this.cmdReset100.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdReset100.SplitDistance = 0;
            this.cmdReset100.TabIndex = 38;
            this.cmdReset100.Text = "恢复为100%";
            this.cmdReset100.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipController1.SetTitle(this.cmdReset100, "恢复为100%");
            this.cmdReset100.Title = "";
            this.cmdReset100.UseVisualStyleBackColor = true;
            this.cmdReset100.Click += new System.EventHandler(this.cmdReset100_Click);
            // 
            // cmdImportData
            // 
            this.cmdImportData.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdImportData.BackColor = System.Drawing.Color.Transparent;
            this.cmdImportData.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdImportData.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdImportData.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdImportData.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdImportData.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdImportData.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdImportData.FadingSpeed = 20;
            this.cmdImportData.FlatAppearance.BorderSize = 0;
            this.cmdImportData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdImportData.Font = new System.Drawing.Font("宋体", 12F);
            this.cmdImportData.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdImportData.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdImportData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdImportData.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdImportData.ImageOffset = 2;
            this.cmdImportData.IsPressed = false;
            this.cmdImportData.KeepPress = false;
            this.cmdImportData.Location = new System.Drawing.Point(0, 13);
            this.cmdImportData.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdImportData.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdImportData.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdImportData.Name = "cmdImportData";
            this.cmdImportData.Radius = 4;
            this.cmdImportData.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdImportData.Size = new System.Drawing.Size(168, 40);
            this.cmdImportData.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdImportData.SplitDistance = 0;
            this.cmdImportData.TabIndex = 472;
            this.cmdImportData.Text = "导入数据 ...";
            this.cmdImportData.UseVisualStyleBackColor = true;
            this.cmdImportData.Click += new System.EventHandler(this.cmdImportData_Click);
            // 
            // cmdGotoPageFirst
            // 
            this.cmdGotoPageFirst.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.Normal;
            this.cmdGotoPageFirst.BackColor = System.Drawing.Color.Transparent;
            this.cmdGotoPageFirst.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdGotoPageFirst.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdGotoPageFirst.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdGotoPageFirst.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdGotoPageFirst.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdGotoPageFirst.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdGotoPageFirst.FadingSpeed = 20;
            this.cmdGotoPageFirst.FlatAppearance.BorderSize = 0;
            this.cmdGotoPageFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdGotoPageFirst.Font = new System.Drawing.Font("宋体", 12F);
            this.cmdGotoPageFirst.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdGotoPageFirst.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Alone;
            this.cmdGotoPageFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdGotoPageFirst.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Middle;
            this.cmdGotoPageFirst.ImageOffset = 2;
            this.cmdGotoPageFirst.IsPressed = false;
            this.cmdGotoPageFirst.KeepPress = false;
            this.cmdGotoPageFirst.Location = new System.Drawing.Point(788, 13);
            this.cmdGotoPageFirst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdGotoPageFirst.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdGotoPageFirst.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdGotoPageFirst.Name = "cmdGotoPageFirst";
            this.cmdGotoPageFirst.Radius = 4;
            this.cmdGotoPageFirst.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Normal;
            this.cmdGotoPageFirst.Size = new System.Drawing.Size(70, 40);
            this.cmdGotoPageFirst.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdGotoPageFirst.SplitDistance = 0;
            this.cmdGotoPageFirst.TabIndex = 48;
            this.cmdGotoPageFirst.Text = "页首";
            this.cmdGotoPageFirst.UseVisualStyleBackColor = true;
            this.cmdGotoPageFirst.Click += new System.EventHandler(this.cmdGotoPageFirst_Click);
            // 
            // tmrDelayRefresh
            // 
            this.tmrDelayRefresh.Interval = 3;
            this.tmrDelayRefresh.Tick += new System.EventHandler(this.tmrDelayRefresh_Tick);
            // 
            // tmrDetectWorkProtected
            // 
            this.tmrDetectWorkProtected.Interval = 2000;
            this.tmrDetectWorkProtected.Enabled = true;
            this.tmrDetectWorkProtected.Tick += new System.EventHandler(this.tmrDetectWorkProtected_Tick);
            // 
            // tmrDelayExcelZoomChanged
            // 
            this.tmrDelayExcelZoomChanged.Interval = 1000;
            this.tmrDelayExcelZoomChanged.Tick += new System.EventHandler(this.tmrDelayExcelZoomChanged_Tick);
            // 
            // tmrDelaySave
            // 
            this.tmrDelaySave.Interval = 200;
            this.tmrDelaySave.Tick += new System.EventHandler(this.tmrDelaySave_Tick);
            // 
            // UCTreeExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UCTreeExcel";
            this.Size = new System.Drawing.Size(2010, 1096);
            this.Load += new System.EventHandler(this.UCWindowViewr_Load);
            this.Resize += new System.EventHandler(this.UCWindowViewr_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCellControl.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdPaste;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdCopy;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdNewDocument;
        private DevExpress.XtraEditors.PanelControl plForm;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private ViewRadioGroup viewRadioGroup1;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdSave;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        /// <summary>
        /// Declared here but not created in InitializeComponent; LoadExcelControl or
        /// LoadExcelControl_ButNoLoadDocument creates it.
        /// </summary>
        private UCExcel2024 ucExcel1;
        private DevExpress.XtraEditors.CheckEdit chkHideCellControl;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdInsertControl;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdImportData;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdGotoPageFirst;
        /// <summary>
        /// Runs 3 ms after UpdateDefinedNames so the repaint follows pending UI messages.
        /// </summary>
        private System.Windows.Forms.Timer tmrDelayRefresh;
        /// <summary>
        /// Enabled from the start with a 2000 ms interval to poll the active sheet's protection.
        /// </summary>
        private System.Windows.Forms.Timer tmrDetectWorkProtected;
        /// <summary>
        /// 1000 ms pause after the last zoom step before cell controls are rebuilt.
        /// </summary>
        private System.Windows.Forms.Timer tmrDelayExcelZoomChanged;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdReset100;
        private DevExpress.XtraEditors.LabelControl lblCurrentZoom;

        /// <summary>
        /// 200 ms countdown that each structural change restarts, so a burst of changes produces
        /// one save.
        /// </summary>
        private System.Windows.Forms.Timer tmrDelaySave;
    }
}
