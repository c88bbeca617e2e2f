/*
 * Keeps a pool of UCHolder controls and places one over each tree list cell drawn during a pass.
 * Reset opens a pass, and each CustomDrawNodeCell call takes the next pooled control, adding more
 * through GetAddCount and AddControls when the pool is used up. It then moves and sizes the
 * control onto the cell and tags it with a CellControl for the node and column. HideAfterShow
 * hides the untouched rest, a click clears the tagged cell, and Remove dismantles the pool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    internal class HolderCellControl : BaseCellControl
    {
        private int mCheckEditHeight;
        /// <summary>
        /// Pool in hand-out order; its length and mCurrentControlsCount are changed together by
        /// AddControls and Remove.
        /// </summary>
        private List<UCHolder> mCheckEdits = new List<UCHolder>();

        #region constructor and destructor

        internal HolderCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder)
            : base(form, Controls, tbFolder)
        {
        }

        ~HolderCellControl()
        {
        }

        #endregion constructor and destructor

        /// <summary>
        /// Creates VisibleNodesCount hidden, empty controls and adds each to the form's collection
        /// and the pool while layout is suspended. Called with 0 on an empty pool, reading the
        /// first element throws.
        /// </summary>
        internal void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCHolder ce = new UCHolder();
                ce.Visible = false;
                ce.Text = "";
                ce.Click += new EventHandler(checkEdit_Click);
                mFormControls.Add(ce);
                mCheckEdits.Add(ce);
            }
            mCurrentControlsCount += VisibleNodesCount;

            mCheckEditHeight = mCheckEdits[0].Height;

            // Moves mFolder to the back of the z-order so the added controls are in front of it.
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// Does nothing until CustomDrawNodeCell has tagged the control; after that the tagged
        /// cell's value is replaced with an empty string, and failures are only logged.
        /// </summary>
        private void checkEdit_Click(object sender, EventArgs e)
        {
            try
            {
                object tag = ((UCHolder)sender).Tag;
                if (tag != null)
                {
                    CellControl CellObj = (CellControl)tag;
                    string temp = "";
                    CellObj.Node[CellObj.Column] = temp;
                }
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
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
            UCHolder ControlRet = null;

            try
            {
                TreeListNode node = e.Node;

                // Reset leaves the index at -1, so the pass starts with control 0.
                mCurrentUnUsedControlIndex++;

                if (mCurrentUnUsedControlIndex < 0)
                {
                    mCurrentUnUsedControlIndex = 0;
                }

                // When the index reaches the pool size, e.g. 10 of 10, the pool grows before the
                // list is read.
                if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
                {
                    int count = GetAddCount();
                    AddControls(count);
                }

                ControlRet = mCheckEdits[mCurrentUnUsedControlIndex];

                var obj = ControlRet.Tag;

                CellControl cc = null;
                if (obj != null)
                {
                    cc = (CellControl)obj;
                }

                var bounds = e.Bounds;
                int height = bounds.Height;
                int width = bounds.Width;

                int bl = bounds.Left;
                int bt = bounds.Top;

                // Bounds are shifted by FolderTop and FolderLeft: a cell left of 30 with
                // FolderLeft 8 puts the control at 38. Compare-then-set skips writes of values
                // that have not changed.
                int top = bt + FolderTop;
                if (top != ControlRet.Top)
                {
                    ControlRet.Top = top;
                }

                int left = bl + FolderLeft;
                if (ControlRet.Left != left)
                {
                    ControlRet.Left = left;
                }

                if (ControlRet.Width != width)
                {
                    ControlRet.Width = width;
                }

                if (ControlRet.Height != height)
                {
                    ControlRet.Height = height;
                }

                if (cc == null)
                {
                    cc = new CellControl();
                    ControlRet.Tag = cc;
                }

                if (cc.Node != node)
                {
                    cc.Node = node;
                }

                if (cc.Column != e.Column)
                {
                    cc.Column = e.Column;
                }

                // ToString on a null cell value throws; the catch then returns null and this pool
                // slot stays skipped for the pass.
                ControlRet.Holder = node[e.Column].ToString();
                if (ControlRet.BackColor != e.Appearance.BackColor)
                {   // set the backcolor as same with the treelist control backcolor
                    ControlRet.BackColor = e.Appearance.BackColor;
                }
            }
            catch (Exception e1)
            {
                ControlRet = null;
                Logger.WriteAppErrorLog(e1);
            }

            return ControlRet;
        }

        protected internal override void Reset()
        {
            // Run at the start of each pass so the first increment gives index 0.
            mCurrentUnUsedControlIndex = -1;
        }

        protected internal override void HideAfterShow()
        {
            // Hides every pooled control after the last one used, e.g. index 3 of 8 hides 4
            // through 7.
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
            {
                if (mCheckEdits[i].Visible)
                {
                    mCheckEdits[i].Visible = false;
                }
            }
        }

        protected internal override void Remove()
        {
            // Drops each tag and click handler before removing the control from the form, then
            // clears the pool and its count.
            if (mCheckEdits.Count > 0)
            {
                Control ce;
                foreach (UCHolder control in mCheckEdits)
                {
                    ce = (Control)control;
                    ce.Tag = null;
                    ce.Click -= new EventHandler(checkEdit_Click);
                    mFormControls.Remove(ce);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }
        }
    }
}
