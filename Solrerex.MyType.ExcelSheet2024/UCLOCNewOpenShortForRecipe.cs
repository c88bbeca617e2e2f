/*
 * Shows and edits the form-control rows of one worksheet. Each row ties a cell range to an input
 * control type, option data, a text-or-index flag, position corrections and a memo. IniPower sets
 * up the grid, builds its columns and lookup editors, then loads the rows through LTAnalysisDAL; a
 * sheet with no rows is seeded first. When the focused row or column changes, EditCellArea runs.
 * Depending on the focused column and the row's control type, it opens a picker dialog or scrolls
 * the spreadsheet. ValidateRow writes each edited row back and raises OnRowChanged. Two lookup
 * dictionaries are also cached from the dictionary sheet and the ChatGPT role sheet of the shared
 * spreadsheetControl1. When UCTreeExcel2024.mUserType is 0 or less, rows above a ControlNo limit
 * get an upgrade prompt instead of being edited.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class UCLOCNewOpenShortForRecipe : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// False while IniPower is running and true after it ends, even when it fails. EditCellArea
        /// ignores focus changes until this is true.
        /// </summary>
        private bool mIsLoaded;
        /// <summary>
        /// These internal references are never assigned in this class, yet spreadsheetControl1,
        /// NameManager1, DecsDocFileManager1 and UCTreeExcel1 are used without null checks. They
        /// must be set before IniPower or any focus change.
        /// </summary>
        internal UCTreeExcel2024 UCTreeExcel1;
        /// <summary>
        /// Gates GoToLocaiotn: while this is false, focusing a row never scrolls the spreadsheet.
        /// </summary>
        internal bool IsShowUCLOCNewOpenShortForRecipe;
        internal SpreadsheetControl spreadsheetControl1;
        internal NameManager NameManager1;
        /// <summary>
        /// Set just before the code moves the focused column itself. The FocusedColumnChanged event
        /// that follows then passes through EditCellArea without reopening a dialog. The finally
        /// block of EditCellArea clears it again.
        /// </summary>
        private bool mIsSettingFocusedColumn;
        /// <summary>
        /// Stored by IniPower. mWorksheetID goes into every saved entity, and mtRowExcelRID is used
        /// when empty sheets are seeded.
        /// </summary>
        private int mWorksheetID;
        private int mtRowExcelRID;
        /// <summary>
        /// Passed to every LTAnalysisDAL call and to the dialogs, which all work on the same
        /// document store.
        /// </summary>
        internal DecsDocFileManager DecsDocFileManager1;
        /// <summary>
        /// The four repository editors are created in the IniComboxData_* methods each time the
        /// columns are rebuilt.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riControlType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riXCorrection;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riYCorrection;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riSEQList;
        /// <summary>
        /// Starts true so that binding the first data source cannot open dialogs. ShowDataData
        /// clears it in its finally block and nothing sets it back, so later reloads rely on
        /// mIsLoaded alone.
        /// </summary>
        private bool mIsLoading = true;
        /// <summary>
        /// The ControlNo limit used only by ValidateRow; the focus-driven paths compare against 15
        /// instead.
        /// </summary>
        private int MaxEditNo = 8;

        /// <summary>
        /// 初始化UCLOCNewOpenShortForRecipe类的新实例
        /// </summary>
        public UCLOCNewOpenShortForRecipe()
        {
            // The handlers are attached after InitializeComponent because gridView2 is created
            // there.
            InitializeComponent();
            this.gridView2.FocusedRowChanged += GridView2_FocusedRowChanged;
            this.gridView2.FocusedColumnChanged += GridView2_FocusedColumnChanged;
        }

        // 字典变量
        private Dictionary<string, Tuple<int, List<string>>> mDictionays = new Dictionary<string, Tuple<int, List<string>>>();
        /// <summary>
        /// Maps a role name from column B of the role sheet to the role text in column C.
        /// UpdateDictionayWorksheet_ChatGPTRoles fills it.
        /// </summary>
        private Dictionary<string, string> mDictionays_ChatGPTRoles = new Dictionary<string, string>();

        /// <summary>
        /// Receives the whole bound table rather than the single row. ValidateRow passes null for
        /// rows above the limit.
        /// </summary>
        internal event Action<DataTable> OnRowChanged;

        /// <summary>
        /// Raised only after the cell-range picker closes without being cancelled.
        /// </summary>
        internal event Action OnCellAreaChanged;

        // 更新字典表的工作表
        internal void UpdateDictionayWorksheet()
        {
            // Header row 0 is read from column index 1 upward, and each non-blank header becomes a
            // key. The non-blank cells below it become that key's list. Any exception is logged,
            // so the dictionary can end up partly filled.
            try
            {
                var dic = this.mDictionays;
                // Clearing first means a later missing or emptied sheet leaves no stale entries
                // behind.
                if (dic.Count > 0) { dic.Clear(); }
                if (this.spreadsheetControl1.Document.Worksheets.Contains("字典表"))
                {
                    var ws = this.spreadsheetControl1.Document.Worksheets["字典表"];
                    if (ws != null)
                    {
                        string tValue;
                        int blankCol = 0;
                        var list = new List<Tuple<int, string>>();
                        // Column 0 is never read. The scan stops once more than 10 headers in a
                        // row are empty: with headers in columns 1 and 2 only, it breaks at column
                        // 13. Headers after such a gap are lost.
                        for (int i = 1; i < 1000; i++)
                        {
                            tValue = SpreadSheetHelper.GetCellTextValue(ws.Cells[0, i]);
                            // All spaces are removed, so the header "Size A" becomes the key
                            // "SizeA", and a header made only of spaces counts as empty.
                            tValue = tValue.Replace(" ", "");
                            if (tValue != "")
                            {
                                // The column index is kept with the key, so callers of
                                // GetDictionayWorksheetItem know where the list sits.
                                var tuple = new Tuple<int, string>(i, tValue);
                                list.Add(tuple);
                                blankCol = 0;
                            }
                            else
                            {
                                blankCol++;
                                if (blankCol > 10) { break; }
                            }
                        }
                        if (list.Count > 0)
                        {
                            int tCol;
                            string tKey;
                            foreach (var tuple in list)
                            {
                                tCol = tuple.Item1;
                                tKey = tuple.Item2;
                                // When headers repeat, the first column with that name wins and
                                // later ones are skipped entirely.
                                if (!dic.ContainsKey(tKey))
                                {
                                    var list1 = new List<string>();
                                    var tuple1 = new Tuple<int, List<string>>(tCol, list1);
                                    dic.Add(tKey, tuple1);
                                    // Values below the header are read from row 1 downward and
                                    // keep their spaces, unlike the header. Empty cells are
                                    // skipped, so the list holds only filled values, in row order.
                                    for (int row = 1; row < 1000; row++)
                                    {
                                        tValue = SpreadSheetHelper.GetCellTextValue(ws.Cells[row, tCol]);
                                        if (tValue != "")
                                        {
                                            list1.Add(tValue);
                                            blankCol = 0;
                                        }
                                        else
                                        {
                                            blankCol++;
                                            if (blankCol > 10) { break; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }

        // 更新ChatGPT角色字典表
        internal void UpdateDictionayWorksheet_ChatGPTRoles()
        {
            // Names are read from column index 1 and roles from column index 2, on rows 1 to 999.
            // The scan stops after more than 10 empty names in a row.
            try
            {
                var dic = this.mDictionays_ChatGPTRoles;
                if (dic.Count > 0) { dic.Clear(); }
                if (this.spreadsheetControl1.Document.Worksheets.Contains("ChatGPT角色"))
                {
                    var ws = this.spreadsheetControl1.Document.Worksheets["ChatGPT角色"];
                    if (ws != null)
                    {
                        string tName;
                        string tRole;
                        int blankRow = 0;
                        for (int i = 1; i < 1000; i++)
                        {
                            tName = SpreadSheetHelper.GetCellTextValue(ws.Cells[i, 1]);
                            if (tName != "")
                            {
                                // The role of the first occurrence of a name is kept. A name that
                                // appears again is skipped, and its role cell is not read.
                                if (!dic.ContainsKey(tName))
                                {
                                    tRole = SpreadSheetHelper.GetCellTextValue(ws.Cells[i, 2]);
                                    dic.Add(tName, tRole);
                                }
                                // Resetting on every filled name makes only consecutive gaps count
                                // toward the stop limit.
                                blankRow = 0;
                            }
                            else
                            {
                                blankRow++;
                                if (blankRow > 10) { break; }
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 获取所有字典信息
        internal Dictionary<string, Tuple<int, List<string>>> GetDictionays()
        {
            // Returns the live field, not a copy. A later UpdateDictionayWorksheet clears and
            // refills the same object that callers already hold.
            return mDictionays;
        }

        // 获取特定字典项
        internal Tuple<int, List<string>> GetDictionayWorksheetItem(string DictionayName)
        {
            Tuple<int, List<string>> tuple = null;
            // Returns null when no header matches. The lookup name must match the header with its
            // spaces removed.
            this.mDictionays.TryGetValue(DictionayName, out tuple);
            return tuple;
        }

        // 获取ChatGPT角色字典
        internal Dictionary<string, string> GetChatGPTRolesDictionay()
        {
            // Also the live instance, refilled in place by UpdateDictionayWorksheet_ChatGPTRoles.
            return this.mDictionays_ChatGPTRoles;
        }

        // 处理控件类型编辑改变事件
        private void RiControlType_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Wraps the editor's current EditValue only to read it back as NewValue. A null
                // value makes ToString throw, and the catch below logs it.
                var v = new DevExpress.XtraEditors.Controls.ChangingEventArgs(null, ((DevExpress.XtraEditors.BaseEdit)sender).EditValue);
                var tControlType = 0;
                // Text that does not parse leaves tControlType at 0.
                int.TryParse(v.NewValue.ToString(), out tControlType);
                // For types that carry option data, focus jumps to ItemData. The
                // FocusedColumnChanged event then reaches EditCellArea, which opens that type's
                // editor at once.
                if (this.GetIsNeedChangeFocusedColumn(tControlType))
                {
                    this.gridView2.FocusedColumn = this.gridView2.Columns["ItemData"];
                }
                // Type 0 is the blank lookup entry, meaning no control. Listeners get the table
                // straight away, because ValidateRow raises OnRowChanged only for rows that have a
                // type.
                if (Convert.ToInt32(v.NewValue) == 0)
                {
                    // A negative handle, such as the auto-filter row, has no data row, so nothing
                    // is raised.
                    int row = this.gridView2.FocusedRowHandle;
                    if (row >= 0)
                    {
                        DataRow dr = this.gridView2.GetDataRow(row);
                        if (this.OnRowChanged != null)
                        {
                            OnRowChanged(dr.Table);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 是否需要改变焦点列
        internal bool GetIsNeedChangeFocusedColumn(int controlType)
        {
            // Starts as true, so any type not listed moves focus to ItemData. That covers 0, 2, 3,
            // 10, 15, 22, 23, 30 to 33, 42 and 43.
            bool isNeed = true;
            switch (controlType)
            {
                // For these types the ItemData branch of EditCellArea returns at once, so moving
                // focus there would do nothing.
                case 1:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 11:
                case 12:
                    isNeed = false;
                    break;
                // The static counter is shared by every instance for the life of the process. Only
                // the first two selections of type 13 show the two prompts and keep focus in
                // place; from the third on, focus moves to ItemData, where type 13 simply returns.
                case 13:
                    if (UCLOCNewOpenShortForRecipe.ShowUCHideRowColumnCount < 2)
                    {
                        isNeed = false;
                        UCLOCNewOpenShortForRecipe.ShowUCHideRowColumnCount++;
                        // The prompts say that a formula in the control's cell controls hiding: 1
                        // hides the row, 2 the column, 3 both, and any other value shows both.
                        DialogForm.ShowPrompt("可以通过公式改变组件所在单元格的值：\r\n1=隐藏所在的行\r\n2-隐藏所在的列\r\n3-隐藏所在的行列\r\n其它值则行列均显示。", this);
                        DialogForm.ShowPrompt("要修改组件所在单元格的公式，\r\n可以通过点左上角“隐藏表单组件”隐藏组件，\r\n同时也会恢复显示对应的行列", this);
                    }
                    break;
                // Type 14 keeps isNeed true, so focus moves to ItemData, where its condition
                // editor opens.
                case 14:
                    break;
            }
            return isNeed;
        }

        // 处理焦点列改变事件
        private void GridView2_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            try
            {
                // Any exception from the dialogs or scrolling is logged here, so the grid's focus
                // change itself still completes.
                EditCellArea();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 处理焦点行改变事件
        private void GridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                EditCellArea();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 编辑单元格区域
        private void EditCellArea()
        {
            // All three guards must pass. The change must not come from the code moving the focus
            // itself, the data must not be loading, and IniPower must have finished.
            if (!this.mIsSettingFocusedColumn && !this.mIsLoading && this.mIsLoaded)
            {
                int iRow = this.gridView2.FocusedRowHandle;
                // Negative handles belong to the auto-filter row that IniGrid turns on, or to
                // other rows with no data behind them.
                if (iRow < 0) { return; }
                var dt = (DataTable)this.gcPower.DataSource;
                DataRow dr = this.gridView2.GetDataRow(iRow);
                // The column's field name, not its caption, picks the branch in the overload
                // below.
                this.EditCellArea(dr, this.gridView2.FocusedColumn.FieldName);
            }
        }

        // 编辑单元格区域
        internal void EditCellArea(DataRow dr, string FocusedColumnFieldName)
        {
            // Created before the try block so that the finally block can close it on every exit,
            // including the early returns for the ControlNo limit.
            var dlg = new ShowDialogManager(this);
            try
            {
                DataRow newDr;

                // CellArea opens the range picker and ItemData opens a type-specific editor.
                // ControlNo always scrolls to the range; any other column scrolls only for rows
                // whose type is 0.
                switch (FocusedColumnFieldName)
                {
                    case "CellArea":
                        if (dr != null)
                        {
                            int tUserType = UCTreeExcel2024.mUserType;
                            int icontrolNo0 = Convert.ToInt32(dr["ControlNo"]);
                            // With mUserType 0 and ControlNo 16, the upgrade question appears and
                            // the method returns without opening anything. Answering yes also
                            // calls ProcessStart("register"). ControlNo 15 passes.
                            if (tUserType <= 0 && icontrolNo0 > 15)
                            {
                                if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                                {
                                    UCTreeExcel2024.ProcessStart("register");
                                }
                                return;
                            }
                            var frm = new frmGetSelecton();
                            frm.NameManager1 = this.NameManager1;
                            // The picker starts from the spreadsheet's current selection converted
                            // by GetBasicReference, together with the active sheet's name.
                            frm.ExcelSelectonRange = NameManager.GetBasicReference(this.spreadsheetControl1.Selection);
                            frm.WorksheetName = this.spreadsheetControl1.ActiveWorksheet.Name;
                            frm.CurrentDataRow = dr;
                            if (tUserType <= 0 && icontrolNo0 > 15)
                            {
                                frm.CurrentDataRow = null;
                            }
                            dlg.ShowDialog(frm);
                            // frm.ShowDialog blocks until the picker closes. dlg is closed right
                            // after, and again in finally.
                            frm.ShowDialog();
                            dlg.Close();
                            // mIsCancle is false only when the user confirmed. Errors in
                            // OnCellAreaChanged handlers are logged, so the cleanup below still
                            // runs.
                            if (!frm.mIsCancle)
                            {
                                try
                                {
                                    if (this.OnCellAreaChanged != null)
                                    {
                                        var isDo = true;
                                        if (tUserType <= 0 && icontrolNo0 > 15) { isDo = false; }
                                        if (isDo)
                                        {
                                            this.OnCellAreaChanged();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.WriteAppErrorLog(ex);
                                }
                            }
                            frm.NameManager1 = null;
                            frm.Close();
                            // After a modal dialog, this brings the hosting form back to the
                            // front.
                            this.ShowCurrentForm();
                            // The flag must be set before the assignment below. That assignment
                            // raises FocusedColumnChanged at once, and the guard in EditCellArea
                            // then skips it. Leaving CellArea also means a later click on CellArea
                            // fires the picker again.
                            this.mIsSettingFocusedColumn = true;
                            this.gridView2.FocusedColumn = this.gridView2.Columns["ControlType"];
                        }
                        break;
                    case "ItemData":
                        if (dr != null)
                        {
                            // ControlType is turned into text and then parsed. Text that does not
                            // parse throws out of this method, and the grid event handlers log it.
                            int icontrolType = Convert.ToInt32(dr["ControlType"].ToString());
                            switch (icontrolType)
                            {
                                // These types, plus 31, have nothing to edit under ItemData, so
                                // nothing happens and focus stays put.
                                case 1:
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                case 9:
                                case 11:
                                case 12:
                                case 31:
                                    return;
                                // Type 13 is driven by a formula in the control's cell, so there
                                // is nothing to open here either.
                                case 13:
                                    return;
                                // Type 14 sends the row's RID, the row itself, its ItemData and
                                // the active sheet name to UCHideCell.SetCondictionCell.
                                case 14:
                                    if (dr != null)
                                    {
                                        int tUserType = UCTreeExcel2024.mUserType;
                                        int tControlNo = Convert.ToInt32(dr["ControlNo"]);
                                        string tItemData = dr["ItemData"].ToString();
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                                            {
                                                UCTreeExcel2024.ProcessStart("register");
                                            }
                                            return;
                                        }

                                        int tRID = Convert.ToInt32(dr["RID"]);
                                        var tSheetName = this.spreadsheetControl1.ActiveWorksheet.Name;
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            tSheetName = "";
                                        }
                                        UCHideCell.SetCondictionCell(this.spreadsheetControl1, this.NameManager1, tSheetName, tRID, dr, this.DecsDocFileManager1, tItemData, this.UCTreeExcel1);
                                    }
                                    break;
                                // Type 15 follows the same pattern as 14 but calls
                                // UCCondictionColor.SetCondictionCell.
                                case 15:
                                    if (dr != null)
                                    {
                                        int tUserType = UCTreeExcel2024.mUserType;
                                        int tControlNo = Convert.ToInt32(dr["ControlNo"]);
                                        string tItemData = dr["ItemData"].ToString();
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                                            {
                                                UCTreeExcel2024.ProcessStart("register");
                                            }
                                            return;
                                        }

                                        int tRID = Convert.ToInt32(dr["RID"]);
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            tRID = 0;
                                        }
                                        var tSheetName = this.spreadsheetControl1.ActiveWorksheet.Name;
                                        UCCondictionColor.SetCondictionCell(this.spreadsheetControl1, this.NameManager1, tSheetName, tRID, dr, this.DecsDocFileManager1, tItemData, this.UCTreeExcel1);
                                    }
                                    break;
                                // These are the dictionary-list types from GetControlType.
                                // frmDictionaryName.SelectDictionaryName lets the user pick a
                                // dictionary for the row.
                                case 30:
                                case 32:
                                case 33:
                                case 42:
                                case 43:
                                    if (dr != null)
                                    {
                                        int tUserType = UCTreeExcel2024.mUserType;
                                        int tControlNo = Convert.ToInt32(dr["ControlNo"]);
                                        string tItemData = dr["ItemData"].ToString();
                                        newDr = dr;
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                                            {
                                                UCTreeExcel2024.ProcessStart("register");
                                            }
                                            return;
                                        }

                                        int tRID = Convert.ToInt32(dr["RID"]);
                                        if (tUserType <= 0 && tControlNo > 15)
                                        {
                                            newDr = null;
                                            tRID = 0;
                                        }
                                        frmDictionaryName.SelectDictionaryName(this.spreadsheetControl1, this.NameManager1, tRID, newDr, this.DecsDocFileManager1, tItemData, this.UCTreeExcel1);
                                    }
                                    break;
                                default:
                                    // Rows whose type is 0 or less only scroll to their range.
                                    // Positive types not handled above are 2, 3, 10, 22 and 23,
                                    // the typed-option variants; they open frmItemData.
                                    if (icontrolType <= 0)
                                    {
                                        int icontrolNo = Convert.ToInt32(dr["ControlNo"]);
                                        var cellArea = dr["CellArea"].ToString();
                                        this.GoToLocaiotn(icontrolNo, cellArea);
                                        return;
                                    }
                                    else
                                    {
                                        int tUserType = UCTreeExcel2024.mUserType;
                                        int icontrolNo2 = Convert.ToInt32(dr["ControlNo"]);
                                        if (tUserType <= 0 && icontrolNo2 > 15)
                                        {
                                            if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                                            {
                                                UCTreeExcel2024.ProcessStart("register");
                                            }
                                            return;
                                        }
                                        // The item editor gets the current selection, the sheet
                                        // name, the row and the document store. Its result is
                                        // reported through OnRowChanged only when it was not
                                        // cancelled.
                                        var dialog = new frmItemData();
                                        dialog.ExcelSelectonRange = NameManager.GetBasicReference(this.spreadsheetControl1.Selection);
                                        dialog.WorksheetName = this.spreadsheetControl1.ActiveWorksheet.Name;
                                        dialog.CurrentDataRow = dr;
                                        dialog.DecsDocFileManager1 = this.DecsDocFileManager1;
                                        dlg.ShowDialog(dialog);
                                        dialog.ShowDialog();
                                        dlg.Close();
                                        if (!dialog.mIsCancle)
                                        {
                                            try
                                            {
                                                if (this.OnRowChanged != null)
                                                {
                                                    OnRowChanged(dr.Table);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.WriteAppErrorLog(ex);
                                            }
                                        }
                                        dialog.Close();
                                        this.ShowCurrentForm();
                                        // This is the same re-entry guard as in the CellArea
                                        // branch, before focus returns to ControlType.
                                        this.mIsSettingFocusedColumn = true;
                                        this.gridView2.FocusedColumn = this.gridView2.Columns["ControlType"];
                                    }
                                    break;
                            }
                        }
                        break;
                    case "ControlNo":
                        if (dr != null)
                        {
                            // Despite its name, icontrolType holds the row's ControlNo here, and
                            // GoToLocaiotn uses it for the limit check.
                            int icontrolType = Convert.ToInt32(dr["ControlNo"]);
                            string cellArea2 = dr["CellArea"].ToString();
                            this.GoToLocaiotn(icontrolType, cellArea2);
                            return;
                        }
                        break;
                    // Covers ControlType, IsUseText, XCorrection, YCorrection and Memo255. Only
                    // rows of type 0 scroll and notify listeners.
                    default:
                        if (dr != null)
                        {
                            if (Convert.ToInt32(dr["ControlType"].ToString()) == 0)
                            {
                                int icontrolNo3 = Convert.ToInt32(dr["ControlNo"]);
                                string cellArea3 = dr["CellArea"].ToString();
                                this.GoToLocaiotn(icontrolNo3, cellArea3);
                                if (this.OnRowChanged != null)
                                {
                                    OnRowChanged(dr.Table);
                                }
                            }
                        }
                        break;
                }
            }
            finally
            {
                // The flag is cleared after the focus-change event raised by the column assignment
                // has already run, so the next focus change by the user is handled again.
                dlg.Close();
                if (this.mIsSettingFocusedColumn)
                {
                    this.mIsSettingFocusedColumn = false;
                }
            }
        }

        // 跳转到指定位置
        private void GoToLocaiotn(int ControlNo, string CellArea)
        {
            // Does nothing while scrolling is turned off or when the row has no range.
            if (this.IsShowUCLOCNewOpenShortForRecipe && CellArea != "")
            {
                int tUserType = UCTreeExcel2024.mUserType;
                if (tUserType <= 0 && ControlNo > 15)
                {
                    if (DialogForm.Confirm("编辑序号大于15的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                    {
                        UCTreeExcel2024.ProcessStart("register");
                    }
                    return;
                }
                try
                {
                    // A null VisibleRange means there is no visible area to scroll within.
                    if (this.spreadsheetControl1.VisibleRange != null)
                    {
                        // The same NameManager.ToDBC step that ValidateRow applies before saving.
                        // An address that Range cannot resolve throws and is logged below.
                        CellArea = NameManager.ToDBC(CellArea);
                        CellRange t1 = this.spreadsheetControl1.Document.Range[CellArea];
                        if (tUserType <= 0 && ControlNo > 15)
                        {
                            t1 = null;
                        }
                        // Scrolls the active worksheet so that the resolved range comes into view.
                        this.spreadsheetControl1.ActiveWorksheet.ScrollTo(t1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
        }

        // 显示当前窗体
        private void ShowCurrentForm()
        {
            // Acts only when the fifth ancestor is a Form, so this depends on exactly that depth
            // of nesting.
            if (this.Parent.Parent.Parent.Parent.Parent is Form)
            {
                var frm = this.Parent.Parent.Parent.Parent.Parent as Form;
                try
                {
                    // Setting TopMost briefly and then calling Show brings the form forward. The
                    // finally block resets TopMost so the form does not stay above other windows.
                    frm.TopMost = true;
                    frm.Show();
                }
                finally
                {
                    frm.TopMost = false;
                }
            }
        }

        #region 初始化函数
        // 初始化权限设置
        internal void IniPower(int tRowExcelRID, int WorksheetID)
        {
            try
            {
                // Cleared first so that focus events fired while the grid is rebuilt and rebound
                // are ignored. The finally block restores it even when loading fails.
                this.mIsLoaded = false;
                this.mWorksheetID = WorksheetID;
                this.mtRowExcelRID = tRowExcelRID;
                // Grid options are set up before the columns are built, and the columns before
                // data is bound. With AutoPopulateColumns off, only the columns defined here
                // appear.
                this.LoadUCPinDefineForRecipe();
                this.IniColumns_Power(); this.ShowDataData(tRowExcelRID, WorksheetID);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                this.mIsLoaded = true;
            }
        }
        #endregion

        // 是否可编辑
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsEableEdit
        {
            // Write-only: it toggles grid editing and cannot be read back.
            set { this.gridView2.OptionsBehavior.Editable = value; }
        }

        // 初始化网格
        private void IniGrid()
        {

            // Without this, binding the table would also add columns for fields such as RID.
            this.gridView2.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView2.OptionsBehavior.Editable = true;
            this.gridView2.OptionsBehavior.ReadOnly = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            // This filter row has a negative handle, which EditCellArea and ValidateRow skip.
            this.gridView2.OptionsView.ShowAutoFilterRow = true;

            this.gridView2.Appearance.HeaderPanel.Font = new System.Drawing.Font("宋体", 14f);
            this.gridView2.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridView2.Appearance.Row.Font = new System.Drawing.Font("宋体", 14f);
            // Each row is saved when validated, so every grid edit reaches the database here.
            this.gridView2.ValidateRow += gridView2_ValidateRow;
        }

        // 初始化列
        private void IniColumns_Power()
        {
            // Clearing first keeps a repeated IniPower from adding duplicate columns.
            this.gridView2.Columns.Clear();

            var col0 = new DevExpress.XtraGrid.Columns.GridColumn();
            col0.Name = "colRID";
            col0.Caption = "序号";
            col0.FieldName = "ControlNo";
            col0.Visible = true;
            // ControlNo is read-only, and together with CellArea it stays fixed at the left while
            // scrolling sideways.
            col0.OptionsColumn.AllowEdit = false;
            col0.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            col0.Width = 55;

            var col1 = new DevExpress.XtraGrid.Columns.GridColumn();
            col1.Name = "colCellArea";
            col1.Caption = "单元格范围";
            col1.FieldName = "CellArea";
            col1.Visible = true;
            col1.Width = 115;
            col1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;

            var col2 = new DevExpress.XtraGrid.Columns.GridColumn();
            col2.Name = "colControlType";
            col2.Caption = "输入组件类型";
            col2.FieldName = "ControlType";
            col2.Visible = true;
            col2.Width = 235;

            var col3 = new DevExpress.XtraGrid.Columns.GridColumn();
            col3.Name = "colItemData";
            col3.Caption = "选项数据";
            col3.FieldName = "ItemData";
            col3.Visible = true;
            col3.Width = 220;

            var col3_1 = new DevExpress.XtraGrid.Columns.GridColumn();
            col3_1.Name = "colIsText";
            col3_1.Caption = "字面值";
            col3_1.FieldName = "IsUseText";
            col3_1.Visible = true;
            col3_1.Width = 80;

            var col7 = new DevExpress.XtraGrid.Columns.GridColumn();
            col7.Name = "colXCorrection";
            col7.Caption = "左侧位置修正";
            col7.FieldName = "XCorrection";
            col7.Visible = true;
            col7.Width = 135;

            var col8 = new DevExpress.XtraGrid.Columns.GridColumn();
            col8.Name = "colYCorrection";
            col8.Caption = "顶部位置修正";
            col8.FieldName = "YCorrection";
            col8.Visible = true;
            col8.Width = 135;

            var col9 = new DevExpress.XtraGrid.Columns.GridColumn();
            col9.Name = "colMemo255";
            col9.Caption = "备注";
            col9.FieldName = "Memo255";
            col9.Visible = true;
            col9.Width = 300;

            this.gridView2.Columns.Add(col0);
            this.gridView2.Columns.Add(col1);
            this.gridView2.Columns.Add(col2);
            this.gridView2.Columns.Add(col3);
            this.gridView2.Columns.Add(col3_1);
            this.gridView2.Columns.Add(col7);
            this.gridView2.Columns.Add(col8);
            this.gridView2.Columns.Add(col9);

            // The values come out as 1, 2, 4, 5, 6, 7, 8, 9. The skipped 3 leaves a gap but does
            // not change the order, which is all VisibleIndex decides.
            int iCol = 0;
            iCol++;
            col0.VisibleIndex = iCol;

            iCol++;
            col1.VisibleIndex = iCol;
            iCol++;
            iCol++;
            col2.VisibleIndex = iCol;
            iCol++;
            col3.VisibleIndex = iCol;
            iCol++;
            col3_1.VisibleIndex = iCol;
            iCol++;
            col7.VisibleIndex = iCol;
            iCol++;
            col8.VisibleIndex = iCol;
            iCol++;
            col9.VisibleIndex = iCol;

            // These run after the columns are added, because each one finds its column by field
            // name to attach its editor.
            this.IniComboxData_ControlType();
            this.IniComboxData_XCorrection();
            this.IniComboxData_YCorrection();
            this.IniComboxData_IsText();
        }

        private void ShowDataData(int tRowExcelRID, int WorksheetID)
        {
            try
            {
                // mString1 selects the rows for this tRowExcelRID and WorksheetID, ordered by
                // ControlNo. GetUnUseRow therefore scans rows in ControlNo order.
                DataTable dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(this.DecsDocFileManager1, tRowExcelRID, WorksheetID, UCLOCNewOpenShortForRecipe.mString1);
                if (dt1 != null)
                {
                    // A sheet without rows is seeded through tCellControlForExcelSheetAdd200Row
                    // and queried again. The limit prompt in GetUnUseRow speaks of 200 controls
                    // per sheet.
                    if (dt1.Rows.Count <= 0)
                    {
                        LTAnalysisDAL.tCellControlForExcelSheetAdd200Row(this.DecsDocFileManager1, this.mtRowExcelRID, WorksheetID);
                        dt1 = LTAnalysisDAL.tCellControlForExcelSheetSelect(this.DecsDocFileManager1, this.mtRowExcelRID, WorksheetID, UCLOCNewOpenShortForRecipe.mString1);
                    }
                    this.gcPower.DataSource = dt1;
                }
                else
                {
                    // The grid is left unbound, and GetData then returns null.
                    this.gcPower.DataSource = null;
                }
            }
            finally
            {
                // Cleared even when the query throws; the exception itself goes on to the catch in
                // IniPower.
                this.mIsLoading = false;
            }
        }

        // 初始化输入组件类型
        private void IniComboxData_ControlType()
        {
            // A new editor is created and registered every time the columns are rebuilt.
            this.riControlType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcPower.RepositoryItems.Add(this.riControlType);
            this.riControlType.HideSelection = false;
            this.riControlType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "输入组件类型", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.riControlType.NullText = "";

            // The default argument includes the ID 0 blank row, so the user can clear a control
            // type.
            DataTable dt1 = UCLOCNewOpenShortForRecipe.GetControlType();
            this.riControlType.DataSource = dt1;
            this.riControlType.DisplayMember = "DisplayName";
            this.riControlType.PopupWidth = 30;
            // The grid stores the integer ID in ControlType and shows DisplayName.
            this.riControlType.ValueMember = "ID";
            this.riControlType.AppearanceDropDown.Font = new System.Drawing.Font("宋体", 12f);
            this.riControlType.DropDownRows = 20;

            this.gridView2.Columns["ControlType"].ColumnEdit = this.riControlType;
            // The handler is attached only once the data source and members are set.
            this.riControlType.EditValueChanged += new System.EventHandler(this.RiControlType_EditValueChanged);
        }

        // 获取控件类型
        internal static DataTable GetControlType(bool IsNeedBlankRow = true)
        {
            // Builds the lookup table on every call. Rows appear in the dropdown in the order they
            // are added, not by ID. Passing false leaves out the ID 0 blank entry.
            var dt = new DataTable();
            // 列
            var colID = new DataColumn();
            colID.ColumnName = "ID";
            colID.DataType = typeof(int);
            dt.Columns.Add(colID);

            var colName = new DataColumn();
            colName.ColumnName = "DisplayName";
            colName.DataType = typeof(string);
            colName.MaxLength = 30;
            dt.Columns.Add(colName);


            DataRow dr;
            if (IsNeedBlankRow)
            {
                dr = dt.NewRow();
                dr["ID"] = 0;
                dr["DisplayName"] = "";
                dt.Rows.Add(dr);
            }

            // IDs 30, 32, 33, 42 and 43 are the dictionary-list variants that EditCellArea sends
            // to frmDictionaryName. IDs 2, 3, 10, 22 and 23 are the typed-option variants that go
            // to frmItemData.
            dr = dt.NewRow();
            dr["ID"] = 32;
            dr["DisplayName"] = "多选多(水平_字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 2;
            dr["DisplayName"] = "多选多(水平_输入选项)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 42;
            dr["DisplayName"] = "多选多(垂直_字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 22;
            dr["DisplayName"] = "多选多(垂直_输入选项)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 33;
            dr["DisplayName"] = "多选一(水平_字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 3;
            dr["DisplayName"] = "多选一(水平_输入选项)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 43;
            dr["DisplayName"] = "多选一(垂直_字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 23;
            dr["DisplayName"] = "多选一(垂直_输入选项)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 30;
            dr["DisplayName"] = "下拉选项框(字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 10;
            dr["DisplayName"] = "下拉选项框(输入选项)";
            dt.Rows.Add(dr);

            // IDs 11, 12 and 31 have nothing to open under ItemData, so EditCellArea returns for
            // them.
            dr = dt.NewRow();
            dr["ID"] = 11;
            dr["DisplayName"] = "ChatGPT 会话";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 31;
            dr["DisplayName"] = "ChatGPT角色(字典列表)";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 12;
            dr["DisplayName"] = "ChatGPT 微调训练";
            dt.Rows.Add(dr);

            // IDs 15, 13 and 14 are the conditional types with the special handling in
            // EditCellArea and GetIsNeedChangeFocusedColumn.
            dr = dt.NewRow();
            dr["ID"] = 15;
            dr["DisplayName"] = "按条件自动改变单元格颜色";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 13;
            dr["DisplayName"] = "按条件自动隐藏组件所在行列";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 14;
            dr["DisplayName"] = "按条件自动隐藏单元格内容";
            dt.Rows.Add(dr);

            // IDs 7, 8, 9, 1, 4, 5 and 6 take no option data, and focus stays on ControlType when
            // one is chosen.
            dr = dt.NewRow();
            dr["ID"] = 7;
            dr["DisplayName"] = "多行文本框";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 8;
            dr["DisplayName"] = "网址链接";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 9;
            dr["DisplayName"] = "文件链接";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 1;
            dr["DisplayName"] = "单个勾选框";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 4;
            dr["DisplayName"] = "日期";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 5;
            dr["DisplayName"] = "时间";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["ID"] = 6;
            dr["DisplayName"] = "日期时间";
            dt.Rows.Add(dr);
            return dt;
        }

        // 初始化左右修正值下拉选项
        private void IniComboxData_XCorrection()
        {
            this.riXCorrection = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcPower.RepositoryItems.Add(this.riXCorrection);
            this.riXCorrection.HideSelection = false;
            this.riXCorrection.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "左右位置修正", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});

            var dt1 = new DataTable();

            // 列
            var colID = new DataColumn();
            colID.ColumnName = "ID";
            colID.DataType = typeof(int);
            dt1.Columns.Add(colID);

            var colName = new DataColumn();
            colName.ColumnName = "DisplayName";
            colName.DataType = typeof(string);
            colName.MaxLength = 30;
            dt1.Columns.Add(colName);

            // 21 entries from -10 to 10, each ID equal to its displayed number. For example,
            // choosing "-3" stores -3 in XCorrection.
            for (int i = -10; i <= 10; i++)
            {
                var dr = dt1.NewRow();
                dr["ID"] = i;
                dr["DisplayName"] = i.ToString();
                dt1.Rows.Add(dr);
            }

            // An empty NullText shows a DBNull correction as a blank cell.
            this.riXCorrection.NullText = "";
            this.riXCorrection.DataSource = dt1;
            this.riXCorrection.DisplayMember = "DisplayName";
            this.riXCorrection.PopupWidth = 30;
            this.riXCorrection.ValueMember = "ID";

            this.gridView2.Columns["XCorrection"].ColumnEdit = this.riXCorrection;
        }

        // 初始化上下修正值的下拉框
        private void IniComboxData_YCorrection()
        {
            this.riYCorrection = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcPower.RepositoryItems.Add(this.riYCorrection);
            this.riYCorrection.HideSelection = false;
            this.riYCorrection.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "上下位置修正", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});

            var dt1 = new DataTable();

            // 列
            var colID = new DataColumn();
            colID.ColumnName = "ID";
            colID.DataType = typeof(int);
            dt1.Columns.Add(colID);

            var colName = new DataColumn();
            colName.ColumnName = "DisplayName";
            colName.DataType = typeof(string);
            colName.MaxLength = 30;
            dt1.Columns.Add(colName);

            // The same -10 to 10 range as the horizontal correction.
            for (int i = -10; i <= 10; i++)
            {
                var dr = dt1.NewRow();
                dr["ID"] = i;
                dr["DisplayName"] = i.ToString();
                dt1.Rows.Add(dr);
            }

            this.riYCorrection.NullText = "";
            this.riYCorrection.DataSource = dt1;
            this.riYCorrection.DisplayMember = "DisplayName";
            this.riYCorrection.PopupWidth = 30;
            this.riYCorrection.ValueMember = "ID";

            this.gridView2.Columns["YCorrection"].ColumnEdit = this.riYCorrection;
        }

        // 初始化IsText的下拉选项
        private void IniComboxData_IsText()
        {
            // IsUseText is edited with a checkbox. Every toggle goes through
            // RiSEQList_EditValueChanged.
            this.riSEQList = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcPower.RepositoryItems.Add(this.riSEQList);
            this.riSEQList.EditValueChanged += RiSEQList_EditValueChanged;
            this.gridView2.Columns["IsUseText"].ColumnEdit = this.riSEQList;
        }

        // 处理序列编辑改变事件
        private void RiSEQList_EditValueChanged(object sender, EventArgs e)
        {
            // The static counter is shared by all instances, so the explanation appears only for
            // the first two toggles in a process. It says that when checked, the choice and
            // dropdown controls write the option's text, not its sequence number, into the cell.
            if (UCLOCNewOpenShortForRecipe.mIsUseTextPromptCount < 2)
            {
                UCLOCNewOpenShortForRecipe.mIsUseTextPromptCount++;
                DialogForm.ShowPrompt("字面值打勾，\r\n多选一等组件会将“选项的文本内容”，\r\n而不是顺序号写入Excel单元格中。\r\n还包括多选多、下拉框组件", this);
            }
        }

        // 获取数据
        internal DataTable GetData()
        {
            // Returns null when ShowDataData bound no table. GetUnUseRow and GetDataRow use this
            // value without checking it.
            return (DataTable)this.gcPower.DataSource;
        }

        private void gridView2_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            // Starts as false, so every path that does not end in a successful update marks the
            // row invalid. That includes negative handles and an update that returns 0.
            bool tIsSucceed = false;
            string tResult = "";
            try
            {
                DataTable dt1 = (DataTable)this.gcPower.DataSource;
                if (e.RowHandle >= 0)
                {
                    int tUserType = UCTreeExcel2024.mUserType;
                    DataRow dr = this.gridView2.GetDataRow(e.RowHandle);
                    int iRID = Convert.ToInt32(dr["RID"]);
                    int icontrolNo = Convert.ToInt32(dr["ControlNo"]);
                    // For free users, rows above MaxEditNo (8) are rejected; ControlNo 9 with
                    // mUserType 0 shows the upgrade question and is not saved.
                    if (tUserType <= 0 && icontrolNo > this.MaxEditNo && icontrolNo > this.MaxEditNo && icontrolNo > this.MaxEditNo)
                    {
                        if (DialogForm.Confirm("编辑序号大于" + this.MaxEditNo.ToString() + "的表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                        {
                            UCTreeExcel2024.ProcessStart("register");
                        }
                        e.ErrorText = "需要注册成为会员用户，才能编辑序号大于" + this.MaxEditNo.ToString() + "的表单组件。\r\n有关注册，可以查看慧自左上角的下拉菜单。";
                        e.Valid = false;
                        return;
                    }
                    var tCellArea0 = dr["CellArea"].ToString();
                    // Both kinds of semicolon become colons before ToDBC, so "A1;B3" is saved as
                    // "A1:B3". The row is written back only when the text actually changed.
                    var tCellArea = tCellArea0.Replace(";", ":");
                    tCellArea = tCellArea.Replace("；", ":");
                    var tCellArea1 = NameManager.ToDBC(tCellArea);
                    if (tCellArea != tCellArea1 || tCellArea != tCellArea0)
                    {
                        dr["CellArea"] = tCellArea1;
                    }
                    // A DBNull in any of these fields makes Convert throw. The catch then uses the
                    // exception's message as the row's error text.
                    short tControlType = Convert.ToInt16(dr["ControlType"]);
                    int tXCorrection = Convert.ToInt32(dr["XCorrection"]);
                    int tYCorrection = Convert.ToInt32(dr["YCorrection"]);

                    string tItemData = dr["ItemData"].ToString().Trim();
                    string tMemo255 = dr["Memo255"].ToString().Trim();
                    bool tIsUseText = Convert.ToBoolean(dr["IsUseText"]);
                    // WorksheetID comes from the field set by IniPower, not from the row.
                    var entity = new CellControlEntity();
                    entity.RID = iRID;
                    entity.WorksheetID = mWorksheetID;
                    entity.CellArea = tCellArea1;
                    entity.ControlType = tControlType;
                    entity.XCorrection = tXCorrection;
                    entity.YCorrection = tYCorrection;
                    entity.ItemData = tItemData;
                    entity.Memo255 = tMemo255;
                    entity.IsUseText = tIsUseText;
                    if (tUserType <= 0 && icontrolNo > this.MaxEditNo)
                    {
                        entity.RID = 0;
                    }

                    // A positive return is taken to mean the row was saved.
                    if (LTAnalysisDAL.tCellControlForExcelSheetUpdate(this.DecsDocFileManager1, entity) > 0)
                    {
                        // Only rows that have both a range and a type notify listeners here. Rows
                        // reset to type 0 are reported by RiControlType_EditValueChanged instead.
                        if (tCellArea1 != "" && tControlType > 0)
                        {
                            try
                            {
                                if (tUserType <= 0 && icontrolNo > this.MaxEditNo)
                                {
                                    dt1 = null;
                                }
                                if (this.OnRowChanged != null)
                                {
                                    OnRowChanged(dt1);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteAppErrorLog(ex);
                            }
                        }
                        tIsSucceed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                tResult = ex.Message;
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // Runs after the return on the limit path as well. Every unsaved row leaves the
                // grid in an invalid state with tResult as its error text.
                if (!tIsSucceed)
                {
                    e.ErrorText = tResult;
                    e.Valid = false;
                }
            }


        }

        #region 权限设置

        // 加载预定义文本控件
        private void LoadUCPinDefineForRecipe()
        {
            try
            {
                // Places the grid at the control's origin before IniGrid sets its options.
                this.gcPower.Left = 0;
                this.gcPower.Top = 0;
                this.IniGrid();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 处理调整大小事件
        private void UCPinDefineForRecipe_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the grid the same size as the control, on top of the Fill docking set in
                // InitializeComponent.
                this.gcPower.Width = this.Width;
                this.gcPower.Height = this.Height;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }
        #endregion

        // 卸载资源
        public void UnLoad()
        {
            try
            {
                // Only moves keyboard focus to the spreadsheet and releases nothing itself. A
                // failure is logged.
                this.spreadsheetControl1.Focus();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 获取数据行
        internal DataRow GetDataRow(int rID)
        {
            DataRow dr = null;
            // Filters by text such as "RID=42". The row is returned only when exactly one row
            // matches, otherwise null.
            var dv = new DataView((DataTable)this.gcPower.DataSource) { RowFilter = "RID=" + rID.ToString() };
            if (dv.Count == 1)
            {
                dr = dv[0].Row;
            }
            return dr;
        }
        // 快速插入控件
        internal void FastInsertControl()
        {
            // Opens the quick-create form only when a free row exists; otherwise GetUnUseRow has
            // already shown its prompts.
            if (this.GetUnUseRow() != null)
            {
                // The form is shown without blocking and kept on top. It gets the shared
                // spreadsheet, name manager, document store and worksheet ID, so its changes go to
                // the same data.
                var frm = new frmFastCreateControl();
                frm.WorksheetName = this.spreadsheetControl1.ActiveWorksheet.Name;
                frm.mWorksheetID = this.mWorksheetID;
                frm.mUCTreeExcel1 = this.UCTreeExcel1;
                frm.NameManager1 = this.NameManager1;
                frm.DecsDocFileManager1 = this.DecsDocFileManager1;
                frm.SpreadsheetControl1 = this.spreadsheetControl1;
                frm.TopMost = true;
                frm.Show();
            }
        }

        // 获取未使用行
        internal DataRow GetUnUseRow()
        {
            DataTable dt = this.GetData();
            string tCellArea;
            int tControlType;
            DataRow dr2 = null;
            // The first row with an empty trimmed CellArea and type 0 is the free row. Scanning
            // stops at it whether or not it is allowed.
            foreach (DataRow dr in dt.Rows)
            {
                tCellArea = dr["CellArea"].ToString().Trim();
                tControlType = Convert.ToInt32(dr["ControlType"].ToString());
                if (tCellArea == "" && tControlType == 0)
                {
                    dr2 = dr;
                    int tUserType = UCTreeExcel2024.mUserType;
                    int icontrolNo = Convert.ToInt32(dr["ControlNo"]);
                    // A free user whose first free row has ControlNo 16 gets the upgrade question,
                    // and the result is null. Later free rows are never considered.
                    if (tUserType > 0 || icontrolNo <= 15)
                    {
                        break;
                    }
                    else
                    {
                        dr2 = null;
                        if (DialogForm.Confirm("继续插入表单组件需要会员权限。\r\n是否立即升级为VIP会员解锁全部功能", this))
                        {
                            UCTreeExcel2024.ProcessStart("register");
                        }
                        break;
                    }
                }
            }
            // Every null result shows the limit prompt, even right after the upgrade question was
            // answered.
            if (dr2 == null)
            {
                DialogForm.ShowPrompt("超出限制或未注册升级为VIP用户。\r\n一个工作表允许插入200个表单组件。请确认后重试。", this);
            }
            return dr2;
        }
    }
}
