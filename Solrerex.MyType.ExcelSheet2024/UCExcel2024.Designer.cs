using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCExcel2024
    {
        internal SpreadsheetControl spreadsheetControl1;
        private Panel plExcel;

        private void InitializeComponent()
        {
            this.plExcel = new Panel();
            this.spreadsheetControl1 = new SpreadsheetControl();
            this.plExcel.SuspendLayout();
            this.SuspendLayout();
            this.plExcel.Controls.Add(this.spreadsheetControl1);
            this.plExcel.Dock = DockStyle.Fill;
            this.plExcel.Location = new System.Drawing.Point(0, 0);
            this.plExcel.Name = "plExcel";
            this.spreadsheetControl1.Dock = DockStyle.Fill;
            this.spreadsheetControl1.Location = new System.Drawing.Point(0, 0);
            this.spreadsheetControl1.Name = "spreadsheetControl1";
            this.Controls.Add(this.plExcel);
            this.Name = "UCExcel2024";
            this.Size = new System.Drawing.Size(800, 600);
            this.plExcel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
