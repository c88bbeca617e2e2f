// A short host of the TreeExcel document control (the host program is not in the repo): it makes or opens the document
// given on the command line from the shipped template, creates the document control with its settings, docks it in a
// form, hands the form's keys to it and closes the document on exit.
// Under Mono: xvfb-run -a mono TreeExcelHost.exe <document.db>
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.TreeExcel;

namespace Solrerex.Examples.TreeExcelHost
{
    internal static class Program
    {
        /// <summary>The document's tree root: its top rows have ParentID 0.</summary>
        private const int TreeExcelRootID = 0;

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: TreeExcelHost.exe <document.db>");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            if (!File.Exists(path))
            {
                CreateFromTemplate(path);
            }
            DecsDocFileManager manager = new DecsDocFileManager(path, "");
            manager.mTreeExcelExePath = AppDomain.CurrentDomain.BaseDirectory;
            Solrerex.EvneVan.Utility.Logger.SetAppPath(AppDomain.CurrentDomain.BaseDirectory, 0);
            Application.EnableVisualStyles();
            Application.Run(new HostForm(manager, TreeExcelRootID));
            return 0;
        }

        /// <summary>A new document is a copy of the template (Data/Template/main.db beside the program, made from main.sql).</summary>
        private static void CreateFromTemplate(string path)
        {
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Template", "main.db");
            DecsDocFileManager.CreateDBTempateFile(template);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(template, path);
        }
    }

    /// <summary>The host's form: the document control docked in it; the host keeps the rows the control hands over.</summary>
    internal class HostForm : Form, ITreeDataCopy
    {
        private readonly DecsDocFileManager mManager;
        private readonly UCDecsDocument mDocument;
        private DataTable mData;

        public HostForm(DecsDocFileManager manager, int treeExcelRootID)
        {
            mManager = manager;
            Text = manager.DecsFileName;
            Size = new Size(1100, 700);
            TreeExcelConfig config = new TreeExcelConfig(manager, treeExcelRootID);
            mDocument = new UCDecsDocument(this, 0, config, treeExcelRootID) { Dock = DockStyle.Fill };
            mDocument.CurrentDecsDocFileManager = manager;
            mDocument.FolderStateImageList = StateImages();
            mDocument.IniTreeListColumns(config);
            Controls.Add(mDocument);
            // the control's shortcuts (Enter, Insert, Delete, Ctrl+C …) come from its host's form
            KeyPreview = true;
            KeyDown += (s, e) => e.Handled = mDocument.frmTree_KeyDown(e);
            Shown += (s, e) => mDocument.Visible = true;
            FormClosed += (s, e) =>
            {
                mDocument.Dispose();
                mManager.Close(true);
            };
        }

        /// <summary>The row icons the control asks for by key: the recycle bin and the five decision stages.</summary>
        private static ImageList StateImages()
        {
            ImageList images = new ImageList();
            Color[] colors = { Color.Gray, Color.SteelBlue, Color.SeaGreen, Color.Goldenrod, Color.OrangeRed, Color.Purple };
            string[] keys = { "garbage", "T11", "T12", "T13", "T14", "T15" };
            for (int i = 0; i < keys.Length; i++)
            {
                Bitmap icon = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(icon))
                {
                    g.FillEllipse(new SolidBrush(colors[i]), 3, 3, 10, 10);
                }
                images.Images.Add(keys[i], icon);
            }
            return images;
        }

        public void SetdtData(DataTable dtData)
        {
            mData = dtData;
        }

        public void EnabledPaste(bool isEnabled)
        {
        }
    }
}
