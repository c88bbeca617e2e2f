using System;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmImportData
    {
        private Button cmdSelectFile;

        private void InitializeComponent()
        {
            this.cmdSelectFile = new Button();
            this.cmdSelectFile.Text = "选择要导入的 Excel 文件 ...";
            this.cmdSelectFile.Dock = DockStyle.Fill;
            this.cmdSelectFile.Click += new EventHandler(this.cmdSelectFile_Click);
            this.Controls.Add(this.cmdSelectFile);
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.Text = "导入数据";
        }
    }
}
