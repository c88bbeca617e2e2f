// A short host of the 2024 tree document (the host program is not in the repo): it makes or opens the document given on
// the command line from the shipped template, shows its tree beside the spreadsheet pane of the selected row with a
// search box above, and saves the shown workbook on exit.
// Under Mono: xvfb-run -a mono ExcelSheet2024Host.exe <document.db>
using System;
using System.IO;
using System.Windows.Forms;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;

namespace Solrerex.Examples.ExcelSheet2024Host
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ExcelSheet2024Host.exe <document.db>");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            if (!File.Exists(path))
            {
                CreateFromTemplate(path);
            }
            Solrerex.EvneVan.Utility.Logger.SetAppPath(AppDomain.CurrentDomain.BaseDirectory, 0);
            Application.EnableVisualStyles();
            Application.Run(new HostForm(new DecsDocFileManager(path, ""), 0));
            return 0;
        }

        /// <summary>A new document is a copy of the template (Data/Template/main.db beside the program, made from main.sql at first use).</summary>
        internal static void CreateFromTemplate(string path)
        {
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Template", "main.db");
            DecsDocFileManager.CreateDBTempateFile(template);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(template, path);
        }
    }

    /// <summary>The host's form: the tree on the left, the spreadsheet pane showing the selected row's workbook, the search box above.</summary>
    internal class HostForm : Form
    {
        internal readonly DecsDocFileManager Document;
        internal readonly UCTreeExcel2024 Excel;
        internal readonly UCDecsDocument Tree;
        internal readonly DevExpress.XtraEditors.TextEdit Search;

        public HostForm(DecsDocFileManager document, int userType)
        {
            Document = document;
            Text = document.DecsFileName;
            Size = new System.Drawing.Size(1100, 700);
            Excel = new UCTreeExcel2024(true) { Dock = DockStyle.Fill };
            Controls.Add(Excel);
            Excel.Ini();
            Excel.OpenFile(document, userType);
            Excel.IniView();

            TreeExcelConfig config = new TreeExcelConfig(document);
            Tree = new UCDecsDocument(Excel, userType, config) { Dock = DockStyle.Left, Width = 600 };
            Tree.CurrentDecsDocFileManager = document;
            Tree.IniTreeListColumns(config);
            Tree.onNodeRIDChangeed += (rid, topic) =>
            {
                Excel.AotoSaveExcelFile();
                Excel.ShowExcelFile(rid, LTAnalysisDAL.tRowExcelSelectExcelFileWithNodeRID(document, rid));
            };
            Search = new DevExpress.XtraEditors.TextEdit { Dock = DockStyle.Top };
            Search.EditValueChanged += (s, e) => Tree.txtSearch_EditValueChanged(Search);
            Search.KeyDown += Tree.txtSearch_KeyDown;
            Controls.Add(Tree);
            Controls.Add(Search);
            //文档加载后窗口占满屏幕（没有窗口管理器时最大化不改变大小）：保存的行高和列宽随这次布局生效
            Shown += (s, e) => Bounds = Screen.FromControl(this).WorkingArea;
            FormClosing += (s, e) => Excel.AotoSaveExcelFile();
            FormClosed += (s, e) => Document.Close(true);
        }
    }
}
