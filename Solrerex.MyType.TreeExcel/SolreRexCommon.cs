using System;
using System.IO;

namespace Solrerex.MyType.TreeExcel
{
    internal static class SolreRexCommon
    {
        /// <summary>
        /// 文档的备份目录（用户本地数据目录下 Solrerex\Backup\文档名）
        /// </summary>
        internal static string GetBackupFolder(string DecsFileName)
        {
            // DecsFileName is combined as given. If it is a rooted path, Path.Combine returns it
            // alone and the backup folder is not used.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Solrerex", "Backup", DecsFileName);
        }
    }
}
