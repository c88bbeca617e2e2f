using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmFastCreateControl
    {
        internal TextBox txtCellArea = new TextBox { Size = new Size(388, 28) };
        internal ComboBox cboControlType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 100), Size = new Size(388, 28) };
        internal TextBox txtItemData = new TextBox { Location = new Point(12, 160), Size = new Size(388, 28) };

        private void InitializeComponent()
        {
            AddInput(txtCellArea);
            this.Controls.Add(new Label { Location = new Point(12, 75), Size = new Size(388, 24), Text = "输入组件类型：" });
            this.Controls.Add(this.cboControlType);
            this.Controls.Add(new Label { Location = new Point(12, 135), Size = new Size(388, 24), Text = "选项数据：" });
            this.Controls.Add(this.txtItemData);
            this.Load += frmFastCreateControl_Load;
        }
    }
}
