using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmBatchCreateNodes
    {
        private void InitializeComponent()
        {
            this.lblCurrentRow = new LabelControl();
            this.memoEdit1 = new MemoEdit();
            this.rgRelation = new RadioGroup();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.lblCurrentRow.Location = new Point(20, 15);
            this.lblCurrentRow.Size = new Size(440, 22);
            this.memoEdit1.Location = new Point(20, 45);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new Size(440, 260);
            this.rgRelation.Location = new Point(20, 315);
            this.rgRelation.Name = "rgRelation";
            this.rgRelation.Size = new Size(260, 30);
            this.rgRelation.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "下级行"),
                new RadioGroupItem(1, "同级行")});
            this.rgRelation.EditValue = 0;
            this.cmdSave.Location = new Point(360, 315);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(480, 360);
            this.Controls.Add(this.lblCurrentRow);
            this.Controls.Add(this.memoEdit1);
            this.Controls.Add(this.rgRelation);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchCreateNodes";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量新增";
            this.FormClosing += new FormClosingEventHandler(this.frmBatchCreateNodes_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl lblCurrentRow;
        internal MemoEdit memoEdit1;
        internal RadioGroup rgRelation;
        internal SimpleButton cmdSave;
    }
}
