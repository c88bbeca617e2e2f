using System.Data;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 宿主程序：接收文档的行数据（用于复制到其它文档），并随文档的复制状态启用/禁用粘贴
    /// </summary>
    public interface ITreeDataCopy
    {
        void SetdtData(DataTable dtData);

        /// <summary>
        /// True turns the host's paste action on, and false turns it off.
        /// </summary>
        void EnabledPaste(bool isEnabled);
    }
}
