using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmCondictionColor
    {
        internal TextBox txtCondictionCell = new TextBox { Size = new Size(200, 28) };
        internal ComboBox cboWhereCells = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(230, 40), Size = new Size(230, 28) };
        internal DataGridView gvCondiction = new DataGridView { Location = new Point(12, 78), Size = new Size(448, 200) };

        private void InitializeComponent()
        {
            AddInput(txtCondictionCell);
            this.cboWhereCells.Items.AddRange(new object[] { "改变组件所在单元格", "改变组件所在行", "改变组件所在列" });
            var colCompare = new DataGridViewComboBoxColumn { HeaderText = "比较", Width = 60 };
            colCompare.Items.AddRange("=", ">", "<", "≥", "≤");
            this.gvCondiction.Columns.Add(colCompare);
            this.gvCondiction.Columns.Add("Value", "值");
            this.gvCondiction.Columns.Add("FontColor", "字体颜色(R,G,B)");
            this.gvCondiction.Columns.Add("BackColor", "背景颜色(R,G,B)");
            this.Controls.Add(this.cboWhereCells);
            this.Controls.Add(this.gvCondiction);
        }
    }
}
