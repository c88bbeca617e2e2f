using System;
using System.Diagnostics;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 用系统关联的程序打开文件，失败只记日志
    /// </summary>
    internal static class SafeProcess
    {
        internal static void Start(string fileName)
        {
            try
            {
                // UseShellExecute is needed to open a document with its associated program. On
                // .NET Core it defaults to false.
                Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
