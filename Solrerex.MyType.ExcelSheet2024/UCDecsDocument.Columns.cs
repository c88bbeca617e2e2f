/*
 * Keeps a tree-list grid, its in-memory table mdtData and the SQLite document file in step when a
 * Topic cell is edited, and builds and restores the grid's column layout. TopicCellValueChanged
 * takes one of two paths. For a row that already has a database record (RID above zero), it
 * renames that record and mirrors the new name into mdtData. For a row with RID zero, it inserts a
 * new record, subject to a per-folder-type cap on mNodesCount, and then saves any values already
 * typed into the node's other cells. A write that does not succeed cancels the edit, so the grid
 * shows the previous value again. IniTreeListColumns adds a fixed set of columns and records their
 * visible positions and first captions. SetColumnWidth then applies the stored order, widths and
 * captions to those columns, so it only has effect after the columns exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCDecsDocument : XtraUserControl
    {
        #region Topic 单元格被改动时

  
        /// <summary>Topic 单元格被改动时</summary>
        private void TopicCellValueChanged(CellValueChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            // RID ties the node to its database row. A value of zero selects the insert path
            // below, and a value above zero selects the rename path.
            int rid = GetNodeRID(node);
            // The parent's RID becomes ParentID when a new record is inserted for this node.
            int parentRID = GetNodeRID(node.ParentNode);

            // Trimming makes whitespace-only input count as empty. An existing row cannot be
            // renamed to blank (that edit is cancelled at the end), and a new row left blank is
            // removed instead of saved.
            string newValue = e.Value.ToString().Trim();
            bool isValid = false;

            if (newValue != "" && rid>0)
            {
                //修改topic
                DateTime nowDTime = System.DateTime.Now;
                try
                {
                    // The rename counts as successful only when the call returns exactly 1. Any
                    // other result leaves isValid false, and the cell is rolled back below.
                    isValid = LTAnalysisDAL.tTreeDocumentUpdateTopicWithRID(mDecsDocFileManager, newValue, rid, nowDTime) == 1;
                    if (isValid)
                    {
                        //dataTable「模拟的数据库表」，修改对应的 Topic值  
                        System.Data.DataView dv = new DataView(mdtData);
                        // The filter finds this RID's row in mdtData. The row is changed only when
                        // exactly one row matches, so a missing or repeated NodeRID leaves mdtData
                        // as it was while the database change stands.
                        dv.RowFilter = "NodeRID=" + rid.ToString();
                        if (dv.Count == 1)
                        {
                            dv[0]["NodeName"] = newValue;  
                            // AcceptChanges marks the edited row as unchanged, so mdtData carries
                            // no pending edit state afterwards.
                            mdtData.AcceptChanges();
                        }
                    }
                }
                catch (SQLiteException)
                {
                }
                catch (Exception excp)
                {
                    // If an exception is thrown after the update already returned 1, isValid stays
                    // true and the change is kept in the grid.
                    Logger.WriteAppErrorLog(excp);
                }


                //修改TreeList 结点
                if (!isValid)//SQLite更新失败
                {
                    // Rolls the cell back to its value before editing, so the tree never shows a
                    // topic the database did not accept.
                    this.tlFolder.CancelCurrentEdit();
                }
                else
                {
                    // The node's ModifyDate gets the same timestamp that was written to the
                    // database, so the grid and the file agree. DBChangeCount counts successful
                    // writes.
                    node["ModifyDate"] = nowDTime;
                    DBChangeCount++;
                }

                // Returning here keeps a successful or failed rename from reaching the insert and
                // cancel branches below.
                return;
            }

            if (rid == 0)
            {
                if (newValue != "")
                {
                    bool addNew = false;
                    // These are per-folder-type caps on mNodesCount, each reduced by a fixed
                    // margin. Type 0 allows adding while mNodesCount <= 194 (199-5). Type 1 allows
                    // it up to 791 (799-8), and type 2 up to 1983 (1993-10). For example, with
                    // type 0 an insert is allowed at 194 and refused at 195.
                    int NodeMaxCount = 199;
                    int Node1MaxCount = 799;
                    int Node2MaxCount = 1993;

                    NodeMaxCount = NodeMaxCount - 5;
                    Node1MaxCount = Node1MaxCount - 8;
                    Node2MaxCount = Node2MaxCount - 10;
                    // Type 3 has no cap. Any other folder type leaves addNew false, so the insert
                    // is refused and the edit cancelled.
                    switch (mFolderType)
                    {
                        case 0:
                            if (mNodesCount <= NodeMaxCount) addNew = true;
                            else addNew = false;
                            break;
                        case 1:
                            if (mNodesCount <= Node1MaxCount) addNew = true;
                            else addNew = false;
                            break;
                        case 2:
                            if (mNodesCount <= Node2MaxCount) addNew = true;
                            else addNew = false;
                            break;
                        case 3:
                            addNew = true;
                            break;
                        default: break;
                    }

                    TreeDocumentEntity entity = new TreeDocumentEntity();
                    entity.ParentID = parentRID;
                    entity.Topic = newValue;
                    entity.Memo255 = "";
                    // The new record starts with ModifyDate equal to CreateDate.
                    entity.CreateDate = System.DateTime.Now;
                    entity.ModifyDate = entity.CreateDate;
                    // The new RID is the current mNodesCount, which is incremented only after a
                    // successful insert. For example, a count of 10 gives RID 10 and the count
                    // becomes 11, so the next new node gets 11.
                    entity.RID = mNodesCount;

                    entity.Rstatus = Convert.ToByte(mFolderType);
                    // The display order comes from the node's current position, worked out by
                    // GetNodeDisplaySortValue. It is stored on the node after the insert.
                    entity.DisplaySort = GetNodeDisplaySortValue(node);
                    if (addNew)
                    {
                        // The insert uses a fresh connection from the file manager and counts as
                        // successful only when it returns 1.
                        isValid = Solrerex.Data.QUAVABEX.ESAnalysis.ESAnalysisDAL.tTreeDocumentAdd(mDecsDocFileManager.GetNewDbConnection(), entity) == 1;
                    }

                    if (!addNew)
                    {
                        // A refused insert is treated like a failed write, so the cancel branch
                        // below runs.
                        isValid = false;
                    }
                    
                    if (!isValid)//SQLite更新失败
                    {
                        // After a cancel the node keeps RID 0, so the next non-empty edit of its
                        // topic tries the insert again.
                        this.tlFolder.CancelCurrentEdit();
                    }
                    else
                    {
                        NodesCount += 1;

  
                        //节点的值
                        mNodesCount += 1;
                        // From here the node carries the new RID. Later topic edits on it
                        // therefore take the rename path instead of inserting again.
                        rid = entity.RID;

                        // RID and DisplaySort are written into the node's own cells, where
                        // GetNodeRID and the sort column can read them.
                        node.SetValue("RID", rid);
                        node.SetValue("DisplaySort", entity.DisplaySort);

                        AddRow(rid,node, newValue.ToString());
       
                        // Only positive RIDs are indexed in mTreeListNodesWithRID. When
                        // mNodesCount was 0 the new RID is 0, and that node is not added.
                        if (rid > 0)
                        {
                            this.mTreeListNodesWithRID.Add(rid, node);
                        }


                        #region
                        bool valueChanged = false;
                        // Values set on the node before it had a record are saved one field at a
                        // time. Zero counts as unset and is skipped, and a null cell converts to 0
                        // through Convert.ToByte.
                        byte bByte = System.Convert.ToByte(node["DecisionStatus"]);
                        // One timestamp is shared by all follow-up writes and the node's
                        // ModifyDate.
                        DateTime nowTime = System.DateTime.Now;
                        if (bByte > 0)
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager,rid, "DecisionStatus", bByte, nowTime);
                            valueChanged = true;
                        }

                        bByte = System.Convert.ToByte(node["DecisionStage"]);
                        if (bByte > 0)
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, rid, "DecisionStage", bByte, nowTime);
                            valueChanged = true;
                        }

                        bByte = System.Convert.ToByte(node["Judgement"]);
                        if (bByte > 0)
                        {
                            LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, rid, "Judgement", bByte, nowTime);
                            valueChanged = true;
                        }

                        if (valueChanged)
                        {
                            // The state image is recomputed only when at least one of the three
                            // byte values was nonzero and written.
                            node.StateImageIndex = GetStatusStageJudgementImageIndex(node);
                        }
                        #endregion

                        foreach (TreeListColumn column in tlFolder.Columns)
                        {
                            // With the column order from IniTreeListColumns, absolute indexes 0 to
                            // 3 are RID, DisplaySort, Topic and DecisionStatus. This test
                            // therefore copies ColA to ColZ and Memo255. It skips Topic, which was
                            // saved as the record's topic. It also skips the Object-typed
                            // DecisionStage and Judgement, the Integer ColM and IsLockEdit, and
                            // the DateTime columns.
                            if (column.AbsoluteIndex > 3 && column.UnboundType== UnboundColumnType.String)
                            {
                                string value = node[column].ToString().Trim();
                                if (value != "")
                                {
                                    // Only non-empty trimmed text is written, each column in its
                                    // own update keyed by the column's FieldName.
                                    LTAnalysisDAL.tTreeDocumentUpdateOneStringField(mDecsDocFileManager, rid, column.FieldName, value, nowTime);
                                }
                            }
                        }

                              
                        node["ModifyDate"] = nowTime;                       
                        node.Visible = true;//除节点加号框可以点击


                        //如果插入新行时正在做搜索
                        if (mIsSearching)
                        {
                          
                            this.mFilteringAddNode.Add(node);
                        }

                        // Runs only once the node has its RID and all initial values have been
                        // saved.
                        DoNodeRIDChangeed(node);
                                                 
                        DBChangeCount++;
                        RefreshFolder();//增加行时必须更新               
                    }

                    // The rows-count event fires after every non-empty insert attempt, including
                    // ones refused by the cap or failed in the database.
                    if (OnRowsCountChangeEventHandler != null)
                    {
                        OnRowsCountChangeEventHandler();
                    }
                }
                else
                {
                    //如果一个空的结点变更为空，去掉这个节点
                    RemoveNode(node);
                }
            }
            else
            {
                // This branch is reached for an existing row cleared to blank, or for a negative
                // RID. The edit is cancelled and the old topic stays.
                this.tlFolder.CancelCurrentEdit();
            }
        }

        #endregion
        

        private void ProcessSQLiteException(SQLiteException sqliteError, string decsFileName, Control CurrentControl)
        {
            // Shows an alarm prompt through DialogForm that names the document file and is tied to
            // CurrentControl, then logs the exception.
            DialogForm.ShowAlarmPrompt("变更失败：很可能是树状表格文档不存在，\r\n打开时：" + decsFileName + "\r\n，请确认后重试。", CurrentControl);
            Logger.WriteAppErrorLog(sqliteError);
        }


        /// <summary>
        /// Hidden from designer serialization, so the form designer writes no value for it. Reads
        /// return mNodesCount, and the setter discards any assigned value, so the count changes
        /// only through mNodesCount.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        internal int NodesCount
        {
            get
            {
                return mNodesCount;
            }
            set { }
        }

        private int CurrentNodeRID
        {
            get
            {
                // This is the RID of whichever node has focus. It goes through GetNodeRID, which
                // also reads RIDs for the edit paths above.
                return GetNodeRID(tlFolder.FocusedNode);
            }

        }

        private void RemoveNode(TreeListNode currrentNode)
        {
            // The parent is captured before the node leaves the collection, so it can be handed to
            // CheckChildrenNodeStateImageIndex once the node is gone.
            TreeListNode parentNode = currrentNode.ParentNode;
            this.tlFolder.Nodes.Remove(currrentNode);
            CheckChildrenNodeStateImageIndex(parentNode);      
        }

        private void IniTreeListColumns2()
        {
            // Builds a smaller five-column layout (Topic, Memo255, hidden RID and DisplaySort, and
            // t1) with the same multi-select and fixed-width settings as IniTreeListColumns.
            tlFolder.OptionsSelection.MultiSelect = true;
            tlFolder.OptionsView.AutoWidth = false;

            TreeListColumn colRID = new TreeListColumn();
            colRID.Caption = "RID";
            colRID.FieldName = "RID";
            colRID.Name = "RID";
            colRID.Visible = false;
            colRID.MinWidth = 0;
            colRID.Width = 0;
            colRID.OptionsColumn.AllowSort = false;
            colRID.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            colRID.VisibleIndex = 2;

            TreeListColumn colTopic = new TreeListColumn();
            colTopic.Caption = "Topic";
            colTopic.FieldName = "Topic";
            colTopic.Name = "Topic";
            colTopic.Visible = true;
            colTopic.Width = 200;
            colTopic.OptionsColumn.AllowSort = false;
            colTopic.OptionsColumn.AllowEdit = false;
            colTopic.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colTopic.VisibleIndex = 0;
            colTopic.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;

            TreeListColumn colMemo255 = new TreeListColumn();
            colMemo255.Caption = "备注";
            colMemo255.FieldName = "Memo255";
            colMemo255.Name = "Memo255";
            colMemo255.Visible = true;
            colMemo255.Width = 200;
            colMemo255.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colMemo255.VisibleIndex = 1;

            TreeListColumn colDisplaySort;
            TreeListColumn col1 = new TreeListColumn();
            col1.Caption = "t1";
            col1.FieldName = "t1";
            col1.Name = "t1";
            col1.Visible = true;
            col1.Width = 1200;
            col1.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            col1.VisibleIndex = 2;

            colDisplaySort = new TreeListColumn();
            colDisplaySort.Caption = "DisplaySort";
            colDisplaySort.FieldName = "DisplaySort";
            colDisplaySort.Name = "DisplaySort";
            colDisplaySort.Visible = false;
            colDisplaySort.MinWidth = 0;
            colDisplaySort.Width = 0;
            colDisplaySort.OptionsColumn.AllowSort = false;
            colDisplaySort.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            colDisplaySort.VisibleIndex = 3;

            // AddRange fixes absolute indexes by array order: Topic 0, Memo255 1, RID 2,
            // DisplaySort 3, t1 4. This differs from the order IniTreeListColumns uses, where the
            // index > 3 test in TopicCellValueChanged expects RID, DisplaySort, Topic and
            // DecisionStatus in 0 to 3.
            this.tlFolder.Columns.AddRange(new TreeListColumn[] { colTopic, colMemo255, colRID, colDisplaySort, col1 });
            // Visibility is set again after the columns join the collection, because the
            // VisibleIndex values assigned above are tied to visibility in the TreeList.
            colRID.Visible = false;
            colDisplaySort.Visible = false;
        }

        internal void IniTreeListColumns(TreeExcelConfig treeExcelConfig)
        {
            // The config object is kept in mTreeExcelConfig, and its font properties are replaced
            // below.
            mTreeExcelConfig = treeExcelConfig;            
            // The config fonts are seeded from the grid's current header and row fonts before Ini
            // runs. The two-argument Font constructor keeps only name and size, so a style such as
            // bold is not carried over.
            mTreeExcelConfig.TreeHeadFont = new Font(tlFolder.Appearance.HeaderPanel.Font.Name, tlFolder.Appearance.HeaderPanel.Font.Size);
            mTreeExcelConfig.TreeRowFont = new Font(tlFolder.Appearance.Row.Font.Name, tlFolder.Appearance.Row.Font.Size);
            
            //字体、行高

          
            mTreeExcelConfig.Ini();
            // Whatever fonts the config holds after Ini are applied back to the grid.
            tlFolder.Appearance.Row.Font = mTreeExcelConfig.TreeRowFont;
            tlFolder.Appearance.HeaderPanel.Font = mTreeExcelConfig.TreeHeadFont;

            tlFolder.OptionsSelection.MultiSelect = true;
            tlFolder.OptionsView.AutoWidth = false;


            TreeListColumn colRID = new TreeListColumn();
            colRID.Name = "colRID"; 
            colRID.Caption = "ID";
            colRID.FieldName = "RID";
            colRID.Visible = false;
            colRID.MinWidth = 0;
            colRID.Width = 0;
            colRID.OptionsColumn.AllowSort = false;
            colRID.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;


            
            TreeListColumn colDisplaySort = new TreeListColumn();
            colDisplaySort.Name = "colDisplaySort";
            colDisplaySort.Caption = "显示顺序";
            colDisplaySort.FieldName = "DisplaySort";
            colDisplaySort.Visible = false;
            colDisplaySort.MinWidth = 0;
            colDisplaySort.Width = 1;
            // This hidden column sets the tree's order: ascending by its integer value, as sort
            // index 0. AllowSort false keeps header clicks from changing that order.
            colDisplaySort.SortIndex = 0;
            colDisplaySort.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            colDisplaySort.SortOrder = SortOrder.Ascending;
            colDisplaySort.OptionsColumn.AllowSort = false;
            colDisplaySort.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            

            TreeListColumn colTopic = new TreeListColumn();
            colTopic.Name = "colTopic";
            colTopic.Caption = "主题";
            colTopic.FieldName = "Topic";
            colTopic.Visible = true;
            colTopic.Width = 600;
            colTopic.OptionsColumn.AllowSort = false;
            colTopic.OptionsColumn.AllowEdit = false;
            colTopic.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colTopic.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;

            System.Data.DataTable dt = LTAnalysisDAL.tTreeDictionariesSelect(mDecsDocFileManager);
 
            TreeListColumn colDecisionStatus = new TreeListColumn();
            // The three lookup-edited columns (DecisionStatus, DecisionStage, Judgement) are
            // Object-typed and start hidden. Because they are not String columns, the copy loop in
            // TopicCellValueChanged never writes them.
            colDecisionStatus.AppearanceHeader.Options.UseTextOptions = true;
            colDecisionStatus.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            colDecisionStatus.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            colDecisionStatus.OptionsColumn.AllowSort = false;
 
            colDecisionStatus.Name = "colDecisionStatus";
            colDecisionStatus.Caption = "分类";
            colDecisionStatus.FieldName = "DecisionStatus";
            colDecisionStatus.Visible = false;
            colDecisionStatus.Width = 105;
            colDecisionStatus.ColumnEdit  = GetFenLeilookUpEdit();
            colDecisionStatus.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;

            TreeListColumn colDecisionStage = new TreeListColumn();
            colDecisionStage.AppearanceHeader.Options.UseTextOptions = true;
            colDecisionStage.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            colDecisionStage.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            colDecisionStage.OptionsColumn.AllowSort = false;
 
            colDecisionStage.Name = "colDecisionStage";
            colDecisionStage.Caption = "进度";
            colDecisionStage.FieldName = "DecisionStage";
            colDecisionStage.ColumnEdit = GetProcesslookUpEdit();
            colDecisionStage.Visible = false;
            colDecisionStage.Width = 63;
            colDecisionStage.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;

            TreeListColumn colJudgement = new TreeListColumn();
            colJudgement.AppearanceHeader.Options.UseTextOptions = true;
            colJudgement.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            colJudgement.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            colJudgement.OptionsColumn.AllowSort = false;
 
            colJudgement.Name = "colJudgement";
            colJudgement.Caption = "标记";
            colJudgement.FieldName = "Judgement";
            colJudgement.ColumnEdit=GetRowColorlookUpEdit();             
            colJudgement.Visible = false;
            colJudgement.MinWidth = 0;
            colJudgement.Width = 77;
            colJudgement.OptionsColumn.AllowSort = false;
            
            colJudgement.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;


            // Twenty-six letter columns, ColA to ColZ, follow, each width 100 and String-typed
            // except ColM, which is Integer. Only ColA and ColB set AllowSort false here, but the
            // loop at the end turns sorting off for every column.
            TreeListColumn colColA = new TreeListColumn();
            colColA.Name = "colColA";
            colColA.Caption = "A";
            colColA.FieldName = "ColA";
            colColA.Visible = true;
            colColA.Width = 100;
            colColA.OptionsColumn.AllowSort = false;
            colColA.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColB = new TreeListColumn();
            colColB.Name = "colColB";
            colColB.Caption = "B";
            colColB.FieldName = "ColB";
            colColB.Visible = true;
            colColB.Width = 100;
            colColB.OptionsColumn.AllowSort = false;
            colColB.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColC = new TreeListColumn();
            colColC.Name = "colColC";
            colColC.Caption = "C";
            colColC.FieldName = "ColC";
            colColC.Visible = true;
            colColC.Width = 100;
            colColC.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColD = new TreeListColumn();
            colColD.Name = "colColD";
            colColD.Caption = "D";
            colColD.FieldName = "ColD";
            colColD.Visible = true;
            colColD.Width = 100;
            colColD.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColE = new TreeListColumn();
            colColE.Name = "colColE";
            colColE.Caption = "E";
            colColE.FieldName = "ColE";
            colColE.Visible = true;
            colColE.Width = 100;
            colColE.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColF = new TreeListColumn();
            colColF.Name = "colColF";
            colColF.Caption = "F";
            colColF.FieldName = "ColF";
            colColF.Visible = true;
            colColF.Width = 100;
            colColF.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColG = new TreeListColumn();
            colColG.Name = "colColG";
            colColG.Caption = "G";
            colColG.FieldName = "ColG";
            colColG.Visible = true;
            colColG.Width = 100;
            colColG.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColH = new TreeListColumn();
            colColH.Name = "colColH";
            colColH.Caption = "H";
            colColH.FieldName = "ColH";
            colColH.Visible = true;
            colColH.Width = 100;
            colColH.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColI = new TreeListColumn();
            colColI.Name = "colColI";
            colColI.Caption = "I";
            colColI.FieldName = "ColI";
            colColI.Visible = true;
            colColI.Width = 100;
            colColI.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColJ = new TreeListColumn();
            colColJ.Name = "colColJ";
            colColJ.Caption = "J";
            colColJ.FieldName = "ColJ";
            colColJ.Visible = true;
            colColJ.Width = 100;
            colColJ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColK = new TreeListColumn();
            colColK.Name = "colColK";
            colColK.Caption = "K";
            colColK.FieldName = "ColK";
            colColK.Visible = true;
            colColK.Width = 100;
            colColK.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColL = new TreeListColumn();
            colColL.Name = "colColL";
            colColL.Caption = "L";
            colColL.FieldName = "ColL";
            colColL.Visible = true;
            colColL.Width = 100;
            colColL.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColM = new TreeListColumn();
            colColM.Name = "colColM";
            colColM.Caption = "M";
            colColM.FieldName = "ColM";
            colColM.Visible = true;
            colColM.Width = 100;
            // As an Integer column, ColM is skipped when a new node's string cells are saved in
            // TopicCellValueChanged.
            colColM.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;

            TreeListColumn colColN = new TreeListColumn();
            colColN.Name = "colColN";
            colColN.Caption = "N";
            colColN.FieldName = "ColN";
            colColN.Visible = true;
            colColN.Width = 100;
            colColN.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColO = new TreeListColumn();
            colColO.Name = "colColO";
            colColO.Caption = "O";
            colColO.FieldName = "ColO";
            colColO.Visible = true;
            colColO.Width = 100;
            colColO.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColP = new TreeListColumn();
            colColP.Name = "colColP";
            colColP.Caption = "P";
            colColP.FieldName = "ColP";
            colColP.Visible = true;
            colColP.Width = 100;
            colColP.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColQ = new TreeListColumn();
            colColQ.Name = "colColQ";
            colColQ.Caption = "Q";
            colColQ.FieldName = "ColQ";
            colColQ.Visible = true;
            colColQ.Width = 100;
            colColQ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColR = new TreeListColumn();
            colColR.Name = "colColR";
            colColR.Caption = "R";
            colColR.FieldName = "ColR";
            colColR.Visible = true;
            colColR.Width = 100;
            colColR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColS = new TreeListColumn();
            colColS.Name = "colColS";
            colColS.Caption = "S";
            colColS.FieldName = "ColS";
            colColS.Visible = true;
            colColS.Width = 100;
            colColS.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColT = new TreeListColumn();
            colColT.Name = "colColT";
            colColT.Caption = "T";
            colColT.FieldName = "ColT";
            colColT.Visible = true;
            colColT.Width = 100;
            colColT.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColU = new TreeListColumn();
            colColU.Name = "colColU";
            colColU.Caption = "U";
            colColU.FieldName = "ColU";
            colColU.Visible = true;
            colColU.Width = 100;
            colColU.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColV = new TreeListColumn();
            colColV.Name = "colColV";
            colColV.Caption = "V";
            colColV.FieldName = "ColV";
            colColV.Visible = true;
            colColV.Width = 100;
            colColV.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColW = new TreeListColumn();
            colColW.Name = "colColW";
            colColW.Caption = "W";
            colColW.FieldName = "ColW";
            colColW.Visible = true;
            colColW.Width = 100;
            colColW.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColX = new TreeListColumn();
            colColX.Name = "colColX";
            colColX.Caption = "X";
            colColX.FieldName = "ColX";
            colColX.Visible = true;
            colColX.Width = 100;
            colColX.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColY = new TreeListColumn();
            colColY.Name = "colColY";
            colColY.Caption = "Y";
            colColY.FieldName = "ColY";
            colColY.Visible = true;
            colColY.Width = 100;
            colColY.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colColZ = new TreeListColumn();
            colColZ.Name = "colColZ";
            colColZ.Caption = "Z";
            colColZ.FieldName = "ColZ";
            colColZ.Visible = true;
            colColZ.Width = 100;
            colColZ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            // Memo255 is added after ColZ, so its absolute index is above 3 and a new node's memo
            // text is saved along with the letter columns.
            TreeListColumn colMemo255 = new TreeListColumn();
            colMemo255.Name = "colMemo255"; 
            colMemo255.Caption = "备注";
            colMemo255.FieldName = "Memo255";
            colMemo255.Visible = true;
            colMemo255.Width = 100;
            colMemo255.OptionsColumn.AllowSort = false;
            colMemo255.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            TreeListColumn colCreateDate = new TreeListColumn();
            colCreateDate.Name = "colCreateDate";
            colCreateDate.Caption = "创建时间";
            colCreateDate.FieldName = "CreateDate";     
            colCreateDate.Visible = true;
            colCreateDate.Width = 120;
            colCreateDate.OptionsColumn.AllowEdit = false;
            colCreateDate.OptionsColumn.ReadOnly = true;
            colCreateDate.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
            // Both date columns are read-only and display as year-month-day with a 24-hour time
            // including seconds. ModifyDate is updated in code by TopicCellValueChanged.
            colCreateDate.Format.FormatType=FormatType.DateTime;
            colCreateDate.Format.FormatString = "yyyy-MM-dd HH:mm:ss";

            TreeListColumn colModifyDate = new TreeListColumn();
            colModifyDate.Name = "colModifyDate";
            colModifyDate.Caption = "修改时间";
            colModifyDate.FieldName = "ModifyDate";
            colModifyDate.Visible = true;
            colModifyDate.Width = 120;
            colModifyDate.OptionsColumn.AllowEdit = false;
            colModifyDate.OptionsColumn.ReadOnly = true;
            colModifyDate.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
            colModifyDate.Format.FormatType = FormatType.DateTime;
            colModifyDate.Format.FormatString = "yyyy-MM-dd HH:mm:ss";

            TreeListColumn colIsLockEdit = new TreeListColumn();
            colIsLockEdit.Name = "colIsLockEdit";
            colIsLockEdit.Caption = "锁定";
            colIsLockEdit.FieldName = "IsLockEdit";
            // IsLockEdit is an Integer column kept hidden with width 1.
            colIsLockEdit.Visible = false;       
            colIsLockEdit.Width = 1;       
            colIsLockEdit.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
         
            // With an empty collection at the start, this add order gives absolute indexes RID 0,
            // DisplaySort 1, Topic 2, DecisionStatus 3, DecisionStage 4, Judgement 5, ColA to ColZ
            // 6 to 31, Memo255 32, CreateDate 33, ModifyDate 34 and IsLockEdit 35. The index tests
            // in this file rely on that layout.
            TreeListColumnCollection ci = this.tlFolder.Columns;

            ci.Add(colRID);
            ci.Add(colDisplaySort);
            ci.Add(colTopic);
            ci.Add(colDecisionStatus);
            ci.Add(colDecisionStage);
            ci.Add(colJudgement);

            // Re-applied once the columns belong to the collection, so the three lookup columns
            // start hidden.
            colDecisionStatus.Visible = false;
            colDecisionStage.Visible = false;
            colJudgement.Visible = false;

            ci.Add(colColA);
            // Read right after ColA is added. The value is 6 when the collection started empty.
            ColumnAAbsoluteIndex = colColA.AbsoluteIndex; 
            ci.Add(colColB);
            ci.Add(colColC);
            ci.Add(colColD);
            ci.Add(colColE);
            ci.Add(colColF);
            ci.Add(colColG);
            ci.Add(colColH);
            ci.Add(colColI);
            ci.Add(colColJ);
            ci.Add(colColK);
            ci.Add(colColL);
            ci.Add(colColM);
            ci.Add(colColN);
            ci.Add(colColO);
            ci.Add(colColP);
            ci.Add(colColQ);
            ci.Add(colColR);
            ci.Add(colColS);
            ci.Add(colColT);
            ci.Add(colColU);
            ci.Add(colColV);
            ci.Add(colColW);
            ci.Add(colColX);
            ci.Add(colColY);
            ci.Add(colColZ);
            ci.Add(colMemo255);
            ci.Add(colCreateDate);
            ci.Add(colModifyDate);
            ci.Add(colIsLockEdit);

            bool NeedIni = false;
            // The captions array is allocated only once, sized to the column count (36 from an
            // empty collection). On later calls it is kept, so the captions first recorded stay
            // the originals even after SetColumnWidth renames columns.
            if (mColumnsOriginalCaption == null)
            {
                NeedIni = true;
                mColumnsOriginalCaption =new string[ ci.Count];
            }

            foreach (TreeListColumn column1 in ci)
            {
                column1.OptionsColumn.AllowSort = false;  //表格本身的排序功能关闭，改用自己的排序功能
                int icol = column1.AbsoluteIndex;

                // Only visible columns record their VisibleIndex by FieldName. RID, DisplaySort,
                // the three lookup columns and IsLockEdit are left out.
                if (column1.Visible)
                {
                    mColumnVisibleIndex.Add(column1.FieldName, column1.VisibleIndex);

                    // Absolute index above 5 means ColA onward, whose headers are centered. The
                    // three lookup columns center their own headers where they are built.
                    if (icol > 5)
                    {
                        column1.AppearanceHeader.Options.UseTextOptions = true;
                        column1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    }
                }

                if (NeedIni)
                {
                    mColumnsOriginalCaption[icol] = column1.Caption;
                }
            }
        }


        private void SetColumnWidth()
        {
            // The flag is true only while stored settings are applied. The finally block resets it
            // even if a row throws.
            mIsSettingColumnWidth = true;
            try
            {
                TreeListColumnCollection ci = this.tlFolder.Columns;

                // Each config row names a FieldName plus its VisibleIndex, ColumnWidth and
                // ColumnCaption.
                System.Data.DataTable dt = LTAnalysisDAL.tTreeColumnConfigSelect(mDecsDocFileManager);
                string colName;
                int intValue = 0;
                foreach (DataRow row in dt.Rows)
                {
                    colName = row["FieldName"].ToString();
                    // DisplaySort rows are skipped, so stored settings never move or resize the
                    // hidden sort column.
                    if (colName=="DisplaySort") continue;

                    TreeListColumn column = ci.ColumnByFieldName(colName);
                    // A row naming a field that is not in the grid is ignored.
                    if (column != null)
                    {
                        intValue = Convert.ToInt32(row["VisibleIndex"]);
                        column.VisibleIndex = intValue;
                        // The recorded position is kept in step with the one just applied to the
                        // column.
                        mColumnVisibleIndex[colName] = intValue;                        

                        // A value that cannot convert throws, which ends the loop at the catch
                        // below. Rows after it are not applied, while earlier rows stay applied.
                        intValue = Convert.ToInt32(row["ColumnWidth"]);
                        column.Width = intValue;

                        string newCaption = row["ColumnCaption"].ToString().Trim();
                        // A blank or whitespace-only stored caption, including a null field, which
                        // converts to an empty string, keeps the current caption.
                        if (newCaption != "")
                        {
                            column.Caption = newCaption;
                        }
                                                
                    }
                }
            }
            catch (Exception excp)
            {
                // The error is logged and not rethrown, so the grid keeps whatever layout had been
                // applied so far.
                Logger.WriteAppErrorLog(excp);
            }
            finally
            {
                mIsSettingColumnWidth = false;
            }
        }
    }
}
