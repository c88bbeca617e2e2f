/*
 * Keeps a growing pool of UCIsAlarm overlay controls on the host form and places one over each
 * tree-list cell it is asked to draw. A pass starts with Reset, which puts the cursor at -1. Every
 * CustomDrawNodeCell call takes the next pooled control, growing the pool whenever the cursor
 * passes its end. HideAfterShow then hides controls the pass did not reach. Each control's Tag
 * keeps a CellControl naming the node and column it covers, which the click handler relies on.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UCIsAlarm = Solrerex.MyType.TreeExcel.UCIsAlarm;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 组件显示
    /// </summary>
    
    class IsAlarmCellControl : BaseCellControl2
    {
        private int mCheckEditHeight;
      
        private List<UCIsAlarm> mCheckEdits = new List<UCIsAlarm>();

        internal IsAlarmCellControl(DevExpress.XtraEditors.XtraUserControl form, System.Windows.Forms.Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
        {

        }

        ~IsAlarmCellControl()
        {

        }

        /// <summary>
        /// Creates VisibleNodesCount hidden controls, hooks their click handler and adds each to
        /// both the form's controls and the pool; with 20 pooled and a count of 10, the new ones
        /// take indices 20 to 29 and the count becomes 30.
        /// </summary>
        internal void AddControls(int VisibleNodesCount)
        {
            mForm.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCIsAlarm checkEdit = new UCIsAlarm();
                checkEdit.Visible = false;
                checkEdit.Text = "";
                checkEdit.Click += checkEdit_Click;
                mFormControls.Add(checkEdit);
                mCheckEdits.Add(checkEdit);
            }
            mCurrentControlsCount += VisibleNodesCount; //当前总数, 可见的和不可见的个数
            // Reads the first pooled control, so the pool must hold at least one control by this
            // point.
            mCheckEditHeight = (mCheckEdits[0] as System.Windows.Forms.Control).Height;
            ((System.Windows.Forms.Control)this.mFolder).SendToBack();
            // The tree list has just been sent to the back of the z-order, so the new overlays are
            // drawn above its cells; layout resumes once for the whole batch.
            mForm.ResumeLayout();
        }


        /// <summary>
        /// Writes an empty string into the covered node at the stored column, clearing that cell; a
        /// control whose Tag is null, as after Remove, does nothing, and exceptions are logged
        /// instead of raised.
        /// </summary>
        private void checkEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Object tempCell = (sender as System.Windows.Forms.Control).Tag;
                if (tempCell != null)
                {
                    CellControl cell = tempCell as CellControl;
                    string rowHandleContentString = "";
                    cell.Node[cell.Column] = rowHandleContentString;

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

        ///////////////////////////////////重写
        protected internal override System.Windows.Forms.Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            return null;
        }


        protected internal override System.Windows.Forms.Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            TreeListNode node = e.Node;
            mCurrentUnUsedControlIndex += 1;
            // When the cursor reaches the pool size the pool grows by GetAddCount controls; with
            // 20 pooled, the cell at index 20 triggers growth and then takes the first new
            // control.
            if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
            {
                int addcount = GetAddCount();
                AddControls(addcount);
            }
            UCIsAlarm checkEdit = mCheckEdits[mCurrentUnUsedControlIndex];
            Object tempCell = checkEdit.Tag;
            CellControl cell = null;
            if (tempCell != null)
            {
                cell = tempCell as CellControl;
            }
            System.Drawing.Rectangle tempBounds = ((DevExpress.XtraTreeList.CustomDrawEventArgs)e).Bounds;
            int height = tempBounds.Height; //原有的显示节点高度
            int width = tempBounds.Width;
            int curLeft = tempBounds.Left;
            int curTop = tempBounds.Top;
            float minheight = mCheckEditHeight; //设置的的编辑框的高度
            // The folder offsets are added to the cell bounds, so a cell at (40, 60) with
            // FolderLeft 10 and FolderTop 30 puts the control at (50, 90); each geometry value is
            // written only when it differs.
            int controlTop = curTop + FolderTop;
            if (controlTop != checkEdit.Top)
            {
                checkEdit.Top = controlTop;
            }

            int controlLeft = curLeft + FolderLeft;
            if (checkEdit.Left != controlLeft)
            {
                checkEdit.Left = controlLeft;
            }

            if (checkEdit.Width != width)
            {
                checkEdit.Width = width;
            }
            if (checkEdit.Height != height) //不一样的话, 再设置
            {
                checkEdit.Height = height;
            }
            if (cell == null)
            {
                cell = new CellControl();
                checkEdit.Tag = cell;
            }

            if (cell.Node != node)
            {
                cell.Node = node;
            }
            if (cell.Column != e.Column)
            {
                cell.Column = e.Column;
            }


            // The cell value as text goes to the label; an empty value is ignored by Holder, so
            // the label keeps its earlier text.
            string holderId = node.GetValue(e.Column).ToString();
          
            checkEdit.Holder = holderId;


            if (checkEdit.BackColor != ((DevExpress.XtraTreeList.CustomDrawEventArgs)e).Appearance.BackColor)
            {
                checkEdit.BackColor = ((DevExpress.XtraTreeList.CustomDrawEventArgs)e).Appearance.BackColor;

            }

            return checkEdit;
        }
        protected internal override void Reset()
        {
            mCurrentUnUsedControlIndex = -1;
        }

        protected internal override void HideAfterShow()
        {
            // Hides pooled controls past the last one handed out in this pass; with 20 pooled and
            // the cursor at 7, indices 8 to 19 are hidden.
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)//未创建的没有数据, 如果创建了, 也有可能未使用
            {
                if (mCheckEdits[i].Visible)  //不可见的可以不用设置
                {
                    mCheckEdits[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Unhooks, untags and removes every pooled control from the form, then empties the pool
        /// and zeroes the count so the next draw rebuilds it through AddControls; an empty pool is
        /// left as is.
        /// </summary>
        protected internal override void Remove()
        {

            if (mCheckEdits.Count > 0)
            {
                foreach (UCIsAlarm tempEdit in mCheckEdits)
                {
                    tempEdit.Tag = null;
                    tempEdit.Click -= checkEdit_Click;
                    mFormControls.Remove(tempEdit);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }
        }

     
    }

}
