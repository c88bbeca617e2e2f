/*
 * Resolves icons for file extensions through HKEY_CLASSES_ROOT. The extension key's default value
 * names a class key, whose DefaultIcon default value holds "path,index". That pair is split and
 * passed to ExtractIconEx. The class name "exefile" skips DefaultIcon and uses a fixed index in
 * shell32.dll from the system directory. The class can also parse an icon location string
 * directly, or return index 0 of shell32.dll. A missing registry key or value leaves the outputs
 * null.
 */
using System;
using System.Drawing;
using Microsoft.Win32;


namespace Solrerex.MyType.ExcelSheet2024
{
    internal class GetSystemIcon
    {
        /// <summary>
        /// Set once by the static constructor and shared by every method.
        /// </summary>
        static string mShell32Path;
        static GetSystemIcon()
        {
            mShell32Path = System.IO.Path.Combine(Environment.SystemDirectory, "shell32.dll");
        }
        /// <summary>
        /// 获取系统库的图标
        /// </summary>  
        internal static void GetExtsIconAndDescription(string ext, out Icon largeIcon, out Icon smallIcon)
        {
            // Both outputs are nulled first, so every early return hands back nulls.
            largeIcon = null;
            smallIcon = null;

            //获取扩展名
            var rCurKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
            // An extension with no key under the classes root yields no icons.
            if (rCurKey == null)
            {
                //没有则退出
                return;
            }

            //得到值
            string sValue = rCurKey.GetValue("") as string;
            if (sValue == null)
            {
                return; //没有则退出
            }

            // The name is compared ignoring case, so "ExeFile" takes this branch as well.
            if (sValue.Equals("exefile", StringComparison.OrdinalIgnoreCase))
            {
                //注册表的根目录找到扩展名的子项
                var appMainKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sValue);

                IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
                // One icon is requested, and both the large and small handles are filled from it.
                NativeMethods.ExtractIconEx(mShell32Path, 2, ref large, ref small, 1);


                // A handle is wrapped only when positive; zero means nothing was extracted.
                if (large.ToInt32() > 0)
                    largeIcon = Icon.FromHandle(large);

                if (small.ToInt32() > 0)
                    smallIcon = Icon.FromHandle(small);
                return;
            }

            else
            {
                //注册表的根目录找到扩展名的子项
                RegistryKey appMainKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sValue);
                if (appMainKey == null)
                {
                    return;
                }

                //获取默认图标
                RegistryKey rDefKey = appMainKey.OpenSubKey("DefaultIcon");
                if (rDefKey == null)
                {
                    return;
                }

                // Example: the text "\"app.dll\",-3" splits into "\"app.dll\"" and "-3". Quotes
                // are trimmed from the path. A negative index makes ExtractIconEx look the icon up
                // by resource ID 3.
                string iconString = rDefKey.GetValue("") as string;
                if (iconString == null)
                {
                    return;
                }
                // 分割得到图标路径和索引
                string[] iconInfo = iconString.Split(new[] { ',' });
                int iconIndex = 0;
                // Text without a comma, or with a second part that is not a number, uses index 0.
                // TryParse accepts surrounding spaces, so ", 5" gives 5.
                if (iconInfo.Length > 1)
                {
                    if (!Int32.TryParse(iconInfo[1], out iconIndex))  //如果分析失败
                    {
                        iconIndex = 0;
                    }
                };
                IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
                // Trim('"') strips only quote marks at the ends of the path, not spaces.
                NativeMethods.ExtractIconEx(iconInfo[0].Trim('"'), iconIndex, ref large, ref small, 1);

                if (large.ToInt32() > 0)
                    largeIcon = Icon.FromHandle(large);
                if (small.ToInt32() > 0)
                    smallIcon = Icon.FromHandle(small);
            }
        }
        /// <summary>
        /// 获取只有小图标的图标
        /// </summary>
        internal static void GetExtsIcon(string ext, out Icon smallIcon)
        {
            // Performs the same lookup as GetExtsIconAndDescription, but only the small icon is
            // kept.
            smallIcon = null;

            //获取扩展名EXE
            var rCurKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
            if (rCurKey == null)
            {
                //没有则退出
                return;
            }

            //得到值exefile
            string sValue = rCurKey.GetValue("") as string;
            if (sValue == null)
            {
                return; //没有则退出
            }

            if (sValue.Equals("exefile", StringComparison.OrdinalIgnoreCase))
            {
                //注册表的根目录找到扩展名的子项
                var appMainKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sValue);

                IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
                // The large handle is filled by the call but never wrapped.
                NativeMethods.ExtractIconEx(mShell32Path, 2, ref large, ref small, 1);


                if (small.ToInt32() > 0)
                    smallIcon = Icon.FromHandle(small);
                return;
            }
            else
            {
                //注册表的根目录找到扩展名的子项
                var appMainKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sValue);
                if (appMainKey == null)
                {
                    return;
                }

                //获取默认图标
                var rDefKey = appMainKey.OpenSubKey("DefaultIcon");
                if (rDefKey == null)
                {
                    return;
                }

                string iconString = rDefKey.GetValue("") as string;
                if (iconString == null)
                {
                    return;
                }
                // 分割得到图标路径和索引
                string[] iconInfo = iconString.Split(new[] { ',' });
                int iconIndex = 0;
                if (iconInfo.Length > 1)
                {
                    if (!Int32.TryParse(iconInfo[1], out iconIndex))  //如果分析失败
                    {
                        iconIndex = 0;
                    }
                };
                IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
                NativeMethods.ExtractIconEx(iconInfo[0].Trim('"'), iconIndex, ref large, ref small, 1);

                if (small.ToInt32() > 0)
                    smallIcon = Icon.FromHandle(small);
            }
            return;
        }
        /// <summary>
        /// Parses a "path,index" string the same way as the registry branch. It prefers the small
        /// icon and falls back to the large one. IconLocation must be non-null, since Split is
        /// called on it. Example: "\"lib.dll\",2" reads index 2 of lib.dll.
        /// </summary>
        internal static Icon GetExtsIcon(string IconLocation)
        {
            Icon icon = null;
            // 分割得到图标路径和索引
            string[] iconInfo = IconLocation.Split(new[] { ',' });
            int iconIndex = 0;
            if (iconInfo.Length > 1)
            {
                if (!Int32.TryParse(iconInfo[1], out iconIndex))  //如果分析失败
                {
                    iconIndex = 0;
                }
            };
            IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
            NativeMethods.ExtractIconEx(iconInfo[0].Trim('"'), iconIndex, ref large, ref small, 1);

            if (small.ToInt32() > 0)
                icon = Icon.FromHandle(small);
            else if (large.ToInt32() > 0)
                icon = Icon.FromHandle(large);
            return icon;
        }


        /// <summary>
        /// 获取了没有扩展名的项目的图标,如文件夹.
        /// 为了得到文件类似的描述及图标 
        /// </summary>   
        internal static void GetDefaultIcon(out Icon smallIcon)
        {
            // Uses index 0 of shell32.dll and keeps only the small icon.
            smallIcon = null;
            IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
            NativeMethods.ExtractIconEx(mShell32Path, 0, ref large, ref small, 1);


            if (small.ToInt32() > 0)
                smallIcon = Icon.FromHandle(small);
        }


    }
}
