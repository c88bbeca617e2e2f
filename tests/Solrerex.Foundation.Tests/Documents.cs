using System;
using System.IO;

namespace Solrerex.Foundation.Tests
{
    /// <summary>New documents copied from the shipped template (Data/Template/main.db, made from main.sql).</summary>
    internal static class Documents
    {
        /// <summary>
        /// Tests may run in parallel, so the lock ensures the template is built only once.
        /// </summary>
        private static readonly object lockObject = new object();
        private static string mTemplate;

        private static string Template()
        {
            lock (lockObject)
            {
                if (mTemplate == null)
                {
                    // A throwaway "boot" document exists only to make the manager produce the
                    // template file. It is closed without saving.
                    string boot = NewPath("boot");
                    var manager = new Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager(boot, "");
                    // The template is located relative to the test binaries' directory.
                    manager.mTreeExcelExePath = AppDomain.CurrentDomain.BaseDirectory;
                    manager.IniDBTempateFile();
                    manager.Close(false);
                    mTemplate = manager.mMainDBTempateFile;
                }
                return mTemplate;
            }
        }

        private static string NewPath(string name)
        {
            // Every path gets its own GUID-named folder ("N" gives 32 hex digits), so the fixed
            // file names never collide.
            string dir = Path.Combine(Path.GetTempPath(), "decs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".db");
        }

        public static string NewFile()
        {
            string path = NewPath("main");
            // File.Copy does not overwrite, and the new folder guarantees no file is there yet.
            // Tests change only their own copy, never the shared template.
            File.Copy(Template(), path);
            return path;
        }

        public static Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager NewLT()
        {
            return new Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager(NewFile(), "");
        }

        public static Solrerex.Data.QUAVABEX.ESAnalysis.DecsDocFileManager NewES()
        {
            return new Solrerex.Data.QUAVABEX.ESAnalysis.DecsDocFileManager(NewFile());
        }
    }
}
