using System.Drawing;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 在当前行下一次生成若干下级行
    /// </summary>
    internal partial class frmCreateNodes : frmDialogBase
    {
        private UCDecsDocument mUCDecsDocument;

        public frmCreateNodes() : base("生成下级行", "生成的行数（1到100）：", new Size(240, 30))
        {
            InitializeComponent();
        }

        internal void Ini(UCDecsDocument ucDecsDocument)
        {
            mUCDecsDocument = ucDecsDocument;
        }

        protected override bool DoOK()
        {
            int count;
            // The count must parse as an integer from 1 to 100. Any other input shows a prompt and
            // keeps the dialog open.
            if (!int.TryParse(txtNodesCount.Text.Trim(), out count) || count < 1 || count > 100)
            {
                DialogForm.ShowPrompt("请输入1到100的行数。", this);
                return false;
            }
            mUCDecsDocument.CreateNodes(count);
            return true;
        }
    }
}
