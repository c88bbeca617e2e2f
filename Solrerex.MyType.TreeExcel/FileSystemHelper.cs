using System;
using System.Drawing;

namespace Solrerex.MyType.TreeExcel
{
    internal static class FileSystemHelper
    {
        /// <summary>
        /// 文件关联的图标（小图标按 ImageSize 缩放）；取不到时返回 null
        /// </summary>
        internal static Image GetImage(string FullFileName, IconSizeType SizeType, Size ImageSize)
        {
            // Any failure, such as a missing file or an invalid path, yields null instead of an
            // exception.
            try
            {
                using (Icon icon = Icon.ExtractAssociatedIcon(FullFileName))
                {
                    if (icon == null)
                    {
                        return null;
                    }
                    Bitmap bitmap = icon.ToBitmap();
                    // ToBitmap returns a new Bitmap, so it outlives the disposed icon. Small
                    // returns a copy rescaled to ImageSize.
                    return SizeType == IconSizeType.Small ? new Bitmap(bitmap, ImageSize) : bitmap;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
