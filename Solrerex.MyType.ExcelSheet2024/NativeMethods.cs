using System;
using System.Runtime.InteropServices;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// Windows 的 shell32 函数（取文件图标）
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Unicode charset makes lpszFile a wide string; the call fills both ref handle arguments.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern int ExtractIconEx(string lpszFile, int nIconIndex, ref IntPtr phiconLarge, ref IntPtr phiconSmall, int nIcons);
    }
}
