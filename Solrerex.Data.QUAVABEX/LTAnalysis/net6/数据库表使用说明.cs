/*
 * Declares an empty internal class whose constructor does nothing.
 */
namespace Solrerex.Data.QUAVABEX.LTAnalysis.net6
{
    internal class 数据库表使用说明
    {
        public 数据库表使用说明() {
        }
    }
}
