/*
 * Maps pure black to white: GetColor3 returns Color.White when R, G and B are all 0, and returns
 * the input unchanged otherwise.
 */
using System.Drawing;

namespace Solrerex.EvneVan.Utility
{
    /// <summary>
    /// 颜色工具类
    /// </summary>
    public class ColorUtility
    {
        /// <summary>
        /// 当value为0，0，0时，返回为White。否则原值返回。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetColor3(System.Drawing.Color value)
        {
            System.Drawing.Color rtnColor = value;
            // Alpha is not checked, so a transparent black with A=0 also becomes opaque White.
            if (value.R == 0 && value.G == 0 && value.B == 0)
            {
                rtnColor = System.Drawing.Color.White;
            }

            return rtnColor;
        }
    }
}
