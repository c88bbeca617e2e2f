namespace Solrerex.CATD.Utility
{
    /// <summary>
    /// 查找文件链接的结果
    /// </summary>
    public class FinedSearchFileInformation
    {
        /// <summary>
        /// The full path that was checked, or the entry found by searching by name.
        /// </summary>
        public string SearchedFileName { get; set; } = "";
        /// <summary>找到了文件或文件夹</summary>
        public bool IsFined { get; set; }
        /// <summary>原路径不在，在文档目录下按文件名找到的</summary>
        public bool IsAutoSearch { get; set; }
    }
}
