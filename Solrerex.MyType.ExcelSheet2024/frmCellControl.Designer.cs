using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class frmCellControl
    {
        private readonly Label lblTopic = new Label { Location = new Point(0, 0), Size = new Size(380, 20) };
        private readonly Label lblCaption = new Label { Location = new Point(0, 22), Size = new Size(380, 20) };
        internal readonly ComboBoxEdit cboRange = new ComboBoxEdit { Location = new Point(0, 46), Width = 180 };
        internal readonly ComboBoxEdit cboControlType = new ComboBoxEdit { Location = new Point(200, 46), Width = 180 };
        internal readonly MemoEdit memoItems = new MemoEdit { Location = new Point(0, 80), Size = new Size(380, 90) };
        internal readonly Button cmdClearConfig = new Button { Location = new Point(0, 176), Size = new Size(120, 28), Text = "清除输入组件" };

        private void InitializeComponent()
        {
            Panel panel = new Panel { Size = new Size(380, 210) };
            cboRange.Properties.Items.AddRange(new object[] { "整列", "下级行", "本单元格" });
            cboRange.SelectedIndex = 2;
            cboRange.SelectedIndexChanged += (s, e) => ShowClearButton();
            cmdClearConfig.Click += new EventHandler(cmdClearConfig_Click);
            panel.Controls.AddRange(new Control[] { lblTopic, lblCaption, cboRange, cboControlType, memoItems, cmdClearConfig });
            AddInput(panel);
        }
    }
}
