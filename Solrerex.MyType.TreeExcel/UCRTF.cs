using System.Data;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 行备注（RTF）
    /// </summary>
    internal static class UCRTF
    {
        /// <summary>
        /// 行是否有备注（IsHaveRTF=1）
        /// </summary>
        internal static bool GetIsInherit(DataRow node)
        {
            // Returns false for a null row or a table without the column. Any value other than "1"
            // counts as no note.
            return node != null && node.Table.Columns.Contains("IsHaveRTF") && node["IsHaveRTF"].ToString() == "1";
        }
    }
}
