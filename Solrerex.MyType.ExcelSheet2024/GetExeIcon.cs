/*
 * Extracts the first icon of a file through ExtractIconEx and wraps either its large or small
 * handle as an Icon.
 */
using System;
using System.Drawing;

namespace Solrerex.MyType.ExcelSheet2024
{
    static class GetExeIcon
    {
        public static Icon GetIconByFileName(string fileName, bool isLarge = true)
        {
            IntPtr lpiIcon = IntPtr.Zero;
            IntPtr lpiconSm = IntPtr.Zero;
            NativeMethods.ExtractIconEx(fileName, 0, ref lpiIcon, ref lpiconSm, 1);
            return Icon.FromHandle(isLarge ? lpiIcon : lpiconSm);
        }
    }
}
