using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmColumnWidth
    {
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.cboColumns = new ComboBoxEdit();
            this.txtWidth = new TextEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new Point(30, 30);
            this.labelControl1.Size = new Size(60, 22);
            this.labelControl1.Text = "列：";
            this.cboColumns.Location = new Point(95, 27);
            this.cboColumns.Name = "cboColumns";
            this.cboColumns.Size = new Size(180, 24);
            this.cboColumns.SelectedIndexChanged += new EventHandler(this.cboColumns_SelectedIndexChanged);
            this.labelControl2.Location = new Point(30, 65);
            this.labelControl2.Size = new Size(60, 22);
            this.labelControl2.Text = "宽度：";
            this.txtWidth.Location = new Point(95, 62);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new Size(100, 24);
            this.cmdSave.Location = new Point(95, 105);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(310, 155);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cboColumns);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmColumnWidth";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "修改列宽";
            this.FormClosing += new FormClosingEventHandler(this.frmColumnWidth_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        internal ComboBoxEdit cboColumns;
        internal TextEdit txtWidth;
        internal SimpleButton cmdSave;
    }
}
