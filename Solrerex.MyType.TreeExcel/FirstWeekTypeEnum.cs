namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 年度计划的第一周（frmYearPlan 的选项值）
    /// </summary>
    public enum FirstWeekTypeEnum
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        第一个周四 = 1,
        第一个满四天的周 = 2,
        全周 = 3,
    }
}
