/*
 * Overlays tree-list cells with pooled check boxes that store "1" for checked and an empty string
 * otherwise. CustomDrawNodeCell claims the next pooled box, growing the pool when it runs out. It
 * then aligns the box to the cell, binds node and column through a CellControl in Tag, and syncs
 * the check state and colors. A click writes the new value back to the node. There is no
 * click-time editor here: CustomDrawNodeCellForClick returns null and ChangeItemContent does
 * nothing.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    internal class CheckEditCellControl : BaseCellControl
    {
        List<UCCheckEdit> mCheckEdits = new List<UCCheckEdit>();
        int mCheckEditHeight;
        /// <summary>
        /// This fixed width is passed to each UCCheckEdit through CheckEditWidth.
        /// </summary>
        private const int CheckEditWidth = 15;
        internal CheckEditCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
        {
        }

        ~CheckEditCellControl()
        {
        }

        /// <summary>
        /// New boxes are created hidden and appended after the existing ones, so indexes already
        /// claimed in this pass stay valid. Layout is suspended for the whole batch.
        /// </summary>
        private void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCCheckEdit checkEdit1 = new UCCheckEdit();
                checkEdit1.Visible = false;
                checkEdit1.Text = "";
                checkEdit1.CheckEditWidth = CheckEditWidth;
                checkEdit1.onCheckEditClicked += CheckEdit_onCheckEditClicked;
                checkEdit1.CheckeditFont = mUCDecsDocument.mTreeExcelConfig.TreeRowFont;
                mFormControls.Add(checkEdit1);
                mCheckEdits.Add(checkEdit1);
                checkEdit1.BackColor = Color.White;
            }

            // The count is raised here, after the adds, so the index check in CustomDrawNodeCell
            // sees the new capacity.
            mCurrentControlsCount += VisibleNodesCount;
            mCheckEditHeight = mCheckEdits[0].Height;
            // Sending the tree list to the back keeps the new overlays drawn above it.
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// The value written is the inverse of the box's current Checked value: an unchecked box
        /// writes "1", a checked one writes "". A box whose Tag is null is not bound to a cell, so
        /// its click is ignored. Errors are logged and not rethrown.
        /// </summary>
        private void CheckEdit_onCheckEditClicked(UCCheckEdit checkEdit)
        {
            try
            {
                object objTag = checkEdit.Tag;
                if (objTag != null)
                {
                    CellControl cellControl1 = (CellControl)objTag;
                    string strValue = "";
                    if (!checkEdit.Checked)
                    {
                        strValue = "1";
                    }
                    cellControl1.Node[cellControl1.Column] = strValue;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        protected internal override void ChangeItemContent(int NodeType, string ItemContent)
        {

        }

        protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            return null;
        }

        protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            UCCheckEdit checkEdit1 = null;
            try
            {
                TreeListNode eNode = e.Node;
                // After Reset the index is -1, so the first cell of a pass takes slot 0. The guard
                // below catches any value lower than -1.
                mCurrentUnUsedControlIndex++;
                if (mCurrentUnUsedControlIndex < 0)
                {
                    mCurrentUnUsedControlIndex = 0;
                }
                // When the pool is exhausted it grows before indexing. For example, with 30 boxes
                // and index 30, node type 0 adds 2, so slot 30 exists when read.
                if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
                {
                    int addCount = GetAddCount();
                    AddControls(addCount);
                }

                checkEdit1 = mCheckEdits[mCurrentUnUsedControlIndex];
                object objTag = checkEdit1.Tag;
                CellControl cellControl1 = null;
                if (objTag != null)
                {
                    cellControl1 = (CellControl)objTag;
                }
                Rectangle rect = e.Bounds;
                int height = rect.Height;
                int width = rect.Width;
                int top = rect.Top;
                int left = rect.Left;

                // Cell bounds are relative to the tree list; adding the cached offsets converts
                // them to container coordinates.
                int Top1 = top + FolderTop;
                // Each property is assigned only when it differs, so repainting an unchanged cell
                // leaves the box untouched.
                if (Top1 != checkEdit1.Top)
                {
                    checkEdit1.Top = Top1;
                }
                int Left1 = left + FolderLeft;
                if (checkEdit1.Left != Left1)
                {
                    checkEdit1.Left = Left1;
                }
                if (checkEdit1.Width != width)
                {
                    checkEdit1.Width = width;
                }
                if (checkEdit1.Height != height)
                {
                    checkEdit1.Height = height;
                }
                // The first use of a box creates its CellControl; later reuses only rebind the
                // node and column.
                if (cellControl1 == null)
                {
                    cellControl1 = new CellControl();
                    checkEdit1.Tag = cellControl1;
                }
                if (cellControl1.Node != eNode)
                {
                    cellControl1.Node = eNode;
                }
                if (cellControl1.Column != e.Column)
                {
                    cellControl1.Column = e.Column;
                }

                // Only the exact text "1" counts as checked. Any other cell value, including "",
                // shows as unchecked.
                bool ischeck = eNode[e.Column].ToString() == "1";
                if (checkEdit1.Checked != ischeck)
                {
                    checkEdit1.Checked = ischeck;
                }
                SetControlColor(checkEdit1, eNode);
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and null is returned instead of a
                // half-configured box.
                checkEdit1 = null;
                Logger.WriteAppErrorLog(ex);
            }
            return checkEdit1;
        }

        /// <summary>
        /// A focused row takes priority over selection and gets black text on a fixed light fill. A
        /// selected row that is not focused uses the tree's selected-row back color. Any other row
        /// maps the value from UCDecsDocument.GetRowColor to its fore and back colors.
        /// </summary>
        internal static void SetControlColor(Control checkEdit, TreeListNode eNode)
        {
            if (eNode.Focused)
            {
                checkEdit.ForeColor = Color.Black;
                checkEdit.BackColor = Color.FromArgb(253, 244, 191);
            }
            else
            {
                if (!eNode.IsSelected)
                {
                    int rowColor = UCDecsDocument.GetRowColor(eNode);
                    checkEdit.ForeColor = UCDecsDocument.GetForeColor(rowColor);
                    checkEdit.BackColor = UCDecsDocument.GetBackColor(rowColor);
                }
                else
                {
                    checkEdit.ForeColor = Color.Black;
                    checkEdit.BackColor = eNode.TreeList.Appearance.SelectedRow.BackColor;
                }
            }
        }

        /// <summary>
        /// Only the claim counter is rewound. The boxes stay where they are until they are
        /// reclaimed or hidden by HideAfterShow.
        /// </summary>
        protected internal override void Reset()
        {
            mCurrentUnUsedControlIndex = -1;
        }

        /// <summary>
        /// Hides every slot after the last one claimed in this pass. For example, with 40 boxes and
        /// 25 claimed (index 24), slots 25 to 39 are hidden.
        /// </summary>
        protected internal override void HideAfterShow()
        {
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
            {
                if (mCheckEdits[i].Visible)
                {
                    mCheckEdits[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Each box is unbound, unsubscribed and removed from the container, then the list is
        /// emptied. With the count and index reset, the next pass rebuilds the pool through
        /// AddControls.
        /// </summary>
        protected internal override void Remove()
        {
            if (mCheckEdits.Count > 0)
            {
                foreach (UCCheckEdit checkEdit1 in mCheckEdits)
                {
                    checkEdit1.Tag = null;
                    checkEdit1.onCheckEditClicked -= CheckEdit_onCheckEditClicked;
                    mFormControls.Remove(checkEdit1);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }
            mCurrentUnUsedControlIndex = -1;
        }
    }
}
