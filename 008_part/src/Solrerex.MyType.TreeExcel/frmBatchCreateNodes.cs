using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 批量新增：每行一个标题，加为当前行的下级行或同级行
    /// </summary>
    public partial class frmBatchCreateNodes : XtraForm
    {
        internal bool mIsCancle = true;
        /// <summary>0 下级行；1 同级行</summary>
        internal int mRelation;
        internal string mInput = "";

        public frmBatchCreateNodes()
        {
            InitializeComponent();
        }

        /// <summary>当前行</summary>
        internal string CurrentRow
        {
            set { lblCurrentRow.Text = "当前行：" + value; }
        }

        internal Font TreeRowFont
        {
            set { memoEdit1.Font = value; }
        }

        //放弃
        private void frmBatchCreateNodes_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                mIsCancle = true;
                this.Hide();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                string input = memoEdit1.Text.Replace("\n", "").Trim('\r', ' ');
                if (input == "")
                {
                    DialogForm.ShowPrompt("请输入内容后重试，每行一个标题。", this);
                    return;
                }
                mInput = input;
                mRelation = Convert.ToInt32(rgRelation.EditValue);
                mIsCancle = false;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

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
