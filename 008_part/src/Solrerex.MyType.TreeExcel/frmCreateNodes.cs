using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 文档结构：每行一个标题，在当前行下生成下级行
    /// </summary>
    public partial class frmCreateNodes : XtraForm
    {
        private UCDecsDocument mUCDecsDocument;

        public frmCreateNodes()
        {
            InitializeComponent();
        }

        internal void Ini(UCDecsDocument ucDecsDocument)
        {
            mUCDecsDocument = ucDecsDocument;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                string input = memoEdit1.Text.Replace("\n", "").Trim('\r', ' ');
                TreeListNode focusedNode = mUCDecsDocument.tlFolder.FocusedNode;
                if (input == "" || focusedNode == null)
                {
                    DialogForm.ShowPrompt("请选择一行并输入内容后重试，每行一个标题。", this);
                    return;
                }
                this.Hide();
                mUCDecsDocument.PasteFromClip2(focusedNode, UCDecsDocument.ConverToDataTable(input.Split('\r')), false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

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
