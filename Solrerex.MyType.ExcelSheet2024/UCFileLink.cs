using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 文件链接组件：点按钮时由 OnSelectFileClicked 的处理者给出 SelectingFileName，
    /// 文件或文件夹存在时写入单元格并保存到组件配置的 CellValue
    /// </summary>
    public partial class UCFileLink : UCTextCellControl
    {
        /// <summary>
        /// The handler is expected to set SelectingFileName on the control it receives before
        /// returning.
        /// </summary>
        internal event Action<UCFileLink> OnSelectFileClicked;

        private string mSelectingFileName = "";

        internal UCFileLink(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell, new DevExpress.XtraEditors.ButtonEdit())
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectingFileName
        {
            set { mSelectingFileName = value; }
        }

        private void txtFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // Cleared first, so with no handler, or a handler that sets nothing, the cell
                // stays unchanged.
                mSelectingFileName = "";
                if (OnSelectFileClicked != null)
                {
                    OnSelectFileClicked(this);
                }

                if (mSelectingFileName != "")
                {
                    // Only an existing file or folder is written to the cell and saved. Any other
                    // path gets a prompt and no change.
                    if (File.Exists(mSelectingFileName) || Directory.Exists(mSelectingFileName))
                    {
                        CellText = mSelectingFileName;
                        SaveCellText(mSelectingFileName);
                    }
                    else
                    {
                        DialogForm.ShowPrompt("没有找到文件，请确认后重试。" + "\r\n" + mSelectingFileName, this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so a failing handler leaves the cell as it was.
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal static UCFileLink Create(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell,
            int RID, string CellValue, DataRow CurrentRow1, Action<UCFileLink> OnSelectFileClicked1, DecsDocFileManager DecsDocFileManager1)
        {
            UCFileLink c = new UCFileLink(Controls, tbFolder, ExcelCell);
            // Subscribed before Add, so the handler is already in place when the control is added.
            c.OnSelectFileClicked += OnSelectFileClicked1;
            return Add(c, Controls, RID, CellValue, CurrentRow1, DecsDocFileManager1);
        }
    }
}
