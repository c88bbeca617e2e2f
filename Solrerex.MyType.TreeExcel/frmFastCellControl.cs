/*
 * Edits the input control stored for one tree-list cell. The cell is keyed by node, column index
 * and root. ShowCellConfig loads the record through LTAnalysisDAL and sets mRID, mControlID and
 * mBaseControlID; mIsLoading is raised meanwhile so the radio-group handler ignores the changes it
 * makes. Memo or radio-group edits rebuild a preview in groupControl3 through PreShowControl and
 * ShowControl, which read the items via GetValue. Saving writes a CellControlEntity and notifies
 * mUCDecsDocument, while deleting removes the record and makes the document reload. Selection 4
 * stores a formula configuration string edited in frmFormulaConfig instead of memo items. A user
 * close only hides the window, so the same instance is reused.
 */
#pragma warning disable CA1416
#pragma warning disable CS0067
#pragma warning disable CS0168
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;

namespace Solrerex.MyType.TreeExcel
{
    public partial class frmFastCellControl : XtraForm
    {
        /// <summary>
        /// Hides the inherited Form.ParentForm. It is set from outside and used only after the
        /// formula dialog, to bring that window to the front.
        /// </summary>
        internal Form ParentForm;
        #region 变量
        /// <summary>
        /// Last column index handled by the picker event. Starting at -1 lets the first real index,
        /// including 0, trigger a load.
        /// </summary>
        private int mLastAbsoluteIndex = -1;
        TreeListColumnCollection mFolderColumns;
        /// <summary>
        /// Handle passed to every LTAnalysisDAL call, together with TreeExcelRootID.
        /// </summary>
        internal DecsDocFileManager mDecsDocFileManager;
        internal TreeListNode mCurrentNode1;
        internal DevExpress.XtraTreeList.Columns.TreeListColumn mCurrentColumn;
        /// <summary>
        /// Becomes true after the first SetCell pushes a column index into the picker. While the
        /// form is visible, later calls no longer move the picker.
        /// </summary>
        private bool mIsIniColumned = false;
        /// <summary>
        /// Node id of the cell being edited. A change to it is what makes SetCell reload the stored
        /// configuration.
        /// </summary>
        private int mNodeRID = 0;
        /// <summary>
        /// Control id written to the record as ControlType. The default 103 pairs with the radio
        /// group's initial value 1, as in the mapping in rgShowType_SelectedIndexChanged.
        /// </summary>
        private int mControlID = 103;
        /// <summary>
        /// Control id that picks the preview control in GetControl and the item-count rule in
        /// CheckData. It is kept equal to mControlID.
        /// </summary>
        private int mBaseControlID = 103;
        private string mControlName = "";
        /// <summary>
        /// True while values are being set from code. rgShowType_SelectedIndexChanged does nothing
        /// while it is set.
        /// </summary>
        private bool mIsLoading = true;
        internal UCDecsDocument mUCDecsDocument;
        /// <summary>
        /// RID of the loaded record, or 0 when the cell has none. It is copied into the entity on
        /// save.
        /// </summary>
        private int mRID = 0;
        private int mLastRID = 0;
        string mFormulaConfigJson = "";//配置字符串
        string mLastFormulaConfigJson = "";//上次保存的字符串
        /// <summary>
        /// Root id stored as entity.D1 and passed to every select, lookup and delete, so records
        /// are scoped per root.
        /// </summary>
        internal int TreeExcelRootID = 0;
        #endregion
        public frmFastCellControl()
        {
            InitializeComponent();
            // The picker's column changes reach ShowCellConfig only through this handler.
            UCColumnForCellControl1.OnColumnChanged += UCColumnForFormula1_OnColumnChanged;
        }
        #region 用于显示
        private void UCColumnForFormula1_OnColumnChanged(UCColumnForCellControl UCColumnForFormula1, int obj)
        {
            try
            {
                // Skips reloading when the picker reports the same index again, so repeated events
                // do not overwrite unsaved memo text.
                if (mLastAbsoluteIndex != obj)
                {
                    mLastAbsoluteIndex = obj;
                    ShowCellConfig();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Loads the stored record for (mNodeRID, picker column, node type 2, TreeExcelRootID) into
        /// the form and returns true when a row exists. mIsLoading stays true until the finally
        /// block, so setting rgShowType here does not run the change handler. With no row, only
        /// mLastRID and mFormulaConfigJson are reset; the memo, the radio group and the control ids
        /// keep their previous values.
        /// </summary>
        internal bool ShowCellConfig()
        {
            mIsLoading = true;
            bool RetVal = false;
            try
            {
                byte nodeType = 2;
                // The picker index is cast to byte here and on save and delete, so column indexes
                // are expected in 0–255.
                byte index = (byte)(this.UCColumnForCellControl1.AbsoluteIndex);
                int NodeID = mNodeRID;
                DataTable table_ci = LTAnalysisDAL.tCellControlSelectOne(mDecsDocFileManager, NodeID, (int)(index), (int)nodeType, TreeExcelRootID);
                int RID = 0;
                if (table_ci.Rows.Count > 0)
                {
                    RetVal = true;
                    DataRow row = table_ci.Rows[0];
                    RID = Convert.ToInt32(row["RID"]);
                    mLastRID = RID;
                    mControlName = row["ControlName"].ToString();
                    mControlID = Convert.ToInt32(row["ControlType"]);
                    int BaseControlID = Convert.ToInt32(row["BaseControlType"]);
                    mBaseControlID = BaseControlID;
                    byte controlId = 1;
                    // Maps the stored base control id to the radio item value: 102→2, 103→1,
                    // 104→3, 108→4. Any other id falls back to 1.
                    switch (BaseControlID)
                    {
                        //1:多选一,2:多个勾选框,3:下拉框,4:树结构公式
                        case 102: controlId = 2; break;
                        case 103: controlId = 1; break;
                        case 104: controlId = 3; break;
                        case 108: controlId = 4; break;
                        default: controlId = 1; break;
                    }
                    // controlId is a byte, matching the byte values of the designer's radio items.
                    // A boxed int would not compare equal to those values.
                    rgShowType.EditValue = controlId;
                    // Rebuilds the preview for the loaded mBaseControlID. It runs before the memo
                    // is filled, so the preview items come from the memo's previous text or the
                    // "a;b;c" default. The memo's EditValueChanged refreshes them afterwards.
                    PreShowControl();
                    if (BaseControlID != 108)
                    {
                        // Stored items are ';'-separated. Full-width semicolons are normalised,
                        // and '\n' is dropped so that CRLF breaks leave only '\r' as a second
                        // separator.
                        string v = row["ItemContent"].ToString().Trim();
                        v = v.Replace("；", ";");
                        v = v.Replace("\n", "");
                        string mContent1 = "";
                        //去掉换行,前后的空格
                        mLastFormulaConfigJson = "";
                        mFormulaConfigJson = "";
                        if (v != "")
                        {
                            // Rebuilds one item per memo line. For example, "好;中;差" becomes
                            // "好\r\n中\r\n差". A leading empty item yields "\r\n", and the next
                            // value is appended straight after it, so ";a" becomes "\r\na".
                            string[] vsa = v.Split(';', '\r');
                            foreach (string value in vsa)
                            {
                                if (mContent1 == "")
                                {
                                    if (value == "")
                                    {
                                        mContent1 = "\r\n";
                                    }
                                    else
                                    {
                                        mContent1 = value;
                                    }
                                }
                                else
                                {
                                    if (mContent1 == "\r\n")
                                    {
                                        mContent1 += value;
                                    }
                                    else
                                    {
                                        mContent1 += "\r\n" + value;
                                    }
                                }
                            }
                        }
                        memoEdit1.Text = mContent1;
                    }
                    else
                    {
                        string mContent1 = row["ItemContent"].ToString();
                        // Formula records hold compressed text. It is expanded into both the
                        // working and the last-saved config, and the memo shows only the
                        // double-click prompt.
                        string v = Zip.BrotliDecompress_Unicode(mContent1);
                        mFormulaConfigJson = v;
                        mLastFormulaConfigJson = v;
                        memoEdit1.Text = DoubleForFormula;
                    }
                }
                else
                {
                    mLastRID = 0;
                    mFormulaConfigJson = "";
                }
                // The delete button's Tag carries the RID that cmdClearConfig_Click requires to be
                // positive before it deletes.
                cmdClearConfig.Visible = RID > 0;
                cmdClearConfig.Tag = RID;
                mRID = RID;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsLoading = false;
            }
            return RetVal;
        }
        /// <summary>
        /// Write-only. The collection is kept for the formula dialog and handed to the column
        /// picker with mIsLoading raised.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal TreeListColumnCollection FolderColumns
        {
            set
            {
                try
                {
                    mFolderColumns = value;
                    mIsLoading = true;
                    UCColumnForCellControl1.IniColumnsData(value);
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    mIsLoading = false;
                }
            }
        }
        /// <summary>
        /// Entry point from the caller. It records the node and column for the formula dialog and
        /// converts the column to its absolute index via TreeFormula.GetAbsoluteIndex.
        /// </summary>
        internal void SetCell(TreeListNode node1, TreeListColumn Column1, int NodeID)
        {
            try
            {
                mCurrentNode1 = node1;
                mCurrentColumn = Column1;
                int AbsoluteIndex = TreeFormula.GetAbsoluteIndex(Column1);
                SetCell(AbsoluteIndex, NodeID);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Reloads the configuration only when NodeID differs from the current one. The picker
        /// index is set on the first call or while the form is hidden, so a visible window keeps
        /// the user's column choice.
        /// </summary>
        private void SetCell(int AbsoluteIndex, int NodeID)
        {
            bool isConfigReload = false;
            if (mNodeRID != NodeID)
            {
                mNodeRID = NodeID;
                isConfigReload = true;
            }
            if (!mIsIniColumned || !this.Visible)
            {
                UCColumnForCellControl1.AbsoluteIndex = AbsoluteIndex;
                mIsIniColumned = true;
            }

            if (isConfigReload)
            {
                ShowCellConfig();
            }
        }

        /// <summary>
        /// Write-only. The value is not used; the setter only toggles mIsLoading.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string ColumnCurrentCation
        {
            set
            {
                mIsLoading = true;
                mIsLoading = false;
            }
        }

        /// <summary>
        /// The label text is reused in the delete confirmation and as the formula dialog caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string Topic
        {
            set
            {
                lblCurrentRowTopic.Text = value;
            }
        }
        #endregion

        private void frmCellControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the preview: it removes the previous control from groupControl3, creates one
        /// for mBaseControlID, fills it through ShowControl and places its top edge at half the
        /// group height. Ids without a case in GetControl, such as 108, leave the preview empty.
        /// </summary>
        private void PreShowControl()
        {
            try
            {
                if (mControl != null)
                {
                    this.groupControl3.Controls.Remove(mControl);
                    mControl = null;
                }
                Control ctl = GetControl(mBaseControlID, rgShowType.Font, GetValue(true));
                if (ctl != null)
                {
                    this.groupControl3.Controls.Add(ctl);
                    ctl.Visible = true;
                    mControl = ctl;
                    this.ShowControl();
                    ctl.Top = this.groupControl3.Height / 2;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Creates the preview control for a base control id: 0 TextEdit, 101 CheckEdit, 102
        /// UCMultiCheckEdit, 103 RadioGroup, 104 ComboBoxEdit, 105 DateEdit. Any other id returns
        /// null. Only the 102 case fills items here; the others are filled later by ShowControl.
        /// </summary>
        private Control GetControl(int BaseControlID, System.Drawing.Font font, string ItemContent)
        {
            Control ctl = null;
            switch (BaseControlID)
            {
                case 0: ctl = new TextEdit() { Font = font, Text = "" }; break;
                case 101:
                    {
                        CheckEdit ce = new CheckEdit() { Font = font };
                        ce.Properties.AutoWidth = true;
                        ce.Text = "";
                        ctl = ce;
                        break;
                    }
                case 102:
                    {
                        UCMultiCheckEdit mce = new UCMultiCheckEdit();
                        ShowMultiCheckEdit(ItemContent, mce);
                        ctl = mce;
                        break;
                    }
                case 103: ctl = new RadioGroup() { Font = font, Properties = { ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow } }; break;
                case 104:
                    {
                        ComboBoxEdit cbe = new ComboBoxEdit() { Font = font };
                        cbe.Properties.AppearanceDropDown.Font = font;
                        cbe.Properties.AppearanceDropDown.Options.UseFont = true;
                        ctl = cbe;
                        break;
                    }
                case 105:
                    {
                        DateEdit de = new DateEdit() { Font = font };
                        de.Properties.EditFormat.FormatString = "yyyy-MM-dd";
                        de.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        de.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
                        de.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        de.Properties.Mask.EditMask = "yyyy-MM-dd";
                        de.Properties.Appearance.Font = font;
                        de.Properties.Appearance.Options.UseFont = true;
                        de.Properties.AppearanceDropDown.Font = font;
                        de.Properties.AppearanceDropDown.Options.UseFont = true;
                        de.Properties.AppearanceDropDownHighlight.Font = font;
                        de.Properties.AppearanceDropDownHighlight.Options.UseFont = true;
                        ctl = de;
                        break;
                    }

            }
            return ctl;
        }

        private void ShowMultiCheckEdit(UCMultiCheckEdit ucMultiCheckEdit)
        {
            string value = GetValue(true);
            ShowMultiCheckEdit(value, ucMultiCheckEdit);
        }
        /// <summary>
        /// Splits on ';' and drops blank entries after trimming before passing them to the control.
        /// For example, "a;;b" gives two items.
        /// </summary>
        private void ShowMultiCheckEdit(string value, UCMultiCheckEdit ucMultiCheckEdit)
        {
            string[] itemsD = value.Split(';');
            List<string> mList = new List<string>();
            foreach (string item in itemsD)
            {
                string v = item.Trim();
                if (v != "")
                {
                    mList.Add(v);
                }
            }
            itemsD = mList.ToArray();
            ucMultiCheckEdit.Ini(rgShowType.Font, itemsD);
        }
        /// <summary>
        /// Preview only. Every item gets the same Value 1, and blank entries are skipped.
        /// </summary>
        private void ShowRadioGroup(RadioGroup radioGroup)
        {
            string[] itemsD = GetValue(true).Split(';');
            RadioGroupItemCollection rgi = radioGroup.Properties.Items;
            rgi.Clear();
            foreach (string item in itemsD)
            {
                string v = item.Trim();
                if (v != "")
                {
                    RadioGroupItem raI = new RadioGroupItem();
                    raI.Description = v;
                    raI.Value = 1;
                    rgi.Add(raI);
                }
            }
        }
        /// <summary>
        /// Normalises the memo into one ';'-joined string. Full-width semicolons become ';', both
        /// ';' and '\r' separate items, and each item is trimmed with '\n' removed. For example,
        /// "好\r\n中；差" gives "好;中;差". When IsNeedDefault is true, an empty memo yields "a;b;c" so
        /// the preview has something to show. Blank items are kept, so "a;" gives "a;".
        /// </summary>
        private string GetValue(bool IsNeedDefault)
        {
            string value1 = memoEdit1.Text;
            value1 = value1.Replace("；", ";");
            if (value1 == "" && IsNeedDefault)
            {
                value1 = "a;b;c";
            }
            //去掉换行和前后后空格
            string[] vsa = value1.Split(';', '\r');
            value1 = "";
            bool isFirst = true;
            foreach (string value in vsa)
            {
                string value2 = value.Trim().Replace("\n", "");
                if (isFirst)
                {
                    value1 = value2.Trim();
                    isFirst = false;
                }
                else
                {
                    value1 = value1 + ";" + value2.Trim();
                }
            }
            return value1;
        }
        /// <summary>
        /// Saves the current cell's configuration after a confirmation. Selection 4 saves
        /// mFormulaConfigJson. The other selections validate and save the memo items. Both paths
        /// build the same entity from mRID, the picker column, mNodeRID and TreeExcelRootID.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // EditValue holds the radio item value 1–4, not the control id.
                if (Convert.ToInt32(this.rgShowType.EditValue) != 4)
                {
                    if (CheckData())
                    {
                        if (DialogForm.Confirm("确定要保存吗？", this))
                        {
                            int nodeType = 2;
                            byte index = (byte)(this.UCColumnForCellControl1.AbsoluteIndex);
                            int NodeID = mNodeRID;
                            CellControlEntity entity = new CellControlEntity();
                            entity.RID = mRID;
                            entity.ColumnIndex = index;
                            entity.NodeRID = NodeID;
                            entity.NodeType = (byte)nodeType;
                            entity.ShowType = 1;
                            entity.ControlType = (short)mControlID;
                            entity.BaseControlType = entity.ControlType;
                            // No default here, so an empty memo is never saved as "a;b;c".
                            entity.ItemContent = GetValue(false);
                            // The selected radio item's caption is stored as the control name.
                            entity.ControlName = rgShowType.Properties.Items[rgShowType.SelectedIndex].Description;
                            entity.Memo255 = "";
                            entity.Column1Name = "";
                            entity.Column1Value = "";
                            entity.Column2Name = "";
                            entity.Column2Value = "";
                            entity.D1 = TreeExcelRootID;
                            entity.S1 = "";
                            // Starts from ShowType 1 and lets frmCellControl.GetShowType derive
                            // the value stored for this control id.
                            entity.ShowType = frmCellControl.GetShowType(mControlID, entity.ShowType);

                            // A positive return is treated as success. When entity.RID is still 0
                            // after the call, the RID is looked up by column, node and root
                            // instead.
                            if (LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, entity) > 0)
                            {
                                int RID = entity.RID;
                                if (RID == 0)
                                {
                                    RID = LTAnalysisDAL.tCellControlGetRID(mDecsDocFileManager, (int)index, NodeID, TreeExcelRootID);
                                }
                                mLastRID = RID;
                                if (RID > 0)
                                {
                                    cmdClearConfig.Tag = RID;
                                    // Passes the saved values to the document with its final
                                    // argument false, so the open tree reflects the new control
                                    // without reloading from the database.
                                    mUCDecsDocument.ChangeCellControl(RID, (int)index, NodeID, (int)entity.ControlType, (int)entity.BaseControlType, nodeType, (int)entity.ShowType, entity.ItemContent, entity.Column1Name, entity.Column1Value, entity.Column2Name, entity.Column2Value, false);
                                }

                                cmdClearConfig.Visible = RID > 0;
                            }
                            else
                            {
                                DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                            }
                        }
                        // Raises the form again after the confirmation dialog; this happens
                        // whether or not the user confirmed.
                        TopMost = true;
                    }
                    else
                    {
                        DialogForm.ShowAlarmPrompt("请输入选项后重试", this);
                        TopMost = true;
                        memoEdit1.Focus();
                    }
                }
                else
                {
                    // Formula branch. An empty config means frmFormulaConfig has not produced one
                    // yet, so the user is asked to set it first.
                    string config = this.mFormulaConfigJson;
                    if (config != "")
                    {
                        if (DialogForm.Confirm("确定要保存吗？", this))
                        {
                            int nodeType = 2;
                            byte index = (byte)(this.UCColumnForCellControl1.AbsoluteIndex);
                            int NodeID = mNodeRID;
                            CellControlEntity entity = new CellControlEntity();
                            entity.RID = mRID;
                            entity.ColumnIndex = index;
                            entity.NodeRID = NodeID;
                            entity.NodeType = (byte)nodeType;
                            entity.ShowType = 1;
                            entity.ControlType = (short)mControlID;
                            entity.BaseControlType = entity.ControlType;
                            entity.ItemContent = config;
                            entity.ControlName = rgShowType.Properties.Items[rgShowType.SelectedIndex].Description;
                            entity.Memo255 = "";
                            entity.Column1Name = "";
                            entity.Column1Value = "";
                            entity.Column2Name = "";
                            entity.Column2Value = "";
                            entity.D1 = TreeExcelRootID;
                            entity.S1 = "";
                            entity.ShowType = frmCellControl.GetShowType(mControlID, entity.ShowType);
                            if (LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, entity) > 0)
                            {
                                int RID = entity.RID;
                                if (RID == 0)
                                {
                                    RID = LTAnalysisDAL.tCellControlGetRID(mDecsDocFileManager, (int)index, NodeID, TreeExcelRootID);
                                }
                                mLastRID = RID;
                                if (RID > 0)
                                {
                                    // Recorded as the last saved config only when a positive RID
                                    // was obtained.
                                    mLastFormulaConfigJson = config;
                                    mUCDecsDocument.ChangeCellControl(RID, (int)index, NodeID, (int)entity.ControlType, (int)entity.BaseControlType, nodeType, (int)entity.ShowType, entity.ItemContent, entity.Column1Name, entity.Column1Value, entity.Column2Name, entity.Column2Value, false);
                                }
                            }
                            else
                            {
                                DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                            }
                        }
                        TopMost = true;
                    }
                    else
                    {
                        DialogForm.ShowAlarmPrompt("请设置公式参数后重试", this);
                        TopMost = true;
                        memoEdit1.Focus();

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

        }

        /// <summary>
        /// Items 102, 103 and 104 need at least two items, counted by GetItemCount. For example,
        /// "好;中" passes and "好" fails. The second rule rejects base control id 5 when the radio
        /// value is 1 or less.
        /// </summary>
        private bool CheckData()
        {
            bool RetVal = true;
            int itemCount = GetItemCount();
            switch (mBaseControlID)
            {
                case 102:
                case 103:
                case 104:
                    if (itemCount < 2)
                    {
                        RetVal = false;
                    }
                    break;
                default: break;
            }
            if (RetVal)
            {
                if (Convert.ToInt32(this.rgShowType.EditValue) <= 1)
                {
                    if (mBaseControlID == 5)
                    {
                        RetVal = false;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Counts the entries of GetValue(false). An empty memo gives 0. Blank entries still count,
        /// so "a;" gives 2.
        /// </summary>
        private int GetItemCount()
        {
            string value2 = GetValue(false);
            if (value2 == "")
            {
                return 0;
            }
            else
            {
                string[] itemsD = value2.Split(';');
                int itemCount = itemsD.Length;
                return itemCount;
            }
        }
        /// <summary>
        /// The preview control currently inside groupControl3, or null when none is shown.
        /// </summary>
        private Control mControl;
        /// <summary>
        /// Each memo edit refills the current preview's items from the new text.
        /// </summary>
        private void memoEdit1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ShowControl();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Refills and re-centres the current preview. The type checks are separate ifs, not
        /// else-ifs. In the editor library ComboBoxEdit and DateEdit derive from TextEdit, so the
        /// TextEdit block also runs for them first, and their own blocks then override its width.
        /// </summary>
        private void ShowControl()
        {
            Control ctl = mControl;
            if (ctl == null)
            {
                return;
            }
            if (ctl is TextEdit)
            {
                Control ctlTE = (TextEdit)ctl;
                ctlTE.Font = rgShowType.Font;
                ctlTE.Width = this.groupControl3.Width / 3 * 2;
                ctlTE.Text = "";
            }
            if (ctl is CheckEdit)
            {
                CheckEdit ctlCE = (CheckEdit)ctl;
                ctlCE.Font = rgShowType.Font;
                ctlCE.Properties.AutoWidth = true;
                ctlCE.Text = "";
            }
            if (ctl is UCMultiCheckEdit)
            {
                UCMultiCheckEdit ctlCE = (UCMultiCheckEdit)ctl;
                ShowMultiCheckEdit(ctlCE);
            }
            if (ctl is RadioGroup)
            {
                RadioGroup ctlRG = (RadioGroup)ctl;
                ctlRG.Left = 0;
                ctlRG.Width = this.groupControl3.Width;
                ctlRG.Height = 100;
                ShowRadioGroup(ctlRG);
            }
            if (ctl is ComboBoxEdit)
            {
                ComboBoxEdit ctlCBE = (ComboBoxEdit)ctl;
                ctlCBE.Left = 0;
                ctlCBE.Width = this.groupControl3.Width;
                ShowComboBoxEdit(ctlCBE);
            }
            if (ctl is DateEdit)
            {
                DateEdit ctlDateEdit = (DateEdit)ctl;
                ctlDateEdit.Left = 0;
                ctlDateEdit.Width = this.groupControl3.Width;
                ShowDateEdit(ctlDateEdit);
            }

            // Centres controls that are narrower than the group. For example, a 200-wide control
            // in the 356-wide group gets Left (356−200)/2 = 78. Controls as wide as or wider than
            // the group stay at 0.
            int iLeft = 0;
            if (ctl.Width < this.groupControl3.Width)
            {
                iLeft = (this.groupControl3.Width - ctl.Width) / 2;
            }
            if (ctl.Width > this.groupControl3.Width - iLeft)
            {
                iLeft = 0;
            }
            ctl.Left = iLeft;
        }

        private void ShowDateEdit(DateEdit dateEdit)
        {

        }

        /// <summary>
        /// Rebuilds the dropdown list from GetValue(true), skipping blank entries, so an empty memo
        /// shows "a", "b" and "c".
        /// </summary>
        private void ShowComboBoxEdit(ComboBoxEdit comboBoxEdit)
        {
            string value1 = GetValue(true);
            ComboBoxItemCollection cbi = comboBoxEdit.Properties.Items;
            cbi.Clear();
            string[] itemsD = value1.Split(';');
            foreach (string item in itemsD)
            {
                string v = item.Trim();
                if (v != "")
                {
                    cbi.Add(v);
                }
            }
        }

        /// <summary>
        /// Deletes the current cell's record after confirmation. It runs only when the button's Tag
        /// holds a positive RID, which ShowCellConfig or a save put there.
        /// </summary>
        private void cmdClearConfig_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogForm.Confirm("确定要清除列：" + UCColumnForCellControl1.GetText() + "，行：" + lblCurrentRowTopic.Text + "，这个单元格的输入组件吗？", this))
                {
                    byte nodeType = 2;
                    byte index = (byte)(this.UCColumnForCellControl1.AbsoluteIndex);
                    int NodeID = mNodeRID;
                    int RID = 0;
                    if (cmdClearConfig.Tag != null)
                    {
                        RID = Convert.ToInt32(cmdClearConfig.Tag);
                    }
                    if (RID > 0)
                    {
                        // The delete is keyed by node, column, node type and root; the RID is used
                        // only for the document update. A zero result leaves the button and the
                        // document unchanged.
                        if (LTAnalysisDAL.tCellControlDelete(mDecsDocFileManager, NodeID, (int)index, (int)nodeType, TreeExcelRootID) > 0)
                        {
                            cmdClearConfig.Tag = null;
                            cmdClearConfig.Visible = false;
                            // Clears the cell's config in the document first, then reloads the
                            // control data and refreshes the folder view.
                            mUCDecsDocument.ClearCellControlConfig((int)nodeType, RID, (byte)index, NodeID);
                            mUCDecsDocument.IniCellControlData();
                            mUCDecsDocument.RefreshFolder();
                        }

                    }
                    else
                    {
                        DialogForm.ShowPrompt("可能已经删除;" + "\r\n" + "或请重试;" + "\r\n" + "或联系软件提供商。", this);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void CmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// A user close is cancelled and the form is hidden, so the same instance and its state
        /// survive for the next cell. Other close reasons proceed normally.
        /// </summary>
        private void frmCellControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Keeps mControlID and mBaseControlID in step with the selected item, using 1→103, 2→102,
        /// 3→104 and 4→108. Changes made from code are ignored while mIsLoading is true.
        /// </summary>
        private void rgShowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mIsLoading)
            {
                try
                {
                    int controlType = Convert.ToInt32(this.rgShowType.EditValue);
                    // The fourth item's Tag stores the memo text while selection 4 shows the
                    // formula prompt, so the items can be restored when the user switches back.
                    RadioGroupItem item = rgShowType.Properties.Items[3];
                    switch (controlType)
                    {
                        case 1:
                            mControlID = 103;
                            mBaseControlID = 103;
                            break;
                        case 2:
                            mControlID = 102;
                            mBaseControlID = 102;
                            break;
                        case 3:
                            mControlID = 104;
                            mBaseControlID = 104;
                            break;
                        case 4:
                            mControlID = 108;
                            mBaseControlID = 108;
                            // There is no preview for formulas, so the current preview control is
                            // removed.
                            this.groupControl3.Controls.Remove(mControl);
                            mControl = null;
                            item.Tag = memoEdit1.Text;
                            memoEdit1.Text = DoubleForFormula;
                            break;
                    }
                    // For selections 1–3, restores text stashed when switching to 4. Without a
                    // stash, the formula prompt is cleared if it is showing. The preview is then
                    // rebuilt for the new id.
                    if (controlType != 4)
                    {
                        if (item.Tag != null)
                        {
                            memoEdit1.Text = item.Tag.ToString();
                            item.Tag = null;
                        }
                        else
                        {
                            if (memoEdit1.Text == DoubleForFormula)
                            {
                                memoEdit1.Text = "";
                            }
                        }
                        PreShowControl();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
        }
        /// <summary>
        /// Read-only in effect: the setter discards the value, so the config changes only through
        /// the dialog or ShowCellConfig.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string FormulaConfigJson { get => mFormulaConfigJson; set { } }

        /// <summary>
        /// Text shown in the memo while selection 4 is active. rgShowType_SelectedIndexChanged
        /// compares against it to clear the memo when leaving that mode.
        /// </summary>
        internal const string DoubleForFormula = "<双击这里进行公式配置设置>";
        internal bool mIsCanShowClearButton = false;

        /// <summary>
        /// Only active for selection 4. It hides this form, opens frmFormulaConfig with the current
        /// node, column, columns, config and captions, and shows this form again afterwards.
        /// </summary>
        private void memoEdit1_DoubleClick(object sender, EventArgs e)
        {

            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                if (Convert.ToInt32(this.rgShowType.EditValue) == 4)
                {
                    this.Hide();
                    frmFormulaConfig frm = new frmFormulaConfig();
                    frm.Ini(mCurrentNode1, mCurrentColumn, false);
                    frm.FolderColumns = mFolderColumns;
                    frm.FormulaConfigJson = this.mFormulaConfigJson;
                    frm.SetCaption(lblCurrentRowTopic.Text, UCColumnForCellControl1.GetText());
                    sdm.ShowDialog(frm);
                    // The dialog blocks here until it is closed; mIsCancle tells whether the user
                    // cancelled.
                    frm.ShowDialog();
                    if (!frm.mIsCancle)
                    {
                        this.mFormulaConfigJson = frm.FormulaConfigJson;
                        // Reuses the save handler directly. Because the radio value is still 4, it
                        // takes the formula branch with the config just returned.
                        cmdOK_Click(null, null);
                    }
                    frm.Close();
                    sdm.Close();
                    // Setting TopMost to true and then false brings the parent window to the front
                    // without leaving it on top.
                    if (ParentForm != null)
                    {
                        ParentForm.TopMost = true;
                        ParentForm.TopMost = false;
                    }
                    TopMost = true;
                    this.Show();

                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // The finally block closes the manager again, so it is closed even when the dialog
                // path throws.
                sdm.Close();
            }
        }
    }
}
#pragma warning restore CA1416
#pragma warning restore CS0067
#pragma warning restore CS0168
