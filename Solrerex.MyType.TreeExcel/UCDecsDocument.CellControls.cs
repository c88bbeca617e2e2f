/*
 * Loads cell-editor settings from the database into lookup tables keyed by column index and node
 * RID, and builds one editor object per setting RID. The tree list's cell painting then uses those
 * tables. The public IniCellControlData clears every table and passes each row to the private
 * overload. That overload files the row by nodeType and creates the editor that matches
 * controlType. ChangeCellControl and ClearCellControlConfig change or drop a single setting at
 * runtime, and both finish with RefreshFolder. During painting, DoCustomDrawNodeCell looks for a
 * cell's setting at the node level, then the parent level, the leaf or all-subnode level, and
 * finally the column level. It either places an editor over the cell, shows one only on the
 * focused cell, or applies row colours. The keyboard shortcut methods forward to tree commands.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using DevExpress.XtraGrid.Columns;

namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : XtraUserControl
    {
        /// <summary>
        /// Rebuilds all cell-editor settings for the current document root. Every lookup table and
        /// the node cache are emptied first, so rows from an earlier load cannot remain. Each row
        /// is then fed through the private overload in the order the query returns them, so a later
        /// row for the same key replaces an earlier one. The instance dictionaries are passed in as
        /// locals, which means all rows register their editors into the same shared maps.
        /// </summary>
        internal void IniCellControlData()
        {
            // The result's columns are read by position (0 to 11), so the query's column order
            // must match the order used in the loop below.
            DataTable dt = LTAnalysisDAL.tCellControlSelect(mDecsDocFileManager, mTreeExcelRootID);

            mColumnCellControls.Clear();
            mSubNodesControls.Clear();
            mCellControls.Clear();
            mAllSubNodesControls.Clear();
            mSubEndNodesControls.Clear();
            // Also empties the per-node lookup cache, which GetSubEndNodesControls fills lazily.
            // Without this, entries resolved under the old settings would be reused.
            ClearodesControlsCache();

            int RID, columnIndex;
            int nodeRID, controlType;
            int baseControlType, nodeType, showType;
            string itemContent;
            string column1Name;
            string column1Value;
            string column2Name;
            string column2Value;
            Dictionary<int, BaseCellControl> BaseCellControlWithRID = mBaseCellControlWithRID;
            Dictionary<int, FormulaCellControl> FormulaCellControls = mFormulaCellControl;

            foreach (DataRow dr in dt.Rows)
            {
                RID = Convert.ToInt32(dr[0]);
                columnIndex = Convert.ToInt32(dr[1]);
                nodeRID = Convert.ToInt32(dr[2]);
                controlType = Convert.ToInt32(dr[3]);
                baseControlType = Convert.ToInt32(dr[4]);
                nodeType = Convert.ToInt32(dr[5]);
                showType = Convert.ToInt32(dr[6]);
                // Trims the item list and turns any full-width semicolon into an ASCII semicolon,
                // so the editors only have to split on one separator.
                itemContent = dr[7].ToString().Trim().Replace("；", ";");
                column1Name = dr[8].ToString().Trim();
                column1Value = dr[9].ToString().Trim();
                column2Name = dr[10].ToString().Trim();
                column2Value = dr[11].ToString().Trim();

                // Rows loaded from storage are always passed with the compression flag set to
                // true. ChangeCellControl instead forwards the flag its caller supplies.
                IniCellControlData(RID, columnIndex, nodeRID, controlType, baseControlType,
                    nodeType, showType, itemContent, column1Name, column1Value, column2Name, column2Value, true,
                    BaseCellControlWithRID, FormulaCellControls);
            }
        }

        public void DoShiftXshortcut()
        {
            cmdCancelFilter_Click(null, null);
        }

        /// <summary>
        /// Files one setting row and builds its editor. Rows where either controlType or
        /// baseControlType is below 1 are dropped before anything is stored. In the switch on
        /// nodeType, only 0, 1, 2, 3 and 5 are stored; any other value leaves success false, so no
        /// editor is created either. A repeated key replaces the earlier entry instead of throwing.
        /// A repeated RID also removes the earlier editor through RemoveBaseCellControl before the
        /// new one takes its place.
        /// </summary>
        private void IniCellControlData(int RID, int columnIndex,
            int nodeRID, int controlType, int baseControlType, int nodeType, int showType,
            string itemContent, string column1Name, string column1Value, string column2Name, string column2Value,
            bool IsBrotliCompress,
            Dictionary<int, BaseCellControl> BaseCellControlWithRID,
            Dictionary<int, FormulaCellControl> FormulaCellControls)
        {
            if (controlType < 1 || baseControlType < 1)
            {
                return;
            }
            bool success = false;
            switch (nodeType)
            {
                // nodeType 0 is a column-wide setting. It is keyed only by columnIndex, and
                // nodeRID is ignored.
                case 0:
                    ColumnCellControlInformation columnCellControlInfo = new ColumnCellControlInformation();
                    columnCellControlInfo.RID = RID;
                    columnCellControlInfo.ControlType = controlType;
                    columnCellControlInfo.ShowType = showType;
                    columnCellControlInfo.ItemContent = itemContent;

                    if (!mColumnCellControls.ContainsKey(columnIndex))
                    {
                        mColumnCellControls.Add(columnIndex, columnCellControlInfo);
                    }
                    else
                    {
                        mColumnCellControls[columnIndex] = columnCellControlInfo;
                    }
                    success = true;

                    break;
                // nodeType 1 is keyed by nodeRID and then by columnIndex. At paint time this table
                // is searched using a node's parent RID, so the setting applies to the children of
                // nodeRID.
                case 1:
                    CellControlInformation cellControlInfo = new CellControlInformation();
                    cellControlInfo.RID = RID;
                    cellControlInfo.ColumnIndex = columnIndex;
                    cellControlInfo.ControlType = controlType;
                    cellControlInfo.ShowType = showType;
                    cellControlInfo.ItemContent = itemContent;

                    // The inner per-column dictionary is created the first time a node is seen.
                    // Later rows for the same node add a column, or replace the entry for a column
                    // it already has.
                    if (!mSubNodesControls.ContainsKey(nodeRID))
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = new Dictionary<int, CellControlInformation>();
                        subColumnCellControls.Add(columnIndex, cellControlInfo);
                        mSubNodesControls.Add(nodeRID, subColumnCellControls);
                    }
                    else
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = mSubNodesControls[nodeRID];
                        if (!subColumnCellControls.ContainsKey(columnIndex))
                        {
                            subColumnCellControls.Add(columnIndex, cellControlInfo);
                        }
                        else
                        {
                            subColumnCellControls[columnIndex] = cellControlInfo;
                        }
                    }
                    success = true;

                    break;
                // nodeType 2 applies to the single node nodeRID. At paint time it is checked
                // before every other level.
                case 2:
                    CellControlInformation cellControlInfo2 = new CellControlInformation();
                    cellControlInfo2.RID = RID;
                    cellControlInfo2.ColumnIndex = columnIndex;
                    cellControlInfo2.ControlType = controlType;
                    cellControlInfo2.ShowType = showType;
                    cellControlInfo2.ItemContent = itemContent;

                    if (!mCellControls.ContainsKey(nodeRID))
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = new Dictionary<int, CellControlInformation>();
                        subColumnCellControls.Add(columnIndex, cellControlInfo2);
                        mCellControls.Add(nodeRID, subColumnCellControls);
                    }
                    else
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = mCellControls[nodeRID];
                        if (!subColumnCellControls.ContainsKey(columnIndex))
                        {
                            subColumnCellControls.Add(columnIndex, cellControlInfo2);
                        }
                        else
                        {
                            subColumnCellControls[columnIndex] = cellControlInfo2;
                        }
                    }
                    success = true;

                    break;
                // nodeType 3 fills mAllSubNodesControls, which GetAllSubNodesControls consults at
                // paint time.
                case 3:
                    CellControlInformation cellControlInfo31 = new CellControlInformation();
                    cellControlInfo31.RID = RID;
                    cellControlInfo31.ColumnIndex = columnIndex;
                    cellControlInfo31.ControlType = controlType;
                    cellControlInfo31.ShowType = showType;
                    cellControlInfo31.ItemContent = itemContent;

                    if (!mAllSubNodesControls.ContainsKey(nodeRID))
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = new Dictionary<int, CellControlInformation>();
                        subColumnCellControls.Add(columnIndex, cellControlInfo31);
                        mAllSubNodesControls.Add(nodeRID, subColumnCellControls);
                    }
                    else
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = mAllSubNodesControls[nodeRID];
                        if (!subColumnCellControls.ContainsKey(columnIndex))
                        {
                            subColumnCellControls.Add(columnIndex, cellControlInfo31);
                        }
                        else
                        {
                            subColumnCellControls[columnIndex] = cellControlInfo31;
                        }
                    }
                    success = true;

                    break;
                // nodeType 5 fills mSubEndNodesControls. GetSubEndNodesControls applies it to a
                // childless node when nodeRID is the nearest ancestor found in the table.
                case 5:
                    CellControlInformation cellControlInfo51 = new CellControlInformation();
                    cellControlInfo51.RID = RID;
                    cellControlInfo51.ColumnIndex = columnIndex;
                    cellControlInfo51.ControlType = controlType;
                    cellControlInfo51.ShowType = showType;
                    cellControlInfo51.ItemContent = itemContent;

                    if (!mSubEndNodesControls.ContainsKey(nodeRID))
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = new Dictionary<int, CellControlInformation>();
                        subColumnCellControls.Add(columnIndex, cellControlInfo51);
                        mSubEndNodesControls.Add(nodeRID, subColumnCellControls);
                    }
                    else
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = mSubEndNodesControls[nodeRID];
                        if (!subColumnCellControls.ContainsKey(columnIndex))
                        {
                            subColumnCellControls.Add(columnIndex, cellControlInfo51);
                        }
                        else
                        {
                            subColumnCellControls[columnIndex] = cellControlInfo51;
                        }
                    }
                    success = true;

                    break;
                default:
                    break;
            }

            // An editor object is created only when the row was filed. If a controlType is not
            // listed in the switch, cellControl stays null, and the filed setting then has no
            // registered editor.
            if (success)
            {
                BaseCellControl cellControl = null;
                switch (controlType)
                {
                    case 1:
                        // Each editor receives this control, its Controls collection and the tree.
                        // Its value-change event is routed to the same shared handler for every
                        // editor type.
                        HolderCellControl holderCellControl = new HolderCellControl(this, Controls, tlFolder);
                        holderCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        // Estimates how many rows fit on screen. For example, a Height of 600 with
                        // a RowHeight of 20 gives 30 rows, which is above 10, so AddControls(30)
                        // is called. Below that threshold nothing is pre-added here.
                        int VisibleRowCount = this.Height / this.tlFolder.RowHeight;
                        if (VisibleRowCount > 10)
                        {
                            holderCellControl.AddControls(VisibleRowCount);
                        }
                        holderCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = holderCellControl;
                        break;
                    case 2:
                        HelperCellControl helperCellControl = new HelperCellControl(this, Controls, tlFolder);
                        helperCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        int VisibleRowCount2 = this.Height / this.tlFolder.RowHeight;
                        if (VisibleRowCount2 > 10)
                        {
                            helperCellControl.AddControls(VisibleRowCount2);
                        }
                        helperCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = helperCellControl;
                        break;
                    case 3:
                        IsAlarmCellControl isAlarmCellControl = new IsAlarmCellControl(this, Controls, tlFolder);
                        isAlarmCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        int VisibleRowCount3 = this.Height / this.tlFolder.RowHeight;
                        if (VisibleRowCount3 > 10)
                        {
                            isAlarmCellControl.AddControls(VisibleRowCount3);
                        }
                        isAlarmCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = isAlarmCellControl;
                        break;
                    case 4:
                        DecisionTypeCellControl decisionTypeCellControl = new DecisionTypeCellControl(this, Controls, tlFolder);
                        decisionTypeCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        int VisibleRowCount4 = this.Height / this.tlFolder.RowHeight;
                        if (VisibleRowCount4 > 10)
                        {
                            decisionTypeCellControl.AddControls(VisibleRowCount4);
                        }
                        decisionTypeCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = decisionTypeCellControl;
                        break;
                    case 5:
                        IsHaveAttachCellControl isHaveAttachCellControl = new IsHaveAttachCellControl(this, Controls, tlFolder);
                        isHaveAttachCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        int VisibleRowCount5 = this.Height / this.tlFolder.RowHeight;
                        if (VisibleRowCount5 > 10)
                        {
                            isHaveAttachCellControl.AddControls(VisibleRowCount5);
                        }
                        isHaveAttachCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = isHaveAttachCellControl;
                        break;
                    case 101:
                        CheckEditCellControl checkEditCellControl = new CheckEditCellControl(this, Controls, tlFolder);
                        checkEditCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        //CheckEdit keepUnChecked控件数量较大，实例化不添加
                        checkEditCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = checkEditCellControl;
                        break;
                    case 102:
                        MultiCheckEditCellControl multiCheckEditCellControl = new MultiCheckEditCellControl(this, Controls, tlFolder);
                        multiCheckEditCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        multiCheckEditCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = multiCheckEditCellControl;
                        break;
                    case 103:
                        RadioGroupCellControl radioGroupCellControl = new RadioGroupCellControl(this, Controls, tlFolder);
                        radioGroupCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        radioGroupCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = radioGroupCellControl;
                        break;
                    case 104:
                        ComboBoxEditCellControl comboBoxEditCellControl = new ComboBoxEditCellControl(this, Controls, tlFolder);
                        comboBoxEditCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        comboBoxEditCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = comboBoxEditCellControl;
                        break;
                    case 105:
                        MonthCalendarCellControl monthCalendarCellControl = new MonthCalendarCellControl(this, Controls, tlFolder);
                        monthCalendarCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        monthCalendarCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = monthCalendarCellControl;
                        break;
                    case 106:
                        URLLinkCellControl urlLinkCellControl = new URLLinkCellControl(this, Controls, tlFolder);
                        urlLinkCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        urlLinkCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = urlLinkCellControl;
                        break;
                    case 107:
                        FileLinkCellControl fileLinkCellControl = new FileLinkCellControl(this, Controls, tlFolder);
                        fileLinkCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        fileLinkCellControl.ChangeItemContent(nodeType, itemContent);
                        cellControl = fileLinkCellControl;
                        break;
                    case 108:
                        // The formula editor is the only type that takes the compression flag when
                        // its item content is loaded. It also gets its own column and node
                        // initialisation.
                        FormulaCellControl formulaCellControl = new FormulaCellControl(this, Controls, tlFolder);
                        formulaCellControl.StringCellValueChangedEvent += this.mCheckEditCellControl_StringCellValueChangedEvent;
                        formulaCellControl.ChangeItemContent(nodeType, itemContent, IsBrotliCompress);
                        formulaCellControl.IniCellControlData(columnIndex, nodeRID);
                        cellControl = formulaCellControl;
                        // Formula editors are also tracked in a separate map keyed by RID, and a
                        // repeated RID overwrites the earlier entry. ClearCellControlConfig
                        // removes the entry again when the setting is cleared.
                        if (!FormulaCellControls.ContainsKey(RID))
                        {
                            FormulaCellControls.Add(RID, formulaCellControl);
                        }
                        else
                        {
                            FormulaCellControls[RID] = formulaCellControl;
                        }
                        break;
                }

                if (cellControl != null)
                {
                    // The two name and value pairs from the row are given to the editor as its
                    // constraint. This happens before the editor is registered by RID.
                    cellControl.SetConstraint(column1Name, column1Value, column2Name, column2Value);

                    if (!BaseCellControlWithRID.ContainsKey(RID))
                    {
                        BaseCellControlWithRID.Add(RID, cellControl);
                    }
                    else
                    {
                        // The editor being replaced is detached first, so the old instance stops
                        // raising value changes into this control.
                        RemoveBaseCellControl(BaseCellControlWithRID[RID]);

                        BaseCellControlWithRID[RID] = cellControl;
                    }
                }
            }
        }

        /// <summary>
        /// Up and Down move the focused node one step, without jumping to the top or the bottom.
        /// </summary>
        public void DoShortcut_Up()
        {
            UpDownNode(isUp: true, isMoveUpToToporBottom: false);
        }

        /// <summary>
        /// Same as DoShortcut_Up, but moves the node down.
        /// </summary>
        public void DoShortcut_Down()
        {
            UpDownNode(isUp: false, isMoveUpToToporBottom: false);
        }

        /// <summary>
        /// Left maps to UpLevel and Right maps to DownLevel.
        /// </summary>
        public void DoShortcut_Left()
        {
            UpLevel();
        }

        public void DoShortcut_Right()
        {
            DownLevel();
        }

        public void DoShortcut_CtrlC()
        {
            DoCopy();
        }

        /// <summary>
        /// Pasting starts when tree nodes were copied inside this control. Otherwise it starts when
        /// the clipboard can be read as a table. The clipboard probe passes IsClear false, so
        /// checking does not empty the clipboard. The paste itself is done without the sibling
        /// option.
        /// </summary>
        public void DoShortcut_CtrlV()
        {
            bool isPaste = false;
            if (mCopyTreeListNodes.Count > 0)
            {
                isPaste = true;
            }
            else
            {
                var v = GetDataTableFromClipboard(IsClear: false);
                if (v != null)
                {
                    isPaste = true;
                }
            }

            if (isPaste)
            {
                Paste(IsPasteWithBrother: false);
            }
        }

        /// <summary>
        /// Removes the editor and then unsubscribes the shared value-change handler, so the
        /// discarded instance stays out of editing.
        /// </summary>
        private void RemoveBaseCellControl(BaseCellControl oldBaseCellControl)
        {
            oldBaseCellControl.Remove();
            oldBaseCellControl.StringCellValueChangedEvent -= this.mCheckEditCellControl_StringCellValueChangedEvent;
        }

        /// <summary>
        /// Applies one edited setting row at runtime through the same path as a full load, using
        /// the instance maps. If baseControlType is 108, the formulas that depend on the changed
        /// setting are recalculated. The tree is then refreshed, so the new editor appears on the
        /// next paint.
        /// </summary>
        internal void ChangeCellControl(int RID, int columnIndex,
            int nodeRID, int controlType, int baseControlType, int nodeType, int showType,
            string itemContent, string column1Name, string column1Value, string column2Name, string column2Value,
            bool IsBrotliCompress)
        {
            Dictionary<int, BaseCellControl> BaseCellControlWithRID = mBaseCellControlWithRID;
            IniCellControlData(RID, columnIndex,
                nodeRID, controlType, baseControlType, nodeType, showType,
                itemContent, column1Name, column1Value, column2Name, column2Value, IsBrotliCompress,
                BaseCellControlWithRID, mFormulaCellControl);
            if (baseControlType == 108)
            {
                ChangedNeedReCalcFormulas_FromFormulaConfigChanged();
            }
            RefreshFolder();
        }

        /// <summary>
        /// Stops tmrAfterTopRowChanged if a tick is pending, then hides the shown editors and
        /// repaints the tree. Because of that order, the repaint draws the cells from the current
        /// settings.
        /// </summary>
        internal void RefreshFolder()
        {
            if (tmrAfterTopRowChanged.Enabled)
            {
                tmrAfterTopRowChanged.Enabled = false;
            }
            HideControls();
            tlFolder.Refresh();
        }

        public void RefreshFolder2()
        {
        }

        /// <summary>
        /// Drops one setting and its editor. For nodeType 0 the column entry is removed only when
        /// nodeRID is 0. Types 1, 3 and 5 remove the node's whole per-column group, not just
        /// columnIndex. Type 2 removes only the given column and leaves the node's inner dictionary
        /// in place even when it becomes empty. After that, the editor and the formula entry stored
        /// under RID are removed, whichever nodeType was passed.
        /// </summary>
        internal void ClearCellControlConfig(int nodeType,
            int RID, int columnIndex, int nodeRID)
        {
            switch (nodeType)
            {
                case 0:
                    if (nodeRID == 0)
                    {
                        if (mColumnCellControls.ContainsKey(columnIndex))
                        {
                            mColumnCellControls.Remove(columnIndex);
                        }
                    }

                    break;
                case 1:
                    if (mSubNodesControls.ContainsKey(nodeRID))
                    {
                        mSubNodesControls.Remove(nodeRID);
                    }

                    break;
                case 2:
                    if (mCellControls.ContainsKey(nodeRID))
                    {
                        Dictionary<int, CellControlInformation> subColumnCellControls = mCellControls[nodeRID];
                        if (subColumnCellControls.ContainsKey(columnIndex))
                        {
                            subColumnCellControls.Remove(columnIndex);
                        }
                    }

                    break;
                case 3:
                    if (mAllSubNodesControls.ContainsKey(nodeRID))
                    {
                        mAllSubNodesControls.Remove(nodeRID);
                    }

                    break;
                case 5:
                    if (mSubEndNodesControls.ContainsKey(nodeRID))
                    {
                        mSubEndNodesControls.Remove(nodeRID);
                    }

                    break;
                default:
                    break;
            }

            // The editor is detached before its map entry is removed, so the handler is
            // unsubscribed while the reference is still held.
            if (mBaseCellControlWithRID.ContainsKey(RID))
            {
                RemoveBaseCellControl(mBaseCellControlWithRID[RID]);

                mBaseCellControlWithRID.Remove(RID);
            }

            if (mFormulaCellControl.ContainsKey(RID))
            {
                mFormulaCellControl.Remove(RID);
            }
            
            RefreshFolder();
        }

        public event Action OnNoSaveDataFileNameValueChanged;

        /// <summary>
        /// Tree paint handler for each cell. It returns at once while data is loading, for nodes
        /// with a negative Id, and for invisible nodes. The mIsCustomDrawNodeCelling flag is on
        /// only while DoCustomDrawNodeCell runs. It is cleared in finally, so an exception cannot
        /// leave it set. Exceptions are logged and not rethrown, so one failing cell does not break
        /// the paint of the others.
        /// </summary>
        private void tlFolder_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                if (mIsDataLoading)
                {
                    return;
                }

                if (e.Node.Id < 0)
                {
                    return;
                }

                if (!e.Node.Visible)
                {
                    return;
                }

                mIsCustomDrawNodeCelling = true;

                DoCustomDrawNodeCell(e);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsCustomDrawNodeCelling = false;
            }
        }

        /// <summary>
        /// Decides how one cell is painted. For editor columns it either reuses the control already
        /// placed in that grid slot, or it finds the cell's setting and places an editor. The grids
        /// mColumnCellControlVisible and mDelayShowColumnCellControls are indexed by column offset
        /// and on-screen row, and stay in step with each other. ShowType 1 draws the editor in the
        /// cell. Any other ShowType shows the editor only for the focused cell in the focused
        /// column. Row colouring and the hide timer are applied afterwards.
        /// </summary>
        private void DoCustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList sender = tlFolder;
            // If the tree now shows more rows than the cached count, the count is recalculated
            // before it is used as a bound below.
            if (sender.ViewInfo.VisibleRowCount > mTreeVisibleNodesCount)
            {
                ReCalcTreeVisibleNodesCount();
            }

            if (!mHideControlsIsUsed)
            {
                mHideControlsIsUsed = true;
            }

            // Diagnostic list: once it holds more than 1500 entries it is emptied, and then each
            // painted column's field name is added with a millisecond timestamp.
            if (mListboxIsShow)
            {
                DevExpress.XtraEditors.Controls.ListBoxItemCollection Items = listBoxControl1.Items;
                if (Items.Count > 1500)
                {
                    Items.Clear();
                }
                Items.Add(e.Column.FieldName + "_" + DateTime.Now.ToString("HH:mm:ss fff"));
            }
            TreeListNode node = e.Node;
            int columnIndex = e.Column.AbsoluteIndex;
            bool IsDrawed = false;
            bool successInCellControl = false;

            int cellControlAbsoluteIndex = CellControlStartAbsoluteIndex;
            // Only columns between the start and end editor indexes, inclusive, can hold an
            // editor. Other columns go straight to the colouring step.
            if (columnIndex >= cellControlAbsoluteIndex && columnIndex <= CellControlEndAbsoluteIndex)
            {
                int nodeRID = GetNodeRID(node);
                Control delayShowControl;

                bool[,] columnCellControlVisible = mColumnCellControlVisible;
                // The position of the row on screen, counted from the top visible row. For
                // example, visible index 42 with top index 40 gives 2. Rows above the top give a
                // negative value and are skipped.
                int visibleIndex = sender.GetVisibleIndexByNode(node) - sender.TopVisibleNodeIndex;
                if (visibleIndex < 0)
                {
                    return;
                }

                // The column's offset into the grids. For example, a start index of 5 and column 7
                // give offset 2.
                int index = columnIndex - cellControlAbsoluteIndex;

                // Rows past the grids' second dimension have no slot, so nothing is drawn for
                // them.
                if (visibleIndex > columnCellControlVisible.GetUpperBound(1))
                {
                    return;
                }

                Control[,] delayShowColumnCellControls = mDelayShowColumnCellControls;
                // The slot already holds a shown editor, so only its colours are refreshed and the
                // search is skipped. The cell's text is blanked by matching ForeColor to BackColor
                // unless the row slot or the column slot equals that of the click-shown editor.
                if (columnCellControlVisible[index, visibleIndex])
                {
                    if (CellControlFormClick_Index != index && CellControlFormClick_ControlIndex != visibleIndex)
                    {
                        e.Appearance.ForeColor = e.Appearance.BackColor;
                    }

                    delayShowControl = delayShowColumnCellControls[index, visibleIndex];

                    if (delayShowControl != null)
                    {
                        // Each known editor type has its own static colour setter that uses the
                        // node. Any other control falls through to the CheckEdit setter.
                        if (delayShowControl is UCFormula formula)
                        {
                            FormulaCellControl.SetControlColor(formula, node);
                        }
                        else if (delayShowControl is RadioGroup radioGroup)
                        {
                            RadioGroupCellControl.SetControlColor(radioGroup, node);
                        }
                        else if (delayShowControl is UCURLLink urlLink)
                        {
                            URLLinkCellControl.SetControlColor(urlLink, node);
                        }
                        else if (delayShowControl is UCFileLink fileLink)
                        {
                            FileLinkCellControl.SetControlColor(fileLink, node);
                        }
                        else if (delayShowControl is UCMultiCheckEdit multiCheckEditCell)
                        {
                            MultiCheckEditCellControl.SetControlColor(multiCheckEditCell, node);
                        }
                        else
                        {
                            CheckEditCellControl.SetControlColor(delayShowControl, node);
                        }
                    }

                    return;
                }
                else if (visibleIndex < mTreeVisibleNodesCount)
                {
                    // Node-level settings come first. A ControlType of 0 marks the cell as drawn
                    // and so blocks the broader levels.
                    Dictionary<int, Dictionary<int, CellControlInformation>> cellControls = mCellControls;
                    if (cellControls.ContainsKey(nodeRID))
                    {
                        var columns = cellControls[nodeRID];
                        if (columns.ContainsKey(columnIndex))
                        {
                            var controlInfo = columns[columnIndex];
                            if (controlInfo.ControlType == 0)
                            {
                                IsDrawed = true;
                            }
                            else
                            {
                                var cellControl = GetCellControl(controlInfo.RID, controlInfo.ControlType);
                                if (cellControl != null)
                                {
                                    if (controlInfo.ShowType != 1)
                                    {
                                        if (node.Focused && sender.FocusedColumn.AbsoluteIndex == columnIndex)
                                        {
                                            // The last node and column for which a click editor
                                            // was shown are remembered. A repaint of the same
                                            // focused cell therefore does not create the editor
                                            // again.
                                            if (mLastNotShowInCellControol_TreeListNode != node ||
                                                mLastNotShowInCellControol_TreeListColumn != sender.FocusedColumn)
                                            {
                                                delayShowControl = cellControl.CustomDrawNodeCellForClick(e);
                                                delayShowControl.Visible = true;
                                                delayShowControl.BringToFront();
                                                // A click-shown editor is kept in
                                                // mCurrentCellControlFormClick instead of the grid
                                                // slot. Its position is recorded in the
                                                // CellControlFormClick fields, which the blanking
                                                // check above reads.
                                                delayShowColumnCellControls[index, visibleIndex] = null;
                                                mCurrentCellControlFormClick = delayShowControl;
                                                columnCellControlVisible[index, visibleIndex] = true;

                                                CellControlFormClick_Index = index;
                                                CellControlFormClick_ControlIndex = visibleIndex;

                                                IsDrawed = true;
                                                mLastNotShowInCellControol_TreeListNode = node;
                                                mLastNotShowInCellControol_TreeListColumn = sender.FocusedColumn;
                                            }
                                            else
                                            {
                                                IsDrawed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An always-shown editor is placed in the grid slot
                                        // through ResettLastCellControl, so the slot it held
                                        // before is freed.
                                        ResettLastCellControl(index, visibleIndex, cellControl.CustomDrawNodeCell(e), delayShowColumnCellControls);
                                        columnCellControlVisible[index, visibleIndex] = true;
                                        IsDrawed = true;
                                        successInCellControl = true;
                                    }
                                }

                            }

                            // For a date-type setting (105), an empty value in the column named by
                            // NoSaveDataFileName is filled with today's date in the yyyy-MM-dd
                            // format. Nothing is written when that name is empty.
                            if (controlInfo.ControlType == 105)
                            {
                                if (NoSaveDataFileName != "")
                                {
                                    if (e.Node[NoSaveDataFileName].ToString() == "")
                                    {
                                        e.Node[NoSaveDataFileName] = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                        }
                    }

                    // Parent-level settings are used only when the node level drew nothing. They
                    // are searched only when the parent's RID is positive. A parent entry in
                    // mSubNodesControls wins. Failing that, the leaf-level lookup is tried and
                    // then the all-subnodes lookup.
                    if (!IsDrawed)
                    {
                        Dictionary<int, CellControlInformation> columnCellControlInfos = null;
                        int parantNodeRID = GetNodeRID(node.ParentNode);
                        if (parantNodeRID > 0)
                        {
                            Dictionary<int, Dictionary<int, CellControlInformation>> subNodesControls = mSubNodesControls;
                            if (subNodesControls.ContainsKey(parantNodeRID))
                            {
                                columnCellControlInfos = subNodesControls[parantNodeRID];
                            }
                            else
                            {
                                columnCellControlInfos = GetSubEndNodesControls(node);

                                if (columnCellControlInfos == null)
                                {
                                    columnCellControlInfos = GetAllSubNodesControls(node);
                                }
                            }

                        }

                        if (columnCellControlInfos != null)
                        {
                            if (columnCellControlInfos.ContainsKey(columnIndex))
                            {
                                var columnCellControlInfo = columnCellControlInfos[columnIndex];
                                if (columnCellControlInfo.ControlType == 0)
                                {
                                    delayShowColumnCellControls[index, visibleIndex] = null;
                                    IsDrawed = true;
                                }
                                else
                                {
                                    var cellControl = GetCellControl(columnCellControlInfo.RID, columnCellControlInfo.ControlType);
                                    if (cellControl != null)
                                    {
                                        // Same ShowType rule as at the node level. When a
                                        // click-type editor exists but the cell is not the focused
                                        // one, the cell still counts as drawn, so the column level
                                        // is not tried.
                                        if (columnCellControlInfo.ShowType != 1)
                                        {
                                            if (node.Focused)
                                            {
                                                if (sender.FocusedColumn.AbsoluteIndex == columnIndex)
                                                {
                                                    if (mLastNotShowInCellControol_TreeListNode != node ||
                                                        mLastNotShowInCellControol_TreeListColumn != sender.FocusedColumn)
                                                    {
                                                        delayShowControl = cellControl.CustomDrawNodeCellForClick(e);
                                                        delayShowControl.Visible = true;
                                                        delayShowControl.BringToFront();
                                                        delayShowColumnCellControls[index, visibleIndex] = null;
                                                        mCurrentCellControlFormClick = delayShowControl;
                                                        columnCellControlVisible[index, visibleIndex] = true;

                                                        CellControlFormClick_Index = index;
                                                        CellControlFormClick_ControlIndex = visibleIndex;
                                                        IsDrawed = true;
                                                        mLastNotShowInCellControol_TreeListNode = node;
                                                        mLastNotShowInCellControol_TreeListColumn = sender.FocusedColumn;
                                                    }
                                                    else
                                                    {
                                                        IsDrawed = true;
                                                    }
                                                }
                                                else
                                                {
                                                    IsDrawed = true;
                                                }
                                            }
                                            else
                                            {
                                                IsDrawed = true;
                                            }
                                        }
                                        else
                                        {
                                            ResettLastCellControl(index, visibleIndex, cellControl.CustomDrawNodeCell(e), delayShowColumnCellControls);
                                            columnCellControlVisible[index, visibleIndex] = true;
                                            IsDrawed = true;
                                            successInCellControl = true;
                                        }
                                    }

                                }
                            }
                        }

                        
                        // The column-wide setting is the last fallback. Once a column entry exists
                        // the cell counts as drawn, even when the editor reports that it is not
                        // visible for this node.
                        if (!IsDrawed)
                        {
                            Dictionary<int, ColumnCellControlInformation> columnCellControls = mColumnCellControls;
                            if (columnCellControls.ContainsKey(columnIndex))
                            {
                                IsDrawed = true;
                                var columnCellControl = columnCellControls[columnIndex];

                                var cellControl2 = GetCellControl(columnCellControl.RID, columnCellControl.ControlType);
                                if (cellControl2 != null && cellControl2.IsVisible(node))
                                {
                                    if (columnCellControl.ShowType != 1)
                                    {
                                        if (node.Focused)
                                        {
                                            if (sender.FocusedColumn.AbsoluteIndex == columnIndex)
                                            {
                                                if (mLastNotShowInCellControol_TreeListNode != node ||
                                                    mLastNotShowInCellControol_TreeListColumn != sender.FocusedColumn)
                                                {
                                                    delayShowControl = cellControl2.CustomDrawNodeCellForClick(e);
                                                    delayShowControl.Visible = true;
                                                    delayShowControl.BringToFront();
                                                    mCurrentCellControlFormClick = delayShowControl;
                                                    delayShowColumnCellControls[index, visibleIndex] = null;
                                                    columnCellControlVisible[index, visibleIndex] = true;

                                                    CellControlFormClick_Index = index;
                                                    CellControlFormClick_ControlIndex = visibleIndex;
                                                    IsDrawed = true;
                                                    mLastNotShowInCellControol_TreeListNode = node;
                                                    mLastNotShowInCellControol_TreeListColumn = sender.FocusedColumn;
                                                }
                                                else
                                                {
                                                    IsDrawed = true;
                                                }
                                            }
                                            else
                                            {
                                                IsDrawed = true;
                                            }
                                        }
                                        else
                                        {
                                            IsDrawed = true;
                                        }
                                    }
                                    else
                                    {
                                        ResettLastCellControl(index, visibleIndex, cellControl2.CustomDrawNodeCell(e), delayShowColumnCellControls);
                                        columnCellControlVisible[index, visibleIndex] = true;

                                        successInCellControl = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Once an editor covers the cell, the text underneath is hidden by setting
                // ForeColor equal to BackColor. A diagnostic line is also logged if the list is
                // shown.
                if (successInCellControl)
                {
                    if (mListboxIsShow)
                    {
                        listBoxControl1.Items.Add(visibleIndex.ToString() + "_" + e.Column.FieldName + "_"
                            + DateTime.Now.ToString("HH:mm:ss fff"));
                    }

                    if (e.Appearance.ForeColor != e.Appearance.BackColor)
                    {
                        e.Appearance.ForeColor = e.Appearance.BackColor;
                    }
                }
            }

            // Row colours apply only when at most one node is selected. They apply to every row
            // except the focused one, and also to the focused row when the focused column is
            // colJudgement.
            if (sender.Selection.Count <= 1)
            {
                if (node != sender.FocusedNode || sender.FocusedColumn.Name == "colJudgement")
                {
                    bool isInOnRefreshing = false;
                    // A node whose Tag holds a DateTime from the last 5 seconds is highlighted red
                    // on green-yellow. For example, a tag set 3 seconds ago gives 3 ≤ 5 and is
                    // highlighted, while 6 seconds falls back to the row colour.
                    if (node.Tag != null && node.Tag is DateTime)
                    {
                        DateTime refreshedDateTime = (DateTime)node.Tag;
                        double seconds = (DateTime.Now - refreshedDateTime).TotalSeconds;
                        if (seconds <= 5)
                        {
                            isInOnRefreshing = true;
                        }
                    }

                    Color foreColor, backColor;
                    if (isInOnRefreshing)
                    {
                        foreColor = Color.Red;
                        backColor = Color.GreenYellow;
                    }
                    else
                    {
                        int RowColor = GetRowColor(node);
                        foreColor = GetForeColor(RowColor);
                        backColor = GetBackColor(RowColor);
                    }

                    Color appearanceForeColor = e.Appearance.ForeColor;
                    // Only the RGB parts are compared, so alpha is ignored, and the colour is
                    // assigned only when it differs.
                    if (appearanceForeColor.R != foreColor.R ||
                        appearanceForeColor.G != foreColor.G ||
                        appearanceForeColor.B != foreColor.B)
                    {
                        e.Appearance.ForeColor = foreColor;
                    }
                    Color appearanceBackColor = e.Appearance.BackColor;
                    if (appearanceBackColor.R != backColor.R ||
                        appearanceBackColor.G != backColor.G ||
                        appearanceBackColor.B != backColor.B)
                    {
                        e.Appearance.BackColor = backColor;
                    }
                }
            }

            // Turning the timer off and on again restarts its interval. It therefore fires one
            // interval after the last paint, not after the first.
            if (!mIsDataLoading && !mIsShowCellControllWithScrooling)
            {
                System.Windows.Forms.Timer t = tmrHideAfterShow;
                t.Enabled = false;
                t.Enabled = true;
            }
        }

        /// <summary>
        /// Puts a control into a grid slot. The slot it last held is cleared only if that slot
        /// still points to the same control. This means one control instance occupies a single
        /// slot. For example, a control that moves from [1,3] to [1,4] clears [1,3] and records
        /// LastIndex 1 and LastControlIndex 4. A control whose Tag is null is stored without this
        /// bookkeeping.
        /// </summary>
        private void ResettLastCellControl(int index, int controlIndex, Control customDrawNodeCell1, Control[,] delayShowColumnCellControls)
        {
            if (customDrawNodeCell1.Tag != null)
            {
                CellControl cellcontrol = customDrawNodeCell1.Tag as CellControl;
                int lastIndex = cellcontrol.LastIndex;
                int lastControlIndex = cellcontrol.LastControlIndex;
                // The old slot is cleared only when the stored row index lies below
                // TreeVisibleNodesCountForControls.
                if (lastIndex >= 0 && lastControlIndex < TreeVisibleNodesCountForControls)
                {
                    if (delayShowColumnCellControls[lastIndex, lastControlIndex] == customDrawNodeCell1)
                    {
                        delayShowColumnCellControls[lastIndex, lastControlIndex] = null;
                    }
                }
                cellcontrol.LastIndex = index;
                cellcontrol.LastControlIndex = controlIndex;
            }
            delayShowColumnCellControls[index, controlIndex] = customDrawNodeCell1;
        }

        /// <summary>
        /// Returns the text colour for a row colour code from 1 to 11. White or black is chosen to
        /// contrast with the matching GetBackColor value. Any other code, including 0, gives black,
        /// so with GetBackColor's white default the result is black on white.
        /// </summary>
        internal static Color GetForeColor(int RowColor)
        {
            Color foreColor;
            switch (RowColor)
            {
                case 1:
                    foreColor = Color.White;
                    break;
                case 2:
                    foreColor = Color.Black;
                    break;
                case 3:
                    foreColor = Color.White;
                    break;
                case 4:
                    foreColor = Color.White;
                    break;
                case 5:
                    foreColor = Color.White;
                    break;
                case 6:
                    foreColor = Color.Black;
                    break;
                case 7:
                    foreColor = Color.White;
                    break;
                case 8:
                    foreColor = Color.Black;
                    break;
                case 9:
                    foreColor = Color.White;
                    break;
                case 10:
                    foreColor = Color.White;
                    break;
                case 11:
                    foreColor = Color.White;
                    break;
                default:
                    foreColor = Color.Black;
                    break;
            }

            return foreColor;
        }

        /// <summary>
        /// Returns the background colour for codes 1 to 11. For example, 3 gives red, which pairs
        /// with white text from GetForeColor, and 2 gives yellow, which pairs with black text. Any
        /// other code gives white.
        /// </summary>
        internal static Color GetBackColor(int RowColor)
        {
            Color backColor;
            switch (RowColor)
            {
                case 1:
                    backColor = Color.Green;
                    break;
                case 2:
                    backColor = Color.Yellow;
                    break;
                case 3:
                    backColor = Color.Red;
                    break;
                case 4:
                    backColor = Color.Blue;
                    break;
                case 5:
                    backColor = Color.Black;
                    break;
                case 6:
                    backColor = Color.Orange;
                    break;
                case 7:
                    backColor = Color.Purple;
                    break;
                case 8:
                    backColor = Color.Pink;
                    break;
                case 9:
                    backColor = Color.Brown;
                    break;
                case 10:
                    backColor = Color.Gray;
                    break;
                case 11:
                    backColor = Color.Maroon;
                    break;
                default:
                    backColor = Color.White;
                    break;
            }

            return backColor;
        }

        /// <summary>
        /// Finds the leaf-level settings for a node. It returns null when the table is empty or the
        /// node has children. For a leaf, it walks up the ancestors until it reaches the first one
        /// whose RID is in the table. For example, leaf 30 under 20 under 10, with 10 in the table,
        /// returns node 10's column map. The result, including a null, is cached under the leaf's
        /// RID, so later paints skip the walk.
        /// </summary>
        private Dictionary<int, CellControlInformation> GetSubEndNodesControls(TreeListNode currentNode)
        {
            Dictionary<int, CellControlInformation> columnCellControlInfos = null;
            Dictionary<int, Dictionary<int, CellControlInformation>> subEndNodesControls = mSubEndNodesControls;
            if (subEndNodesControls.Count > 0)
            {
                if (!currentNode.HasChildren)
                {
                    TreeListNode n = currentNode;
                    // The RID is parsed from the node's displayed RID text, so that text must be
                    // an integer string or Convert throws.
                    int nodeRID = Convert.ToInt32(n.GetDisplayText("RID"));
                    if (!mSubEndNodesControlsCache.ContainsKey(nodeRID))
                    {
                        while (true)
                        {
                            n = n.ParentNode;
                            if (n == null)
                            {
                                break;
                            }
                            int parantNodeRID = Convert.ToInt32(n.GetDisplayText("RID"));
                            if (subEndNodesControls.ContainsKey(parantNodeRID))
                            {
                                columnCellControlInfos = subEndNodesControls[parantNodeRID];
                                break;
                            }
                        }

                        // A miss is cached as null too. The cache therefore has to be cleared
                        // whenever this table changes, or the stale result would be reused.
                        mSubEndNodesControlsCache.Add(nodeRID, columnCellControlInfos);
                    }
                    else
                    {
                        columnCellControlInfos = mSubEndNodesControlsCache[nodeRID];
                    }
                }
            }

            return columnCellControlInfos;
        }
    }
}
