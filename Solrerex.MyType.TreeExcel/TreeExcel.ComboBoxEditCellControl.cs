/*
 * Overlays tree-list cells with pooled drop-down editors whose choices come from a
 * semicolon-separated string. ChangeItemContent must run before any editor is created, because
 * AddControls and the click list box both copy maryItemContent. The paint path mirrors the
 * check-box pool: claim a slot, grow if needed, position, bind through a CellControl in Tag, then
 * load the node's value. CustomDrawNodeCellForClick instead shows one shared list box over the
 * clicked cell. mIsSettingEditValue is raised while code loads a value, so the change handlers do
 * not write it straight back to the node.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraEditors.Repository;

namespace Solrerex.MyType.TreeExcel
{
    internal class ComboBoxEditCellControl : BaseCellControl
    {
        /// <summary>
        /// This flag is true only while code assigns a value to an editor. Every change handler
        /// returns immediately while it is set.
        /// </summary>
        bool mIsSettingEditValue = false;
        List<ComboBoxEdit> mComboBoxEdits = new List<ComboBoxEdit>();
        /// <summary>
        /// Holds the items as built by ChangeItemContent, each prefixed with two spaces. Values are
        /// written to and compared with node cells in that exact form.
        /// </summary>
        string[] maryItemContent;
        int mCheckEditHeight;
        /// <summary>
        /// The list box is created on the first click call and reused for every later one.
        /// </summary>
        ListBoxControl mListBoxControlForClick;
        internal ComboBoxEditCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
        {
        }

        ~ComboBoxEditCellControl()
        {
        }

        /// <summary>
        /// Each new editor receives its own copy of the current items. A later ChangeItemContent
        /// affects only editors created after it, and does not affect the list box once it exists.
        /// </summary>
        private void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            Font ReFont = mUCDecsDocument.mTreeExcelConfig.TreeRowFont;
            int RowHeight = mFolder.RowHeight;
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                ComboBoxEdit comboBoxEdit1 = new ComboBoxEdit();
                comboBoxEdit1.SuspendLayout();
                comboBoxEdit1.Visible = false;
                comboBoxEdit1.Font = ReFont;
                comboBoxEdit1.AutoSizeInLayoutControl = false;
                comboBoxEdit1.Properties.Appearance.Font = ReFont;
                comboBoxEdit1.Properties.AppearanceDropDown.Font = ReFont;
                // Turning AutoHeight off lets CustomDrawNodeCell set the editor's height to match
                // the cell.
                comboBoxEdit1.Properties.AutoHeight = false;
                comboBoxEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                var comboBoxItemCollection = comboBoxEdit1.Properties.Items;
                foreach (string strItem in maryItemContent)
                {
                    comboBoxItemCollection.Add(strItem);
                }
                // Both handlers may fire for one user change. The second one finds the node
                // already equal to the new value and skips its write.
                comboBoxEdit1.SelectedIndexChanged += ComboBoxEdit_SelectedIndexChanged;
                comboBoxEdit1.EditValueChanged += ComboBoxEdit_EditValueChanged;
                mFormControls.Add(comboBoxEdit1);
                mComboBoxEdits.Add(comboBoxEdit1);
            }
            mCheckEditHeight = mComboBoxEdits[0].Height;
            mCurrentControlsCount += VisibleNodesCount;
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        /// <summary>
        /// Writes back only when an item is actually selected (index 0 or above) and the value
        /// differs from the cell.
        /// </summary>
        private void ComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIsSettingEditValue)
            {
                return;
            }
            try
            {
                ComboBoxEdit comboBoxEdit1 = (ComboBoxEdit)sender;
                object objTag = comboBoxEdit1.Tag;
                if (objTag != null)
                {
                    CellControl cellControl1 = (CellControl)objTag;
                    if (comboBoxEdit1.SelectedIndex >= 0)
                    {
                        string newItemValue = comboBoxEdit1.EditValue.ToString();
                        if (cellControl1.Node[cellControl1.Column].ToString() != newItemValue)
                        {
                            cellControl1.Node[cellControl1.Column] = newItemValue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Unlike the SelectedIndexChanged handler, this one writes any edit value, including text
        /// that matches no item, whenever it differs from the cell.
        /// </summary>
        private void ComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (mIsSettingEditValue)
            {
                return;
            }
            try
            {
                ComboBoxEdit comboBoxEdit1 = (ComboBoxEdit)sender;
                object objTag = comboBoxEdit1.Tag;
                if (objTag != null)
                {
                    CellControl cellControl1 = (CellControl)objTag;
                    string newItemValue = comboBoxEdit1.EditValue.ToString();
                    if (cellControl1.Node[cellControl1.Column].ToString() != newItemValue)
                    {
                        cellControl1.Node[cellControl1.Column] = newItemValue;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the chosen item to the bound cell without comparing it first, then hides the list
        /// box so a selection closes it.
        /// </summary>
        private void listBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIsSettingEditValue)
            {
                return;
            }
            try
            {
                ListBoxControl listBoxControl1 = (ListBoxControl)sender;
                object objTag = listBoxControl1.Tag;
                if (objTag != null)
                {
                    CellControl cellControl1 = (CellControl)objTag;
                    string newItemValue = listBoxControl1.SelectedValue.ToString();
                    cellControl1.Node[cellControl1.Column] = newItemValue;
                }
                // The list box is hidden even when it has no bound cell.
                listBoxControl1.Visible = false;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// First replaces the two-character sequence "'；" with ";", then splits on ";", trims each
        /// item and prefixes two spaces. For example, "A; B'；C" becomes "A; B;C", then "  A", "  B"
        /// and "  C". Empty input, or a trailing ";", yields an item of just two spaces. The node
        /// type is saved for GetAddCount, where 1 makes the pool grow 4 at a time.
        /// </summary>
        protected internal override void ChangeItemContent(int NodeType, string ItemContent)
        {
            mNodeType = NodeType;
            ItemContent = ItemContent.Replace("'；", ";");
            string[] arrItemContent = ItemContent.Split(';');
            List<string> lstItemContent = new List<string>();
            foreach (string strItem in arrItemContent)
            {
                string strNewItem = "  " + strItem.Trim();
                lstItemContent.Add(strNewItem);
            }
            maryItemContent = lstItemContent.ToArray();
        }

        protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
        {
            ListBoxControl listBoxControl1 = null;

            try
            {
                TreeListNode eNode = e.Node;
                if (mListBoxControlForClick == null)
                {
                    // The list box takes its font from the tree's row appearance, while pooled
                    // editors use the configured TreeRowFont.
                    Font ReFont = mFolder.Appearance.Row.Font;
                    listBoxControl1 = new ListBoxControl();
                    listBoxControl1.SuspendLayout();
                    listBoxControl1.Visible = false;
                    listBoxControl1.Font = ReFont;
                    var listBoxItemCollection = listBoxControl1.Items;
                    foreach (string strItem in maryItemContent)
                    {
                        listBoxItemCollection.Add(strItem);
                    }
                    listBoxControl1.SelectedIndexChanged += listBoxControl_SelectedIndexChanged;
                    mFormControls.Add(listBoxControl1);
                    mListBoxControlForClick = listBoxControl1;
                    mFolder.SendToBack();
                }
                else
                {
                    listBoxControl1 = mListBoxControlForClick;
                }
                // The guard stops the selection handler from writing the current value back and
                // hiding the box while it is being opened.
                mIsSettingEditValue = true;
                listBoxControl1.SelectedValue = eNode[e.Column].ToString();
                mIsSettingEditValue = false;
                object objTag = listBoxControl1.Tag;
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

                int Top1 = top + FolderTop;
                if (Top1 != listBoxControl1.Top)
                {
                    listBoxControl1.Top = Top1;
                }
                int Left1 = left + FolderLeft;
                if (listBoxControl1.Left != Left1)
                {
                    listBoxControl1.Left = Left1;
                }
                if (listBoxControl1.Width != width)
                {
                    listBoxControl1.Width = width;
                }
                if (listBoxControl1.Height != height)
                {
                    listBoxControl1.Height = height;
                }
                if (cellControl1 == null)
                {
                    cellControl1 = new CellControl();
                    listBoxControl1.Tag = cellControl1;
                }
                if (cellControl1.Node != eNode)
                {
                    cellControl1.Node = eNode;
                }
                if (cellControl1.Column != e.Column)
                {
                    cellControl1.Column = e.Column;
                }
                CheckEditCellControl.SetControlColor(listBoxControl1, eNode);
                // Unlike pooled editors, the list box makes itself visible here, and its own
                // selection handler hides it again.
                if (!listBoxControl1.Visible)
                {
                    listBoxControl1.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and null is returned.
                listBoxControl1 = null;
                Logger.WriteAppErrorLog(ex);
            }
            return listBoxControl1;
        }

        protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            ComboBoxEdit comboBoxEdit1 = null;

            try
            {
                TreeListNode eNode = e.Node;
                // Slot claiming and pool growth follow the same rules as the check-box pool: -1
                // after Reset, and growth by GetAddCount when the index reaches the count.
                mCurrentUnUsedControlIndex++;
                if (mCurrentUnUsedControlIndex < 0)
                {
                    mCurrentUnUsedControlIndex = 0;
                }
                if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
                {
                    int addCount = GetAddCount();
                    AddControls(addCount);
                }
                comboBoxEdit1 = mComboBoxEdits[mCurrentUnUsedControlIndex];

                object objTag = comboBoxEdit1.Tag;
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

                int Top1 = top + FolderTop;
                if (Top1 != comboBoxEdit1.Top)
                {
                    comboBoxEdit1.Top = Top1;
                }
                int Left1 = left + FolderLeft;
                if (comboBoxEdit1.Left != Left1)
                {
                    comboBoxEdit1.Left = Left1;
                }
                if (comboBoxEdit1.Width != width)
                {
                    comboBoxEdit1.Width = width;
                }
                if (comboBoxEdit1.Height != height)
                {
                    comboBoxEdit1.Height = height;
                }
                if (cellControl1 == null)
                {
                    cellControl1 = new CellControl();
                    comboBoxEdit1.Tag = cellControl1;
                }
                if (cellControl1.Node != eNode)
                {
                    cellControl1.Node = eNode;
                }
                if (cellControl1.Column != e.Column)
                {
                    cellControl1.Column = e.Column;
                }
                // The value is loaded after binding, under the guard, so neither change handler
                // copies it back into the node.
                mIsSettingEditValue = true;
                comboBoxEdit1.EditValue = eNode[e.Column].ToString();
                mIsSettingEditValue = false;
                CheckEditCellControl.SetControlColor(comboBoxEdit1, eNode);
            }
            catch (Exception ex)
            {
                comboBoxEdit1 = null;
                Logger.WriteAppErrorLog(ex);
            }
            return comboBoxEdit1;
        }

        protected internal override void Reset()
        {
            mCurrentUnUsedControlIndex = -1;
        }

        /// <summary>
        /// Hides every pooled editor after the last slot claimed in this pass.
        /// </summary>
        protected internal override void HideAfterShow()
        {
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
            {
                if (mComboBoxEdits[i].Visible)
                {
                    mComboBoxEdits[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Unbinds, unsubscribes and removes every pooled editor, and also the shared list box if
        /// it was created, then resets the count and index.
        /// </summary>
        protected internal override void Remove()
        {
            if (mComboBoxEdits.Count > 0)
            {
                foreach (var comboBoxEdit1 in mComboBoxEdits)
                {
                    comboBoxEdit1.Tag = null;
                    comboBoxEdit1.SelectedIndexChanged -= ComboBoxEdit_SelectedIndexChanged;
                    comboBoxEdit1.EditValueChanged -= ComboBoxEdit_EditValueChanged;
                    mFormControls.Remove(comboBoxEdit1);
                }
                mComboBoxEdits.Clear();
                mCurrentControlsCount = 0;
            }
            if (mListBoxControlForClick != null)
            {
                mListBoxControlForClick.Tag = null;
                mListBoxControlForClick.SelectedIndexChanged -= listBoxControl_SelectedIndexChanged;
                mFormControls.Remove(mListBoxControlForClick);
            }
            mCurrentUnUsedControlIndex = -1;
        }
    }
}
