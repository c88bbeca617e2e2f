namespace Solrerex.CATD.Utility
{
    /// <summary>
    /// 单元格保存的文件链接
    /// </summary>
    public class FileInformationForCellValue
    {
        /// <summary>保存的文件或文件夹：文档目录下的为相对路径，其它为完整路径</summary>
        public string FileName { get; set; } = "";
    }
}
