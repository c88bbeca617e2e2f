using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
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
                if (column.FieldName.StartsWith("Col") && column.FieldName.Length == 4)
                {
                    cboColumns.Properties.Items.Add(column.GetTextCaption());
                    if (column.AbsoluteIndex == mAbsoluteIndex)
                    {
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
            cmdClearConfig.Visible = mIsCanShowClearButton && GetRID() > 0;
        }

        private int NodeType => Convert.ToInt32(rgRange.EditValue);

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
            return mAbsoluteIndex;
        }

        private int GetRID()
        {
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
                entity.RID = GetRID();
                entity.ColumnIndex = (byte)index;
                entity.NodeRID = NodeID;
                entity.NodeType = (byte)nodeType;
                entity.ControlType = (short)controlType;
                entity.BaseControlType = entity.ControlType;
                entity.ShowType = GetShowType(controlType, Convert.ToByte(rgShowType.EditValue));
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
                    int RID = entity.RID > 0 ? entity.RID : GetRID();
                    if (RID > 0)
                    {
                        mUCDecsDocument.ChangeCellControl(RID, index, NodeID, entity.ControlType, entity.BaseControlType, nodeType, entity.ShowType, entity.ItemContent, entity.Column1Name, entity.Column1Value, entity.Column2Name, entity.Column2Value, false);
                    }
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
    
        private void InitializeComponent()
        {
            this.lblTopic = new LabelControl();
            this.lblOriginalCaption = new LabelControl();
            this.lblCurrentCaption = new LabelControl();
            this.cboColumns = new ComboBoxEdit();
            this.rgRange = new RadioGroup();
            this.rgControlType = new RadioGroup();
            this.rgShowType = new RadioGroup();
            this.memoItems = new MemoEdit();
            this.cmdOK = new SimpleButton();
            this.cmdClearConfig = new SimpleButton();
            this.SuspendLayout();
            this.lblTopic.Location = new Point(20, 12);
            this.lblTopic.Size = new Size(520, 22);
            this.lblOriginalCaption.Location = new Point(20, 40);
            this.lblOriginalCaption.Size = new Size(150, 22);
            this.lblCurrentCaption.Location = new Point(180, 40);
            this.lblCurrentCaption.Size = new Size(150, 22);
            this.cboColumns.Location = new Point(340, 37);
            this.cboColumns.Name = "cboColumns";
            this.cboColumns.Size = new Size(180, 24);
            this.rgRange.Location = new Point(20, 70);
            this.rgRange.Name = "rgRange";
            this.rgRange.Size = new Size(520, 30);
            this.rgRange.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "整列"),
                new RadioGroupItem(1, "本行的下级行"),
                new RadioGroupItem(2, "本单元格")});
            this.rgRange.EditValue = 0;
            this.rgRange.SelectedIndexChanged += new EventHandler(this.rgRange_SelectedIndexChanged);
            this.rgControlType.Location = new Point(20, 105);
            this.rgControlType.Name = "rgControlType";
            this.rgControlType.Size = new Size(520, 60);
            this.rgControlType.Properties.ItemsLayout = RadioGroupItemsLayout.Flow;
            this.rgControlType.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(101, "单个勾选框"),
                new RadioGroupItem(102, "多个勾选框"),
                new RadioGroupItem(103, "多选一"),
                new RadioGroupItem(104, "下拉框"),
                new RadioGroupItem(105, "日历"),
                new RadioGroupItem(106, "网址"),
                new RadioGroupItem(107, "文件")});
            this.rgControlType.EditValue = 101;
            this.rgShowType.Location = new Point(20, 170);
            this.rgShowType.Name = "rgShowType";
            this.rgShowType.Size = new Size(520, 30);
            this.rgShowType.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem((byte)1, "每个单元格都显示"),
                new RadioGroupItem((byte)2, "点击单元格时显示")});
            this.rgShowType.EditValue = (byte)1;
            this.memoItems.Location = new Point(20, 205);
            this.memoItems.Name = "memoItems";
            this.memoItems.Size = new Size(520, 150);
            this.cmdOK.Location = new Point(330, 365);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(100, 30);
            this.cmdOK.Text = "保 存";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdClearConfig.Location = new Point(440, 365);
            this.cmdClearConfig.Name = "cmdClearConfig";
            this.cmdClearConfig.Size = new Size(100, 30);
            this.cmdClearConfig.Text = "清 除";
            this.cmdClearConfig.Visible = false;
            this.cmdClearConfig.Click += new EventHandler(this.cmdClearConfig_Click);
            this.ClientSize = new Size(560, 410);
            this.Controls.Add(this.lblTopic);
            this.Controls.Add(this.lblOriginalCaption);
            this.Controls.Add(this.lblCurrentCaption);
            this.Controls.Add(this.cboColumns);
            this.Controls.Add(this.rgRange);
            this.Controls.Add(this.rgControlType);
            this.Controls.Add(this.rgShowType);
            this.Controls.Add(this.memoItems);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdClearConfig);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCellControl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "单元格输入组件设置";
            this.FormClosing += new FormClosingEventHandler(this.frmCellControl_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl lblTopic;
        private LabelControl lblOriginalCaption;
        private LabelControl lblCurrentCaption;
        internal ComboBoxEdit cboColumns;
        internal RadioGroup rgRange;
        internal RadioGroup rgControlType;
        internal RadioGroup rgShowType;
        internal MemoEdit memoItems;
        internal SimpleButton cmdOK;
        internal SimpleButton cmdClearConfig;
    }
}
