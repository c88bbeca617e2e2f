// Part of the DevExpress.Spreadsheet stand-in (DevExpress is not served here): what one cell holds.
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    internal class CellData
    {
        internal CellValue Value = CellValue.Empty;
        internal Color Fill = Color.Empty;
        internal string FontName = "Calibri";
        internal double FontSize = 11;
        internal Color FontColor = Color.Empty;
        internal bool ShrinkToFit;
        internal SpreadsheetHorizontalAlignment Horizontal = SpreadsheetHorizontalAlignment.General;
        internal int Indent;

        internal bool IsBlank => Value.IsEmpty && Fill.IsEmpty && FontColor.IsEmpty && FontName == "Calibri"
                                 && FontSize == 11 && !ShrinkToFit && Horizontal == SpreadsheetHorizontalAlignment.General
                                 && Indent == 0;

        internal CellData Clone()
        {
            return (CellData)MemberwiseClone();
        }
    }
}
