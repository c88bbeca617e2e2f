/*
 * Defines the abstract base for WinForms controls that sit on top of a spreadsheet cell range and
 * edit or show that range's content. The constructor stores the shared control collection, the
 * spreadsheet control taken from the tree object and the target range, then records the
 * spreadsheet's current top and left. Subclasses implement colour and font refresh, zoom reaction
 * and cell-change reaction, while CellControlsManager moves and sizes each instance through the
 * location queue and visible-range fields. The Save overloads write through LTAnalysisDAL first
 * and then copy the value into the in-memory DataRows, and Remove detaches the control and drops
 * its references.
 */
namespace Solrerex.MyType.ExcelSheet2024
{
    using Solrerex.Data.QUAVABEX.LTAnalysis;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data;
    using DevExpress.XtraSpreadsheet;
    using DevExpress.Spreadsheet;
    using System.Data.Common;


    /// <summary>
    /// 单元格的控件
    /// </summary>
    public abstract class BaseCellControl : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// 控件的集合
        /// </summary>
        protected internal ControlCollection mFormControls;

        /// <summary>
        /// 容器
        /// </summary>
        protected internal SpreadsheetControl mSpreadsheetControl;
        /// <summary>
        /// 单元格对象
        /// </summary>
        protected internal CellRange mExcelCell;
        /// <summary>
        /// Hold the spreadsheet control's Top and Left as last read by SetExcelLocaion. They stay 0
        /// only until the constructor calls that method.
        /// </summary>
        protected internal int FolderTop = 0;
        protected internal int FolderLeft = 0;

        /// <summary>
        /// Excel和OutLook的TREE对象
        /// </summary>
        protected internal UCTreeExcel2024 mUCTreeExcel1 = null;


        /// <summary>
        /// Save(string, DataTable) reads RID and CurrentRow from these fields rather than from its
        /// arguments, so both must be assigned before that overload is called.
        /// </summary>
        internal int RID = 0;
        internal DataRow CurrentRow = null;

        /// <summary>
        /// Recent positions reported for this control by CellControlsManager.CustomDrawCell. A new
        /// position is applied only after this queue shows it repeatedly, and the queue is emptied
        /// whenever the visible range changes.
        /// </summary>
        internal Queue<Point> mLocationChangeds;
        internal bool IsSetLocation;

        /// <summary>
        /// 计数据访问
        /// </summary>
        internal DecsDocFileManager DecsDocFileManager1 = null;


        internal string CellValue = "";


        /// <summary>
        /// Text of the spreadsheet's visible range that the queued positions belong to. It starts
        /// empty, so the first draw always differs from it and resets the queue.
        /// </summary>
        internal string MyVisibleRange = "";



        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Controls"></param>
        /// <param name="UCTreeExcel1"></param>
        /// <param name="ExcelCell"></param>
        internal BaseCellControl(ControlCollection Controls, UCTreeExcel2024 UCTreeExcel1,
                            CellRange ExcelCell)
        {
            // The queue is created first so it exists even if a later step in the constructor
            // throws.
            this.mLocationChangeds = new Queue<Point>();

            this.mFormControls = Controls;
            // UCTreeExcel1 must not be null, because the spreadsheet control is read from it.
            this.mSpreadsheetControl = UCTreeExcel1.spreadsheetControl1;
            this.mExcelCell = ExcelCell;
            this.mUCTreeExcel1 = UCTreeExcel1;
            // Must run after mSpreadsheetControl is assigned, since it reads that control's Top
            // and Left.
            this.SetExcelLocaion();

        }

        ~BaseCellControl()
        {
        }

        /// <summary>
        /// 是否刷新颜色
        /// </summary>
        internal abstract void RefreshColorAndFont();

        internal abstract void ExcelZoomChanged(float scale);

        /// <summary>
        /// 设置excel控件最新位置
        /// </summary>
        internal void SetExcelLocaion()
        {
            this.FolderTop = this.mSpreadsheetControl.Top;
            this.FolderLeft = this.mSpreadsheetControl.Left;
        }

        /// <summary>
        /// 保存单元格值
        /// </summary>
        internal void Save(int RID, string CellValue, DataRow CurrentRow1)
        {
            // The stored value is written first. If this call throws, the in-memory row below is
            // left unchanged.
            LTAnalysisDAL.tCellControlForExcelSheetUpdateCellValue(DecsDocFileManager1, RID, CellValue);

            // CurrentRow1 must have a "CellValue" column.
            CurrentRow1["CellValue"] = CellValue;
        }

        /// <summary>
        /// 保存ItemData
        /// </summary>
        internal void Save(string ItemData, DataTable dtDataGrid)
        {
            // Uses the RID field, not a parameter, to pick the stored record.
            LTAnalysisDAL.tCellControlForExcelSheetUpdateItemData(DecsDocFileManager1, RID, ItemData);

            CurrentRow["ItemData"] = ItemData;

            // A separate view is built so the grid table's own filtering is not changed. For
            // example, RID 7 gives the filter "RID=7".
            DataView dv = new DataView(dtDataGrid);
            dv.RowFilter = "RID=" + RID.ToString();

            // The grid row is updated only when exactly one row matches. AcceptChanges then
            // commits every pending change in that table, so the edited row is no longer marked as
            // modified.
            if (dv.Count == 1)
            {
                dv[0]["ItemData"] = ItemData;
                dtDataGrid.AcceptChanges();
            }



        }

        internal abstract void CellValueChanged(SpreadsheetCellEventArgs e);



        /// <summary>
        /// Clears every reference before removing the control from its parent collection, so the
        /// control cannot be used after this. Because mFormControls ends up null, this is meant to
        /// be called once.
        /// </summary>
        protected internal virtual void Remove()
        {


            this.CurrentRow = null;
            this.mUCTreeExcel1 = null;
            this.mExcelCell = null;
            this.mSpreadsheetControl = null;
            this.DecsDocFileManager1 = null;


            this.mFormControls.Remove(this);
            this.mFormControls = null;


        }

        /// <summary>
        /// Maps pure black to white, ignoring alpha; every other colour is returned unchanged. For
        /// example, R=0, G=0, B=0 becomes White, while R=0, G=0, B=1 stays as it is.
        /// </summary>
        internal static System.Drawing.Color GetColor3(Color value)
        {
            System.Drawing.Color xResult = value;
            if (value.R == 0 && value.G == 0 && value.B == 0)
            {
                xResult = System.Drawing.Color.White;
            }

            return xResult;
        }

        /// <summary>
        /// Writes only the first cell of the range, which is the top-left cell of a merged or
        /// multi-cell range.
        /// </summary>
        internal static void SetFirstCellValue(CellRange Range1, string Value)
        {
            Range1[0].Value = Value;




        }

        internal static void SetFirstCellValue(CellRange Range1, int Value)
        {
            Range1[0].Value = Value;




        }


        /// <summary>
        /// Returns an empty string when the first cell has no value.
        /// </summary>
        internal static string GetFirstCellValue(CellRange Range1)
        {
            string xResult = "";

            if (Range1[0].Value != null)
            {
                xResult = Range1[0].Value.ToString();
            }

            return xResult;
        }




        protected Font GetFirstCellFont()
        {
            // ActiveViewZoom is a percentage, so 150 gives a scale of 1.5.
            float scale = this.mSpreadsheetControl.ActiveViewZoom / (float)100;

            return BaseCellControl.GetFirstCellFont(this.mExcelCell, scale);

        }


        protected static Font GetFirstCellFont(CellRange excelCell, float scale)
        {


            SpreadsheetFont ExcelFont1 = excelCell[0].Font;







            // Only the face name and the scaled size are carried over; bold, italic and colour are
            // not. For example, an 11 pt cell font at 150% zoom gives 16.5.
            return new Font(ExcelFont1.Name, (float)ExcelFont1.Size * scale);

        }




    }
}
