using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmItemData
    {
        internal TextBox txtItemData = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(360, 220) };

        private void InitializeComponent()
        {
            AddInput(txtItemData);
        }
    }
}
