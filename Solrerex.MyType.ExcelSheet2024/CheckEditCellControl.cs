/*
 * Shows a pooled check box over each drawn cell, checked when the cell text is exactly "1".
 * Clicking a box writes "1" or "" back to the node and column recorded in its Tag. Boxes are
 * created in batches only when the cursor outruns the pool. They are reused by draw order, so each
 * draw rebinds a box's position, Tag and checked state. Colors follow the node's focus, its
 * selection and the row color code.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using Solrerex.EvneVan.Utility;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using UCCheckEdit0 = Solrerex.MyType.TreeExcel.UCCheckEdit;

namespace Solrerex.MyType.ExcelSheet2024
{
    class CheckEditCellControl : BaseCellControl2
    {
        /// <summary>
        /// Taken from the first box after each batch is added.
        /// </summary>
        int mCheckEditHeight;

        /// <summary>
        /// Passed to each box's CheckEditWidth property.
        /// </summary>
        const int CheckEditWidth = 15;
        /// <summary>
        /// Indexed in step with mCurrentUnUsedControlIndex; each entry is also in mFormControls.
        /// </summary>
        List<UCCheckEdit0> mCheckEdits = new List<UCCheckEdit0>();

        internal CheckEditCellControl(XtraUserControl form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
        {
        }
        ~CheckEditCellControl() 
        {
        }

        /// <summary>
        /// 增加控件
        /// </summary>
        private void AddControls(int VisibleNodesCount)
        {
            // Suspending layout keeps the batch from relaying out the form once per added control.
            mForm.SuspendLayout();
            for (int index = 0; index < VisibleNodesCount; index++)
            {
                UCCheckEdit0 textBox = new UCCheckEdit0();
                // Created hidden; any box the current pass does not use is hidden again by
                // HideAfterShow.
                textBox.Visible = false;
                textBox.Text = "";
                textBox.CheckEditWidth = CheckEditWidth;
                textBox.onCheckEditClicked += new Action<UCCheckEdit0>(CheckEdit_onCheckEditClicked);
                textBox.CheckeditFont = UCDecsDocument.mTreeExcelConfig.TreeRowFont; ;
                // Added to the same collection as the tree so the boxes can sit on top of its
                // cells.
                mFormControls.Add(textBox);
                mCheckEdits.Add(textBox);
                textBox.BackColor = Color.White;
            }
            mCurrentControlsCount += VisibleNodesCount;

            // Reads element 0, so at least one box must exist by this point.
            mCheckEditHeight=mCheckEdits[0].Height;
            // This runs after every batch, so newly added boxes also end up in front of the tree.
            mFolder.SendToBack(); //这句很关键，这样用户就无法通过鼠标单击了
            mForm.ResumeLayout();

        }

        void CheckEdit_onCheckEditClicked(UCCheckEdit0 checkEdit)
        {
            try
            {
                object obj = checkEdit.Tag;
                if (obj != null)
                {
                    CellControl cellControl = (CellControl)obj;
                    // An unchecked box writes "1" and a checked box writes "", which is the
                    // inverse of Checked at the moment the event fires.
                    string col = checkEdit.Checked == false ?"1":"";
                    cellControl.Node[cellControl.Column] = col;
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a Tag that is not a CellControl, are logged and not rethrown.
                Logger.WriteAppErrorLog(ex);
            }
 
        }


        #region 根据ItemContent的变化改变控件的内容
        /// <summary>
        /// 更换控件内容根据内容类型NodeType
        /// </summary>
        protected internal override void ChangeItemContent(int NodeType, string ItemContent)
        {
           
        }
        #endregion

        /// <summary>
        /// Check boxes handle their own clicks through onCheckEditClicked, so no control is
        /// returned here.
        /// </summary>
        protected internal override System.Windows.Forms.Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            return null;

        }
        #region 控件绘制

        /// <summary>
        /// Advances the cursor, and grows the pool by GetAddCount when the cursor reaches the end.
        /// Example: after Reset the cursor is -1. On an empty pool with mNodeType 0 and 30 visible
        /// nodes, the first call moves it to 0 and creates 30 boxes.
        /// </summary>
        protected internal override System.Windows.Forms.Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            TreeListNode eNode = e.Node;
            mCurrentUnUsedControlIndex++;
            if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
            {
                int addCount = GetAddCount();

                AddControls(addCount);
            }
            // The box chosen here may have shown another cell in the last pass, which is why Tag
            // and Checked are rebound below.
            UCCheckEdit0 checkEdit = mCheckEdits[mCurrentUnUsedControlIndex];

            object obj = checkEdit.Tag;
            CellControl cellControl = null;
            if (obj != null) cellControl = (CellControl)obj;


            Rectangle tmpBounds = e.Bounds;
            int nodeHeight = tmpBounds.Height;
            int nodeWidth = tmpBounds.Width;
            int nodeTop = tmpBounds.Top;
            int nodeLeft = tmpBounds.Left;

            // Example: a cell top of 40 inside a tree whose Top is 100 places the box at 140.
            int top = nodeTop + FolderTop;
            // Properties are assigned only when they differ, which avoids needless moves and
            // repaints on every draw.
            if (top != checkEdit.Top) checkEdit.Top = top;

            int left = nodeLeft + FolderLeft;
            if (checkEdit.Left != left) checkEdit.Left = left;

            if (checkEdit.Width != nodeWidth) checkEdit.Width = nodeWidth;

            if (checkEdit.Height != nodeHeight) checkEdit.Height = nodeHeight;

            // A box gets its Tag the first time it is used.
            if (cellControl == null)
            {
                cellControl = new CellControl();
                checkEdit.Tag = cellControl;
            }

            if (cellControl.Node != eNode )
            {
                cellControl.Node = eNode;
            }
            if (cellControl.Column != e.Column)
            {
                cellControl.Column = e.Column;
            }
            // Only the exact text "1" counts as checked. The cell value must be non-null.
            bool isChecked = eNode[e.Column].ToString() == "1" ? true : false;
            if (checkEdit.Checked != isChecked) checkEdit.Checked = isChecked;

            SetControlColor(checkEdit, eNode);
            return checkEdit;
        }

        /// <summary>
        /// The order of checks matters: the focused node comes first, then a selected node, then
        /// the row color code. Row codes 1 to 4 map to fixed foreground/background pairs.
        /// </summary>
        internal static void SetControlColor(System.Windows.Forms.Control checkEdit, TreeListNode eNode)
        {
            if (!eNode.Focused)    //  判断单元格是否被选中  
            {
                if (!eNode.IsSelected)
                {
                    // Any code outside 1 to 4 falls to the default of black on white.
                    int rowColor = UCDecsDocument.GetRowColor(eNode);

                    switch (rowColor)
                    {
                        case 1:
                            checkEdit.ForeColor = Color.White;
                            checkEdit.BackColor = Color.Green;
                            break;
                        case 2:
                            checkEdit.ForeColor = Color.Black;
                            checkEdit.BackColor = Color.Yellow;
                            break;
                        case 3:
                            checkEdit.ForeColor = Color.White;
                            checkEdit.BackColor = Color.Red;
                            break;
                        case 4:
                            checkEdit.ForeColor = Color.White;
                            checkEdit.BackColor = Color.Blue;
                            break;
                        default:
                            checkEdit.ForeColor = Color.Black;
                            //  如果没有被选中则将文本框的BackColor设置为行的背景颜色
                            checkEdit.BackColor = Color.White;
                            break;

                    }
                }
                else
                {
                    checkEdit.ForeColor = Color.Black;
                    //依据焦点背景色
                    checkEdit.BackColor = eNode.TreeList.Appearance.SelectedRow.BackColor;
                }
            }
            else
            {
                // A focused node always gets this fixed RGB background, whatever its selection or
                // row code.
                checkEdit.ForeColor = Color.Black;
                //依据焦点背景色
                checkEdit.BackColor = System.Drawing.Color.FromArgb(253, 244, 191);
            }
        }
        #endregion


        /// <summary>
        /// 重置游标 以便重新开始
        /// </summary>
        protected internal override void Reset()
        {
            // Only the cursor is rewound; boxes keep their positions until they are reused or
            // hidden.
            mCurrentUnUsedControlIndex = -1;
        }

        /// <summary>
        /// 隐藏未使用的控件
        /// </summary>
        protected internal override void HideAfterShow()
        {
            // Starts just after the last box used; a cursor of -1 hides the whole pool.
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
            {
                if (mCheckEdits[i].Visible)
                    mCheckEdits[i].Visible = false;
            }
        }
        /// <summary>
        /// Clears each box's Tag, unhooks its click handler and takes it off the form. Resetting
        /// the count to zero lets the next draw rebuild the pool from scratch.
        /// </summary>
        protected internal override void Remove()
        {
            if (mCheckEdits.Count > 0)
            {
                foreach (UCCheckEdit0 item in mCheckEdits)
                {
                    item.Tag = null;
                    item.onCheckEditClicked -= new Action<UCCheckEdit0>(CheckEdit_onCheckEditClicked);
                    mFormControls.Remove(item);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }
            // The cursor is rewound even when the pool was already empty.
            mCurrentUnUsedControlIndex = -1;

        }


    }
}
