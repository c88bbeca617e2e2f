/*
 * Opens arg in Windows Explorer after removing its double quotes and wrapping it in one pair.
 */
using System;
using System.Diagnostics;

namespace Solrerex.EvneVan.Utility
{
    public class Explorer
    {
        public static void Open(string arg)
        {
            System.Diagnostics.Process.Start("Explorer.exe", "\"" + arg?.Replace("\"", "") + "\"");
        }
    }
}
