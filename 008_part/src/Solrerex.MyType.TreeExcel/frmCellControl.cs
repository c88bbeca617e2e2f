using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 单元格输入组件设置
    /// </summary>
    public partial class frmCellControl : XtraForm
    {
        /// <summary>
        /// 组件能用的显示方式：1 每个单元格都显示；其它 点击（选中）单元格时才显示。
        /// 勾选、文件、网址、公式等只在单元格中显示；日历只在点击时显示；多选、单选、下拉两种都可以。
        /// </summary>
        internal static byte GetShowType(int ControlID, byte ShowType)
        {
            switch (ControlID)
            {
                case 102:
                case 103:
                case 104:
                    return ShowType;
                case 105:
                    return 2;
                default:
                    return 1;
            }
        }
    }
}
