using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.ExcelSheet2024;

namespace Solrerex.ExcelSheet2024.Tests
{
    /// <summary>
    /// The short host: a form holding UCTreeExcel2024 set up the program's way (Ini, OpenFile, IniView) on a
    /// document made from the shipped template.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        /// <summary>
        /// Makes template copies one at a time when hosts are created from more than one thread.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// There is one log folder per test run, so ErrorLog sees only what this run logged.
        /// </summary>
        internal static readonly string LogPath = Path.Combine(Path.GetTempPath(), "xlslog" + Guid.NewGuid().ToString("N"));

        static Host()
        {
            Directory.CreateDirectory(LogPath);
            Solrerex.EvneVan.Utility.Logger.SetAppPath(LogPath, 0);
        }

        /// <summary>What the editor's code logged as errors so far.</summary>
        internal static string ErrorLog()
        {
            // The files are opened with FileShare.ReadWrite so that a log still held open for
            // writing can be read.
            return string.Join("\n", Directory.GetFiles(LogPath, "*", SearchOption.AllDirectories)
                .Select(f => { using (var r = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) { return r.ReadToEnd(); } }));
        }

        internal readonly Form Form;
        internal readonly UCTreeExcel2024 Editor;
        internal readonly DecsDocFileManager Document;

        /// <summary>
        /// A null documentFile makes a new document from the template; any other value reopens that
        /// file. userType goes to OpenFile, and the tests use 0 for the free edition.
        /// </summary>
        internal Host(string documentFile = null, int userType = 1)
        {
            Document = new DecsDocFileManager(documentFile ?? NewDocumentFile(), "");
            Form = new Form { Width = 1400, Height = 900 };
            Editor = new UCTreeExcel2024(false) { Dock = DockStyle.Fill };
            Form.Controls.Add(Editor);
            // The form is shown before Ini, OpenFile and IniView run, in the order the summary
            // gives. Pump lets queued messages run before a test looks at anything.
            Form.Show();
            Editor.Ini();
            Editor.OpenFile(Document, userType);
            Editor.IniView();
            Pump();
        }

        /// <summary>
        /// The document's file on disk, used to reopen it in a new host.
        /// </summary>
        internal string FileName => Path.Combine(Document.DecsFilePath, Document.mFilename + ".db");

        internal SpreadsheetControl Sheet => Editor.spreadsheetControl1;
        internal UCLOCNewOpenShortForRecipe Config => Editor.mUCLOCNewOpenShortForRecipe;
        internal DataTable ConfigRows => Config.GetData();

        /// <summary>Calls one of the editor's private handlers (button clicks, timers) as the UI would.</summary>
        internal void Click(string handler)
        {
            // The handler gets a null sender and EventArgs.Empty. A name that matches no private
            // instance method fails here.
            Editor.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Editor, new object[] { null, EventArgs.Empty });
            Pump();
        }

        internal static T Field<T>(object owner, string name)
        {
            // GetField does not return private fields declared on base types, so each base type is
            // searched in turn.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return (T)f.GetValue(owner);
                }
            }
            // A missing or renamed field fails here by name instead of returning null.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Configures a control row (its CellArea, ControlType, ItemData) as the grid does; ShowControls applies.</summary>
        internal DataRow SetControl(int controlNo, string cellArea, int controlType, string itemData = "", bool isUseText = false)
        {
            DataTable dt = ConfigRows;
            // The row is found by ControlNo, not by position. Nothing is stored or shown until
            // ShowControls runs.
            DataRow dr = dt.Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["ControlNo"]) == controlNo);
            dr["CellArea"] = cellArea;
            dr["ControlType"] = controlType;
            dr["ItemData"] = itemData;
            dr["IsUseText"] = isUseText;
            return dr;
        }

        /// <summary>Edits a row of the control grid and leaves it, as the user does.</summary>
        internal void EditRow(int rowHandle, string cellArea, int controlType)
        {
            var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(Config, "gridView2");
            view.FocusedRowHandle = rowHandle;
            DataRow dr = view.GetDataRow(rowHandle);
            dr["CellArea"] = cellArea;
            dr["ControlType"] = controlType;
            // Moving focus to the next row is what leaves the edited row, so the grid needs a row
            // at rowHandle + 1.
            view.FocusedRowHandle = rowHandle + 1;
            Pump();
        }

        /// <summary>A control row as the document holds it, for the active sheet.</summary>
        internal DataRow SavedRow(int controlNo, Worksheet sheet = null)
        {
            // The worksheet's Tag holds its RID. A sheet that has not been given one throws here.
            int worksheetRID = (int)(sheet ?? Sheet.ActiveWorksheet).Tag;
            // Reads back from the document rather than from the grid's table, so assertions see
            // what was actually stored.
            return LTAnalysisDAL.tCellControlForExcelSheetSelect(Document, 0, worksheetRID, UCLOCNewOpenShortForRecipe.mString1)
                .Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["ControlNo"]) == controlNo);
        }

        /// <summary>The grid's rows changed: the editor names their cells and makes their in-cell controls.</summary>
        internal void ShowControls()
        {
            Editor.UclocOpenShortForRecipe1_OnRowChanged(ConfigRows);
            Pump();
        }

        /// <summary>The in-cell control the manager made for a control row.</summary>
        internal T CellControl<T>(DataRow dr) where T : BaseCellControl
        {
            var manager = Field<object>(Editor, "mCellControlsManager1");
            var controls = Field<System.Collections.Generic.Dictionary<int, BaseCellControl>>(manager, "mCellsControls");
            // Controls are keyed by the row's RID. A row without a control throws
            // KeyNotFoundException.
            return (T)controls[Convert.ToInt32(dr["RID"])];
        }

        /// <summary>Types a value into a cell through the sheet's cell editor, as the user does.</summary>
        internal void TypeIntoCell(string a1, string text)
        {
            Sheet.Selection = Sheet.ActiveWorksheet.Cells[a1];
            Sheet.GetType().GetMethod("OpenCellEditor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Sheet, null);
            Sheet.Controls.OfType<TextBox>().First().Text = text;
            Sheet.CloseCellEditor(CellEditorEnterValueMode.Default);
            Pump();
        }

        internal T OpenForm<T>() where T : Form
        {
            Pump();
            // Takes the most recently opened form of type T, and throws if none is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        internal static void Pump()
        {
            // Runs several passes so that messages posted while handling one pass still run before
            // the test goes on.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>A new document, made as the example host makes one.</summary>
        internal static string NewDocumentFile()
        {
            string path = NewPath("main");
            lock (lockObject)
            {
                Solrerex.Examples.ExcelSheet2024Host.Program.CreateFromTemplate(path);
            }
            return path;
        }

        private static string NewPath(string name)
        {
            // Each document gets its own folder, so files from different hosts never clash.
            string dir = Path.Combine(Path.GetTempPath(), "xls" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".db");
        }

        public void Dispose()
        {
            Close(Form, Document);
        }

        /// <summary>Closes the host's form, the dialogs left open and the document.</summary>
        internal static void Close(Form form, DecsDocFileManager document)
        {
            // Dialogs left open by a failing test are closed first, or they would stay in
            // Application.OpenForms for the next test. ToList takes a copy because closing forms
            // changes that collection.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            {
                open.Close();
            }
            form.Close();
            form.Dispose();
            document.Close(false);
        }
    }
}
