/*
 * Builds the columns of the tlFolder tree list on this user control, then applies per-root column
 * settings read through LTAnalysisDAL. IniTreeListColumns sets fonts, scrolling and options, then
 * creates a hidden id column, a hidden sort-key column bound to the field named by mString2, the
 * Topic column, three hidden lookup columns, the lettered ColA–ColZ columns, and memo, date and
 * lock columns. It records each visible column's index and the captions seen on the first call,
 * then calls SetColumnAndCaption. That method applies stored captions, writes default captions for
 * ColW–ColZ when none are stored, passes each row's S1 value to AddURLParameterManager, and ends
 * with CalcAutoExplanAndOther, which finds the columns that carry special captions. SetColumnWidth
 * applies stored order, width and alignment from the same configuration rows, and both readers log
 * failures instead of throwing.
 */
using System;
using System.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Data;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Lays out a separate five-column tree: a left-pinned Topic column, a Memo255 column, a
        /// wide t1 column, and two hidden integer columns, RID and the mString2 column. The columns
        /// are appended to whatever tlFolder already holds, and nothing already there is removed.
        /// </summary>
        private void IniTreeListColumns2()
        {
            // Multi-select is on, root-level nodes show check boxes, and tree and indentation
            // lines are drawn.
            tlFolder.OptionsSelection.MultiSelect = true;
            tlFolder.OptionsView.AutoWidth = false;
            tlFolder.OptionsView.RootCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
            tlFolder.OptionsView.ShowHierarchyIndentationLines = DevExpress.Utils.DefaultBoolean.True;
            tlFolder.OptionsView.ShowTreeLines = DevExpress.Utils.DefaultBoolean.True;
            tlFolder.OptionsView.ShowIndentAsRowStyle = true;
            
            // RID is the only column from this method kept in a field, treeListColumn1_RID. It
            // binds the RID field but is hidden and zero-width, so it takes no space on screen.
            treeListColumn1_RID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn1_RID.Caption = "RID";
            treeListColumn1_RID.FieldName = "RID";
            treeListColumn1_RID.Name = "RID";
            treeListColumn1_RID.Visible = false;
            treeListColumn1_RID.MinWidth = 0;
            treeListColumn1_RID.Width = 0;
            treeListColumn1_RID.OptionsColumn.AllowSort = false;
            treeListColumn1_RID.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            // Visible and VisibleIndex are linked in the tree list, and a non-negative index shows
            // a column. That is why Visible is set to false again for RID and the mString2 column
            // after AddRange.
            treeListColumn1_RID.VisibleIndex = 2;
            DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn1.Caption = "Topic";
            treeListColumn1.FieldName = "Topic";
            treeListColumn1.Name = "Topic";
            treeListColumn1.Visible = true;
            treeListColumn1.Width = 200;
            treeListColumn1.OptionsColumn.AllowSort = false;
            treeListColumn1.OptionsColumn.AllowEdit = false;
            treeListColumn1.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            treeListColumn1.VisibleIndex = 0;
            // Topic cannot be sorted or edited, and it is fixed to the left edge, so it stays in
            // view while the other columns scroll sideways.
            treeListColumn1.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;

            DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn2.Caption = "备注";
            treeListColumn2.FieldName = "Memo255";
            treeListColumn2.Name = "Memo255";
            treeListColumn2.Visible = true;
            treeListColumn2.Width = 200;
            treeListColumn2.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            treeListColumn2.VisibleIndex = 1;

            // With AutoWidth off, widths are kept as set rather than squeezed to the control. This
            // 1200-pixel t1 column therefore pushes the tree past its client area whenever the
            // control is narrower than the total width.
            DevExpress.XtraTreeList.Columns.TreeListColumn ColTextIsTip = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ColTextIsTip.Caption = "t1";
            ColTextIsTip.FieldName = "t1";
            ColTextIsTip.Name = "t1";
            ColTextIsTip.Visible = true;
            ColTextIsTip.Width = 1200;
            ColTextIsTip.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            ColTextIsTip.VisibleIndex = 2;

            // This column binds the same mString2 field that colDisplaySort uses as its sort key
            // in IniTreeListColumns.
            DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn3.Caption = "a232";
            treeListColumn3.FieldName = mString2;
            treeListColumn3.Name = mString2;
            treeListColumn3.Visible = false;
            treeListColumn3.MinWidth = 0;
            treeListColumn3.Width = 0;
            treeListColumn3.OptionsColumn.AllowSort = false;
            treeListColumn3.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            treeListColumn3.VisibleIndex = 3;
            // AddRange appends the columns in the listed order, which sets their AbsoluteIndex
            // values. The order on screen comes from each column's VisibleIndex instead.
            this.tlFolder.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            treeListColumn1,
            treeListColumn2,
            treeListColumn1_RID,
            treeListColumn3,
            ColTextIsTip});
            // These two integer columns are hidden again now that they belong to tlFolder, because
            // their non-negative VisibleIndex values would otherwise show them.
            treeListColumn1_RID.Visible = false;
            treeListColumn3.Visible = false;
        }
        /// <summary>
        /// Sets up the main tree layout for the given TreeExcelConfig and appends 36 new column
        /// objects without clearing existing ones. Captions and read-only rules are then taken from
        /// stored configuration through SetColumnAndCaption.
        /// </summary>
        public void IniTreeListColumns(TreeExcelConfig treeExcelConfig)
        {
            // The caller's config object itself is stored and changed below, and a null argument
            // fails as soon as its fonts are assigned.
            this.mTreeExcelConfig = treeExcelConfig;

            // The config fonts are rebuilt from only the name and size of the tree's current
            // header and row fonts, so styles such as bold are not carried over. Ini then runs
            // with these fonts in place, and the fonts the config holds afterwards are applied
            // back to the tree.
            mTreeExcelConfig.TreeHeadFont = new Font(this.tlFolder.Appearance.HeaderPanel.Font.Name, this.tlFolder.Appearance.HeaderPanel.Font.Size);
            mTreeExcelConfig.TreeRowFont = new Font(this.tlFolder.Appearance.Row.Font.Name, this.tlFolder.Appearance.Row.Font.Size);
            mTreeExcelConfig.Ini();
            tlFolder.Appearance.Row.Font = mTreeExcelConfig.TreeRowFont;
            tlFolder.Appearance.HeaderPanel.Font = mTreeExcelConfig.TreeHeadFont;
            // AutoWidth off keeps the fixed widths set below. For example, the 26 lettered columns
            // alone take 26 × 100 = 2600 pixels, plus 600 for Topic.
            this.tlFolder.OptionsSelection.MultiSelect = true;
            this.tlFolder.OptionsView.AutoWidth = false;
            // Both scrollbars stay shown, so space for them is reserved even when all rows and
            // columns fit.
            this.tlFolder.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            this.tlFolder.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;

            // colRID is hidden, zero-width and left out of the customization form, so users cannot
            // bring it back through the column chooser.
            DevExpress.XtraTreeList.Columns.TreeListColumn colRID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colRID.Name = "colRID";
            colRID.Caption = "ID";
            colRID.FieldName = "RID";
            colRID.Visible = false;
            colRID.MinWidth = 0;
            colRID.Width = 0;
            colRID.OptionsColumn.AllowSort = false;
            colRID.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            colRID.OptionsColumn.ShowInCustomizationForm = false;

            // colDisplaySort is the tree's ordering key: SortIndex 0, ascending by value on the
            // mString2 field, even though the column is hidden. For example, siblings holding 3, 1
            // and 2 display as 1, 2, 3. AllowSort false stops header clicks from replacing this
            // order.
            DevExpress.XtraTreeList.Columns.TreeListColumn colDisplaySort = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colDisplaySort.Name = "colDisplaySort";
            colDisplaySort.Caption = "显示顺序";
            colDisplaySort.FieldName = mString2;
            colDisplaySort.Visible = false;
            colDisplaySort.MinWidth = 0;
            colDisplaySort.Width = 1;
            colDisplaySort.SortIndex = 0;
            colDisplaySort.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            colDisplaySort.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            colDisplaySort.OptionsColumn.AllowSort = false;
            colDisplaySort.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            colDisplaySort.OptionsColumn.ShowInCustomizationForm = false;

            // Topic is 600 wide with a 60-pixel minimum, cannot be sorted or edited, and is pinned
            // left so it stays visible while the lettered columns scroll.
            DevExpress.XtraTreeList.Columns.TreeListColumn colTopic = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colTopic.Name = "colTopic";
            colTopic.Caption = "主题";
            colTopic.FieldName = "Topic";
            colTopic.Visible = true;
            colTopic.Width = 600;
            colTopic.MinWidth = 60;
            colTopic.OptionsColumn.AllowSort = false;
            colTopic.OptionsColumn.AllowEdit = false;
            colTopic.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colTopic.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;

            // This dictionary select for mDecsDocFileManager runs before the three lookup columns
            // below get their editors.
            LTAnalysisDAL.tTreeDictionariesSelect(mDecsDocFileManager);
            // DecisionStatus, DecisionStage and Judgement follow one pattern. Each has centered
            // header and cell text, an Object unbound type, an editor from a Get...lookUpEdit
            // helper, and starts hidden. SetColumnWidth can show one by giving it a non-negative
            // stored VisibleIndex.
            DevExpress.XtraTreeList.Columns.TreeListColumn colDecisionStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colDecisionStatus.AppearanceHeader.Options.UseTextOptions = true;
            colDecisionStatus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colDecisionStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colDecisionStatus.OptionsColumn.AllowSort = false;
            colDecisionStatus.Name = "colDecisionStatus";
            colDecisionStatus.Caption = "分类";
            colDecisionStatus.FieldName = "DecisionStatus";
            colDecisionStatus.Visible = false;
            colDecisionStatus.Width = 105;
            colDecisionStatus.MinWidth = 0;
            colDecisionStatus.ColumnEdit = GetFenLeilookUpEdit();
            colDecisionStatus.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;

            DevExpress.XtraTreeList.Columns.TreeListColumn colDecisionStage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colDecisionStage.AppearanceHeader.Options.UseTextOptions = true;
            colDecisionStage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colDecisionStage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colDecisionStage.OptionsColumn.AllowSort = false;
            colDecisionStage.Name = "colDecisionStage";
            colDecisionStage.Caption = "进度";
            colDecisionStage.FieldName = "DecisionStage";
            colDecisionStage.ColumnEdit = GetProcesslookUpEdit();
            colDecisionStage.Visible = false;
            colDecisionStage.Width = 63;
            colDecisionStage.MinWidth = 0;
            colDecisionStage.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;

            DevExpress.XtraTreeList.Columns.TreeListColumn colJudgement = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colJudgement.AppearanceHeader.Options.UseTextOptions = true;
            colJudgement.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colJudgement.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colJudgement.OptionsColumn.AllowSort = false;
            colJudgement.Name = "colJudgement";
            colJudgement.Caption = "颜色";
            colJudgement.FieldName = "Judgement";
            colJudgement.ColumnEdit = GetRowColorlookUpEdit();
            colJudgement.Visible = false;
            colJudgement.MinWidth = 0;
            colJudgement.Width = 77;
            colJudgement.OptionsColumn.AllowSort = false;
            colJudgement.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;

            // ColA through ColZ are 26 visible string columns, each 100 wide, differing only in
            // name, caption and field. Only A and B turn AllowSort off here, but the loop after
            // all columns are added turns sorting off for every column.
            DevExpress.XtraTreeList.Columns.TreeListColumn colColA = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColA.Name = "colColA";
            colColA.Caption = "A";
            colColA.FieldName = "ColA";
            colColA.Visible = true;
            colColA.Width = 100;
            colColA.MinWidth = 0;
            colColA.OptionsColumn.AllowSort = false;
            colColA.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColB = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColB.Name = "colColB";
            colColB.Caption = "B";
            colColB.FieldName = "ColB";
            colColB.Visible = true;
            colColB.Width = 100;
            colColB.MinWidth = 0;
            colColB.OptionsColumn.AllowSort = false;
            colColB.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColC = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColC.Name = "colColC";
            colColC.Caption = "C";
            colColC.FieldName = "ColC";
            colColC.Visible = true;
            colColC.Width = 100;
            colColC.MinWidth = 0;
            colColC.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColD = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColD.Name = "colColD";
            colColD.Caption = "D";
            colColD.FieldName = "ColD";
            colColD.Visible = true;
            colColD.Width = 100;
            colColD.MinWidth = 0;
            colColD.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColE.Name = "colColE";
            colColE.Caption = "E";
            colColE.FieldName = "ColE";
            colColE.Visible = true;
            colColE.Width = 100;
            colColE.MinWidth = 0;
            colColE.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColF = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColF.Name = "colColF";
            colColF.Caption = "F";
            colColF.FieldName = "ColF";
            colColF.Visible = true;
            colColF.Width = 100;
            colColF.MinWidth = 0;
            colColF.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColG = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColG.Name = "colColG";
            colColG.Caption = "G";
            colColG.FieldName = "ColG";
            colColG.Visible = true;
            colColG.Width = 100;
            colColG.MinWidth = 0;
            colColG.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColH.Name = "colColH";
            colColH.Caption = "H";
            colColH.FieldName = "ColH";
            colColH.Visible = true;
            colColH.Width = 100;
            colColH.MinWidth = 0;
            colColH.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColI = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColI.Name = "colColI";
            colColI.Caption = "I";
            colColI.FieldName = "ColI";
            colColI.Visible = true;
            colColI.Width = 100;
            colColI.MinWidth = 0;
            colColI.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColJ = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColJ.Name = "colColJ";
            colColJ.Caption = "J";
            colColJ.FieldName = "ColJ";
            colColJ.Visible = true;
            colColJ.Width = 100;
            colColJ.MinWidth = 0;
            colColJ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColK = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColK.Name = "colColK";
            colColK.Caption = "K";
            colColK.FieldName = "ColK";
            colColK.Visible = true;
            colColK.Width = 100;
            colColK.MinWidth = 0;
            colColK.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColL = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColL.Name = "colColL";
            colColL.Caption = "L";
            colColL.FieldName = "ColL";
            colColL.Visible = true;
            colColL.Width = 100;
            colColL.MinWidth = 0;
            colColL.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColM.Name = "colColM";
            colColM.Caption = "M";
            colColM.FieldName = "ColM";
            colColM.Visible = true;
            colColM.Width = 100;
            colColM.MinWidth = 0;
            colColM.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColN = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColN.Name = "colColN";
            colColN.Caption = "N";
            colColN.FieldName = "ColN";
            colColN.Visible = true;
            colColN.Width = 100;
            colColN.MinWidth = 0;
            colColN.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            
            DevExpress.XtraTreeList.Columns.TreeListColumn colColO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColO.Name = "colColO";
            colColO.Caption = "O";
            colColO.FieldName = "ColO";
            colColO.Visible = true;
            colColO.Width = 100;
            colColO.MinWidth = 0;
            colColO.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColP = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColP.Name = "colColP";
            colColP.Caption = "P";
            colColP.FieldName = "ColP";
            colColP.Visible = true;
            colColP.Width = 100;
            colColP.MinWidth = 0;
            colColP.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColQ = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColQ.Name = "colColQ";
            colColQ.Caption = "Q";
            colColQ.FieldName = "ColQ";
            colColQ.Visible = true;
            colColQ.Width = 100;
            colColQ.MinWidth = 0;
            colColQ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColR.Name = "colColR";
            colColR.Caption = "R";
            colColR.FieldName = "ColR";
            colColR.Visible = true;
            colColR.Width = 100;
            colColR.MinWidth = 0;
            colColR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColS.Name = "colColS";
            colColS.Caption = "S";
            colColS.FieldName = "ColS";
            colColS.Visible = true;
            colColS.Width = 100;
            colColS.MinWidth = 0;
            colColS.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColT.Name = "colColT";
            colColT.Caption = "T";
            colColT.FieldName = "ColT";
            colColT.Visible = true;
            colColT.Width = 100;
            colColT.MinWidth = 0;
            colColT.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColU = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColU.Name = "colColU";
            colColU.Caption = "U";
            colColU.FieldName = "ColU";
            colColU.Visible = true;
            colColU.Width = 100;
            colColU.MinWidth = 0;
            colColU.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColV = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColV.Name = "colColV";
            colColV.Caption = "V";
            colColV.FieldName = "ColV";
            colColV.Visible = true;
            colColV.Width = 100;
            colColV.MinWidth = 0;
            colColV.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColW = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColW.Name = "colColW";
            colColW.Caption = "W";
            colColW.FieldName = "ColW";
            colColW.Visible = true;
            colColW.Width = 100;
            colColW.MinWidth = 0;
            colColW.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColX = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColX.Name = "colColX";
            colColX.Caption = "X";
            colColX.FieldName = "ColX";
            colColX.Visible = true;
            colColX.Width = 100;
            colColX.MinWidth = 0;
            colColX.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColY.Name = "colColY";
            colColY.Caption = "Y";
            colColY.FieldName = "ColY";
            colColY.Visible = true;
            colColY.Width = 100;
            colColY.MinWidth = 0;
            colColY.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colColZ = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colColZ.Name = "colColZ";
            colColZ.Caption = "Z";
            colColZ.FieldName = "ColZ";
            colColZ.Visible = true;
            colColZ.Width = 100;
            colColZ.MinWidth = 0;
            colColZ.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;

            DevExpress.XtraTreeList.Columns.TreeListColumn colMemo255 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colMemo255.Name = "colMemo255";
            colMemo255.Caption = "备注";
            colMemo255.FieldName = "Memo255";
            colMemo255.Visible = true;
            colMemo255.Width = 100;
            colMemo255.MinWidth = 0;
            colMemo255.OptionsColumn.AllowSort = false;
            colMemo255.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            
            // CreateDate and ModifyDate are read-only with AllowEdit off and use a 24-hour
            // pattern, so a 2:05 PM time shows as 14:05:00. Because AllowEdit is false,
            // CalcAutoExplanAndOther never clears their ReadOnly flag.
            DevExpress.XtraTreeList.Columns.TreeListColumn colCreateDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colCreateDate.Name = "colCreateDate";
            colCreateDate.Caption = "创建时间";
            colCreateDate.FieldName = "CreateDate";
            colCreateDate.Visible = true;
            colCreateDate.Width = 120;
            colCreateDate.MinWidth = 0;
            colCreateDate.OptionsColumn.AllowEdit = false;
            colCreateDate.OptionsColumn.ReadOnly = true;
            colCreateDate.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
            colCreateDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
            colCreateDate.Format.FormatString = "yyyy-MM-dd HH:mm:ss";

            DevExpress.XtraTreeList.Columns.TreeListColumn colModifyDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colModifyDate.Name = "colModifyDate";
            colModifyDate.Caption = "修改时间";
            colModifyDate.FieldName = "ModifyDate";
            colModifyDate.Visible = true;
            colModifyDate.Width = 120;
            colModifyDate.MinWidth = 0;
            colModifyDate.OptionsColumn.AllowEdit = false;
            colModifyDate.OptionsColumn.ReadOnly = true;
            colModifyDate.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
            colModifyDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
            colModifyDate.Format.FormatString = "yyyy-MM-dd HH:mm:ss";

            // IsLockEdit is a hidden integer column, one pixel wide, left out of the customization
            // form.
            DevExpress.XtraTreeList.Columns.TreeListColumn colIsLockEdit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colIsLockEdit.Name = "colIsLockEdit";
            colIsLockEdit.Caption = "锁定";
            colIsLockEdit.FieldName = "IsLockEdit";
            colIsLockEdit.Visible = false;
            colIsLockEdit.Width = 1;
            colIsLockEdit.MinWidth = 0;
            colIsLockEdit.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            colIsLockEdit.OptionsColumn.ShowInCustomizationForm = false;

            // The order of the Add calls fixes absolute indexes. With an empty collection, colRID
            // is 0, colDisplaySort 1, colTopic 2, the lookups 3–5, ColA 6 through ColZ 31, then
            // Memo255 32, CreateDate 33, ModifyDate 34 and IsLockEdit 35.
            TreeListColumnCollection columns = tlFolder.Columns;
            columns.Add(colRID);
            columns.Add(colDisplaySort);
            columns.Add(colTopic);
            columns.Add(colDecisionStatus);
            columns.Add(colDecisionStage);
            columns.Add(colJudgement);
            // Visibility is set again now that the three lookup columns are in the collection, so
            // they stay out of view until configuration shows them.
            colDecisionStatus.Visible = false;
            colDecisionStage.Visible = false;
            colJudgement.Visible = false;
            columns.Add(colColA);
            // ColumnAAbsoluteIndex is read right after ColA is added. It is 6 when the collection
            // started empty and larger if columns, for example from IniTreeListColumns2, were
            // already present.
            ColumnAAbsoluteIndex = colColA.AbsoluteIndex;
            columns.Add(colColB);
            columns.Add(colColC);
            columns.Add(colColD);
            columns.Add(colColE);
            columns.Add(colColF);
            columns.Add(colColG);
            columns.Add(colColH);
            columns.Add(colColI);
            columns.Add(colColJ);
            columns.Add(colColK);
            columns.Add(colColL);
            columns.Add(colColM);
            columns.Add(colColN);
            columns.Add(colColO);
            columns.Add(colColP);
            columns.Add(colColQ);
            columns.Add(colColR);
            columns.Add(colColS);
            columns.Add(colColT);
            columns.Add(colColU);
            columns.Add(colColV);
            columns.Add(colColW);
            columns.Add(colColX);
            columns.Add(colColY);
            columns.Add(colColZ);
            columns.Add(colMemo255);
            columns.Add(colCreateDate);
            columns.Add(colModifyDate);
            columns.Add(colIsLockEdit);
            // mColumnsOriginalCaption is created only on the first call, sized to the column count
            // at that moment. Only that call records captions, so the array keeps the captions as
            // they were before SetColumnAndCaption renamed any column.
            bool bl_First = false;
            if (mColumnsOriginalCaption == null)
            {
                bl_First = true;
                mColumnsOriginalCaption = new string[columns.Count];
            }
            // Sorting by users is turned off on every column, including those added by earlier
            // calls.
            foreach (TreeListColumn col in columns)
            {
                col.OptionsColumn.AllowSort = false;

                int AbsoluteIndex = col.AbsoluteIndex;
                // Only visible columns get an entry in mColumnVisibleIndex, keyed by field name,
                // so hidden RID, sort-key and IsLockEdit columns are left out here. SetColumnWidth
                // later overwrites entries with stored indexes.
                if (col.Visible)
                {
                    mColumnVisibleIndex.Add(col.FieldName, col.VisibleIndex);
                    // An AbsoluteIndex above 5 skips the id, sort-key, Topic and three lookup
                    // columns when the collection started empty. Headers from ColA onward are
                    // centered, and Topic keeps its default alignment.
                    if (AbsoluteIndex > 5)
                    {
                        col.AppearanceHeader.Options.UseTextOptions = true;
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    }
                }
                // Each caption is stored at the column's AbsoluteIndex, which matches the array
                // slot only because the array was sized to the count on this same pass.
                if (bl_First)
                {
                    mColumnsOriginalCaption[AbsoluteIndex] = col.Caption;
                }
            }
            // Stored captions and special-column field names are applied last, after every column
            // exists, because they look columns up by field name and caption.
            SetColumnAndCaption();
        }
        /// <summary>
        /// Applies the per-root layout rows from tTreeColumnConfigSelect for mDecsDocFileManager
        /// and mTreeExcelRootID. In each row, the first three fields give the column's field name,
        /// visible index and width, and AlignType picks the cell alignment.
        /// </summary>
        private void SetColumnWidth()
        {
            // mIsSettingColumnWidth is raised only for the duration of this method and reset in
            // finally, so it ends false even when a row throws.
            mIsSettingColumnWidth = true;
            try
            {
                TreeListColumnCollection columns = this.tlFolder.Columns;
                DataTable dt = LTAnalysisDAL.tTreeColumnConfigSelect(mDecsDocFileManager, mTreeExcelRootID);
                string ColumnName;
                int VisibleIndex = 0;
                int Width;
                Byte AlignType;
                TreeListColumn colA;
                foreach (DataRow dr in dt.Rows)
                {
                    ColumnName = dr[0].ToString();
                    // The mString2 sort-key column is never repositioned or resized from
                    // configuration. Giving it a VisibleIndex would also show it.
                    if (ColumnName == mString2)
                    { continue; }
                    // ColumnByFieldName returns null for a field name that no column has, and such
                    // rows are skipped without error.
                    colA = columns.ColumnByFieldName(ColumnName);
                    if (colA == null)
                    {
                        continue;
                    }
                    // A stored index of 0 or more also shows a hidden column, and -1 hides a
                    // visible one. mColumnVisibleIndex is set to the stored value in either case.
                    VisibleIndex = Convert.ToInt32(dr[1]);
                    colA.VisibleIndex = VisibleIndex;
                    mColumnVisibleIndex[ColumnName] = VisibleIndex;
                    Width = Convert.ToInt32(dr[2]);
                    // Convert.ToInt32 and Convert.ToByte throw on DBNull, and ToByte also throws
                    // on values above 255. Such a row ends the whole loop, and rows already
                    // applied stay applied.
                    AlignType = Convert.ToByte(dr["AlignType"]);
                    colA.Width = Width;
                    // AlignType 1 gives Near and any other value gives Far, so 0 and 2 both align
                    // to the far side.
                    colA.AppearanceCell.TextOptions.HAlignment = AlignType == 1 ? DevExpress.Utils.HorzAlignment.Near : DevExpress.Utils.HorzAlignment.Far;
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, and the method returns normally with a partly applied
                // layout.
                Logger.WriteAppErrorLog(ex);
            }
            finally { mIsSettingColumnWidth = false; }
        }
        /// <summary>
        /// Reads the same configuration rows as SetColumnWidth but applies captions and URL
        /// parameters instead of positions. A non-blank stored caption replaces the column's
        /// caption. A blank one keeps the current caption, except that ColW, ColX, ColY and ColZ
        /// are given default captions.
        /// </summary>
        private void SetColumnAndCaption()
        {
            mIsSettingColumnWidth = true;
            try
            {
                TreeListColumnCollection columns = tlFolder.Columns;
                DataTable dt = LTAnalysisDAL.tTreeColumnConfigSelect(mDecsDocFileManager, mTreeExcelRootID);
                string ColumnName, Caption, urlStr;
                TreeListColumn colA;
                foreach (DataRow dr in dt.Rows)
                {
                    ColumnName = dr[0].ToString();
                    if (ColumnName == mString2)
                    { continue; }
                    colA = columns.ColumnByFieldName(ColumnName);
                    if (colA != null)
                    {
                        // DBNull turns into "" through ToString, and Trim makes whitespace-only
                        // captions blank too, so "  " falls to the default-caption branch.
                        Caption = dr["ColumnCaption"].ToString().Trim();
                        if (Caption != "")
                        {
                            colA.Caption = Caption;
                        }
                        else
                        {
                            // Each default caption is first written to storage through
                            // tTreeColumnConfigUpdateCaption. Only when that reports more than
                            // zero affected rows is the caption shown and, for ColW and ColX, a
                            // cell control added. The stored caption is then non-blank, so later
                            // loads take the branch above and add no second control. Failures here
                            // are logged and the loop moves on.
                            try
                            {
                                if (ColumnName == "ColW")
                                {
                                    if (LTAnalysisDAL.tTreeColumnConfigUpdateCaption(mDecsDocFileManager, "检查框方式", ColumnName, mTreeExcelRootID) > 0)
                                    {
                                        colA.Caption = "检查框方式";
                                        // ColumnIndex 28 equals ColW's absolute index when the
                                        // collection started empty, since ColA sits at 6 and W is
                                        // 22 letters later. The control's BaseControlType copies
                                        // its ControlType of 104, and D1 ties it to
                                        // mTreeExcelRootID.
                                        CellControlEntity checkListControl = new CellControlEntity();
                                        checkListControl.ColumnIndex = 28;
                                        checkListControl.NodeRID = 0;
                                        checkListControl.NodeType = 0;
                                        checkListControl.ShowType = 1;
                                        checkListControl.ControlType = 104;
                                        checkListControl.BaseControlType = checkListControl.ControlType;
                                        checkListControl.ItemContent = ";子行多选;子行单选";
                                        checkListControl.ControlName = "下拉框";
                                        checkListControl.Memo255 = "";
                                        checkListControl.Column1Name = "";
                                        checkListControl.Column1Value = "";
                                        checkListControl.Column2Name = "";
                                        checkListControl.Column2Value = "";
                                        checkListControl.D1 = mTreeExcelRootID;
                                        checkListControl.S1 = "";
                                        LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, checkListControl);
                                    }
                                }
                                if (ColumnName == "ColX")
                                {
                                    if (LTAnalysisDAL.tTreeColumnConfigUpdateCaption(mDecsDocFileManager, "自动展开", ColumnName, mTreeExcelRootID) > 0)
                                    {
                                        colA.Caption = "自动展开";
                                        // This is the ColX counterpart, with ControlType 101,
                                        // ColumnIndex 29 (one past ColW's), and an empty
                                        // ItemContent.
                                        CellControlEntity autoExplanControl = new CellControlEntity();
                                        autoExplanControl.ColumnIndex = 29;
                                        autoExplanControl.NodeRID = 0;
                                        autoExplanControl.NodeType = 0;
                                        autoExplanControl.ShowType = 1;
                                        autoExplanControl.ControlType = 101;
                                        autoExplanControl.BaseControlType = autoExplanControl.ControlType;
                                        autoExplanControl.ItemContent = "";
                                        autoExplanControl.ControlName = "单个勾选框";
                                        autoExplanControl.Memo255 = "";
                                        autoExplanControl.Column1Name = "";
                                        autoExplanControl.Column1Value = "";
                                        autoExplanControl.Column2Name = "";
                                        autoExplanControl.Column2Value = "";
                                        autoExplanControl.D1 = mTreeExcelRootID;
                                        autoExplanControl.S1 = "";
                                        LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, autoExplanControl);
                                    }
                                }
                                // ColY and ColZ get captions only, with no cell control.
                                // CalcAutoExplanAndOther makes the columns carrying these two
                                // captions read-only.
                                if (ColumnName == "ColY")
                                {
                                    if (LTAnalysisDAL.tTreeColumnConfigUpdateCaption(mDecsDocFileManager, "有Excel", ColumnName, mTreeExcelRootID) > 0)
                                    {
                                        colA.Caption = "有Excel";
                                    }
                                }
                                if (ColumnName == "ColZ")
                                {
                                    if (LTAnalysisDAL.tTreeColumnConfigUpdateCaption(mDecsDocFileManager, "有备注", ColumnName, mTreeExcelRootID) > 0)
                                    {
                                        colA.Caption = "有备注";
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteAppErrorLog(ex);
                            }
                        }
                    }
                    // This runs for every row except the mString2 one, including rows whose field
                    // name matched no column and rows whose caption update failed. A DBNull S1
                    // arrives as "".
                    urlStr = dr["S1"].ToString();
                    AddURLParameterManager(ColumnName, urlStr);
                }
                // This runs only after all captions are settled, because it finds special columns
                // by caption. An exception in the row loop skips it, leaving the previous field
                // names in place.
                CalcAutoExplanAndOther();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally { mIsSettingColumnWidth = false; }
        }
        /// <summary>
        /// Maps special captions to field names by scanning every column. The captions are the
        /// ColW–ColZ defaults plus ExcelSQL, and a stored caption can put any of them on any
        /// column. A field name stays "" when no column carries its caption, and if several do, the
        /// last one in collection order wins.
        /// </summary>
        private void CalcAutoExplanAndOther()
        {
            try
            {
                string ColA = "";
                string ColOther = "";
                string CoLY = "";
                string CoLSQL = "";
                string CoLW = "";
                foreach (TreeListColumn col in tlFolder.Columns)
                {
                    if (col.Caption == "检查框方式")
                    {
                        CoLW = col.FieldName;
                    }
                    if (col.Caption == "自动展开")
                    {
                        ColA = col.FieldName;
                    }
                    if (col.Caption == "ExcelSQL")
                    {
                        CoLSQL = col.FieldName;
                    }
                    // The columns captioned with ColZ's and ColY's defaults are forced read-only.
                    // Any other column that is ReadOnly but still AllowEdit is made writable
                    // again, which undoes a forced read-only after a caption moves to another
                    // column.
                    if (col.Caption == "有备注")
                    {
                        ColOther = col.FieldName;
                        col.OptionsColumn.ReadOnly = true;
                    }
                    else if (col.OptionsColumn.ReadOnly && col.OptionsColumn.AllowEdit && col.Caption != "有Excel")
                    {
                        col.OptionsColumn.ReadOnly = false;
                    }
                    // For the ColY caption, the first else-if fails on its caption test, and this
                    // if then sets ReadOnly, so the two pairs never undo each other. The ColZ
                    // caption works the same way in mirror.
                    if (col.Caption == "有Excel")
                    {
                        CoLY = col.FieldName;
                        col.OptionsColumn.ReadOnly = true;
                    }
                    else if (col.OptionsColumn.ReadOnly && col.OptionsColumn.AllowEdit && col.Caption != "有备注")
                    {
                        col.OptionsColumn.ReadOnly = false;
                    }
                }
                // All five fields are assigned even when empty, so a caption removed since the
                // last run clears its field name. An exception mid-scan skips every assignment.
                mAutoExplanFieldName = ColA;
                mIsHaveMemoFieldName = ColOther;
                mIsHaveExcelFieldName = CoLY;
                mCheckListFieldName = CoLW;
                mIsHaveSQLFieldName = CoLSQL;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

    }
}
