using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Examples.ExcelSheet2024Host;
using Solrerex.MyType.ExcelSheet2024;

namespace Solrerex.ExcelSheet2024.Tests
{
    /// <summary>
    /// The 2024 tree document as a user starts it: the example host's form (examples/ExcelSheet2024Host: the tree, the
    /// spreadsheet pane showing the selected row's workbook, the search box) on a document made from the shipped template.
    /// </summary>
    internal sealed class TreeHost : IDisposable
    {
        internal readonly HostForm Form;
        internal readonly string DocumentFile;

        internal TreeHost(string documentFile = null, int userType = 1)
        {
            // A null path means a fresh document copied from the template. userType 1 is what
            // callers get by default.
            DocumentFile = documentFile ?? Host.NewDocumentFile();
            Form = new HostForm(new DecsDocFileManager(DocumentFile, ""), userType);
            // The form is shown and the queue pumped before returning, so its load handlers have
            // run before a test touches any control.
            Form.Show();
            Host.Pump();
        }

        internal UCTreeExcel2024 Excel => Form.Excel;
        internal UCDecsDocument Tree => Form.Tree;
        internal DecsDocFileManager Document => Form.Document;
        internal DevExpress.XtraEditors.TextEdit Search => Form.Search;

        /// <summary>
        /// This reads the tree control's private field "tlFolder" by name. Renaming that field
        /// breaks every helper built on TreeList.
        /// </summary>
        internal TreeList TreeList => Host.Field<TreeList>(Tree, "tlFolder");

        /// <summary>The rows the user sees at the top level, by topic (the recycle bin last).</summary>
        internal string[] Topics(TreeListNodes nodes = null) =>
            (nodes ?? TreeList.Nodes).Cast<TreeListNode>().Select(n => n["Topic"].ToString().Trim()).ToArray();

        /// <summary>
        /// The lookup returns a single node, so tests should keep topics unique for it to find the
        /// intended row.
        /// </summary>
        internal TreeListNode Node(string topic) =>
            TreeList.FindNodeByFieldValue("Topic", topic);

        /// <summary>Focuses a row, as a click on it does (the row is selected alone).</summary>
        internal void Select(string topic)
        {
            TreeList.FocusedNode = Node(topic);
            Host.Pump();
        }

        internal T OpenForm<T>() where T : Form
        {
            Host.Pump();
            // Last() picks the most recently opened form of that type, and throws when none is
            // open.
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>Calls one of the document's private handlers (menu items, buttons) as the UI would.</summary>
        internal void Click(string handler)
        {
            // The handler is looked up by name and gets a null sender. A misspelled name fails
            // here, because GetMethod yields null.
            Tree.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(Tree, new object[] { null, EventArgs.Empty });
            Host.Pump();
        }

        /// <summary>Types a topic into the focused row, as the user does in its Topic cell.</summary>
        internal void TypeTopic(string topic)
        {
            // If the Topic cell is not already being edited, a double-click on the row opens its
            // editor first.
            if (TreeList.ActiveEditor == null)
            {
                Click("tlFolder_DoubleClick");
            }
            TreeList.ActiveEditor.EditValue = topic;
            TreeList.CloseEditor();
            Host.Pump();
        }

        /// <summary>Lets the document's short timers run (the cell controls show after painting).</summary>
        internal void WaitTimers()
        {
            // 20 rounds of 20 ms give the timers about 400 ms, with events processed after each
            // sleep.
            for (int i = 0; i < 20; i++)
            {
                System.Threading.Thread.Sleep(20);
                Application.DoEvents();
            }
        }

        /// <summary>Adds rows at the top level, one after the other, as the user does with "add after" and typing.</summary>
        internal void AddRows(params string[] topics)
        {
            foreach (string topic in topics)
            {
                // Each topic gets its own "add after" and typing, so rows are added in the order
                // given.
                Click("mnuAddWithAfter_Click");
                TypeTopic(topic);
            }
        }

        public void Dispose()
        {
            // The form and its document are closed together, so the database file is released when
            // the test ends.
            Host.Close(Form, Document);
        }
    }
}
