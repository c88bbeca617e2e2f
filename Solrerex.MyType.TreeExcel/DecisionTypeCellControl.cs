/*
 * Keeps a growing pool of hidden UCDecisionType controls and lays one over each TreeList cell as
 * it is drawn. A redraw pass runs in a fixed order. Reset moves the pool cursor to -1.
 * CustomDrawNodeCell then runs once per cell, taking the next pooled control and adding more
 * through GetAddCount and AddControls when the pool runs out. HideAfterShow ends the pass by
 * hiding the controls it did not reach. Each control's Tag holds a CellControl naming the node and
 * column it covers, which the click handler uses to write into the tree.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace Solrerex.MyType.TreeExcel
{
    class DecisionTypeCellControl : BaseCellControl
    {
        private int mCheckEditHeight = 0;
        /// <summary>
        /// Pool in creation order; during a pass the nth cell drawn gets the control at index n-1.
        /// Its Count grows and resets together with mCurrentControlsCount.
        /// </summary>
        private List<UCDecisionType> mCheckEdits = new List<UCDecisionType>();

        internal DecisionTypeCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder)
            : base(form, Controls, tbFolder)
        {
        }

        /// <summary>
        /// 析构。
        /// </summary>
        ~DecisionTypeCellControl()
        {
        }

        /// <summary>
        /// Adds VisibleNodesCount hidden controls to the form and the pool and raises the pool
        /// count by the same amount, so the old count becomes the index of the first new control.
        /// The tree is then sent to the back so the controls sit above it.
        /// </summary>
        internal void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCDecisionType checkEdit = new UCDecisionType();
                checkEdit.Visible = false;
                checkEdit.Text = "";
                checkEdit.Click += checkEdit_Click;


                mFormControls.Add(checkEdit);
                mCheckEdits.Add(checkEdit);
            }
            mCurrentControlsCount += VisibleNodesCount;
            mCheckEditHeight = mCheckEdits[0].Height;
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// Writes an empty string into the node and column bound through the clicked control's Tag.
        /// A control that has never been drawn has no Tag, so clicking it changes nothing. Failures
        /// are logged, not thrown.
        /// </summary>
        private void checkEdit_Click(object sender, EventArgs e)
        {

            try
            {
                UCDecisionType checkEdit = (UCDecisionType)sender;
                object tag = checkEdit.Tag;
                if (tag != null)
                {
                    CellControl cellControl = (CellControl)tag;
                    string NewValue = "";
                    cellControl.Node[cellControl.Column] = NewValue;
                    
                }
            }
            catch (System.Exception ex)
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
            UCDecisionType checkEdit = null;
            try
            {
                
                TreeListNode eNode = e.Node;
                // After Reset the cursor is -1, so the first cell of a pass uses index 0; a cursor
                // still below zero is clamped to 0.
                mCurrentUnUsedControlIndex++;
                if (this.mCurrentUnUsedControlIndex < 0)
                {
                    this.mCurrentUnUsedControlIndex = 0;
                }

                // Grows the pool when the cursor reaches its end. For example, with 10 pooled
                // controls the 11th cell gives cursor 10, new controls are added, and index 10 is
                // the first of them.
                if (mCurrentUnUsedControlIndex >= this.mCurrentControlsCount)
                {
                    
                    int AddCount = GetAddCount();
                    AddControls(AddCount);
                }

                checkEdit = mCheckEdits[this.mCurrentUnUsedControlIndex];
                
                object tag = checkEdit.Tag;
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
                // The control's position is the cell bounds plus FolderTop and FolderLeft. Each
                // property is written only when it differs, so a cell redrawn in place causes no
                // writes.
                int b = top + FolderTop;
                if (b != checkEdit.Top)
                {
                    checkEdit.Top = b;
                }
                int c = left + FolderLeft;
                if (checkEdit.Left != c)
                {
                    checkEdit.Left = c;
                }

                if (checkEdit.Width != Width)
                {
                    checkEdit.Width = Width;
                }

                if (checkEdit.Height != Height)
                {
                    checkEdit.Height = Height;
                }

                // A control gets its CellControl on first use and keeps it; later passes only
                // retarget Node and Column.
                if (cellControl == null)
                {
                    cellControl = new CellControl();
                    checkEdit.Tag = cellControl;
                }

                if (cellControl.Node != eNode)
                {
                    cellControl.Node = eNode;
                }
                if (cellControl.Column != e.Column)
                {
                    cellControl.Column = e.Column;
                }

                // If the cell value is null, ToString throws; the catch logs it and the method
                // returns null instead of a control.
                checkEdit.Holder = eNode[e.Column].ToString();

                if (checkEdit.BackColor != e.Appearance.BackColor)
                {
                    checkEdit.BackColor = e.Appearance.BackColor;
                }
            }
            catch (System.Exception ex)
            {
                checkEdit = null;
                Logger.WriteAppErrorLog(ex);
            }
            return checkEdit;
        }

        /// <summary>
        ///  Reset
        /// </summary>
		protected internal override void Reset()
        {
            this.mCurrentUnUsedControlIndex = -1;
        }

		/// <summary>
		/// Hides every pooled control after the last one used. For example, with 15 pooled and the
		/// cursor at 9, indices 10 to 14 are hidden.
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
		/// Unhooks each control and removes it from the form, then empties the pool and zeroes its
		/// count so the next draw builds a new pool.
		/// </summary>
		protected internal override void Remove()
        {
            
            if (mCheckEdits.Count > 0)
            {
                foreach (UCDecisionType item in mCheckEdits)
                {
                    item.Tag = null;
                    item.Click -= checkEdit_Click;
                    mFormControls.Remove(item);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }

        }
    }
}
