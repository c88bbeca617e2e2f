/*
 * Small static helpers for DevExpress spreadsheet cells: fill and font colours, reading a cell's
 * text, building a range from row and column indexes, and finding a block of rows. GetRange_Q
 * scans one column of the active sheet for the row holding "扮演角色" and returns the run of filled
 * rows that starts there. The columns of that run come from the passed reference.
 */
using System.Drawing;
using DevExpress.XtraSpreadsheet;
using DevExpress.Spreadsheet;


namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// Stateless; every method works only on the arguments it gets.
    /// </summary>
    internal class SpreadSheetHelper
    {
        // Cell修改顏色
        internal static void ChangeCellColor(Cell cell, System.Drawing.Color Color1)
        {
            // The fill change is made between BeginUpdateFormatting and EndUpdateFormatting, so it
            // is applied as one formatting update.
            DevExpress.Spreadsheet.Formatting Result = cell.BeginUpdateFormatting();
            Result.Fill.BackgroundColor = Color1;
            cell.EndUpdateFormatting(Result);
        }
        internal static void ChangeCellColor(CellRange CellRange1, System.Drawing.Color BackgroundColor1)
        {
            DevExpress.Spreadsheet.Formatting Result = CellRange1.BeginUpdateFormatting();
            Result.Fill.BackgroundColor = BackgroundColor1;
            CellRange1.EndUpdateFormatting(Result);
        }

        // CellRange修改顏色
        internal static void ChangeCellColor(CellRange CellRange1, System.Drawing.Color FontColor, System.Drawing.Color BackgroundColor1)
        {
            // Font and fill are changed in the same update.
            DevExpress.Spreadsheet.Formatting Result = CellRange1.BeginUpdateFormatting();
            Result.Font.Color = FontColor;
            Result.Fill.BackgroundColor = BackgroundColor1;
            CellRange1.EndUpdateFormatting(Result);
        }
        // 判斷是否相同顏色
        internal static bool IsCellColor(Cell cell, System.Drawing.Color Color1)
        {
            // Compares the cell's fill colour with the given colour.
            return (cell.FillColor == Color1);
        }

        //查尋對應的儲存格範圍(行數不一定):扮演角色,輸入例句,補充細節.Optionl;{   }
        internal static CellRange GetRange_Q(DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1, string CellArea1)
        {
            /*以Execl行號向下找尋
                 搜尋結束條件:
                 找到開始列後遇到空白，或空白超過10次且超過100列
             */

            CellRange WorldRange1 = null;
            // Only the left and right columns of CellArea1 are used; its rows are ignored, and the
            // scan always starts at row 0 of the active sheet.
            CellRange desCellArea = spreadsheetControl1.ActiveWorksheet.Range[CellArea1];
            int StartColumn = desCellArea.LeftColumnIndex;
            int EndColumn = desCellArea.RightColumnIndex;

            Worksheet Worksheet1 = spreadsheetControl1.ActiveWorksheet;
            string CellTextValue1;
            int StartRow = -1;
            int EndRow = -1;
            int BlankCount = 0;


            // Caps the scan at 100000 rows. Before the marker is found, BlankCount counts all
            // blanks seen so far, whether or not they are consecutive.
            for (int RowIndex = 0; RowIndex < 100000; RowIndex++)
            {
                CellTextValue1 = GetCellTextValue(Worksheet1.Cells[RowIndex, StartColumn]);
                if (CellTextValue1 != "")
                {

                    //有資料就進行處理
                    if (CellTextValue1 == "扮演角色")
                    {
                        //如果第1次找到
                        if (StartRow < 0)
                        {
                            // Later rows with the same text are treated as ordinary filled rows.
                            StartRow = RowIndex;
                        }

                    }

                }
                else
                {
                    //如果已找到開始列,遇到空白就結束
                    if (StartRow >= 0)
                    {
                        // The range ends on the last filled row before the first blank after the
                        // marker.
                        EndRow = RowIndex - 1;
                        break;
                    }
                    else
                    {
                        //空白超過10次且超過100列就結束
                        BlankCount += 1;
                        // Stops early only when more than 10 blanks have been seen and the scan is
                        // past row 100.
                        if (BlankCount > 10 && RowIndex > 100)
                        {
                            break;
                        }

                    }
                }
            }

            // At least one filled row must follow the marker: the marker on row index 3 with rows
            // 4 and 5 filled gives rows 3 to 5, but a marker followed directly by a blank returns
            // null.
            if (StartRow >= 0 && EndRow > StartRow)
            {
                WorldRange1 = GetCellRange(Worksheet1, StartRow, EndRow, StartColumn, EndColumn);
            }

            return WorldRange1;
        }

        internal static CellRange GetCellRange(Worksheet Worksheet1, int TopRowIndex, int BottomRowIndex, int LeftColumnIndex, int RigthColumnIndex)
        {

            // Builds an A1 string from the two corner cells, e.g. "A4:C6", and looks it up on the
            // same sheet.
            Cell cell1 = Worksheet1.Cells[TopRowIndex, LeftColumnIndex];
            Cell cell2 = Worksheet1.Cells[BottomRowIndex, RigthColumnIndex];
            string ReferenceA1 = cell1.GetReferenceA1();
            string ReferenceB1 = cell2.GetReferenceA1();
            string CellArea1 = ReferenceA1 + ":" + ReferenceB1;
            return Worksheet1.Range[CellArea1];

        }

        // 取出儲存格文字內容
        internal static string GetCellTextValue(CellValue CellValue1)
        {
            string strText = "";
            // Empty and error values give ""; text is trimmed, and any non-text value is turned
            // into its string and trimmed.
            if (CellValue1.IsEmpty == false && CellValue1.IsError == false)
            {
                if (CellValue1.IsText == true)
                {
                    if (CellValue1.TextValue != null)
                    {
                        strText = CellValue1.TextValue.ToString().Trim();
                    }
                    else
                    {
                        strText = "";
                    }

                }
                else
                {
                    // 數值
                    strText = CellValue1.ToString().Trim();
                }
            }
            return strText;
        }

        // 取出儲存格文字內容
        internal static string GetCellTextValue(CellRange cellRange)
        {
            // Reads the value of the range as a whole and returns its text the same way.
            return GetCellTextValue(cellRange.Value);
        }
    }
}
