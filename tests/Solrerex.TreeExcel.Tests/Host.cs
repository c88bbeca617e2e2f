using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.MyType.TreeExcel;

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>
    /// The host's part, as the example host does it: a document from the shipped template, the document control made with
    /// the host, user type, settings and root, its manager set, its columns made, docked in a shown form (Load reads the
    /// tree) that hands its keys to the control. For the cell controls, a parent row with three children is added as the
    /// batch add does.
    /// </summary>
    internal class Host : ITreeDataCopy
    {
        public readonly int RootID;
        public readonly Form Form = new Form { Size = new Size(1000, 600) };
        public DecsDocFileManager Manager;
        public TreeExcelConfig Config;
        public UCDecsDocument Document;
        public TreeListNode Parent;
        public TreeListNode[] Children;
        public DataTable CopiedData;
        public bool PasteEnabled;
        private readonly List<BaseCellControl> mCellControls = new List<BaseCellControl>();

        public Host(DecsDocFileManager document = null, bool withRows = true, int rootID = 0)
        {
            RootID = rootID;
            Manager = document ?? Solrerex.Foundation.Tests.Documents.NewLT();
            Config = new TreeExcelConfig(Manager, RootID);
            Form.KeyPreview = true;
            // KeyPreview passes each key to the document first. Handled takes its answer, so keys
            // it uses do not reach the focused control. Document is read when the key arrives, so
            // after Reopen the new control gets the keys.
            Form.KeyDown += (s, e) => e.Handled = Document.frmTree_KeyDown(e);
            Open();
            if (withRows)
            {
                // the rows added as the batch add does: a parent with three children
                Document.PasteFromClip2(Tree.Nodes[0], UCDecsDocument.ConverToDataTable(new[] { "合计", " 行0", " 行1", " 行2" }), true, false);
                // Pumping lets the paste's queued work finish before the nodes are read.
                Ui.Pump();
                Parent = Tree.Nodes.First(n => n.GetDisplayText("Topic") == "合计");
                Children = Parent.Nodes.ToArray();
                for (int i = 0; i < Children.Length; i++)
                {
                    // ColB becomes 10, 20 and 30.
                    Children[i]["ColB"] = (10 * (i + 1)).ToString();
                }
                // The parent is expanded so the children are visible and have cell bounds for Show
                // and Click.
                Parent.Expanded = true;
            }
        }

        public TreeList Tree => Document.tlFolder;

        /// <summary>Makes the document control and shows it (again, after Close).</summary>
        public void Open()
        {
            // A new control is made on every Open. Handlers that read Document always see the
            // current one.
            Document = new UCDecsDocument(this, 0, Config, RootID) { Dock = DockStyle.Fill };
            Document.CurrentDecsDocFileManager = Manager;
            Document.FolderStateImageList = StateImages();
            Document.IniTreeListColumns(Config);
            Form.Controls.Add(Document);
            // The form is shown only once. On Reopen it stays visible and only the control is
            // replaced.
            if (!Form.Visible)
            {
                Form.Show();
            }
            Document.Visible = true;
            // The wait gives Load and the control's timers time to read the tree.
            Wait(300);
        }

        /// <summary>Closes the document control and the document, opens both again (as a new start of the host).</summary>
        public void Reopen()
        {
            Close();
            // The path is read before the manager is closed.
            string path = Manager.DecsFullFileName;
            Manager.Close(false);
            Manager = new DecsDocFileManager(path, "");
            Config = new TreeExcelConfig(Manager, RootID);
            Open();
        }

        /// <summary>Lets the control's timers and messages run for a while.</summary>
        public static void Wait(int milliseconds)
        {
            // Messages keep being pumped while waiting. A plain Sleep would stop the timers and
            // painting the test waits for.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public TreeListNode Node(string topic) => Tree.FindNodeByFieldValue("Topic", topic);

        /// <summary>
        /// A null parent means the top-level rows.
        /// </summary>
        public List<string> TopicsUnder(TreeListNode parent) => (parent == null ? Tree.Nodes : parent.Nodes).Select(n => n.GetDisplayText("Topic")).ToList();

        /// <summary>Topics of the rows in the document under a parent row (by RID), in display order.</summary>
        public List<string> SavedTopicsUnder(int parentRID) => LTAnalysisDAL.tTreeDocumentSelect(Manager, 0, UCDecsDocument.mString1).Select("ParentID=" + parentRID, UCDecsDocument.mString2)
            .Select(r => r["Topic"].ToString().Trim()).ToList();

        public int RID(TreeListNode node) => Convert.ToInt32(node["RID"]);

        /// <summary>Right click on the row (left of its text) and click the popup menu's item whose caption starts so.</summary>
        public void RowMenu(TreeListNode node, string caption)
        {
            Tree.FocusedNode = node;
            Rectangle cell = Tree.GetCellBounds(node, Column("Topic"));
            Menu(new Point(2, cell.Top + 2), caption);
        }

        /// <summary>Right click on the cell and click the popup menu's item whose caption starts so.</summary>
        public void CellMenu(TreeListNode node, string fieldName, string caption)
        {
            Tree.FocusedNode = node;
            Rectangle cell = Tree.GetCellBounds(node, Column(fieldName));
            Tree.FocusedColumn = Column(fieldName);
            Menu(new Point(cell.Left + 2, cell.Top + 2), caption);
        }

        private void Menu(Point point, string caption)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0);
            // Both mouse down and mouse up are raised, so the popup menu opens as it does on a
            // real right click.
            Ui.Raise(Tree, "OnMouseDown", e);
            Ui.Raise(Tree, "OnMouseUp", e);
            ToolStripMenuItem item = Items(Tree.ShownMenu.Items).FirstOrDefault(i => i.Text.StartsWith(caption));
            if (item == null)
            {
                // All captions found are listed, to show what the menu offered.
                throw new Exception("no menu item " + caption + " in " + string.Join("|", Items(Tree.ShownMenu.Items).Select(i => i.Text)));
            }
            // The popup is closed before the click. A disabled item throws instead of silently
            // doing nothing.
            Tree.ShownMenu.Close();
            if (!item.Enabled)
            {
                throw new Exception("menu item disabled: " + caption);
            }
            item.PerformClick();
            Wait(100);
        }

        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            // Submenus are walked depth-first. Items that are not ToolStripMenuItem, such as
            // separators, are skipped.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem sub in Items(item.DropDownItems))
                {
                    yield return sub;
                }
            }
        }

        /// <summary>Edits the cell in place: opens the editor, types the text, closes the editor.</summary>
        public void Edit(TreeListNode node, string fieldName, string text)
        {
            Tree.FocusedNode = node;
            Tree.FocusedColumn = Column(fieldName);
            Tree.ShowEditor();
            Tree.ActiveEditor.Text = text;
            // Closing the editor writes the typed text into the node.
            Tree.CloseEditor();
            Wait(100);
        }

        /// <summary>A key pressed in the tree or in its open editor: the form sees it first (KeyPreview), then the control
        /// that has the focus. A test can't hold Ctrl or Shift down, so a key with them goes to the form's KeyDown only.</summary>
        public void Key(Keys keys)
        {
            if ((keys & Keys.Modifiers) == Keys.None)
            {
                // With no open editor, ActiveEditor is null and the tree gets the key.
                Control focused = (Control)Tree.ActiveEditor ?? Tree;
                Message keyDown = Message.Create(focused.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)(int)keys, IntPtr.Zero);
                typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(focused, new object[] { keyDown });
            }
            else
            {
                Ui.Raise(Form, "OnKeyDown", new KeyEventArgs(keys));
            }
            Wait(100);
        }

        /// <summary>A left click on the cell.</summary>
        public void Click(TreeListNode node, string fieldName)
        {
            Rectangle cell = Tree.GetCellBounds(node, Column(fieldName));
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.Left + 2, cell.Top + 2, 0);
            Ui.Raise(Tree, "OnMouseDown", e);
            Ui.Raise(Tree, "OnMouseUp", e);
            Wait(100);
        }

        /// <summary>The host's row icons: recycle bin and the five decision stages.</summary>
        public static ImageList StateImages()
        {
            ImageList images = new ImageList();
            // Only the keys need to exist. The bitmaps are blank.
            foreach (string key in new[] { "garbage", "T11", "T12", "T13", "T14", "T15" })
            {
                images.Images.Add(key, new Bitmap(16, 16));
            }
            return images;
        }

        /// <summary>Closes the document control as the host does on exit.</summary>
        public void Close()
        {
            // The control is removed from the form before it is disposed. The pump then runs the
            // messages disposal queues before any Reopen.
            Form.Controls.Remove(Document);
            Document.Dispose();
            Ui.Pump();
        }


        public TreeListColumn Column(string fieldName) => Tree.Columns.ColumnByFieldName(fieldName);

        /// <summary>Shows the cell control's control in every cell of the column (in-cell), or in the focused cell (on click).</summary>
        public void Use(BaseCellControl cellControl, string fieldName, bool onClick = false)
        {
            TreeListColumn column = Column(fieldName);
            column.Visible = true;
            mCellControls.Add(cellControl);
            // Each call to Use adds its own handlers, so using the same cell control twice draws
            // it twice.
            Tree.Paint += (s, e) => cellControl.Reset();
            Tree.CustomDrawNodeCell += (s, e) =>
            {
                // Only cells of this column are drawn, and in on-click mode only the focused
                // node's cell.
                if (e.Column != column || (onClick && !e.Node.Focused))
                {
                    return;
                }
                Control control = onClick ? cellControl.CustomDrawNodeCellForClick(e) : cellControl.CustomDrawNodeCell(e);
                if (control == null)
                {
                    return;
                }
                // The control is brought in front of the tree so that it shows and Show can find
                // it.
                control.Visible = true;
                control.BringToFront();
            };
        }

        /// <summary>Shows the form and paints the tree; returns the control shown over the cell of the node.</summary>
        public T Show<T>(TreeListNode node, string fieldName) where T : Control
        {
            // Refresh invalidates the tree. The pump runs the paint that places the controls.
            Tree.Refresh();
            Ui.Pump();
            mCellControls.ForEach(c => c.HideAfterShow());
            Rectangle cell = Tree.GetCellBounds(node, Column(fieldName));
            // Controls sit in the document control while cell bounds are in the tree, so the
            // tree's offset is added. Single throws if no control, or more than one, matches.
            return Document.Controls.OfType<T>().Single(c => c.Visible && c.Top == cell.Top + Tree.Top && c.Left == cell.Left + Tree.Left);
        }

        /// <summary>
        /// The document hands copied data to the host through ITreeDataCopy. It is kept here for
        /// tests to read.
        /// </summary>
        public void SetdtData(DataTable dtData)
        {
            CopiedData = dtData;
        }

        public void EnabledPaste(bool isEnabled)
        {
            PasteEnabled = isEnabled;
        }
    }
}
