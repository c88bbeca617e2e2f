using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmSelectCondictionCell
    {
        internal TextBox txtCondictionCell = new TextBox { Size = new Size(360, 28) };

        private void InitializeComponent()
        {
            AddInput(txtCondictionCell);
        }
    }
}
