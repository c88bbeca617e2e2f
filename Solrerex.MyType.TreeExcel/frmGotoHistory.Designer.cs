using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmGotoHistory
    {
        private void InitializeComponent()
        {
            this.listBoxControl1 = new ListBoxControl();
            this.SuspendLayout();
            this.listBoxControl1.Dock = DockStyle.Fill;
            this.listBoxControl1.Name = "listBoxControl1";
            this.listBoxControl1.DoubleClick += new EventHandler(this.listBoxControl1_DoubleClick);
            this.ClientSize = new Size(360, 420);
            this.Controls.Add(this.listBoxControl1);
            this.Name = "frmGotoHistory";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "浏览历史";
            this.FormClosing += new FormClosingEventHandler(this.frmGotoHistory_FormClosing);
            this.ResumeLayout(false);
        }

        internal ListBoxControl listBoxControl1;
    }
}
