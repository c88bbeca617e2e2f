using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmYearMonthDay
    {
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.comboBoxEdit1 = new ComboBoxEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new System.Drawing.Point(30, 30);
            this.labelControl1.Size = new System.Drawing.Size(60, 22);
            this.labelControl1.Text = "年份：";
            this.comboBoxEdit1.Location = new System.Drawing.Point(95, 27);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Size = new System.Drawing.Size(150, 24);
            this.cmdSave.Location = new System.Drawing.Point(95, 75);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmYearMonthDay";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "生成年-月-日";
            this.FormClosing += new FormClosingEventHandler(this.frmYearMonthDay_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        internal ComboBoxEdit comboBoxEdit1;
        internal SimpleButton cmdSave;
    }
}
