using System.Drawing;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 文档的树表设置
    /// </summary>
    public class TreeExcelConfig
    {
        /// <summary>行字体</summary>
        public Font TreeRowFont { get; set; } = new Font("宋体", 10.5F);

        /// <summary>视图类型：Web、WebExcel、Excel、ExcelProperty</summary>
        public string ViewType { get; set; } = "Web";
    }
}
