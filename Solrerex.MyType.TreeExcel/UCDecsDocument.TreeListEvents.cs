/*
 * Saves tree-list cell edits to a SQLite-backed document through LTAnalysisDAL, one field per call
 * keyed by the node's RID. Each save stamps ModifyDate and increments DBChangeCount on success, or
 * cancels the grid edit on failure. Overlay cell controls (check, radio, combo, calendar, link,
 * formula) are created lazily per RID and cached in mBaseCellControlWithRID. Scrolling, expanding,
 * collapsing, filtering and horizontal scrolling hide these overlays and restart timers whose
 * ticks call RefreshFolder once the burst of events settles. Overlay visibility is kept in
 * mColumnCellControlVisible, a [cell-control column, visible row] grid that
 * ReCalcTreeVisibleNodesCount allocates and HideControls/HideControls2 clear. Typing a Topic into
 * a node whose RID is 0 inserts a new record, and most handlers return early while mIsDataLoading
 * is set.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : XtraUserControl
    {
        /// <summary>
        /// Raised from CellValueChanged with the edited node whenever ColA changes, unless ColA is
        /// the no-save field; it fires whether or not the database write succeeded.
        /// </summary>
        public event Action<TreeListNode> onColAChanged;

        #region 私有方法

        /// <summary>
        /// Finds the nearest ancestor whose RID is a key in mAllSubNodesControls and returns its
        /// control map, or null. The result is cached per starting RID, so each node walks its
        /// ancestors only once. Example: node 12 under 7 under 3, with only 3 registered, checks 7
        /// (miss), then 3 (hit), and caches 12 → map of 3.
        /// </summary>
        private Dictionary<int, CellControlInformation> GetAllSubNodesControls(DevExpress.XtraTreeList.Nodes.TreeListNode currentNode)
        {
            Dictionary<int, CellControlInformation> dicSubNodesControls = null;

            var allSubNodesControls = mAllSubNodesControls;
            // With no registered groups the method returns null at once and writes nothing to the
            // cache.
            if (allSubNodesControls.Count > 0)
            {

                var node = currentNode;
                // 为了高效，不使用node.RecordId，而使用GetDisplayText("RID")
                // 通过循环确定当前节点是哪组节点的子孙节点，取得该组节点名称。
                int nodeRID;
                // Convert.ToInt32 throws if the RID column text is not a number; the exception
                // goes to the caller.
                int currentNodeRID = Convert.ToInt32(node.GetDisplayText("RID"));
                var mAllSubNodesControlsCache = this.mAllSubNodesControlsCache;
                if (!mAllSubNodesControlsCache.ContainsKey(currentNodeRID))
                {
                    // The walk starts at the parent, so the starting node's own RID is never
                    // matched, even when it is a registered group itself.
                    do
                    {
                        node = node.ParentNode;
                        if (node == null)
                        {
                            break;
                        }

                        // 为了高效，不使用node.RecordId，而使用GetDisplayText("RID")
                        nodeRID = Convert.ToInt32(node.GetDisplayText("RID"));
                        if (allSubNodesControls.ContainsKey(nodeRID))
                        {
                            dicSubNodesControls = allSubNodesControls[nodeRID];
                            break;
                        }

                    } while (node != null);
                    // A null result is cached too, so later calls for a node with no registered
                    // ancestor skip the walk.
                    mAllSubNodesControlsCache.Add(currentNodeRID, dicSubNodesControls);
                }
                else
                {
                    dicSubNodesControls = mAllSubNodesControlsCache[currentNodeRID];

                }
                
            }

            return dicSubNodesControls;
        }

        /// <summary>
        /// Returns the one cell control kept for a RID. The first call builds it from the
        /// ControlType code and subscribes its StringCellValueChangedEvent to the shared handler.
        /// Later calls return the cached control whatever ControlType is passed. An unknown code
        /// returns null and caches nothing, so the next call for that RID tries again.
        /// </summary>
        private BaseCellControl GetCellControl(int RID, int ControlType)
        {
            var mBaseCellControlWithRID = this.mBaseCellControlWithRID;
            BaseCellControl baseCellControl = null;
            if (!mBaseCellControlWithRID.ContainsKey(RID))
            {
                switch (ControlType)
                {
                    // Codes 101–108 map in order to check edit, multi-check edit, radio group,
                    // combo box, month calendar, URL link, file link and formula controls.
                    case 101:
                        var oCheck = new CheckEditCellControl(this, Controls, this.tlFolder);
                        oCheck.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oCheck;
                        break;

                    case 102:
                        var oMultiCheckEdit = new MultiCheckEditCellControl(this, Controls, this.tlFolder);
                        oMultiCheckEdit.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oMultiCheckEdit;
                        break;

                    case 103:
                        var oRadioGroup = new RadioGroupCellControl(this, Controls, this.tlFolder);
                        oRadioGroup.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oRadioGroup;
                        break;

                    case 104:
                        var oComboBox = new ComboBoxEditCellControl(this, Controls, this.tlFolder);
                        oComboBox.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oComboBox;
                        break;

                    case 105:
                        var oMonthCalen = new MonthCalendarCellControl(this, Controls, this.tlFolder);
                        oMonthCalen.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oMonthCalen;
                        break;

                    case 106:
                        var oURLLink = new URLLinkCellControl(this, Controls, this.tlFolder);
                        oURLLink.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oURLLink;
                        break;

                    case 107:
                        var oFileLink = new FileLinkCellControl(this, Controls, this.tlFolder);
                        oFileLink.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oFileLink;
                        break;

                    case 108:
                        // Formula controls are also registered in mFormulaCellControl by RID. An
                        // existing entry there is replaced, so that map always points at the
                        // newest formula control for the RID.
                        var oFormulaCellControl = this.mFormulaCellControl;
                        var oFormula = new FormulaCellControl(this, Controls, this.tlFolder);
                        oFormula.StringCellValueChangedEvent += mCheckEditCellControl_StringCellValueChangedEvent;
                        baseCellControl = oFormula;

                        if (!oFormulaCellControl.ContainsKey(RID))
                        {
                            oFormulaCellControl.Add(RID, oFormula);
                        }
                        else
                        {
                            oFormulaCellControl[RID] = oFormula;
                        }
                        break;
                }


                // Only a control that was actually built is cached.
                if (baseCellControl != null)
                {
                    mBaseCellControlWithRID.Add(RID, baseCellControl);
                }

            }
            else
            {
                return mBaseCellControlWithRID[RID];
            }

            return baseCellControl;
        }

        #endregion 私有方法

        #region 事件

        /// <summary>
        /// Write-only and hidden from designer serialization, so the row height comes only from
        /// code at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int TreeRowHeight
        {
            set { this.tlFolder.RowHeight = value; }
        }

        /// <summary>
        /// Repositions every cached cell control after the tree resizes; this is skipped while the
        /// form is still loading.
        /// </summary>
        private void tlFolder_Resize(object sender, EventArgs e)
        {
            try
            {
                if (!mIsFormLoading)
                {
                    foreach (var oBaseCellControl in mBaseCellControlWithRID.Values)
                    {
                        oBaseCellControl.SetFolderLocaion(); 
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Paints a 7×7 marker at the top-left of the node's state-image area after the default
        /// drawing. Blue means the node has both a memo and an Excel flag, YellowGreen only a memo,
        /// Green only Excel; with neither flag, nothing is added.
        /// </summary>
        private void tlFolder_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                // Nodes with a negative Id get neither flag lookup nor marker.
                if (e.Node.Id < 0)
                {
                    return;
                }

                bool haveMemo = false;
                // An empty field name means that flag is never read and counts as false; a flag
                // counts as true only when the column text is exactly "1".
                if (mIsHaveMemoFieldName != "") 
                {
                    haveMemo = GetColumnValue(e.Node, mIsHaveMemoFieldName) == "1";
                }

                bool haveExcel = false;
                if (mIsHaveExcelFieldName != "") 
                {
                    haveExcel = GetColumnValue(e.Node, mIsHaveExcelFieldName) == "1";
                }

                // The default image is drawn first so the marker lands on top of it.
                e.DefaultDraw();

                var r = new Rectangle();
                r.Location = e.StateRect.Location;             
                r.Width = 7;
                r.Height = 7; 

                if (haveMemo && haveExcel)
                {
                    e.Cache.FillRectangle(
                      e.Cache.GetSolidBrush(Color.Blue), r);
                }
                else if (haveMemo)
                {
                    e.Cache.FillRectangle(
                          e.Cache.GetSolidBrush(Color.YellowGreen), r);
                }
                else if (haveExcel)
                {
                    e.Cache.FillRectangle(
                          e.Cache.GetSolidBrush(Color.Green), r);
                }
                
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #region TrpFolder Filter

        /// <summary>
        /// While filtering is enabled, each filter change restarts tmrAfterRowFilter and detaches
        /// the expand and row-filter handlers. A burst of changes therefore leads to one refresh,
        /// and the tick re-attaches the handlers.
        /// </summary>
        private void TlFolder_ColumnFilterChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }
                if (tlFolder.OptionsBehavior.EnableFiltering)
                {
                    // Disabling and then re-enabling restarts the interval from zero. This is the
                    // debounce step.
                    tmrAfterRowFilter.Enabled = false;
                    tmrAfterRowFilter.Enabled = true;

                    RemoveExpandAndRowFilterEvent();

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Stops both timers first so the tick runs once per burst. It then re-attaches the
        /// handlers before RefreshFolder, so the refresh runs with them in place, and finally
        /// rearms tmrHideAfterShow.
        /// </summary>
        private void tmrAfterRowFilter_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrHideAfterShow.Enabled = false;
                tmrAfterRowFilter.Enabled = false;
                AddExpandAndRowFilterEvent();

                RefreshFolder();
                tmrHideAfterShow.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// One-shot timer: it disables itself and refreshes once after the top visible row stops
        /// changing.
        /// </summary>
        private void tmrAfterTopRowChanged_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrAfterTopRowChanged.Enabled = false;
                RefreshFolder();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Sizes the overlay bookkeeping to the current number of visible rows. Example: 20 visible
        /// rows gives two arrays of [mCellControlsCount, 21] and TreeVisibleNodesCountForControls =
        /// 21. New arrays replace the old ones, so all visibility flags and delayed-show control
        /// references are dropped.
        /// </summary>
        internal void ReCalcTreeVisibleNodesCount()
        {
            int nTreeVisibleNodesCount = this.tlFolder.ViewInfo.VisibleRowCount;
            mTreeVisibleNodesCount = nTreeVisibleNodesCount;
            // The count is passed to the BaseCellControl type itself, not to one control instance.
            BaseCellControl.ChangeVisibleNodesCount(nTreeVisibleNodesCount);

            mColumnCellControlVisible = new bool[mCellControlsCount, nTreeVisibleNodesCount + 1];
            this.mDelayShowColumnCellControls = new Control[mCellControlsCount, nTreeVisibleNodesCount + 1];

            TreeVisibleNodesCountForControls = nTreeVisibleNodesCount + 1;

        }
        #endregion Filter

        #region CellControl的事件

        // 只能用checkEdit_CheckStateChanged事件，因为Node复选框改变用另一个专用事件。
        private void checkEdit_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The CheckEdit's Tag carries the CellControl that ties it to a node and column.
                // Without a Tag the change is ignored.
                var oCheckEdit = (DevExpress.XtraEditors.CheckEdit)sender;
                object oCellControl = oCheckEdit.Tag;
                if (oCellControl != null)
                {
                    CellControl oCellControl2 = (CellControl)oCellControl;
                    // Checked is stored as "1" and unchecked as an empty string. This matches the
                    // "1" test used for the memo and Excel flags.
                    string nValue = oCheckEdit.Checked ? "1" : "";
                    oCellControl2.Node[oCellControl2.Column] = nValue;
                    string FieldName = oCellControl2.Column.FieldName;
                    StringCellValueChanged(FieldName, oCellControl2.Node, nValue);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #endregion CellControl的事件

        #region 绘制文件夹的事件

        /// <summary>
        /// Collapsing moves the rows below the node, so the overlays placed for the old layout are
        /// hidden.
        /// </summary>
        private void tlFolder_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                HideControls();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Expanding shifts rows the same way, so the overlays are hidden for the same reason.
        /// </summary>
        private void tlFolder_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                HideControls();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// On vertical scroll, restarts the refresh timer and hides overlays at once. The
        /// delayed-show timer is also restarted unless custom cell drawing or scroll-time showing
        /// is already in progress.
        /// </summary>
        private void tlFolder_TopVisibleNodeIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                tmrAfterTopRowChanged.Enabled = false;
                tmrAfterTopRowChanged.Enabled = true;

                if (!mIsDataLoading && !this.mIsCustomDrawNodeCelling && !this.mIsShowCellControllWithScrooling)
                {
                    tmrDelayShowCellControllWithScrool.Enabled = false;
                    tmrDelayShowCellControllWithScrool.Enabled = true;
                }

                HideControls();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// On a column focus change, hides the click-shown control, forgets the last column that
        /// had no overlay, and shows the fast cell control for the new focus.
        /// </summary>
        private void tlFolder_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                #region 隐藏掉cellContol

                HideCellControlFormClick();
                mLastNotShowInCellControol_TreeListColumn = null;

                #endregion 隐藏掉cellContol

                ShowFastCellControl2();

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Hides the control shown by a cell click and clears its slot in the visibility grid. The
        /// stored indices must still fit the current grid, because ReCalcTreeVisibleNodesCount may
        /// have replaced it. Both indices are reset to -1 to mark that no click control is active.
        /// </summary>
        private void HideCellControlFormClick()
        {
            if (mCurrentCellControlFormClick != null)
            {
                var oColumnCellControlVisible = mColumnCellControlVisible;
                mCurrentCellControlFormClick.Visible = false;
                if (oColumnCellControlVisible[CellControlFormClick_Index, CellControlFormClick_ControlIndex])
                {
                    oColumnCellControlVisible[CellControlFormClick_Index, CellControlFormClick_ControlIndex] = false;
                }

                mCurrentCellControlFormClick = null;
                CellControlFormClick_Index = -1;
                CellControlFormClick_ControlIndex = -1;
            }
        }

        /// <summary>
        /// Horizontal scroll restarts tmrDealyLeftCoordChanged, so hiding and refreshing happen
        /// once after scrolling pauses.
        /// </summary>
        private void tlFolder_LeftCoordChanged(object sender, EventArgs e)
        {
            this.tmrDealyLeftCoordChanged.Enabled = false;
            this.tmrDealyLeftCoordChanged.Enabled = true;
        }

        /// <summary>
        /// One-shot: the timer disables itself, then hides the overlays and refreshes the folder
        /// view.
        /// </summary>
        private void tmrDealyLeftCoordChanged_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDealyLeftCoordChanged.Enabled = false;
                HideControls();
                RefreshFolder();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// One-shot timer that runs IniMenu once and stops.
        /// </summary>
        private void tmrDealyLIniMenu_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDealyLIniMenu.Enabled = false;
                IniMenu();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #endregion 绘制文件夹的事件

        /// <summary>
        /// Hides every overlay unless the form is loading. Layout is suspended and mIsSuspendLayout
        /// is set before any check, so this happens even when there is nothing to hide. The real
        /// work runs only when mHideControlsIsUsed is set and then clears that flag, so repeated
        /// calls between shows cost little.
        /// </summary>
        private void HideControls()
        {
            if (mIsFormLoading)
            {
                return;
            }
            SuspendLayout();
            mIsSuspendLayout = true;
            if (mHideControlsIsUsed)
            {
                int nTreeVisibleNodesCount = mTreeVisibleNodesCount;
                var oColumnCellControlVisible = mColumnCellControlVisible;
                for (int i = 0; i < mCellControlsCount; i++)
                {
                    for (int j = 0; j < nTreeVisibleNodesCount; j++)   // 这里如果遍历到每一个数组元素，耗时会较大。
                    {
                        // Clears rows 0 to mTreeVisibleNodesCount-1 of every cell-control column.
                        oColumnCellControlVisible[i, j] = false;
                    }
                }

                foreach (var oBaseCellControl in mBaseCellControlWithRID.Values)
                {
                    // Reset returns each cached control to its hidden state, so all of them are
                    // handled, not only those in the grid.
                    oBaseCellControl.Reset();
                }

                // Stops the hide-after-show timer so a pending tick does not act on overlays that
                // are already hidden.
                tmrHideAfterShow.Enabled = false;
                mHideControlsIsUsed = false;
                HideCellControlFormClick();
            }
        }

        #endregion 事件

        /// <summary>
        /// Clears the overlays of one row. The node's visible index is turned into an offset from
        /// the top row; for example, visible index 15 with TopVisibleNodeIndex 10 gives slot 5. A
        /// node above the top row (negative offset) or past the grid's last slot is ignored.
        /// </summary>
        private void HideControls2(TreeListNode currentNode)
        {
            int visibleIndex = tlFolder.GetVisibleIndexByNode(currentNode) - tlFolder.TopVisibleNodeIndex;
            if (visibleIndex < 0)
            {
                return;
            }

            // visibleIndex对应的是当前行的控件。
            if (visibleIndex > mColumnCellControlVisible.GetUpperBound(1))
            {
                return;
            }

            var oColumnCellControlVisible = mColumnCellControlVisible;
            var oDelayShowColumnCellControls = mDelayShowColumnCellControls;
            int nCellControlsCount = mCellControlsCount;
            for (int columnIndex = 0; columnIndex < nCellControlsCount; columnIndex++)
            {
                // The flag is cleared for every cell-control column of that row, not only the
                // edited column.
                oColumnCellControlVisible[columnIndex, visibleIndex] = false;

                // 避免mCurrentCellControlFormClick 发生转移。
                if (oDelayShowColumnCellControls[columnIndex, visibleIndex] != null
                    && oDelayShowColumnCellControls[columnIndex, visibleIndex].Visible)
                {
                    // Only delayed-show controls that are currently visible are touched. The
                    // click-shown control has its own field and is left as it is.
                    oDelayShowColumnCellControls[columnIndex, visibleIndex].Visible = false;
                }
            }
        }

        #region 结点值改变 事件处理功能

        /// <summary>
        /// Turns the new value into a string, with null becoming "". It passes ChangedByUser on, so
        /// CellValueChanged can tell user edits from edits made by code.
        /// </summary>
        private void tlFolder_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Node.Id < 0)
                {
                    return;
                }

                if (e.Column == null)
                {
                    return;
                }
                
                string FieldName = e.Column.FieldName;
                string eValue;
                if (e.Value != null)
                {
                    eValue = e.Value.ToString();
                }
                else
                {
                    eValue = "";
                }

                TreeListNode currrentNode = e.Node;
                bool eChangedByUser = e.ChangedByUser;
                CellValueChanged(FieldName, eValue, currrentNode, eChangedByUser);
                
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Routes a change by field name. Topic goes through the insert/rename path.
        /// DecisionStatus, DecisionStage and Judgement are saved as bytes. Every other field is
        /// saved as text, except the no-save field, which only raises a notification.
        /// </summary>
        internal void CellValueChanged(string fieldName, string eValue, TreeListNode currrentNode, bool eChangedByUser)
        {
            try
            {
                switch (fieldName)
                {
                    case "Topic":     // Topic 已经 OptionsColumn.ReadOnly = false; 所以有UpdateNodeTopicStatus(e)设置。
                        TopicCellValueChanged(currrentNode, eValue);
                        break;

                    case "DecisionStatus":     
                        // Convert.ToByte throws on "" or on values outside 0–255 such as "256".
                        // The outer catch logs it, and nothing is saved.
                        ByteCellValueChanged(fieldName, currrentNode, Convert.ToByte(eValue));
                        break;

                    case "DecisionStage":     
                        ByteCellValueChanged(fieldName, currrentNode, Convert.ToByte(eValue));
                        break;

                    case "Judgement":     
                        // Judgement is saved only for user edits; values set by code are left
                        // unsaved.
                        if (!eChangedByUser) 
                        { break; }
                        ByteCellValueChanged(fieldName, currrentNode, Convert.ToByte(eValue));
                        break;

                    default:
                        // The field named by mNoSaveDataFileName is never written to the database.
                        if (fieldName != this.mNoSaveDataFileName)
                        {
                            // ModifyDate is stamped by the save methods themselves, so it is
                            // excluded from per-field saving and from formula recalculation.
                            if (fieldName != "ModifyDate")
                            {
                                bool sholdSave = true;
                                // 批量更新每个节点的显示序时，不更新到数据库。
                                if (mString2 == fieldName && mIsBatchUpdateDisplaySort)
                                {
                                    sholdSave = false;
                                }
                                if (sholdSave)
                                {
                                    // Only trailing whitespace is removed before saving; leading
                                    // spaces are kept.
                                    string eText = eValue.ToString().TrimEnd();
                                    // 此处设置String字段。
                                    StringCellValueChanged(fieldName, currrentNode, eText);
                                }
                                // 此处更新依赖于改变列的内容的公式列。
                                ChangedNeedReCalcFormulas_FromColumnContectChanged(fieldName);

                            }

                            // 节点的列值 修改时，更新节点的子孙节点可见性
                            if (fieldName == "ColW")   // 树状表格的第23列
                            {
                                // 设置文件夹的折叠类型为 ：子行多选：2，子行单选：3，无报错：其它
                                string tmpColumnName = mCheckListFieldName;
                                // Runs only when a check-list field is configured. The first label
                                // gives the node's children check boxes and the second gives them
                                // radio buttons. Any other value restores the default.
                                if (tmpColumnName != "")
                                {
                                    // 每一个折叠文件夹中的子行复选框，遵循文件夹中的节点项折叠父节点中的文件夹的某种复选框。
                                    this.tlFolder.OptionsView.RootCheckBoxStyle =
                                        DevExpress.XtraTreeList.NodeCheckBoxStyle.Default;
                                    
                                    var tmpValue = GetColumnValue(currrentNode, tmpColumnName).Trim();
                                    switch (tmpValue)
                                    {
                                        case "子行多选":
                                            currrentNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
                                            break;
                                        case "子行单选":
                                            currrentNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Radio;
                                            var pNode = currrentNode;
                                            if (pNode == null)
                                            {
                                                break;
                                            }
                                            // Switching to radio clears every checked child, so
                                            // none stays checked. Each cleared child gets
                                            // IsLockEdit = 0 saved for it.
                                            foreach (TreeListNode cNode in pNode.Nodes)
                                            {
                                                if (cNode.Checked)
                                                {
                                                    cNode.Checked = false;
                                                    // The 2022 variant ignores the update count and does
                                                    // not stamp ModifyDate or count the change.
                                                    ByteCellValueChanged2022("IsLockEdit", cNode, 0);
                                                }

                                            }
                                            break;
                                        default:
                                            currrentNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Default;
                                            break;
                                    }



                                }
                            }

                            // Lets outside code react to ColA, whose values GetFileNameData joins
                            // together.
                            if (fieldName == "ColA")
                            {
                                if (this.onColAChanged != null)
                                {
                                    onColAChanged(currrentNode);
                                }
                            }

                        }
                        else
                        {
                            // Changes made by SetFileNameData are not reported; only other edits
                            // raise OnNoSaveDataFileNameValueChanged.
                            if (!mIsSeetingFileNameData)
                            {
                                if (this.OnNoSaveDataFileNameValueChanged != null)
                                {
                                    this.OnNoSaveDataFileNameValueChanged();
                                }
                            }

                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NoSaveDataFileName
        {
            get { return mNoSaveDataFileName; }
            set { mNoSaveDataFileName = value; }
        }

        /// <returns>文件夹内所有节点的第1列的值的连接值（中间没有连接符）</returns>
        public string GetFileNameData()
        {
            // Builds the result from root nodes only, taking each node's ColA text with
            // surrounding spaces and hyphens removed. Empty values are skipped and the rest are
            // joined with "_". Example: "A-1", "", " B " gives "A1_B".
            string tmpResult = "";
            string tmp;
            foreach (TreeListNode node in tlFolder.Nodes)
            {
                tmp = node.GetDisplayText("ColA").Trim().Replace("-", "");
                if (tmp != "")
                {
                    if (tmpResult == "")
                    {
                        tmpResult = tmp;
                    }
                    else
                    {
                        tmpResult = tmpResult + "_" + tmp;
                    }
                }
            }
            return tmpResult;
        }

        /// <summary>
        /// Writes the array into ColA of the root nodes in order. Roots beyond the array get "",
        /// and array items beyond the roots are ignored. Example: three roots with ["x","y"] become
        /// x, y, "".
        /// </summary>
        public void SetFileNameData(string[] aryData)
        {
            try
            {
                int i = 0;
                int nMaxIndex = aryData.Length;
                // This flag stops each ColA assignment from raising
                // OnNoSaveDataFileNameValueChanged. The finally block clears it even when a null
                // array throws.
                mIsSeetingFileNameData = true;
                foreach (TreeListNode node in tlFolder.Nodes)
                {
                    if (i < nMaxIndex)
                    {
                        node["ColA"] = aryData[i];
                    }
                    else
                    {
                        node["ColA"] = "";
                    }
                    i++;
                }

                if (this.mNoSaveDataFileName != "")
                {
                    // When a no-save field is configured, the garbage node and its deleted
                    // descendants are hidden.
                    if (mGarbageNode != null)
                    {
                        mGarbageNode.Visible = false;   // 不显示，分类下节点原状态：已删除。
                        if (mGarbageNode.HasChildren)
                        {
                            // 分类下节点原状态：已删除的节点也不显示。
                            this.HideDeletedNodes(mGarbageNode.Nodes);
                        }

                        // Clearing StateImageList removes the status images from the whole tree,
                        // not only from the garbage node.
                        tlFolder.StateImageList = null;
                    }
                }

                RefreshFolder();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsSeetingFileNameData = false;
            }

        }


        /// <summary>
        /// Saves one byte-typed status field. Nodes without a positive RID have no record yet, so
        /// they are skipped. Success means the DAL reported exactly one updated row. A SQLite error
        /// shows an alert and leaves success false, so the edit is cancelled. Other exceptions go
        /// to the caller.
        /// </summary>
        private void ByteCellValueChanged(string ByteFieldName, TreeListNode currrentNode, byte value)
        {
            int nodeRID = GetNodeRID(currrentNode);
            if (nodeRID > 0)
            {
                bool sucess = false;
                // The same timestamp goes to the database and to the node's ModifyDate, so the two
                // match.
                var systemDate = System.DateTime.Now;
                try
                {
                    sucess = LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, nodeRID, ByteFieldName, value, systemDate) == 1;
                }
                catch (System.Data.SQLite.SQLiteException exSQLite) {
                    ProcessSQLiteException(exSQLite,mDecsDocFileManager.DecsFullFileName);
                }

                if (!sucess)
                {
                    this.tlFolder.CancelCurrentEdit();
                }
                else
                {
                    // Status, stage and judgement drive the node's state image, which is
                    // recomputed after the save.
                    currrentNode.StateImageIndex = GetStatusStageJudgementImageIndex(currrentNode);
                    currrentNode["ModifyDate"] = systemDate;
                    DBChangeCount++;
                }

            }
        }

        /// <summary>
        /// Saves a byte field without checking the result. Nothing on the node is changed here;
        /// SQLite errors are only reported.
        /// </summary>
        private void ByteCellValueChanged2022(string ByteFieldName, TreeListNode currrentNode, byte value)
        {
            int nodeRID = GetNodeRID(currrentNode);
            if (nodeRID > 0)
            {
                var systemDate = System.DateTime.Now;
                try
                {
                    LTAnalysisDAL.tTreeDocumentUpdateOneByteField2022(mDecsDocFileManager, nodeRID, ByteFieldName, value, systemDate);

                }
                catch (System.Data.SQLite.SQLiteException exSQLite)
                {
                    ProcessSQLiteException(exSQLite, mDecsDocFileManager.DecsFullFileName);
                }
            }
        }


        /// <summary>
        /// Saves one text field the same way as the byte variant. On success it also clears the
        /// overlay state of the node's row through HideControls2.
        /// </summary>
        private void StringCellValueChanged(string FieldName, TreeListNode currrentNode, string value)
        {
            int nodeRID = GetNodeRID(currrentNode);
            if (nodeRID > 0)
            {
                bool sucess = false;
                var systemDate = System.DateTime.Now;
                try
                {
                    sucess = LTAnalysisDAL.tTreeDocumentUpdateOneStringField(mDecsDocFileManager, nodeRID, FieldName, value, systemDate) == 1;
                }
                catch (System.Data.SQLite.SQLiteException exSQLite) {
                    ProcessSQLiteException(exSQLite,mDecsDocFileManager.DecsFullFileName);
                }
                if (!sucess)
                {
                    this.tlFolder.CancelCurrentEdit();
                }
                else
                {
                    DBChangeCount++;
                    currrentNode[(object)"ModifyDate"] = systemDate;
                    HideControls2(currrentNode);
                }
            }
        }


        /// <summary>
        /// Handles Topic edits in four cases. An existing node (RID &gt; 0) with a non-empty name
        /// is renamed in the database and in mdtData. A new node (RID 0) with a name is inserted. A
        /// new node with an empty name is removed from the tree. Anything else, such as erasing an
        /// existing topic, cancels the edit.
        /// </summary>
        private void TopicCellValueChanged(TreeListNode currrentNode, string eValue)
        {
            int nodeRID = GetNodeRID(currrentNode);

            int parentRID = GetNodeRID(currrentNode.ParentNode);
            string nodeName;
            bool hasDBOperate=false;
            nodeName = eValue;
            bool sucess = false;
            if (nodeName != "" && nodeRID > 0)
            {
                var systemDate = System.DateTime.Now;
                try
                {
                    sucess = LTAnalysisDAL.tTreeDocumentUpdateTopicWithRID(mDecsDocFileManager, nodeName, nodeRID, systemDate) == 1;
                    if (sucess)
                    {
                        DataView dvData = new DataView(mdtData);
                        // The name is copied into mdtData only when exactly one row has this
                        // NodeRID.
                        dvData.RowFilter = "NodeRID=" + nodeRID.ToString();
                        if (dvData.Count == 1)
                        {
                            dvData[0]["NodeName"] = nodeName;
                            // AcceptChanges marks the copied name as unchanged, so mdtData does
                            // not carry it as a pending edit.
                            mdtData.AcceptChanges();
                        }
                        hasDBOperate = true;
                    }
                    // These notifications run whether or not the update matched a row, but are
                    // skipped when the update throws.
                    this.DoNodeTopicChangeed(currrentNode);
                    this.DoNodeAddOrTopicChangeed(currrentNode);
                }
                catch (System.Data.SQLite.SQLiteException exSQLite)
                {
                    ProcessSQLiteException(exSQLite, mDecsDocFileManager.DecsFullFileName);
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }

                if (!sucess)
                {
                    this.tlFolder.CancelCurrentEdit();
                }
                else
                {
                    currrentNode[(object)"ModifyDate"] = systemDate;
                    DBChangeCount++;
                }

            }
            else if (nodeRID == 0)
            {
                if (nodeName != "")
                {
                    bool enableAdd = false;
                    int limitCount = 16;
                    // Node limit for folder type 0: 184 + 16 = 200, then 200 + 2 - 3 = 199, then
                    // 199 - 5 = 194. An add is allowed while mNodesCount is at most 194.
                    int limitRootNodes = 184 + limitCount;

                    // 确定树状表格3种分类的节点总数
                    int oneTreeNodes = limitRootNodes + 2 - 3;
                    int limitNodes2DMatrix = 600 + limitRootNodes + 2 - 3;
                    int limitNodesSchedule = (1800) + limitRootNodes + 3 - 10;
                    oneTreeNodes = oneTreeNodes - 5;
                    limitNodes2DMatrix = limitNodes2DMatrix - 8;
                    switch (mFolderType)
                    {
                        case 0:
                            // 在主界面新建、左侧文件夹框内插入、右侧每个节点编辑窗口中的所有"新建"按钮。
                            enableAdd = mNodesCount <= oneTreeNodes;

                            break;
                        case 1:
                        case 2:
                        case 3:
                            // Folder types 1–3 have no node limit. Any other type leaves enableAdd
                            // false, so no insert happens.
                            enableAdd = true;
                            break;
                    }
                    // The entity is built before the limit check. When the add is refused, it is
                    // discarded.
                    TreeDocumentEntity newEntity = new TreeDocumentEntity();
                    newEntity.ParentID = parentRID;
                    newEntity.Topic = nodeName;
                    newEntity.Memo255 = "";
                    newEntity.CreateDate = DateTime.Now;
                    newEntity.ModifyDate = newEntity.CreateDate;
                    newEntity.RID = mNodesCount;    // 此字段已经设为自增长，但此代码正在使用。
                    newEntity.Rstatus = Convert.ToByte(mFolderType);
                    // The new record gets the display sort derived from the node's position, and
                    // later the same value is written back into the node's mString2 column.
                    newEntity.DisplaySort = GetNodeDisplaySortValue(currrentNode);

                    bool withParentNode = (currrentNode.ParentNode != null);

                    if (enableAdd)
                    {
                        try
                        {
                            // withParentNode tells the DAL whether the new record has a parent.
                            sucess = LTAnalysisDAL.tTreeDocumentAdd(mDecsDocFileManager, newEntity, withParentNode) == 1;
                        }
                        catch (System.Data.SQLite.SQLiteException exSQLite)
                        {
                            ProcessSQLiteException(exSQLite, mDecsDocFileManager.DecsFullFileName);
                        }
                    }
                    else
                    {
                        sucess = false;
                    }

                    if (!sucess)
                    {
                        // A refused or failed insert cancels the edit. nodeRID stays 0, so the
                        // node stays on the insert path.
                        tlFolder.CancelCurrentEdit();
                    }
                    else
                    {
                        NodesCount++;
                        mNodesCount++;
                        // The RID is read back from the entity after the add and written into the
                        // node. Later edits then take the update path because GetNodeRID returns a
                        // positive value.
                        nodeRID = newEntity.RID;

                        currrentNode.SetValue("RID", nodeRID);
                        currrentNode.SetValue(mString2, newEntity.DisplaySort);

                        this.AddRow(nodeRID, currrentNode, nodeName.ToString(), false, withParentNode);
                        if (nodeRID > 0)
                        {
                            // The RID-to-node map is updated, replacing any node already stored
                            // under this RID.
                            if (!mTreeListNodesWithRID.ContainsKey(nodeRID))
                            {
                                mTreeListNodesWithRID.Add(nodeRID, currrentNode);
                            }
                            else
                            {
                                mTreeListNodesWithRID[nodeRID] = currrentNode;

                            }
                        }

                        // Status, stage and judgement values set on the row before the insert are
                        // saved separately. Zero values are not written, and these results are not
                        // checked.
                        bool hasDataStatusEdit = false;
                        var ByteValue = Convert.ToByte(currrentNode["DecisionStatus"]);
                        System.DateTime systemDate = System.DateTime.Now;
                        if (ByteValue > 0)
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, nodeRID, "DecisionStatus", ByteValue, systemDate);
                            hasDataStatusEdit = true;
                        }
                        ByteValue = Convert.ToByte(currrentNode["DecisionStage"]);
                        if (ByteValue > 0)
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, nodeRID, "DecisionStage", ByteValue, systemDate);
                            hasDataStatusEdit = true;
                        }
                        ByteValue = Convert.ToByte(currrentNode["Judgement"]);

                        if (ByteValue > 0)
                        {                            
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, nodeRID, "Judgement", ByteValue, systemDate);
                            hasDataStatusEdit = true;
                        }

                        if (hasDataStatusEdit)
                        {
                            // 数据库的状态值 变更之后，更新 每个结构界面的 显示
                            currrentNode.StateImageIndex = GetStatusStageJudgementImageIndex(currrentNode);
                        }

                        // Text values already typed into string unbound columns past the first
                        // four (AbsoluteIndex > 3) are saved one by one if they are non-blank.
                        foreach (TreeListColumn columnItem in tlFolder.Columns)
                        {
                            if (columnItem.AbsoluteIndex > 3 && columnItem.UnboundType == UnboundColumnType.String)
                            {
                                string strValue = currrentNode[columnItem].ToString().Trim();
                                if (strValue != "")
                                {
                                    LTAnalysisDAL.tTreeDocumentUpdateOneStringField(mDecsDocFileManager,
                                        nodeRID, columnItem.FieldName, strValue, systemDate);
                                }
                            }
                        }
                        currrentNode[(object)"ModifyDate"] = systemDate;
                        currrentNode.Visible = true;
                        // During a search the new node is recorded in mFilteringAddNode.
                        if (mIsSearching)
                        {
                            mFilteringAddNode.Add(currrentNode);
                        }

                        this.DoNodeRIDChangeed(currrentNode);
                        this.DoNodeAddOrTopicChangeed(currrentNode);
                        DBChangeCount++;
                        RefreshFolder();
                        hasDBOperate = true;
                        // Formulas that depend on the node set are recalculated after a successful
                        // insert.
                        ChangedNeedReCalcFormulas_FromNodeChanged();
                    }

                    // When the add is refused, OnRowsCountChangeEventHandler is raised, whether
                    // the limit was reached or the folder type is not handled.
                    if (!enableAdd)
                    {
                        if (this.OnRowsCountChangeEventHandler != null)
                        {
                            OnRowsCountChangeEventHandler();
                        }
                    }
                }
                else
                {
                    // An empty topic on a node that was never saved removes that placeholder node.
                    RemoveNode(currrentNode);
                }
            }
            else
            {
                this.tlFolder.CancelCurrentEdit();
            }

            // hasDBOperate is true only after a successful rename or insert. In that case,
            // formulas that depend on topics are recalculated with the new name.
            if (hasDBOperate)
            {
                ChangedNeedReCalcFormulas_TopicChanged(nodeName);
            }

        }

        /// <summary>
        /// Receives the node's RID, its Topic text and the node itself after a rename or a
        /// successful insert.
        /// </summary>
        public event Action<int, string, TreeListNode> onNodeAddOrTopicChangeed;

        /// <summary>
        /// Topic text is read back from the node, not taken from the edited value, so subscribers
        /// get what the grid holds.
        /// </summary>
        private void DoNodeAddOrTopicChangeed(TreeListNode node)
        {
            if (this.onNodeAddOrTopicChangeed != null)
            {
                int tag = GetNodeRID(node);
                string topicValue = GetColumnValue(node, "Topic");
                onNodeAddOrTopicChangeed(tag, topicValue, node);
            }
        }

        /// <summary>
        /// Shows an alert naming the document file, then logs the error. Nothing is rethrown, so
        /// callers carry on with their success flag still false.
        /// </summary>
        private void ProcessSQLiteException(System.Data.SQLite.SQLiteException sqliteError,string decsFileName) 
        {
            DialogForm.ShowAlarmPrompt(
                "变更失败：很可能是树状表格文档不存在，\r\n打开时："
                + decsFileName + "\r\n，请确认后重试。", this);
            Logger.WriteAppErrorLog(sqliteError);
        }

        /// <summary>
        /// Returns mNodesCount. The setter ignores its value, so the count changes only through
        /// mNodesCount.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int NodesCount
        {
            get
            {
                return this.mNodesCount;
            }
            set
            {
            }
        }

        /// <summary>
        /// RID of the focused node, worked out by GetNodeRID.
        /// </summary>
        private int CurrentNodeRID
        {
            get
            {
                return GetNodeRID(this.tlFolder.FocusedNode);
            }
        }

        /// <summary>
        /// The parent is captured before removal. Its state image is then recomputed from its
        /// remaining children.
        /// </summary>
        private void RemoveNode(TreeListNode currrentNode)
        {
            TreeListNode pNode = currrentNode.ParentNode;
            this.tlFolder.Nodes.Remove(currrentNode);
            CheckChildrenNodeStateImageIndex(pNode);
        }


        #endregion 结点值改变 事件处理功能


    }
}
