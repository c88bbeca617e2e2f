/*
 * Caches small file-type icons in one shared ImageList so tree cells can show an icon per file
 * without reloading it each time. The static constructor fixes the list at 16x16, 8-bit colour and
 * preloads the "defaulticon" and "folder" entries. GetFileImage works out a cache key from the
 * path, fills a missing entry through FileSystemHelper (small icon first, then large), and falls
 * back to the default icon. GetFileImageWithKey reads an entry directly by key. All inserts go
 * through Addimages, which locks the collection and checks the key again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

using System.IO;


namespace Solrerex.MyType.TreeExcel
{
    internal class FileImageManager
    {
        /// <summary>
        /// Static and shared by every caller in the process; its Images collection is the cache
        /// itself, exposed through the images field.
        /// </summary>
        internal static ImageList imageList1 = new ImageList();

        internal static ImageList.ImageCollection images = null;

        internal static Size ImageSize = new Size(16, 16);

        /// <summary>
        /// Runs before the first use of any member, so "defaulticon" and "folder" are always
        /// present when GetFileImage falls back to them.
        /// </summary>
        static FileImageManager()
        {
            imageList1.ColorDepth = ColorDepth.Depth8Bit;
            imageList1.ImageSize = ImageSize;
            imageList1.TransparentColor = Color.Transparent;
            LoadIcon();
        }

        private static void LoadIcon()
        {
            images = imageList1.Images;

            images.Add("defaulticon", Solrerex.MyType.TreeExcel.Properties.Resources.FindFile);
            images.Add("folder", Solrerex.MyType.TreeExcel.Properties.Resources.Folder_Open);
        }



        /// <summary>
        /// Bundles a node with the extension and full path that its icon was resolved from.
        /// </summary>
        internal struct NodeImage
        {
            internal string extension;
            internal string fullFileName;
            internal TreeListNode node;

            internal NodeImage(string extension1, string fullFileName1, TreeListNode node1)
            {
                extension = extension1;
                fullFileName = fullFileName1;
                node = node1;
            }

            /// <summary>
            /// Drops only the node reference; extension and fullFileName keep their values.
            /// </summary>
            internal void Clear()
            {
                node = null;
            }
        }

        internal static Image GetFileImageWithKey(string IconKey)
        {
            return images[IconKey];
        }

        /// <summary>
        /// The key is the extension (".xlsx" for "C:\a\report.xlsx"), except for ".exe" and ".lnk",
        /// where each full path gets its own entry. Once a key is cached, later calls go straight
        /// to the lookup at the end. The FileInfo constructor runs outside the try, so an exception
        /// from it reaches the caller.
        /// </summary>
        internal static Image GetFileImage(string fullFileName)
        {
            Image getFileImage = null;
            var fi = new FileInfo(fullFileName);
            var extension = fi.Extension;

            try
            {
                // The comparison is exact and case-sensitive, so ".EXE" goes to the extension
                // branch and is cached per extension.
                if (extension == ".exe" || extension == ".lnk")
                {
                    extension = fullFileName;
                    if (!images.ContainsKey(extension))
                    {
                        getFileImage = FileSystemHelper.GetImage(fullFileName, IconSizeType.Small, ImageSize);
                        if (getFileImage == null)
                        {
                            getFileImage = FileSystemHelper.GetImage(fullFileName, IconSizeType.Large, ImageSize);
                        }

                        if (getFileImage != null)
                        {
                            if (!images.ContainsKey(extension))
                            {
                                Addimages(extension, getFileImage);
                            }
                        }
                        else if (!images.ContainsKey(extension))
                        {
                            Addimages(extension, images["defaulticon"]);
                        }

                    }



                }
                else if (!images.ContainsKey(extension))
                {
                    // Extensions longer than 8 characters, dot included, skip the icon lookup and
                    // are mapped straight to the default icon.
                    if (extension.Length <= 8)
                    {

                        Image Image1 = default(Image);
                        Image1 = FileSystemHelper.GetImage(fullFileName, IconSizeType.Small, ImageSize);

                        if (Image1 == null)
                        {
                            Image1 = FileSystemHelper.GetImage(fullFileName, IconSizeType.Large, ImageSize);

                        }
                        if (Image1 == null)
                        {
                            if (!images.ContainsKey(extension))
                            {
                                Addimages(extension, images["defaulticon"]);
                            }
                        }
                        else if (!images.ContainsKey(extension))
                        {
                            Addimages(extension, Image1);
                        }



                    }
                    else if (!images.ContainsKey(extension))
                    {
                        Addimages(extension, images["defaulticon"]);
                    }
                }
                // This runs on every path through the try, so a key cached earlier returns the
                // stored image.
                if (images.ContainsKey(extension))
                {
                    getFileImage = images[extension];
                }

                else
                {
                    getFileImage = null;
                }
            }

            catch (Exception)
            {
                // The exception is swallowed. The key is registered with the default icon so the
                // next call finds it, but this call returns whatever getFileImage held when the
                // exception was thrown, possibly null.
                if (!images.ContainsKey(extension))
                {
                    Addimages(extension, images["defaulticon"]);
                }
            }
            return getFileImage;
        }

        /// <summary>
        /// Checks the key again inside the lock because callers test ContainsKey without holding
        /// it. Two racing callers then insert only one entry.
        /// </summary>
        private static void Addimages(string extension, Image Image1)
        {
            lock (images)
            {
                if (!images.ContainsKey(extension))
                {
                    images.Add(extension, Image1);
                }

            }
        }
    }
}
