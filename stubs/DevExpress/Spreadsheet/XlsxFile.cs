// Part of the DevExpress.Spreadsheet stand-in (DevExpress is not served here): reads and writes a workbook as a real
// .xlsx file through the ClosedXML package (values, fills, fonts, alignment, sizes, hidden rows/columns,
// worksheet-scoped defined names, sheet ids, protection, active sheet).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    internal static class XlsxFile
    {
        /// <summary>
        /// Only values, solid fills, font name, size and colour, horizontal alignment, indent,
        /// shrink-to-fit, sizes, hidden rows and columns, sheet-scoped names and protection are
        /// read. Formulas (only their values are kept), number formats, borders and workbook-scoped
        /// names are dropped, which DevExpress keeps on load.
        /// </summary>
        internal static void Load(Workbook workbook, Stream stream)
        {
            using (var xl = new XLWorkbook(stream))
            {
                workbook.Worksheets.Reset();
                Worksheet active = null;
                int[] ids = ReadSheetIds(xl);
                int position = 0;
                foreach (IXLWorksheet xs in xl.Worksheets)
                {
                    int id = position < ids.Length ? ids[position] : position + 1;
                    position++;
                    var sheet = new Worksheet(workbook, xs.Name, id);
                    workbook.UseSheetId(id);
                    workbook.Worksheets.mSheets.Add(sheet);
                    ReadSheet(xs, sheet);
                    if (xs.TabActive)
                    {
                        active = sheet;
                    }
                }
                foreach (IXLWorksheet xs in xl.Worksheets)
                {
                    Worksheet sheet = workbook.Worksheets[xs.Name];
                    foreach (IXLNamedRange named in xs.NamedRanges)
                    {
                        sheet.DefinedNames.Add(named.Name, named.RefersTo);
                    }
                }
                if (workbook.Worksheets.Count == 0)
                {
                    workbook.CreateNewDocument();
                }
                workbook.Worksheets.SetActiveSilently(active ?? workbook.Worksheets[0]);
            }
        }

        /// <summary>The worksheets' ids, in sheet order, kept in a custom document property.</summary>
        private const string SheetIdsProperty = "WorksheetIds";

        private static int[] ReadSheetIds(XLWorkbook xl)
        {
            IXLCustomProperty property = xl.CustomProperties.FirstOrDefault(p => p.Name == SheetIdsProperty);
            if (property == null)
            {
                return new int[0];
            }
            return property.GetValue<string>().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => int.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        }

        private static void ReadSheet(IXLWorksheet xs, Worksheet sheet)
        {
            foreach (IXLCell xc in xs.CellsUsed(XLCellsUsedOptions.All))
            {
                int row = xc.Address.RowNumber - 1;
                int column = xc.Address.ColumnNumber - 1;
                CellData data = sheet.GetOrAddData(row, column);
                data.Value = ReadValue(xc);
                IXLStyle style = xc.Style;
                if (style.Fill.PatternType == XLFillPatternValues.Solid)
                {
                    data.Fill = ReadColor(style.Fill.BackgroundColor);
                }
                data.FontName = style.Font.FontName;
                data.FontSize = style.Font.FontSize;
                data.FontColor = ReadColor(style.Font.FontColor);
                if (data.FontColor.ToArgb() == Color.Black.ToArgb())
                {
                    data.FontColor = Color.Empty;
                }
                data.ShrinkToFit = style.Alignment.ShrinkToFit;
                data.Horizontal = ReadAlignment(style.Alignment.Horizontal);
                data.Indent = style.Alignment.Indent;
                sheet.TrimData(row, column);
            }
            foreach (IXLColumn xcol in xs.ColumnsUsed(XLCellsUsedOptions.All))
            {
                ReadColumn(xcol, sheet);
            }
            foreach (IXLColumn xcol in xs.Columns())
            {
                ReadColumn(xcol, sheet);
            }
            foreach (IXLRow xrow in xs.RowsUsed(XLCellsUsedOptions.All))
            {
                ReadRow(xrow, sheet);
            }
            foreach (IXLRow xrow in xs.Rows())
            {
                ReadRow(xrow, sheet);
            }
            if (xs.IsProtected)
            {
                // The sheet comes back protected with an empty password because no password is
                // read. DevExpress keeps the file's protection as it was.
                sheet.Protect("");
            }
        }

        private static void ReadColumn(IXLColumn xcol, Worksheet sheet)
        {
            int index = xcol.ColumnNumber() - 1;
            if (xcol.IsHidden)
            {
                sheet.mHiddenColumns.Add(index);
            }
            int width = (int)Math.Round(xcol.Width * 7 + 5);
            if (width != Worksheet.DefaultColumnWidth && width > 0)
            {
                sheet.mColumnWidths[index] = width;
            }
        }

        private static void ReadRow(IXLRow xrow, Worksheet sheet)
        {
            int index = xrow.RowNumber() - 1;
            if (xrow.IsHidden)
            {
                sheet.mHiddenRows.Add(index);
            }
            int height = (int)Math.Round(xrow.Height * 4 / 3);
            if (height != Worksheet.DefaultRowHeight && height > 0)
            {
                sheet.mRowHeights[index] = height;
            }
        }

        private static CellValue ReadValue(IXLCell xc)
        {
            object value;
            try
            {
                value = xc.Value;
            }
            catch (Exception)
            {
                return CellValue.Error("#VALUE!");
            }
            if (value is string s && s.StartsWith("#") && xc.HasFormula)
            {
                return CellValue.Error(s);
            }
            return CellValue.FromObject(value);
        }

        private static Color ReadColor(XLColor color)
        {
            try
            {
                return color != null && color.ColorType == XLColorType.Color ? color.Color : Color.Empty;
            }
            catch (Exception)
            {
                return Color.Empty;
            }
        }

        private static SpreadsheetHorizontalAlignment ReadAlignment(XLAlignmentHorizontalValues value)
        {
            switch (value)
            {
                case XLAlignmentHorizontalValues.Left:
                    return SpreadsheetHorizontalAlignment.Left;
                case XLAlignmentHorizontalValues.Center:
                    return SpreadsheetHorizontalAlignment.Center;
                case XLAlignmentHorizontalValues.Right:
                    return SpreadsheetHorizontalAlignment.Right;
                default:
                    return SpreadsheetHorizontalAlignment.General;
            }
        }

        /// <summary>
        /// Each cell is written as a plain value with the formatting CellData holds. DevExpress
        /// also writes formulas, number formats and borders.
        /// </summary>
        internal static void Save(Workbook workbook, Stream stream)
        {
            using (var xl = new XLWorkbook())
            {
                int position = 1;
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    IXLWorksheet xs = xl.Worksheets.Add(sheet.Name, position++);
                    WriteSheet(sheet, xs);
                    if (sheet == workbook.Worksheets.ActiveWorksheet)
                    {
                        xs.SetTabActive();
                    }
                }
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    IXLWorksheet xs = xl.Worksheet(sheet.Name);
                    foreach (DefinedName name in sheet.DefinedNames)
                    {
                        CellRange range = name.Range;
                        if (range != null)
                        {
                            xs.NamedRanges.Add(name.Name, xl.Worksheet(range.Worksheet.Name).Range(range.TopRowIndex + 1,
                                range.LeftColumnIndex + 1, range.BottomRowIndex + 1, range.RightColumnIndex + 1));
                        }
                    }
                }
                // DevExpress adds no such property. Here it carries each Worksheet.Id through a
                // save and the next Load, which matches the ids to sheets by position.
                xl.CustomProperties.Add(SheetIdsProperty,
                    string.Join(",", workbook.Worksheets.Select(w => w.Id.ToString(CultureInfo.InvariantCulture))));
                xl.SaveAs(stream);
            }
        }

        private static void WriteSheet(Worksheet sheet, IXLWorksheet xs)
        {
            foreach (var item in sheet.mCells.OrderBy(i => i.Key))
            {
                int row = (int)(item.Key >> 16);
                int column = (int)(item.Key & 0xFFFF);
                CellData data = item.Value;
                IXLCell xc = xs.Cell(row + 1, column + 1);
                object raw = data.Value.RawValue;
                if (raw is double d)
                {
                    xc.Value = d;
                }
                else if (raw is bool b)
                {
                    xc.Value = b;
                }
                else if (raw is DateTime t)
                {
                    xc.Value = t;
                }
                else if (raw != null)
                {
                    xc.SetValue(raw.ToString());
                }
                if (!data.Fill.IsEmpty)
                {
                    xc.Style.Fill.BackgroundColor = XLColor.FromColor(data.Fill);
                }
                xc.Style.Font.FontName = data.FontName;
                xc.Style.Font.FontSize = data.FontSize;
                if (!data.FontColor.IsEmpty)
                {
                    xc.Style.Font.FontColor = XLColor.FromColor(data.FontColor);
                }
                xc.Style.Alignment.ShrinkToFit = data.ShrinkToFit;
                xc.Style.Alignment.Horizontal = WriteAlignment(data.Horizontal);
                xc.Style.Alignment.Indent = data.Indent;
            }
            foreach (var item in sheet.mColumnWidths)
            {
                xs.Column(item.Key + 1).Width = Math.Max(0, (item.Value - 5) / 7.0);
            }
            foreach (var item in sheet.mRowHeights)
            {
                xs.Row(item.Key + 1).Height = item.Value * 3 / 4.0;
            }
            foreach (int column in sheet.mHiddenColumns)
            {
                xs.Column(column + 1).Hide();
            }
            foreach (int row in sheet.mHiddenRows)
            {
                xs.Row(row + 1).Hide();
            }
            if (sheet.IsProtected)
            {
                xs.Protect(sheet.ProtectionPassword);
            }
        }

        private static XLAlignmentHorizontalValues WriteAlignment(SpreadsheetHorizontalAlignment value)
        {
            switch (value)
            {
                case SpreadsheetHorizontalAlignment.Left:
                    return XLAlignmentHorizontalValues.Left;
                case SpreadsheetHorizontalAlignment.Center:
                    return XLAlignmentHorizontalValues.Center;
                case SpreadsheetHorizontalAlignment.Right:
                    return XLAlignmentHorizontalValues.Right;
                default:
                    return XLAlignmentHorizontalValues.General;
            }
        }
    }
}
