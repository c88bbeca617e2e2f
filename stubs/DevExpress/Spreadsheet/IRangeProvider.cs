// Stand-in for DevExpress.Spreadsheet.IRangeProvider (DevExpress is not served here): gives the range named by an
// A1 reference ("$A$1", "B2:C4", "Sheet1!A1"); without a sheet name it is taken on the given sheet.
using System;

namespace DevExpress.Spreadsheet
{
    /// <summary>
    /// This stub makes IRangeProvider a class, whereas in DevExpress it is an interface.
    /// </summary>
    public class IRangeProvider
    {
        private readonly Func<Worksheet> mDefaultSheet;
        private readonly Workbook mWorkbook;

        internal IRangeProvider(Func<Worksheet> defaultSheet, Workbook workbook)
        {
            mDefaultSheet = defaultSheet;
            mWorkbook = workbook;
        }

        public CellRange this[string reference]
        {
            get
            {
                if (!Worksheet.TryParseReference(reference, out string sheetName, out int top, out int left, out int bottom,
                        out int right))
                {
                    throw new ArgumentException("Invalid range reference: " + reference);
                }
                Worksheet sheet = sheetName == null ? mDefaultSheet() : mWorkbook?.Worksheets[sheetName];
                if (sheet == null)
                {
                    throw new ArgumentException("Unknown worksheet in reference: " + reference);
                }
                return new CellRange(sheet, top, left, bottom, right);
            }
        }
    }
}
