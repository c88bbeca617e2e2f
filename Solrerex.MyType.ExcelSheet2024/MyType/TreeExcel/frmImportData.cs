using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.ExcelSheet2024;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 导入数据：把选定的 .xlsx 文件第一个工作表的值，从当前单元格起写入当前工作表
    /// </summary>
    internal partial class frmImportData : DevExpress.XtraEditors.XtraForm
    {
        internal TreeListNode mCurrentNode;
        internal SpreadsheetControl mSpreadsheetControl1;
        internal TreeExcelConfig TreeExcelConfig1;
        internal string mDecsFullFileName = "";

        public frmImportData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog opens in the folder of mDecsFullFileName when one is set. The form closes
        /// only after a successful import; on error the exception is logged and the form stays
        /// open.
        /// </summary>
        private void cmdSelectFile_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dialog = new OpenFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" })
                {
                    if (mDecsFullFileName != "")
                    {
                        dialog.InitialDirectory = Path.GetDirectoryName(mDecsFullFileName);
                    }
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        ImportFile(dialog.FileName);
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Copies values only, no formatting. Source row and column indexes are absolute, so source
        /// B2 (1,1) pasted at active cell C3 (2,2) lands in D4. Empty source cells are skipped,
        /// leaving those target cells unchanged.
        /// </summary>
        internal void ImportFile(string fileName)
        {
            var source = new Workbook();
            using (var stream = File.OpenRead(fileName))
            {
                source.LoadDocument(stream, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
            }
            Worksheet from = source.Worksheets[0];
            Worksheet to = mSpreadsheetControl1.ActiveWorksheet;
            Cell start = mSpreadsheetControl1.ActiveCell;
            foreach (Cell cell in from.GetUsedRange())
            {
                if (!cell.Value.IsEmpty)
                {
                    to.Cells[start.RowIndex + cell.RowIndex, start.ColumnIndex + cell.ColumnIndex].Value = cell.Value;
                }
            }
        }
    }
}
