using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// Excel 控件：显示文档中保存的工作簿（按 RGUID，或按树结点 RID 给出的数据），
    /// 编辑后保存回文档（tRowExcel，经 LTAnalysisDAL）
    /// </summary>
    public partial class UCExcel2024 : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// 工作簿内容改变（true）或已保存（false）
        /// </summary>
        public event Action<bool> OnExcelChanged;
        public event EventHandler ContentChanged;
        public event EventHandler DocumentLoaded;

        internal CellControlsManager CellControlsManager1;

        /// <summary>
        /// 是否已显示了文档中的 Excel 文件
        /// </summary>
        internal bool IsShowExcelFile = false;

        /// <summary>
        /// 是否用在树文档中（按结点 RID 保存）
        /// </summary>
        internal bool IsUseInTreeExcel = false;

        private DecsDocFileManager mDecsDocFileManager1;
        private bool mIsVIP;
        private string mRGUID = "";
        private int mNodeRID = 0;

        public UCExcel2024()
        {
            InitializeComponent();
            this.spreadsheetControl1.ContentChanged += SpreadsheetControl1_ContentChanged;
            this.spreadsheetControl1.DocumentLoaded += SpreadsheetControl1_DocumentLoaded;
        }

        internal void IniUCExcel(DecsDocFileManager DecsDocFileManager1, bool IsVIP)
        {
            mDecsDocFileManager1 = DecsDocFileManager1;
            mIsVIP = IsVIP;
        }

        private void SpreadsheetControl1_ContentChanged(object sender, EventArgs e)
        {
            ContentChanged?.Invoke(this, e);
            OnExcelChanged?.Invoke(true);
        }

        private void SpreadsheetControl1_DocumentLoaded(object sender, EventArgs e)
        {
            DocumentLoaded?.Invoke(this, e);
        }

        /// <summary>
        /// 显示文档中 RGUID 对应的 Excel 文件（没有时是新的空白工作簿）
        /// </summary>
        internal void ShowExcelFile(string RGUID)
        {
            mRGUID = RGUID;
            byte[] excelFile = LTAnalysisDAL.tRowExcelSelectExcelFileWithRGUID2(mDecsDocFileManager1, RGUID);
            LoadExcelData(excelFile);
        }

        /// <summary>
        /// 显示树结点的 Excel 数据（没有时是新的空白工作簿）
        /// </summary>
        internal void ShowExcelFile(int NodeRID, byte[] excelFileData)
        {
            // Only the node RID is stored here. SaveExcelFile uses it only when IsUseInTreeExcel
            // is true, so tree callers must set that flag.
            mNodeRID = NodeRID;
            LoadExcelData(excelFileData);
        }

        private void LoadExcelData(byte[] excelFile)
        {
            // Null or zero-length data gives a new blank workbook. Any other bytes are read as
            // Xlsx.
            if (excelFile != null && excelFile.Length > 0)
            {
                using (var ms = new MemoryStream(excelFile))
                {
                    this.spreadsheetControl1.LoadDocument(ms, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
                }
            }
            else
            {
                this.spreadsheetControl1.CreateNewDocument();
                // DocumentLoaded is raised explicitly on the blank-workbook path, so listeners get
                // it on both paths.
                DocumentLoaded?.Invoke(this, EventArgs.Empty);
            }
            IsShowExcelFile = true;
        }

        internal void LoadDocument(string fileName)
        {
            this.spreadsheetControl1.LoadDocument(fileName);
        }

        /// <summary>
        /// 把工作簿保存到文档
        /// </summary>
        internal void SaveExcelFile()
        {
            byte[] excelFile;
            using (var ms = new MemoryStream())
            {
                this.spreadsheetControl1.SaveDocument(ms, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
                // The saved bytes are copied out before the stream is disposed.
                excelFile = ms.ToArray();
            }
            // The save target is picked by IsUseInTreeExcel: node RID for tree documents,
            // otherwise the RGUID given to ShowExcelFile.
            if (IsUseInTreeExcel)
            {
                LTAnalysisDAL.tRowExcelUpdate(mDecsDocFileManager1, mNodeRID, excelFile);
            }
            else
            {
                LTAnalysisDAL.tRowExcelUpdate(mDecsDocFileManager1, mRGUID, excelFile);
            }
            // Reports the saved state once the update call returns. Its result is not checked.
            OnExcelChanged?.Invoke(false);
        }

        /// <summary>
        /// 工作簿有改动时保存
        /// </summary>
        internal void AotoSaveExcelFile()
        {
            // Skips saving when nothing has been shown yet or the workbook reports no changes.
            if (IsShowExcelFile && this.spreadsheetControl1.Modified)
            {
                SaveExcelFile();
            }
        }

        /// <summary>
        /// 复制当前工作表为新的工作表，返回新工作表
        /// </summary>
        internal Worksheet CopyWorkSheet()
        {
            Worksheet source = this.spreadsheetControl1.ActiveWorksheet;
            var worksheets = this.spreadsheetControl1.Document.Worksheets;
            // Suffixes start at 2. Sheet "Data" gives "Data (2)", or "Data (3)" if that name is
            // taken.
            int i = 2;
            while (worksheets.Contains(source.Name + " (" + i + ")"))
            {
                i++;
            }
            Worksheet newWorksheet = worksheets.Add(source.Name + " (" + i + ")");
            newWorksheet.CopyFrom(source);
            return newWorksheet;
        }

        /// <summary>
        /// 选中并显示指定的单元格，以便编辑
        /// </summary>
        internal void EditCell(string cellAddress)
        {
            CellRange cell = this.spreadsheetControl1.ActiveWorksheet.Range[cellAddress];
            this.spreadsheetControl1.ActiveWorksheet.ScrollTo(cell);
            this.spreadsheetControl1.Selection = cell;
            this.spreadsheetControl1.Focus();
        }

        /// <summary>
        /// 工作表切换后：结束单元格编辑并刷新
        /// </summary>
        internal void ActiveSheetChanged()
        {
            this.spreadsheetControl1.CloseCellEditor(CellEditorEnterValueMode.Default);
            this.spreadsheetControl1.Refresh();
        }
    }
}
