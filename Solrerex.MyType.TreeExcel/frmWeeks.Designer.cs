using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmWeeks
    {
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.dateStart = new DateEdit();
            this.dateEnd = new DateEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new System.Drawing.Point(30, 30);
            this.labelControl1.Size = new System.Drawing.Size(90, 22);
            this.labelControl1.Text = "开始日期：";
            this.dateStart.Location = new System.Drawing.Point(125, 27);
            this.dateStart.Name = "dateStart";
            this.dateStart.Size = new System.Drawing.Size(180, 24);
            this.labelControl2.Location = new System.Drawing.Point(30, 70);
            this.labelControl2.Size = new System.Drawing.Size(90, 22);
            this.labelControl2.Text = "结束日期：";
            this.dateEnd.Location = new System.Drawing.Point(125, 67);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(180, 24);
            this.cmdSave.Location = new System.Drawing.Point(125, 115);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new System.Drawing.Size(350, 170);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.dateStart);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.dateEnd);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWeeks";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "生成周数";
            this.FormClosing += new FormClosingEventHandler(this.frmWeeks_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        internal DateEdit dateStart;
        internal DateEdit dateEnd;
        internal SimpleButton cmdSave;
    }
}
