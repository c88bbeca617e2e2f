using System;
using System.IO;
using System.Linq;

namespace Solrerex.CATD.Utility
{
    public static class Utility
    {
        /// <summary>
        /// 要保存的文件链接：在文档目录下的存相对路径，随文档移动仍能找到；其它存完整路径
        /// </summary>
        public static string GetFileOrFolderForSave(string FileOrFolder, string DecsFilePath)
        {
            string fullName = Path.GetFullPath(FileOrFolder.Trim());
            // A trailing separator is appended so a sibling folder sharing the prefix does not
            // count as inside. For example, C:\Docs\ does not match C:\DocsOld\a.txt. Case is
            // ignored.
            string folder = Path.GetFullPath(DecsFilePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (fullName.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                // For example, C:\Docs\sub\a.txt with document folder C:\Docs becomes sub\a.txt.
                return fullName.Substring(folder.Length);
            }
            return fullName;
        }

        /// <summary>
        /// 单元格保存的值中的文件链接
        /// </summary>
        public static FileInformationForCellValue GetFileNameFromCellValue2(string CellValue)
        {
            return new FileInformationForCellValue { FileName = (CellValue ?? "").Trim() };
        }

        /// <summary>
        /// 找到链接的文件：先按保存的路径（相对文档目录），不在时在文档目录下按文件名查找
        /// </summary>
        public static FinedSearchFileInformation GetAutoSeachFile(FileInformationForCellValue FileInformation, string DecsFileLocation)
        {
            FinedSearchFileInformation result = new FinedSearchFileInformation();
            string fileName = FileInformation == null ? "" : FileInformation.FileName;
            if (fileName == "")
            {
                return result;
            }
            // Path.Combine returns a rooted file name unchanged, so stored full paths resolve as
            // they are.
            string fullName = Path.GetFullPath(Path.Combine(DecsFileLocation, fileName));
            result.SearchedFileName = fullName;
            if (File.Exists(fullName) || Directory.Exists(fullName))
            {
                result.IsFined = true;
                return result;
            }
            // The trailing separator is trimmed so a folder path still yields its last name.
            string name = Path.GetFileName(fullName.TrimEnd(Path.DirectorySeparatorChar));
            if (name != "" && Directory.Exists(DecsFileLocation))
            {
                // Searches every subfolder, and the first entry in enumeration order wins.
                string found = Directory.EnumerateFileSystemEntries(DecsFileLocation, name, SearchOption.AllDirectories).FirstOrDefault();
                if (found != null)
                {
                    result.SearchedFileName = found;
                    result.IsFined = true;
                    result.IsAutoSearch = true;
                }
            }
            return result;
        }
    }
}
