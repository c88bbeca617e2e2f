/*
 * Lays real DevExpress editors over TreeList cells so a column's text can be picked from a fixed
 * list. Editors come from a pool of ComboBoxEdit controls. Reset sets the pool cursor to -1, and
 * each CustomDrawNodeCell call moves it on, places the next editor over the drawn cell and loads
 * that node's value. HideAfterShow then hides the pooled editors that pass did not reach. Picking
 * a value writes it back into node[column] through a CellControl stored in the control's Tag. A
 * separate list box is created lazily for clicks, and Remove detaches everything.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024 {

    /// <summary>
    /// 列表控件
    /// </summary>
    internal class ComboBoxEditCellControl : BaseCellControl2 {

        #region Construct

        internal ComboBoxEditCellControl(XtraUserControl form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder) {

        }

        ~ComboBoxEditCellControl() {
        }

        #endregion // Construct

        #region Create Controls

        /// <summary>
        /// Creates VisibleNodesCount hidden combo boxes, each filled with the current
        /// maryItemContent, and adds each one both to the form's controls and to the pool. Raising
        /// mCurrentControlsCount keeps the index used by CustomDrawNodeCell inside the pool.
        /// </summary>
        private void AddControls(int VisibleNodesCount) {
            mForm.SuspendLayout();
            Font eforntComon = UCDecsDocument.mTreeExcelConfig.TreeRowFont;
            int eRowHeight = mFolder.RowHeight;
            for (int i = 0; i < VisibleNodesCount; i++) {
                ComboBoxEdit comboBoxControl = new();
                comboBoxControl.SuspendLayout();
                comboBoxControl.Visible = false;
                comboBoxControl.Font = eforntComon;
                comboBoxControl.AutoSizeInLayoutControl = false;
                comboBoxControl.Properties.Appearance.Font = eforntComon;
                comboBoxControl.Properties.AppearanceDropDown.Font = eforntComon;
                comboBoxControl.Properties.AutoHeight = false;
                comboBoxControl.Properties.BorderStyle = BorderStyles.Default;

                ComboBoxItemCollection oitems = comboBoxControl.Properties.Items;
                // Items are copied in when the editor is created, so a later ChangeItemContent
                // does not change editors that already exist.
                foreach (string s in maryItemContent) {
                    oitems.Add(s);
                }

                comboBoxControl.SelectedIndexChanged += ComboBoxEdit_SelectedIndexChanged;

                mFormControls.Add(comboBoxControl);
                mComboBoxEdits.Add(comboBoxControl);
            }
            mCheckEditHeight = mComboBoxEdits[0].Height;
            mCurrentControlsCount += VisibleNodesCount;
            // Sending the tree to the back in the z-order keeps the overlaid editors drawn above
            // it.
            mFolder.SendToBack();
            mForm.ResumeLayout();
        }

        #endregion // Create Controls

        #region Event Handling

        /// <summary>
        /// Writes the chosen text into the cell the editor currently covers, found through the
        /// CellControl in its Tag. Changes raised while the code itself loads EditValue are
        /// ignored, and any exception is logged rather than thrown.
        /// </summary>
        private void ComboBoxEdit_SelectedIndexChanged(object? sender, EventArgs e) {
            if (mIsSettingEditValue) {
                return;
            }

            try {
                ComboBoxEdit cbCheckEdit = (ComboBoxEdit)sender;
                object? oCellControl = cbCheckEdit.Tag;
                if (oCellControl != null) {
                    CellControl ocell = (CellControl)oCellControl;
                    string val = cbCheckEdit.EditValue.ToString();
                    ocell.Node[ocell.Column] = val;
                }
            } catch (Exception ex) {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Does the same write-back for the click list box, then hides the list so it disappears
        /// once a value is picked.
        /// </summary>
        private void listBoxControl_SelectedIndexChanged(object? sender, EventArgs e) {
            if (mIsSettingEditValue) {
                return;
            }

            try {
                ListBoxControl cbCheckEdit = (ListBoxControl)sender;
                object? oCellControl = cbCheckEdit.Tag;
                if (oCellControl != null) {
                    CellControl ocell = (CellControl)oCellControl;
                    string val = cbCheckEdit.SelectedValue.ToString();
                    ocell.Node[ocell.Column] = val;
                }
                cbCheckEdit.Visible = false;
            } catch (Exception ex) {
                Logger.WriteAppErrorLog(ex);
            }
        }

        #endregion // Event Handling

        #region protected internal override

        /// <summary>
        /// Splits on the full-width semicolon, trims each piece and drops empty ones. For example,
        /// " A；；B ；" splits into " A", "", "B ", "", which leaves the items A and B.
        /// </summary>
        protected internal override void ChangeItemContent(int NodeType, string ItemContent) {
            mNodeType = NodeType;
            string[] ary = ItemContent.Split('；');
            List<string> lst = new();

            foreach (string s in ary) {
                string temp = s.Trim();
                if (temp != "") {
                    lst.Add(temp);
                }
            }

            maryItemContent = lst.ToArray();
        }

        /// <summary>
        /// Only one list box exists for clicks. It is built on the first call, with the tree's row
        /// font, and reused after that. Each call loads the cell's value, moves the list box over
        /// the cell, points its CellControl at the node and column, then colors it and shows it.
        /// </summary>
        protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e) {
            TreeListNode node = e.Node;

            ListBoxControl lbcontrol;
            if (mListBoxControlForClick == null) {
                Font eforntComon = this.mFolder.Appearance.Row.Font;
                lbcontrol = new();
                lbcontrol.SuspendLayout();
                lbcontrol.Visible = false;
                lbcontrol.Font = eforntComon;
                ListBoxItemCollection lbitems = lbcontrol.Items;

                foreach (string s in maryItemContent) {
                    lbitems.Add(s);
                }
                lbcontrol.SelectedIndexChanged += listBoxControl_SelectedIndexChanged;

                mFormControls.Add(lbcontrol);
                mListBoxControlForClick = lbcontrol;
                mFolder.SendToBack();
            } else {
                lbcontrol = mListBoxControlForClick;
            }

            // The flag stops listBoxControl_SelectedIndexChanged from writing the loaded value
            // back and hiding the list.
            mIsSettingEditValue = true;
            lbcontrol.SelectedValue = node[e.Column].ToString();
            mIsSettingEditValue = false;
            object? oVal = lbcontrol.Tag;
            CellControl? cellControl = null;
            if (oVal != null) {
                cellControl = (CellControl)oVal;
            }
            Rectangle bounds = e.Bounds;
            int height = bounds.Height;
            int width = bounds.Width;
            int left = bounds.Left;
            // The cell bounds are shifted by FolderTop and FolderLeft before use. Each property is
            // compared first so it is only assigned when it actually changed.
            int top = bounds.Top + this.FolderTop;
            if (top != lbcontrol.Top) {
                lbcontrol.Top = top;
            }
            int cLeft = left + this.FolderLeft;
            if (lbcontrol.Left != cLeft) {
                lbcontrol.Left = cLeft;
            }
            if (lbcontrol.Width != width) {
                lbcontrol.Width = width;
            }
            if (lbcontrol.Height != height) {
                lbcontrol.Height = height;
            }
            if (cellControl == null) {
                cellControl = new CellControl();
                lbcontrol.Tag = cellControl;
            }
            if (cellControl.Node != node) {
                cellControl.Node = node;
            }
            if (cellControl.Column != e.Column) {
                cellControl.Column = e.Column;
            }
            CheckEditCellControl.SetControlColor(lbcontrol, node);
            lbcontrol.Visible = true;
            return lbcontrol;
        }

        /// <summary>
        /// Hands out the next pooled editor for each drawn cell. For example, with 3 editors
        /// pooled, the fourth call after Reset moves the cursor to 3. Since 3 &gt;= 3, GetAddCount
        /// more editors are added before mComboBoxEdits[3] is used.
        /// </summary>
        protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e) {
            TreeListNode node = e.Node;
            mCurrentUnUsedControlIndex++;
            if (mCurrentUnUsedControlIndex >= mCurrentControlsCount) {
                int add = GetAddCount();
                AddControls(add);
            }
            ComboBoxEdit cbCheckEdit = mComboBoxEdits[mCurrentUnUsedControlIndex];
            object? oVal = cbCheckEdit.Tag;
            CellControl? cellControl = null;
            if (oVal != null) {
                cellControl = (CellControl)oVal;
            }
            Rectangle bounds = e.Bounds;
            int height = bounds.Height;
            int width = bounds.Width;
            int left = bounds.Left;
            int top = bounds.Top + this.FolderTop;
            if (top != cbCheckEdit.Top) {
                cbCheckEdit.Top = top;
            }
            int cLeft = left + this.FolderLeft;
            if (cbCheckEdit.Left != cLeft) {
                cbCheckEdit.Left = cLeft;
            }
            if (cbCheckEdit.Width != width) {
                cbCheckEdit.Width = width;
            }
            if (cbCheckEdit.Height != height) {
                cbCheckEdit.Height = height;
            }
            // The CellControl is created once per editor and then kept, with only its Node and
            // Column updated as the editor moves between cells.
            if (cellControl == null) {
                cellControl = new CellControl();
                cbCheckEdit.Tag = cellControl;
            }
            if (cellControl.Node != node) {
                cellControl.Node = node;
            }
            if (cellControl.Column != e.Column) {
                cellControl.Column = e.Column;
            }

            // The guard keeps ComboBoxEdit_SelectedIndexChanged from writing the value just read
            // from the node straight back into it.
            mIsSettingEditValue = true;
            cbCheckEdit.EditValue = node[e.Column].ToString();
            mIsSettingEditValue = false;
            CheckEditCellControl.SetControlColor(cbCheckEdit, node);
            return cbCheckEdit;
        }

        /// <summary>
        /// With the cursor at -1, the next CustomDrawNodeCell call starts again at index 0.
        /// </summary>
        protected internal override void Reset() {
            mCurrentUnUsedControlIndex = -1;
        }

        /// <summary>
        /// Hides pooled editors past the last one handed out. For example, with 10 pooled and the
        /// cursor at 5, editors 6 to 9 are hidden.
        /// </summary>
        protected internal override void HideAfterShow() {
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++) {
                if (mComboBoxEdits[i].Visible) {
                    mComboBoxEdits[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Clears Tags, unsubscribes the handlers and takes the controls off the form. Setting the
        /// count to zero makes the next draw build a fresh pool through AddControls.
        /// </summary>
        protected internal override void Remove() {
            if (mComboBoxEdits.Count > 0) {
                foreach (ComboBoxEdit cbox in mComboBoxEdits) {
                    cbox.Tag = null;
                    cbox.SelectedIndexChanged -= ComboBoxEdit_SelectedIndexChanged;
                    mFormControls.Remove(cbox);
                }
                mComboBoxEdits.Clear();
                mCurrentControlsCount = 0;
            }

            if (mListBoxControlForClick != null) {
                mListBoxControlForClick.Tag = null;
                mListBoxControlForClick.SelectedIndexChanged -= listBoxControl_SelectedIndexChanged;
                mFormControls.Remove(mListBoxControlForClick);
            }
            mCurrentUnUsedControlIndex = -1;
        }

        #endregion // protected internal override

        #region Var

        /// <summary>
        /// True only while the code assigns a value itself. Both selection handlers check it.
        /// </summary>
        private bool mIsSettingEditValue;
        /// <summary>
        /// Trimmed, non-empty items built by ChangeItemContent.
        /// </summary>
        private string[] maryItemContent;
        /// <summary>
        /// Height of the first pooled editor, set each time AddControls runs.
        /// </summary>
        private int mCheckEditHeight;

        /// <summary>
        /// The single list box used for clicks, created on first use.
        /// </summary>
        private ListBoxControl? mListBoxControlForClick;
        /// <summary>
        /// The editor pool, indexed by mCurrentUnUsedControlIndex.
        /// </summary>
        private List<ComboBoxEdit> mComboBoxEdits = new List<ComboBoxEdit>();

        #endregion // Var
    }
}
