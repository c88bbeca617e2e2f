namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 文档类型
    /// </summary>
    public enum DocumentTypeEnum
    {
        /// <summary>
        /// Underlying values follow declaration order, 0 to 3, so reordering the members changes
        /// them.
        /// </summary>
        TreeExcel,
        FlowChart,
        PURL,
        ChatGPT,
    }
}
