/*
 * Minimal form whose constructor only builds its designer layout.
 */
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

 
    }
}
