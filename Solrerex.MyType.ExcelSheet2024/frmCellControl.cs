using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 单元格的输入组件：整列、下级行或本单元格用哪种组件（及其选项），保存在文档的 tCellControl 表中
    /// </summary>
    internal partial class frmCellControl : frmDialogBase
    {
        internal UCDecsDocument mUCDecsDocument;
        internal DecsDocFileManager mDecsDocFileManager;
        internal int AbsoluteIndex;
        internal int NodeRID;
        internal TreeListColumnCollection FolderColumns;

        private string mColumnOriginalCation = "";
        private string mColumnCurrentCation = "";

        /// <summary>
        /// 组件类型（与 GetCellControl 的类型号一致）
        /// </summary>
        private static readonly int[] mControlTypes = { 101, 102, 103, 104, 105, 1, 2, 3, 4, 5 };
        /// <summary>
        /// This list must stay index-aligned with mControlTypes, because one SelectedIndex picks
        /// from both arrays.
        /// </summary>
        private static readonly string[] mControlNames = { "勾选", "多选", "单选", "下拉", "日历", "负责人", "协助人", "提醒", "决策类型", "附件" };

        public frmCellControl() : base("单元格的输入组件", "", new Size(380, 210))
        {
            InitializeComponent();
        }

        internal string Topic
        {
            set { lblTopic.Text = "行：" + value; }
        }

        internal string ColumnOriginalCation
        {
            set { mColumnOriginalCation = value; lblCaption.Text = "列：" + mColumnCurrentCation + "（" + mColumnOriginalCation + "）"; }
        }

        internal string ColumnCurrentCation
        {
            set { mColumnCurrentCation = value; lblCaption.Text = "列：" + mColumnCurrentCation + "（" + mColumnOriginalCation + "）"; }
        }

        /// <summary>
        /// 列出可选的组件
        /// </summary>
        internal void IniColumnsData()
        {
            cboControlType.Properties.Items.Clear();
            cboControlType.Properties.Items.AddRange(mControlNames);
            cboControlType.SelectedIndex = 0;
        }

        /// <summary>
        /// The range index follows the cboRange item order: 0 is the whole column, 1 is the child
        /// rows and 2 is this cell.
        /// </summary>
        private int NodeType => cboRange.SelectedIndex;

        /// <summary>
        /// A whole-column setting is stored with node ID 0, so it is shared by every row of that
        /// column.
        /// </summary>
        private int NodeIDOfRange => NodeType == 0 ? 0 : NodeRID;

        private int GetRID()
        {
            // This returns the RID of an existing setting for this column, range and node.
            // ShowClearButton treats a value above 0 as meaning a setting exists.
            return LTAnalysisDAL.tCellControlGetRID(mDecsDocFileManager, NodeIDOfRange, AbsoluteIndex, NodeType, 0);
        }

        /// <summary>
        /// 已有设置时才显示清除按钮
        /// </summary>
        internal void ShowClearButton()
        {
            cmdClearConfig.Visible = GetRID() > 0;
        }

        protected override bool DoOK()
        {
            // When nothing is selected (-1), the first control type is used.
            int controlType = mControlTypes[Math.Max(cboControlType.SelectedIndex, 0)];
            // Carriage returns are removed and the text is trimmed before newlines become ';'. So
            // "a\r\nb\r\n" becomes "a;b", while an inner blank line leaves ";;".
            string itemContent = memoItems.Text.Replace("\r", "").Trim().Replace("\n", ";");
            // The multi-select, single-select and drop-down types need at least one option. Text
            // made only of ';' separators counts as empty.
            if ((controlType == 102 || controlType == 103 || controlType == 104) && itemContent.Replace(";", "").Trim() == "")
            {
                DialogForm.ShowAlarmPrompt("请输入选项后重试", this);
                return false;
            }
            CellControlEntity entity = new CellControlEntity();
            // The RID is 0 when no setting exists yet for this column, range and node.
            entity.RID = GetRID();
            // ColumnIndex and NodeType are stored as bytes, so only values from 0 to 255 keep
            // their meaning.
            entity.ColumnIndex = (byte)AbsoluteIndex;
            entity.NodeRID = NodeIDOfRange;
            entity.NodeType = (byte)NodeType;
            entity.ControlType = (short)controlType;
            entity.BaseControlType = entity.ControlType;
            entity.ShowType = 1;
            entity.ItemContent = itemContent;
            entity.ControlName = cboControlType.Text;
            entity.Memo255 = "";
            entity.Column1Name = "";
            entity.Column1Value = "";
            entity.Column2Name = "";
            entity.Column2Value = "";
            entity.S1 = "";
            if (LTAnalysisDAL.tCellControlAdd(mDecsDocFileManager, entity) <= 0)
            {
                DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                return false;
            }
            // For a new setting the entity has no RID, so it is read back after the add and the
            // document gets the stored RID.
            int RID = entity.RID > 0 ? entity.RID : GetRID();
            mUCDecsDocument.ChangeCellControl(RID, AbsoluteIndex, NodeIDOfRange, entity.ControlType, entity.BaseControlType, NodeType,
                entity.ShowType, entity.ItemContent, entity.Column1Name, entity.Column1Value, entity.Column2Name, entity.Column2Value);
            return true;
        }

        private void cmdClearConfig_Click(object sender, EventArgs e)
        {
            try
            {
                int RID = GetRID();
                // There is nothing to clear without an existing setting. The confirmation names
                // the selected range.
                if (RID > 0 && DialogForm.Confirm("确定要清除" + cboRange.Text + "的输入组件吗？", this))
                {
                    if (LTAnalysisDAL.tCellControlDelete(mDecsDocFileManager, NodeIDOfRange, AbsoluteIndex, NodeType, 0) > 0)
                    {
                        // The document is changed only after the delete reports affected rows.
                        mUCDecsDocument.ClearCellControlConfig(NodeType, RID, AbsoluteIndex, NodeIDOfRange);
                        cmdClearConfig.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not shown to the user.
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
