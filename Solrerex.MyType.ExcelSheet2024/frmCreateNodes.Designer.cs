using DevExpress.XtraEditors;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmCreateNodes
    {
        internal readonly TextEdit txtNodesCount = new TextEdit { Width = 120 };

        private void InitializeComponent()
        {
            AddInput(txtNodesCount);
        }
    }
}
