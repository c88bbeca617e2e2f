using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmCellControl
    {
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
