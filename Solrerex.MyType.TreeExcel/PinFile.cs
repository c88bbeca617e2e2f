using System;
using System.IO;

namespace Solrerex.MyType.TreeExcel
{
    internal static class PinFile
    {
        /// <summary>
        /// 文件名在前、所在目录由近到远在后，窄单元格里也能看到文件名
        /// </summary>
        internal static string ShowRevereFileName(string FileName)
        {
            // Splits on both slash kinds and drops empty pieces, so "C:\a\b.xlsx" becomes "b.xlsx
            // < a < C:".
            string[] parts = FileName.Split(new[] { Path.DirectorySeparatorChar, '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            Array.Reverse(parts);
            return string.Join(" < ", parts);
        }
    }
}
