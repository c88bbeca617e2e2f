namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// Only Small makes GetImage rescale; Large returns the icon's bitmap at its own size.
    /// </summary>
    internal enum IconSizeType
    {
        Small,
        Large,
    }
}
