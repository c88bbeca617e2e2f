using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmTreeConfig
    {
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.txtRowHeight = new TextEdit();
            this.txtRowFontSize = new TextEdit();
            this.txtHeadFontSize = new TextEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new Point(30, 30);
            this.labelControl1.Size = new Size(110, 22);
            this.labelControl1.Text = "行高：";
            this.txtRowHeight.Location = new Point(145, 27);
            this.txtRowHeight.Name = "txtRowHeight";
            this.txtRowHeight.Size = new Size(100, 24);
            this.labelControl2.Location = new Point(30, 65);
            this.labelControl2.Size = new Size(110, 22);
            this.labelControl2.Text = "行字体大小：";
            this.txtRowFontSize.Location = new Point(145, 62);
            this.txtRowFontSize.Name = "txtRowFontSize";
            this.txtRowFontSize.Size = new Size(100, 24);
            this.labelControl3.Location = new Point(30, 100);
            this.labelControl3.Size = new Size(110, 22);
            this.labelControl3.Text = "标题字体大小：";
            this.txtHeadFontSize.Location = new Point(145, 97);
            this.txtHeadFontSize.Name = "txtHeadFontSize";
            this.txtHeadFontSize.Size = new Size(100, 24);
            this.cmdSave.Location = new Point(145, 140);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(300, 190);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtRowHeight);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtRowFontSize);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtHeadFontSize);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTreeConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "树表设置";
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        internal TextEdit txtRowHeight;
        internal TextEdit txtRowFontSize;
        internal TextEdit txtHeadFontSize;
        internal SimpleButton cmdSave;
    }
}
