using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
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
    /// tree). For the cell controls, a parent row with three children is added as the batch add does.
    /// </summary>
    internal class Host : ITreeDataCopy
    {
        public const int RootID = 0;
        public readonly Form Form = new Form { Size = new Size(1000, 600) };
        public readonly DecsDocFileManager Manager;
        public readonly TreeExcelConfig Config;
        public UCDecsDocument Document;
        public TreeListNode Parent;
        public TreeListNode[] Children;
        public DataTable CopiedData;
        public bool PasteEnabled;
        private readonly List<BaseCellControl> mCellControls = new List<BaseCellControl>();

        public Host(DecsDocFileManager document = null, bool withRows = true)
        {
            Manager = document ?? Solrerex.Foundation.Tests.Documents.NewLT();
            Config = new TreeExcelConfig(Manager, RootID);
            Open();
            if (withRows)
            {
                // the rows added as the batch add does: a parent with three children
                Document.PasteFromClip2(Tree.Nodes[0], UCDecsDocument.ConverToDataTable(new[] { "合计", " 行0", " 行1", " 行2" }), true, false);
                Ui.Pump();
                Parent = Tree.Nodes.First(n => n.GetDisplayText("Topic") == "合计");
                Children = Parent.Nodes.ToArray();
                for (int i = 0; i < Children.Length; i++)
                {
                    Children[i]["ColB"] = (10 * (i + 1)).ToString();
                }
                Parent.Expanded = true;
            }
        }

        public TreeList Tree => Document.tlFolder;

        /// <summary>Makes the document control and shows it (again, after Close).</summary>
        public void Open()
        {
            Document = new UCDecsDocument(this, 0, Config, RootID) { Dock = DockStyle.Fill };
            Document.CurrentDecsDocFileManager = Manager;
            Document.IniTreeListColumns(Config);
            Form.Controls.Add(Document);
            if (!Form.Visible)
            {
                Form.Show();
            }
            Document.Visible = true;
            Ui.Pump();
        }

        /// <summary>Closes the document control as the host does on exit.</summary>
        public void Close()
        {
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
            Tree.Paint += (s, e) => cellControl.Reset();
            Tree.CustomDrawNodeCell += (s, e) =>
            {
                if (e.Column != column || (onClick && !e.Node.Focused))
                {
                    return;
                }
                Control control = onClick ? cellControl.CustomDrawNodeCellForClick(e) : cellControl.CustomDrawNodeCell(e);
                if (control == null)
                {
                    return;
                }
                control.Visible = true;
                control.BringToFront();
            };
        }

        /// <summary>Shows the form and paints the tree; returns the control shown over the cell of the node.</summary>
        public T Show<T>(TreeListNode node, string fieldName) where T : Control
        {
            Tree.Refresh();
            Ui.Pump();
            mCellControls.ForEach(c => c.HideAfterShow());
            Rectangle cell = Tree.GetCellBounds(node, Column(fieldName));
            return Document.Controls.OfType<T>().Single(c => c.Visible && c.Top == cell.Top + Tree.Top && c.Left == cell.Left + Tree.Left);
        }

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
