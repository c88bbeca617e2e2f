using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmCreateNodes
    {
        private void InitializeComponent()
        {
            this.memoEdit1 = new MemoEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.memoEdit1.Location = new Point(20, 20);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new Size(400, 240);
            this.cmdSave.Location = new Point(320, 270);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(440, 315);
            this.Controls.Add(this.memoEdit1);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateNodes";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文档结构";
            this.ResumeLayout(false);
        }

        internal MemoEdit memoEdit1;
        internal SimpleButton cmdSave;
    }
}
