using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmGetSelecton
    {
        internal TextBox txtCellArea = new TextBox { Size = new Size(360, 28) };

        private void InitializeComponent()
        {
            AddInput(txtCellArea);
        }
    }
}
