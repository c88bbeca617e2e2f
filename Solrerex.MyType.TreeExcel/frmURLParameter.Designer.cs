using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmURLParameter
    {
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.txtOriginalCaption = new TextEdit();
            this.txtCaption = new TextEdit();
            this.txtParameter = new TextEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new Point(30, 30);
            this.labelControl1.Size = new Size(100, 22);
            this.labelControl1.Text = "原始标题：";
            this.txtOriginalCaption.Location = new Point(135, 27);
            this.txtOriginalCaption.Properties.ReadOnly = true;
            this.txtOriginalCaption.Size = new Size(200, 24);
            this.labelControl2.Location = new Point(30, 65);
            this.labelControl2.Size = new Size(100, 22);
            this.labelControl2.Text = "列的标题：";
            this.txtCaption.Location = new Point(135, 62);
            this.txtCaption.Properties.ReadOnly = true;
            this.txtCaption.Size = new Size(200, 24);
            this.labelControl3.Location = new Point(30, 100);
            this.labelControl3.Size = new Size(100, 22);
            this.labelControl3.Text = "网址参数：";
            this.txtParameter.Location = new Point(135, 97);
            this.txtParameter.Name = "txtParameter";
            this.txtParameter.Size = new Size(200, 24);
            this.cmdSave.Location = new Point(135, 140);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(370, 190);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtOriginalCaption);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtCaption);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtParameter);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmURLParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "网址参数";
            this.FormClosing += new FormClosingEventHandler(this.frmURLParameter_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private TextEdit txtOriginalCaption;
        private TextEdit txtCaption;
        internal TextEdit txtParameter;
        internal SimpleButton cmdSave;
    }
}
