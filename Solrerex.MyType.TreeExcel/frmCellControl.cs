using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 单元格输入组件设置：为整列、本行的下级行或本单元格选择输入组件（类型、显示方式、选项），保存在文档中
    /// </summary>
    public partial class frmCellControl : XtraForm
    {
        internal TreeListColumnCollection FolderColumns;
        internal DecsDocFileManager mDecsDocFileManager;
        internal UCDecsDocument mUCDecsDocument;
        internal bool mIsCanShowClearButton = false;
        internal int NodeRID;
        internal int TreeExcelRootID;
        private int mAbsoluteIndex;

        public frmCellControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置的列
        /// </summary>
        internal int AbsoluteIndex
        {
            get { return mAbsoluteIndex; }
            set { mAbsoluteIndex = value; }
        }

        /// <summary>
        /// 列出可设置输入组件的列（A-Z列）
        /// </summary>
        internal void IniColumnsData()
        {
            cboColumns.Properties.Items.Clear();
            foreach (TreeListColumn column in FolderColumns)
            {
                // Only A–Z data columns qualify: "Col" plus one letter, e.g. "ColA", exactly four
                // characters.
                if (column.FieldName.StartsWith("Col") && column.FieldName.Length == 4)
                {
                    cboColumns.Properties.Items.Add(column.GetTextCaption());
                    if (column.AbsoluteIndex == mAbsoluteIndex)
                    {
                        // Preselects the column being configured; if it is not listed, the combo's
                        // selection is left as it was.
                        cboColumns.SelectedIndex = cboColumns.Properties.Items.Count - 1;
                    }
                }
            }
        }

        internal string Topic
        {
            set { lblTopic.Text = "行：" + value; }
        }

        internal string ColumnOriginalCation
        {
            set { lblOriginalCaption.Text = "原始列：" + value; }
        }

        internal string ColumnCurrentCation
        {
            set { lblCurrentCaption.Text = "列：" + value; }
        }

        /// <summary>
        /// 已有设置时才显示清除按钮
        /// </summary>
        internal void ShowClearButton()
        {
            // Shown only when the caller allows it and a stored setting already exists for the
            // current range and column.
            cmdClearConfig.Visible = mIsCanShowClearButton && GetRID() > 0;
        }

        /// <summary>
        /// Selected range: 0 whole column, 1 the row's child rows, 2 this cell.
        /// </summary>
        private int NodeType => Convert.ToInt32(rgRange.EditValue);

        /// <summary>
        /// A whole-column setting is keyed with node 0, so it applies regardless of which row
        /// opened the dialog.
        /// </summary>
        private int NodeIDOfRange => NodeType == 0 ? 0 : NodeRID;

        private int SelectedColumnIndex()
        {
            string caption = cboColumns.Text;
            foreach (TreeListColumn column in FolderColumns)
            {
                if (column.GetTextCaption() == caption)
                {
                    return column.AbsoluteIndex;
                }
            }
            // The first column whose caption matches wins; an unmatched caption falls back to the
            // column the dialog was opened for.
            return mAbsoluteIndex;
        }

        private int GetRID()
        {
            // The key is range node, column, range type and tree root; saving and clearing use the
            // same key.
            return LTAnalysisDAL.tCellControlGetRID(mDecsDocFileManager, NodeIDOfRange, SelectedColumnIndex(), NodeType, TreeExcelRootID);
        }

        private void rgRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowClearButton();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                int controlType = Convert.ToInt32(rgControlType.EditValue);
                string itemContent = memoItems.Text.Replace("\r", "").Trim();
                // Multiple checkboxes, choose-one and dropdown need options; text of only
                // semicolons and whitespace counts as empty.
                if ((controlType == 102 || controlType == 103 || controlType == 104) && itemContent.Replace(";", "").Trim() == "")
                {
                    DialogForm.ShowAlarmPrompt("请输入选项后重试", this);
                    memoItems.Focus();
                    return;
                }
                if (!DialogForm.Confirm("确定要保存吗？", this))
                {
                    return;
                }
                int index = SelectedColumnIndex();
                int nodeType = NodeType;
                int NodeID = NodeIDOfRange;
                CellControlEntity entity = new CellControlEntity();
                // An existing setting for the same key is passed with its RID; otherwise the RID
                // is not positive.
                entity.RID = GetRID();
                entity.ColumnIndex = (byte)index;
                entity.NodeRID = NodeID;
                entity.NodeType = (byte)nodeType;
                entity.ControlType = (short)controlType;
                entity.BaseControlType = entity.ControlType;
                entity.ShowType = GetShowType(controlType, Convert.ToByte(rgShowType.EditValue));
                // One option per line becomes a semicolon list, e.g. "是\n否" gives "是;否".
                entity.ItemContent = itemContent.Replace("\n", ";").Replace("\r", "");
                entity.ControlName = rgControlType.Properties.Items[rgControlType.SelectedIndex].Description;
                entity.Memo255 = "";
                entity.Column1Name = "";
                entity.Column1Value = "";
                entity.Column2Name = "";
                entity.Column2Value = "";
                entity.D1 = TreeExcelRootID;
                entity.S1 = "";
                if (LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, entity) > 0)
                {
                    // A new row's RID is only known after the add, so it is looked up again by
                    // key.
                    int RID = entity.RID > 0 ? entity.RID : GetRID();
                    if (RID > 0)
                    {
                        mUCDecsDocument.ChangeCellControl(RID, index, NodeID, entity.ControlType, entity.BaseControlType, nodeType, entity.ShowType, entity.ItemContent, entity.Column1Name, entity.Column1Value, entity.Column2Name, entity.Column2Value, false);
                    }
                    // Hidden only on success; on failure the dialog stays open with its input.
                    this.Hide();
                }
                else
                {
                    DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdClearConfig_Click(object sender, EventArgs e)
        {
            try
            {
                int RID = GetRID();
                if (RID <= 0)
                {
                    DialogForm.ShowPrompt("可能已经删除;" + "\r\n" + "或请重试;" + "\r\n" + "或联系软件提供商。", this);
                    return;
                }
                if (DialogForm.Confirm("确定要清除" + rgRange.Properties.Items[rgRange.SelectedIndex].Description + "的输入组件吗？", this))
                {
                    int index = SelectedColumnIndex();
                    if (LTAnalysisDAL.tCellControlDelete(mDecsDocFileManager, NodeIDOfRange, index, NodeType, TreeExcelRootID) > 0)
                    {
                        // In-memory settings are cleared first, then reloaded and the folder
                        // redrawn, so the grid reflects the deletion.
                        mUCDecsDocument.ClearCellControlConfig(NodeType, RID, index, NodeIDOfRange);
                        mUCDecsDocument.IniCellControlData();
                        mUCDecsDocument.RefreshFolder();
                        cmdClearConfig.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void frmCellControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// 组件能用的显示方式：1 每个单元格都显示；其它 点击（选中）单元格时才显示。
        /// 勾选、文件、网址、公式等只在单元格中显示；日历只在点击时显示；多选、单选、下拉两种都可以。
        /// </summary>
        internal static byte GetShowType(int ControlID, byte ShowType)
        {
            // Forces the display mode the control supports, e.g. (105, 1) gives 2 and (101, 2)
            // gives 1.
            switch (ControlID)
            {
                case 102:
                case 103:
                case 104:
                    return ShowType;
                case 105:
                    return 2;
                default:
                    return 1;
            }
        }
    }
}
