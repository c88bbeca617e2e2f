namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 行图标在图标列表中的位置
    /// </summary>
    internal enum StateImageIndex
    {
        /// <summary>
        /// Values are positions in the tree's image list and must follow the list order.
        /// </summary>
        FolderOpen = 0,
        FolderClose = 1,
        Leaf = 2
    }
}
