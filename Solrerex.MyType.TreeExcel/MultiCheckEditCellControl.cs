/*
 * Lays UCMultiCheckEdit controls over TreeList cells so a cell's text can be edited through a set
 * of choices, and writes each change back into the tree. ChangeItemContent must run first, because
 * every control is initialised with the choice list it builds. Drawing works through a pool: Reset
 * sets the cursor to -1, CustomDrawNodeCell takes the next control per cell and grows the pool
 * when needed, and HideAfterShow hides the unused rest. A separate single control, made once and
 * reused, serves CustomDrawNodeCellForClick. Every control's Tag holds a CellControl with the node
 * and column that ValueChangedEvent writes to.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;
using System.Drawing;
using System.Collections.Generic;

namespace Solrerex.MyType.TreeExcel
{
    class MultiCheckEditCellControl : BaseCellControl
    {
        private int mCheckEditHeight = 0;
        /// <summary>
        /// Trimmed, non-empty choices from the last ChangeItemContent call. It is passed to Ini
        /// when a control is created and to ChangeCellValue on every draw.
        /// </summary>
        private string[] maryItemContent;
        /// <summary>
        /// The one click-time editor; it is created lazily and kept outside the pool.
        /// </summary>
        private UCMultiCheckEdit mUCMultiCheckEditForClick;
        /// <summary>
        /// Draw-time pool; index i serves the (i+1)th cell drawn in a pass.
        /// </summary>
        private List<UCMultiCheckEdit> mCheckEdits = new List<UCMultiCheckEdit>();

        internal MultiCheckEditCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder)
            : base(form, Controls, tbFolder)
        {
        }

        /// <summary>
        /// 析构。
        /// </summary>
        ~MultiCheckEditCellControl()
        {
        }

        /// <summary>
        /// Creates VisibleNodesCount hidden editors with the given font and the current choices,
        /// hooks their change event and adds them to the form and the pool. The pool count is
        /// raised by the same amount, so the old count indexes the first new editor.
        /// </summary>
        private void AddControls(Font font, int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCMultiCheckEdit ucMultiCheckEdit = new UCMultiCheckEdit();
                ucMultiCheckEdit.Visible = false;
                ucMultiCheckEdit.Ini(font, maryItemContent);
                ucMultiCheckEdit.ValueChangedEvent += ucMultiCheckEdit_ValueChangedEvent;

                mFormControls.Add(ucMultiCheckEdit);
                mCheckEdits.Add(ucMultiCheckEdit);

                // Keeps the height of the most recently created editor.
                if (this.mCheckEditHeight != ucMultiCheckEdit.Height)
                {
                    this.mCheckEditHeight = ucMultiCheckEdit.Height;
                }
            }
            mCurrentControlsCount += VisibleNodesCount;
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// Stores the Value reported by the editor into the bound node and column. An editor
        /// without a Tag has not yet been drawn and is ignored.
        /// </summary>
        private void ucMultiCheckEdit_ValueChangedEvent(object sender, string Value)
        {
            try
            {
                UCMultiCheckEdit ucMultiCheckEdit = (UCMultiCheckEdit)sender;
                object tag = ucMultiCheckEdit.Tag;
                if (tag != null)
                {
                    CellControl cellControl = (CellControl)tag;

                    cellControl.Node[cellControl.Column] = Value;
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

		/// <summary>
		/// Splits ItemContent on ';', trims each part and drops empty ones. For example, " A; B;;C
		/// " gives ["A","B","C"]. The result applies only to editors created or redrawn afterwards.
		/// </summary>
		protected internal override void ChangeItemContent(int NodeType, string ItemContent)
        {
            this.mNodeType = NodeType;
            string[] aryItemContent = ItemContent.Split(';');
            List<string> ls = new List<string>();
            foreach (string item in aryItemContent)
            {
                string item2 = item.Trim();
                if (item2 != "")
                {
                    ls.Add(item2);
                }
            }
            maryItemContent = ls.ToArray();
        }

		/// <summary>
		/// Shows the single click editor over the clicked cell, loaded with that cell's text, and
		/// makes it visible. Unlike the pooled path, only Top and Left are set here, so its size is
		/// whatever it already has.
		/// </summary>
		protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            UCMultiCheckEdit ucMultiCheckEdit = null;
            try
            {
                TreeListNode eNode = e.Node;
                // On first use, creates the editor with the tree's row font and sends the tree
                // back so the editor stays above it. Later calls reuse the same instance.
                if (mUCMultiCheckEditForClick == null)
                {
                    ucMultiCheckEdit = new UCMultiCheckEdit();
                    ucMultiCheckEdit.Visible = false;
                    ucMultiCheckEdit.Ini(mFolder.Appearance.Row.Font, maryItemContent);
                    ucMultiCheckEdit.ValueChangedEvent += ucMultiCheckEdit_ValueChangedEvent;

                    mFormControls.Add(ucMultiCheckEdit);

                    if (this.mCheckEditHeight != ucMultiCheckEdit.Height)
                    {
                        this.mCheckEditHeight = ucMultiCheckEdit.Height;
                    }

                    mUCMultiCheckEditForClick = ucMultiCheckEdit;
                    mFolder.SendToBack();
                }
                else
                {
                    ucMultiCheckEdit = mUCMultiCheckEditForClick;
                }
                // If the cell value is null, ToString throws; the catch logs it and returns null.
                ucMultiCheckEdit.ChangeCellValue(eNode[e.Column].ToString(), maryItemContent);

                object tag = ucMultiCheckEdit.Tag;
                CellControl cellControl = null;
                if (tag != null)
                {
                    cellControl = (CellControl)tag;
                }
                Rectangle rectangle = e.Bounds;
                int Height = rectangle.Height;
                int Width = rectangle.Width;
                int left = rectangle.Left;
                int top = rectangle.Top;
                int checkEditHeight = mCheckEditHeight;
                int b = top + FolderTop;
                if (b != ucMultiCheckEdit.Top)
                {
                    ucMultiCheckEdit.Top = b;
                }
                int c = left + FolderLeft;
                if (ucMultiCheckEdit.Left != c)
                {
                    ucMultiCheckEdit.Left = c;
                }

                // The CellControl is attached once and afterwards only retargeted, so the change
                // handler always writes to the cell most recently shown.
                if (cellControl == null)
                {
                    cellControl = new CellControl();
                    ucMultiCheckEdit.Tag = cellControl;
                }

                if (cellControl.Node != eNode)
                {
                    cellControl.Node = eNode;
                }
                if (cellControl.Column != e.Column)
                {
                    cellControl.Column = e.Column;
                }

                // Takes its colours from the row colour through UCDecsDocument.
                SetControlColor(ucMultiCheckEdit, eNode);
                
                ucMultiCheckEdit.Visible = true;
            }
            catch (System.Exception ex)
            {
                ucMultiCheckEdit = null;	
                Logger.WriteAppErrorLog(ex);
            }
            return ucMultiCheckEdit;
        }

        /// <summary>
        /// Maps the node's row colour to the foreground and background colours set on the editor.
        /// </summary>
        internal static void SetControlColor(UCMultiCheckEdit checkEdit, TreeListNode eNode)
        {
            int color = UCDecsDocument.GetRowColor(eNode);
            checkEdit.ForeColorWyz = UCDecsDocument.GetForeColor(color);
            checkEdit.BackColorWyz = UCDecsDocument.GetBackColor(color);
        }

		/// <summary>
		/// Binds the next pooled editor to the cell being drawn. Its position is the cell bounds
		/// plus FolderTop and FolderLeft, and its size matches the cell. Each property is assigned
		/// only when it changes.
		/// </summary>
		protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            UCMultiCheckEdit ucMultiCheckEdit = null;
            try
            {
                TreeListNode eNode = e.Node;
                // After Reset the cursor is -1, so the first cell uses index 0; a negative cursor
                // is clamped to 0.
                mCurrentUnUsedControlIndex++;
                if (this.mCurrentUnUsedControlIndex < 0)
                {
                    this.mCurrentUnUsedControlIndex = 0;
                }
                // When the cursor reaches the pool size, more editors are added using the
                // configured row font, and the cursor then indexes the first of them.
                if (mCurrentUnUsedControlIndex >= this.mCurrentControlsCount)
                {
                    int AddCount = GetAddCount();
                    AddControls(this.mUCDecsDocument.mTreeExcelConfig.TreeRowFont, AddCount);
                }

                ucMultiCheckEdit = mCheckEdits[this.mCurrentUnUsedControlIndex];
                // Reloads the editor with this cell's text and the current choices, since a pooled
                // editor may last have shown a different cell.
                ucMultiCheckEdit.ChangeCellValue(eNode[e.Column].ToString(), maryItemContent);
                object tag = ucMultiCheckEdit.Tag;
                CellControl cellControl = null;
                if (tag != null)
                {
                    cellControl = (CellControl)tag;
                }
                Rectangle rectangle = e.Bounds;
                int Height = rectangle.Height;
                int Width = rectangle.Width;
                int left = rectangle.Left;
                int top = rectangle.Top;
                int checkEditHeight = mCheckEditHeight;
                int b = top + FolderTop;
                if (b != ucMultiCheckEdit.Top)
                {
                    ucMultiCheckEdit.Top = b;
                }
                int c = left + FolderLeft;
                if (ucMultiCheckEdit.Left != c)
                {
                    ucMultiCheckEdit.Left = c;
                }

                if (ucMultiCheckEdit.Width != Width)
                {
                    ucMultiCheckEdit.Width = Width;
                }

                if (ucMultiCheckEdit.Height != Height)
                {
                    ucMultiCheckEdit.Height = Height;
                }

                if (cellControl == null)
                {
                    cellControl = new CellControl();
                    ucMultiCheckEdit.Tag = cellControl;
                }

                if (cellControl.Node != eNode)
                {
                    cellControl.Node = eNode;
                }
                if (cellControl.Column != e.Column)
                {
                    cellControl.Column = e.Column;
                }

                CheckEditCellControl.SetControlColor(ucMultiCheckEdit, eNode);
            }
            catch (System.Exception ex)
            {
                ucMultiCheckEdit = null;
                Logger.WriteAppErrorLog(ex);
            }

            return ucMultiCheckEdit;
        }

        /// <summary>
        ///  Reset
        /// </summary>
		protected internal override void Reset()
        {
            this.mCurrentUnUsedControlIndex = -1;
        }

		/// <summary>
		/// Hides pooled editors past the cursor. For example, with 12 pooled and 8 cells drawn
		/// (cursor 7), indices 8 to 11 are hidden.
		/// </summary>
		protected internal override void HideAfterShow()
        {
            for (int i = this.mCurrentUnUsedControlIndex + 1; i < this.mCurrentControlsCount; i++)
            {
                if (mCheckEdits[i].Visible)
                {
                    mCheckEdits[i].Visible = false;
                }
            }
        }

		/// <summary>
		/// Unhooks the pooled editors and the click editor and removes them from the form. It also
		/// zeroes the pool count and returns the cursor to -1.
		/// </summary>
		protected internal override void Remove()
        {
            if (mCheckEdits.Count > 0)
            {
                foreach (UCMultiCheckEdit item in mCheckEdits)
                {
                    item.Tag = null;
                    item.ValueChangedEvent -= ucMultiCheckEdit_ValueChangedEvent;
                    mFormControls.Remove(item);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }

            if (mUCMultiCheckEditForClick != null)
            {
                mUCMultiCheckEditForClick.Tag = null;
                mUCMultiCheckEditForClick.ValueChangedEvent -= ucMultiCheckEdit_ValueChangedEvent;
                mFormControls.Remove(mUCMultiCheckEditForClick);
            }

            this.mCurrentUnUsedControlIndex = -1;
        }
    }
}
