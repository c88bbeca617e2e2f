using System.Drawing;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmTreeConfig
    {
        internal readonly TextEdit txtRowHeight = new TextEdit { Location = new Point(0, 0), Width = 100 };
        internal readonly TextEdit txtRowFontSize = new TextEdit { Location = new Point(110, 0), Width = 100 };
        internal readonly TextEdit txtHeadFontSize = new TextEdit { Location = new Point(220, 0), Width = 100 };

        private void InitializeComponent()
        {
            System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel { Size = new Size(320, 30) };
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { txtRowHeight, txtRowFontSize, txtHeadFontSize });
            AddInput(panel);
        }
    }
}
