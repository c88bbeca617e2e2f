using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmDictionaryName
    {
        internal ListBox lstDictionaryName = new ListBox { Size = new Size(300, 200) };

        private void InitializeComponent()
        {
            AddInput(lstDictionaryName);
        }
    }
}
