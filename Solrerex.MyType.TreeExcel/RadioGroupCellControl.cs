/*
 * Lays DevExpress RadioGroup controls over TreeList cells so a cell's text is picked from a list
 * of choices, and writes each pick back into the tree. ChangeItemContent must run before any group
 * is built, because the item loops read the list it sets. A draw pass runs Reset, which sets the
 * cursor to -1, then CustomDrawNodeCell once per cell, then HideAfterShow to hide pooled groups
 * the pass did not use. A separate group, created once and reused, serves clicks. Loading a cell's
 * value into a group raises SelectedIndexChanged, so mIsSettingEditValue marks those loads and the
 * handler ignores them.
 */
using Solrerex.EvneVan.Utility;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Solrerex.MyType.TreeExcel
{
    class RadioGroupCellControl : BaseCellControl
    {
        /// <summary>
        /// True only while a cell's value is being loaded into a group, so the resulting
        /// SelectedIndexChanged is not written back into the node.
        /// </summary>
        private bool mIsSettingEditValue;
        /// <summary>
        /// Trimmed, non-empty choices from ChangeItemContent; each becomes an item whose value and
        /// caption are the same text.
        /// </summary>
        private string[] maryItemContent;
        private int mCheckEditHeight = 0;
        /// <summary>
        /// Draw-time pool in creation order; its Count moves with mCurrentControlsCount.
        /// </summary>
        private List<RadioGroup> mRadioGroups = new List<RadioGroup>();
        /// <summary>
        /// The click-time group; it is created on the first click and kept outside the pool.
        /// </summary>
        private RadioGroup mRadioGroupForClick;
        internal RadioGroupCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder)
            : base(form, Controls, tbFolder)
        {
        }

        /// <summary>
        /// 析构。
        /// </summary>
        ~RadioGroupCellControl()
        {
        }

        /// <summary>
        /// Builds VisibleNodesCount hidden, borderless, flow-layout groups with the configured row
        /// font and the tree's row height. Each is hooked to the change handler and added to the
        /// form and the pool. The pool count is raised by the same amount, so the old count becomes
        /// the index of the first new group.
        /// </summary>
        private void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            Font font = mUCDecsDocument.mTreeExcelConfig.TreeRowFont;
            int rowHeight = this.mFolder.RowHeight;
            // The items are built once per batch, and the same RadioGroupItem objects are added to
            // every group in that batch.
            RadioGroupItemCollection items = new RadioGroupItemCollection();
            foreach (string item in maryItemContent)
            {
                items.Add(new RadioGroupItem(item,item));                
            }
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                RadioGroup radioGroup = new RadioGroup();
                radioGroup.SuspendLayout();
                radioGroup.Visible = false;
                radioGroup.Font = font;
                radioGroup.Properties.BorderStyle = BorderStyles.NoBorder;
                RadioGroupItemCollection item2 = radioGroup.Properties.Items;
                foreach (RadioGroupItem radioGroupItem in items)
                {
                    item2.Add(radioGroupItem);
                }
                radioGroup.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
                // Starts at the tree's row height; CustomDrawNodeCell later sizes each group to
                // its cell.
                radioGroup.Height = rowHeight;
                radioGroup.SelectedIndexChanged += radioGroup_SelectedIndexChanged;
                radioGroup.BackColor = Color.White;
                radioGroup.AutoSizeInLayoutControl = false;
                radioGroup.Properties.AutoHeight = false;
                AppearanceObject app_RG = radioGroup.Properties.Appearance;
                // Enables the appearance back and fore colours so the colours SetControlColor
                // writes are the ones shown.
                app_RG.Options.UseBackColor = true;
                app_RG.Options.UseForeColor = true;

                mFormControls.Add(radioGroup);
                mRadioGroups.Add(radioGroup);
            }
            this.mCheckEditHeight = rowHeight;
            mCurrentControlsCount += VisibleNodesCount;
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// Writes the selected item's value into the node and column bound through the Tag. The
        /// handler returns at once during programmatic loads and ignores groups that have no Tag.
        /// </summary>
        private void radioGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (mIsSettingEditValue)
            {
                return;
            }
            try
            {
                RadioGroup radioGroup = (RadioGroup)sender;
                object Tag = radioGroup.Tag;
                if (Tag != null)
                {
                    CellControl cellControl = (CellControl)Tag;

                    // If EditValue is null, ToString throws; the catch logs it and the node is
                    // left unchanged.
                    string NewValue = radioGroup.EditValue.ToString();
                    cellControl.Node[cellControl.Column] = NewValue;
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

		/// <summary>
		/// Splits ItemContent on ';', trims each part and drops empty ones. For example, "Yes; No;
		/// ;Maybe" gives ["Yes","No","Maybe"]. Only groups built after this call get the new items.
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
		/// Shows the single click group over the clicked cell with that cell's value selected, then
		/// makes it visible.
		/// </summary>
		protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            RadioGroup radioGroup = null;
            try
            {
                TreeListNode eNode = e.Node;

                // On the first call, builds the group with the tree's row font and row height,
                // adds it to the form and sends the tree back.
                if (mRadioGroupForClick == null)
                {
                    radioGroup = new RadioGroup();
                    RadioGroupItemCollection items = new RadioGroupItemCollection();

                    foreach (string item in maryItemContent)
                    {
                        items.Add(new RadioGroupItem(item, item));
                    }

                    radioGroup.SuspendLayout();
                    radioGroup.Visible = false;
                    radioGroup.Font = mFolder.Appearance.Row.Font;
                    radioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

                    RadioGroupItemCollection item2 = radioGroup.Properties.Items;
                    foreach (RadioGroupItem radioGroupItem in items)
                    {
                        item2.Add(radioGroupItem);
                    }


                    radioGroup.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;

                    radioGroup.Height = mFolder.RowHeight;
                    radioGroup.SelectedIndexChanged += radioGroup_SelectedIndexChanged;

                    mFormControls.Add(radioGroup);
                    mRadioGroupForClick = radioGroup;
                    mFolder.SendToBack();
                }
                else
                {
                    radioGroup = mRadioGroupForClick;
                }
                // The flag brackets the assignment, so the SelectedIndexChanged it raises does not
                // write the same value back into the node.
                mIsSettingEditValue = true;
                radioGroup.EditValue = eNode[e.Column].ToString();
                mIsSettingEditValue = false;

                object tag = radioGroup.Tag;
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
                if (b != radioGroup.Top)
                {
                    radioGroup.Top = b;
                }
                int c = left + FolderLeft;
                if (radioGroup.Left != c)
                {
                    radioGroup.Left = c;
                }

                // Only the width follows the cell here; the height stays at the row height set
                // when the group was created.
                if (radioGroup.Width != Width)
                {
                    radioGroup.Width = Width;
                }

                if (cellControl == null)
                {
                    cellControl = new CellControl();
                    radioGroup.Tag = cellControl;
                }

                if (cellControl.Node != eNode)
                {
                    cellControl.Node = eNode;
                }
                if (cellControl.Column != e.Column)
                {
                    cellControl.Column = e.Column;
                }

                SetControlColor(radioGroup, eNode);
                radioGroup.Visible = true;

            }
            catch (System.Exception ex)
            {
                // Clears the flag as well, so an exception during the value load does not leave
                // later user picks ignored.
                radioGroup = null;
                mIsSettingEditValue = false;
                Logger.WriteAppErrorLog(ex);
            }
            return radioGroup;
        }

        /// <summary>
        /// Sets the colours by the node's state. A focused node gets black text on RGB(253, 244,
        /// 191). A selected but unfocused node gets black text on the tree's selected-row back
        /// colour. Any other node gets the colours UCDecsDocument derives from its row colour.
        /// </summary>
        internal static void SetControlColor(RadioGroup radioGroup, TreeListNode eNode)
        {
            AppearanceObject app_RG = radioGroup.Properties.Appearance;
            if (!eNode.Focused)
            {
                if (eNode.IsSelected)
                {
                    app_RG.ForeColor = Color.Black;
                    app_RG.BackColor = eNode.TreeList.Appearance.SelectedRow.BackColor;

                }
                else
                {
                    int color = UCDecsDocument.GetRowColor(eNode);
                    app_RG.ForeColor = UCDecsDocument.GetForeColor(color);
                    app_RG.BackColor = UCDecsDocument.GetBackColor(color);

                }
            }
            else
            {
                app_RG.ForeColor = Color.Black;
                app_RG.BackColor = Color.FromArgb(253, 244, 191);
            }
        }

		/// <summary>
		/// Binds the next pooled group to the cell being drawn. It places the group at the cell
		/// bounds plus FolderTop and FolderLeft and sizes it to the cell, assigning each property
		/// only when it changes. It then loads the value and applies colours.
		/// </summary>
		protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            RadioGroup radioGroup = null;
            try
            {
                TreeListNode eNode = e.Node;
                // After Reset the cursor is -1, so the first cell takes index 0; a negative cursor
                // is clamped to 0. Once the cursor reaches the pool size, more groups are added
                // and it indexes the first new one.
                mCurrentUnUsedControlIndex++;
              
                if (mCurrentUnUsedControlIndex < 0)
                {
                    mCurrentUnUsedControlIndex = 0;
                }
                if (mCurrentUnUsedControlIndex >= this.mCurrentControlsCount)
                {
                    int AddCount = GetAddCount();
                    AddControls(AddCount);
                }

                radioGroup = mRadioGroups[this.mCurrentUnUsedControlIndex];
                
                object tag = radioGroup.Tag;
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
                if (b != radioGroup.Top)
                {
                    radioGroup.Top = b;
                }
                int c = left + FolderLeft;
                if (radioGroup.Left != c)
                {
                    radioGroup.Left = c;
                }

                if (radioGroup.Width != Width)
                {
                    radioGroup.Width = Width;
                }

                if (radioGroup.Height != Height)
                {
                    radioGroup.Height = Height;
                }

                // The CellControl is attached on first use and then only retargeted, so the change
                // handler writes to the cell the group currently covers.
                if (cellControl == null)
                {
                    cellControl = new CellControl();
                    radioGroup.Tag = cellControl;
                }

                if (cellControl.Node != eNode)
                {
                    cellControl.Node = eNode;
                }
                if (cellControl.Column != e.Column)
                {
                    cellControl.Column = e.Column;
                }
                // The value is loaded after the Tag is retargeted and with handler writes
                // suppressed. A null cell value makes ToString throw, and the method then returns
                // null.
                mIsSettingEditValue = true;
                radioGroup.EditValue = eNode[e.Column].ToString();
                mIsSettingEditValue = false;

                SetControlColor(radioGroup, eNode);

            }
            catch (System.Exception ex)
            {
                radioGroup = null;
                mIsSettingEditValue = false;
                Logger.WriteAppErrorLog(ex);
            }

            return radioGroup;
        }

        /// <summary>
        ///  Reset
        /// </summary>
		protected internal override void Reset()
        {
            this.mCurrentUnUsedControlIndex = -1;
        }

		/// <summary>
		/// Hides every pooled group after the cursor. For example, with 20 pooled and 6 cells drawn
		/// (cursor 5), indices 6 to 19 are hidden.
		/// </summary>
		protected internal override void HideAfterShow()
        {
            for (int i = this.mCurrentUnUsedControlIndex + 1; i < this.mCurrentControlsCount; i++)
            {
                if (mRadioGroups[i].Visible)
                {
                    mRadioGroups[i].Visible = false;
                }
            }
        }

		/// <summary>
		/// Unhooks the pooled groups and the click group, clears their Tags and removes them from
		/// the form. It also empties the pool and zeroes its count.
		/// </summary>
		protected internal override void Remove()
        {
            if (mRadioGroups.Count > 0)
            {
                foreach (RadioGroup item in mRadioGroups)
                {
                    item.Tag = null;
                    item.SelectedIndexChanged -= radioGroup_SelectedIndexChanged;
                    mFormControls.Remove(item);
                }
                mRadioGroups.Clear();
                mCurrentControlsCount = 0;
            }

            if (mRadioGroupForClick != null)
            {
                mRadioGroupForClick.Tag = null;
                mRadioGroupForClick.SelectedIndexChanged -= radioGroup_SelectedIndexChanged;
                mFormControls.Remove(mRadioGroupForClick);
            }

            // Returns the cursor to -1 so the next pass starts at index 0.
            this.mCurrentUnUsedControlIndex = -1;
        }
    }
}
