/*
 * Supplies DevExpress radio groups as single-choice editors for tree-list cells, with options
 * taken from a setting string split by ChangeItemContent. CustomDrawNodeCell hands out pooled
 * radio groups one per drawn cell, growing the pool on demand. CustomDrawNodeCellForClick keeps
 * one separate group for the clicked cell. Each group's Tag holds a CellControl naming its current
 * node and column, and SelectedIndexChanged writes the chosen value back there unless
 * mIsSettingEditValue shows the change came from loading the cell. Colours follow the node's
 * focus, selection and row colour code.
 */
using Solrerex.EvneVan.Utility;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Solrerex.MyType.ExcelSheet2024;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;

namespace Solrerex.MyType.ExcelSheet2024;

internal class RadioGroupCellControl : BaseCellControl2
{
    /// <summary>
    /// Set while code loads a cell value into a group, so the resulting SelectedIndexChanged does
    /// not write that value back into the node.
    /// </summary>
    private bool mIsSettingEditValue = false;
    /// <summary>
    /// Options from ChangeItemContent. Both creation paths enumerate this list, so it must be set
    /// before any group is built.
    /// </summary>
    private string[] maryItemContent;
    /// <summary>
    /// Tree-list row height recorded when the pool was last grown.
    /// </summary>
    int mCheckEditHeight;
    /// <summary>
    /// Single group for the clicked cell, kept apart from the pool; it is null until the first
    /// click and again after Remove.
    /// </summary>
    private RadioGroup mRadioGroupForClick;
    /// <summary>
    /// Pool used by CustomDrawNodeCell and indexed by mCurrentUnUsedControlIndex; it grows in step
    /// with mCurrentControlsCount.
    /// </summary>
    List<RadioGroup> mRadioGroups = new List<RadioGroup>();

    internal RadioGroupCellControl(XtraUserControl form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
    {
    }

    ~RadioGroupCellControl()
    {
    }

    /// <summary>
    /// 构建数据结构
    /// </summary>
    /// <param name="VisibleNodesCount"></param>
    private void AddControls(int VisibleNodesCount)
    {
        // Builds one item collection from the options, each item using the option text as both
        // value and caption. It then creates VisibleNodesCount hidden, borderless groups that
        // share those item objects, laid out in flow order at the tree's row height.
        mForm.SuspendLayout();
        System.Drawing.Font Font0 = UCDecsDocument.mTreeExcelConfig.TreeRowFont;
        int iHeight0 = this.mFolder.RowHeight;
        RadioGroupItemCollection tRadioGroupItemCollection0 = new RadioGroupItemCollection();
        foreach (string strTemp in maryItemContent)
        {
            tRadioGroupItemCollection0.Add(new RadioGroupItem(strTemp, strTemp));
        }
        for (int i = 0; i < VisibleNodesCount; i++)
        {
            RadioGroup tRadioGroup = new RadioGroup();
            tRadioGroup.SuspendLayout();
            tRadioGroup.Visible = false;
            tRadioGroup.Font = Font0;
            tRadioGroup.Properties.BorderStyle = BorderStyles.NoBorder;
            RadioGroupItemCollection tRadioGroupItemCollection = tRadioGroup.Properties.Items;
            foreach(RadioGroupItem tRadioGroupItem in tRadioGroupItemCollection0)
            {
                tRadioGroupItemCollection.Add(tRadioGroupItem);
            }
            tRadioGroup.Properties.ItemsLayout = RadioGroupItemsLayout.Flow;
            tRadioGroup.Height = iHeight0;
            tRadioGroup.SelectedIndexChanged += new System.EventHandler(radioGroup_SelectedIndexChanged);
            tRadioGroup.BackColor = Color.White;
            tRadioGroup.AutoSizeInLayoutControl = false;
            // With AutoHeight off, the group keeps the height assigned here and in
            // CustomDrawNodeCell instead of the editor's own preferred height.
            tRadioGroup.Properties.AutoHeight = false;

            DevExpress.Utils.AppearanceObject appearance = tRadioGroup.Properties.Appearance;
            // These options make the editor use the colours that SetControlColor puts into
            // Properties.Appearance.
            appearance.Options.UseBackColor = true;
            appearance.Options.UseForeColor = true;

            this.mFormControls.Add(tRadioGroup);
            mRadioGroups.Add(tRadioGroup);
        }
        mCheckEditHeight = iHeight0;
        this.mCurrentControlsCount += VisibleNodesCount;
        this.mFolder.SendToBack();
        // ResumeLayout(false) resumes layout without forcing an immediate layout pass.
        mForm.ResumeLayout(false);
    }

    /// <summary>
    /// Writes the selected value, as text, into the node and column in the sender's Tag. It returns
    /// at once while a cell value is being loaded. A null EditValue or a failed write is logged
    /// rather than thrown.
    /// </summary>
    private void radioGroup_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (mIsSettingEditValue)
        {
            return;
        }
        try {
            RadioGroup radioGroup = (RadioGroup)sender;
            Object tTag = radioGroup.Tag;
            if (tTag != null)
            {
                CellControl tCellControl = (CellControl)tTag;
                string Value = radioGroup.EditValue.ToString();
                tCellControl.Node[tCellControl.Column] = Value;
            }
        } catch (Exception ex) {
            Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// 改变控件的内容，分别是节点类型及内容
    /// </summary>
    /// <param name="NodeType"></param>
    /// <param name="ItemContent"></param>
    protected internal override void ChangeItemContent(int NodeType, string ItemContent)
    {
        // Stores the node type, then splits the options on the full-width semicolon, trimming and
        // dropping blanks; " Yes；No；；" gives Yes and No. Groups already built keep their items,
        // since only the creation paths read this list.
        mNodeType = NodeType;
        string[] tAry = ItemContent.Split('；');
        List<string> tLS = new List<string>();
        foreach(string str in tAry)
        {
            string strTemp = str.Trim();
            if (strTemp != "")
            {
                tLS.Add(strTemp);
            }
        }
        maryItemContent = tLS.ToArray();
    }
    /// <summary>
    /// Returns the click group over the clicked cell, building it on first use with the tree's row
    /// font and the current options. The cell text is loaded under the mIsSettingEditValue guard.
    /// The group is moved to the cell position shifted by FolderTop and FolderLeft and given the
    /// cell's width while keeping the row height, then retargeted, coloured and shown.
    /// </summary>
    protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
    {        
        TreeListNode eNode = e.Node;
        RadioGroup radioGroup;
        if (mRadioGroupForClick == null)
        {
            radioGroup = new RadioGroup();
            RadioGroupItemCollection tRadioGroupItemCollection0 = new RadioGroupItemCollection();
            foreach (string strTemp in maryItemContent)
            {
                tRadioGroupItemCollection0.Add(new RadioGroupItem(strTemp, strTemp));
            }
            radioGroup.SuspendLayout();
            radioGroup.Visible = false;
            radioGroup.Font = mFolder.Appearance.Row.Font;
            radioGroup.Properties.BorderStyle = BorderStyles.NoBorder;
            RadioGroupItemCollection tRadioGroupItemCollection = radioGroup.Properties.Items;
            foreach (RadioGroupItem tRadioGroupItem in tRadioGroupItemCollection0)
            {
                tRadioGroupItemCollection.Add(tRadioGroupItem);
            }
            radioGroup.Properties.ItemsLayout = RadioGroupItemsLayout.Flow;
            radioGroup.Height = mFolder.RowHeight;
            radioGroup.SelectedIndexChanged += new System.EventHandler(radioGroup_SelectedIndexChanged);

            this.mFormControls.Add(radioGroup);
            mRadioGroupForClick = radioGroup;
            mFolder.SendToBack();
        }
        else
        {
            radioGroup = mRadioGroupForClick;
        }
        // The guard brackets only the assignment; the SelectedIndexChanged it raises returns
        // early, so opening the editor does not rewrite the cell.
        this.mIsSettingEditValue = true;     
        radioGroup.EditValue = e.Node[e.Column].ToString();
        this.mIsSettingEditValue = false;

        Object tTag = radioGroup.Tag;
        CellControl tCellControl = null;
        
        if (tTag != null)
        {
            tCellControl = (CellControl)tTag;
        }
        Rectangle iBounds0 = e.Bounds;
        int iRowHeight0 = e.Bounds.Height;
        int iRowWidth0 = e.Bounds.Width;
        int iRowLeft0 = e.Bounds.Left;
        int iRowTop0 = e.Bounds.Top;
        int iWidth0 = iRowWidth0;
        int iHeight0 = iRowHeight0 - mCheckEditHeight;
        int iTop0 = iRowTop0 + FolderTop;
        if (iTop0 != radioGroup.Top)
        {
            radioGroup.Top = iTop0;
        }
        int iLeft0 = iRowLeft0 + FolderLeft;
        if (radioGroup.Left != iLeft0)
        {
            radioGroup.Left = iLeft0;
        }
        if (radioGroup.Width != iWidth0)
        {
            radioGroup.Width = iWidth0;
        }
        if (tCellControl == null)
        {
            tCellControl = new CellControl();
            radioGroup.Tag = tCellControl;
        }
        if (tCellControl.Node != eNode)
        {
            tCellControl.Node = eNode;
        }
        if (tCellControl.Column != e.Column)
        {
            tCellControl.Column = e.Column;
        }
        SetControlColor(radioGroup, eNode);
        radioGroup.Visible = true;
        return radioGroup;
    }
    /// <summary>
    /// Colours a group from the node state in priority order. A focused node gets black on a fixed
    /// highlight colour, and a selected node gets black on the tree's selected-row background.
    /// Otherwise the row colour code maps 1 to white on green, 2 to black on yellow, 3 to white on
    /// red, 4 to white on blue, and anything else to black on white. Focus is checked first, so a
    /// node that is both focused and selected takes the focus colours.
    /// </summary>
    internal static void SetControlColor(RadioGroup radioGroup, TreeListNode eNode)
    {
        DevExpress.Utils.AppearanceObject tAppearanceObject=radioGroup.Properties.Appearance;
        if (eNode.Focused)
        {
            tAppearanceObject.ForeColor = Color.Black;
            tAppearanceObject.BackColor = Color.FromArgb(253, 244, 191);
            return;
        }
        if (eNode.IsSelected)
        {
            tAppearanceObject.ForeColor = Color.Black;
            tAppearanceObject.BackColor = eNode.TreeList.Appearance.SelectedRow.BackColor;
            return;
        }
        int RowColor = UCDecsDocument.GetRowColor(eNode);
        if (RowColor == 1)
        {
            tAppearanceObject.ForeColor = Color.White;
            tAppearanceObject.BackColor = Color.Green;
        }
        else if (RowColor == 2)
        {
            tAppearanceObject.ForeColor = Color.Black;
            tAppearanceObject.BackColor = Color.Yellow;
        }
        else if (RowColor == 3)
        {
            tAppearanceObject.ForeColor = Color.White;
            tAppearanceObject.BackColor = Color.Red;
        }
        else if (RowColor == 4)
        {
            tAppearanceObject.ForeColor = Color.White;
            tAppearanceObject.BackColor = Color.Blue;
        }
        else
        {
            tAppearanceObject.ForeColor = Color.Black;
            tAppearanceObject.BackColor = Color.White;
        }
    }

    /// <summary>
    /// Hands out the next pooled group, growing the pool by GetAddCount when the pre-incremented
    /// index reaches its size; with six pooled, the seventh cell gets the first new group, at index
    /// 6. The group is placed, sized to the full cell bounds and retargeted before the value is
    /// loaded. Without the guard, that load would trigger a write-back into the node just assigned.
    /// Visibility is left unchanged.
    /// </summary>
    protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
    {
        TreeListNode eNode = e.Node;
        mCurrentUnUsedControlIndex++;
        if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
        {
            int iAddCount = GetAddCount();
            // AddControls enumerates maryItemContent, so growing the pool needs ChangeItemContent
            // to have run.
            AddControls(iAddCount);
        }
        RadioGroup radioGroup = mRadioGroups[mCurrentUnUsedControlIndex];
        Object tTag = radioGroup.Tag;
        CellControl tCellControl = null;
        
        if (tTag != null)
        {
            tCellControl = (CellControl)tTag;
        }
        Rectangle iBounds0 = e.Bounds;
        int iRowHeight0 = e.Bounds.Height;
        int iRowWidth0 = e.Bounds.Width;
        int iRowLeft0 = e.Bounds.Left;
        int iRowTop0 = e.Bounds.Top;
        int iWidth0 = iRowWidth0;
        int iHeight0 = iRowHeight0;
        int iTop0 = iRowTop0 + FolderTop;
        if (iTop0 != radioGroup.Top)
        {
            radioGroup.Top = iTop0;
        }
        int iLeft0 = iRowLeft0 + FolderLeft;
        if (radioGroup.Left != iLeft0)
        {
            radioGroup.Left = iLeft0;
        }
        if (radioGroup.Width != iWidth0)
        {
            radioGroup.Width = iWidth0;
        }
        if (radioGroup.Height != iHeight0)
        {
            radioGroup.Height = iHeight0;
        }
        if (tCellControl == null)
        {
            tCellControl = new CellControl();
            radioGroup.Tag = tCellControl;
        }
        if (tCellControl.Node != eNode)
        {
            tCellControl.Node = eNode;
        }
        if (tCellControl.Column != e.Column)
        {
            tCellControl.Column = e.Column;
        }
        this.mIsSettingEditValue = true;
        radioGroup.EditValue= e.Node[e.Column].ToString();
        this.mIsSettingEditValue = false;
        SetControlColor(radioGroup, eNode);

        return radioGroup;
    }

    /// <summary>
    /// 重置使用情况
    /// </summary>
    protected internal override void Reset()
    {
        // Minus one means nothing has been handed out yet in this pass; the next
        // CustomDrawNodeCell call starts at index 0.
        mCurrentUnUsedControlIndex = -1;
    }

    /// <summary>
    /// 隐藏多余的控件
    /// </summary>
    protected internal override void HideAfterShow()
    {
        // Hides the groups this pass did not use. For example, with eight pooled and four used,
        // the index is 3 and groups 4 to 7 are hidden.
        for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
        {
            if (mRadioGroups[i].Visible)
            {
                mRadioGroups[i].Visible = false;
            }
        }
    }

    /// <summary>
    /// 解除与窗体控件的关联
    /// </summary>
    protected internal override void Remove()
    {
        // Clears each pooled group's Tag, unhooks its handler and removes it from the form. The
        // pool is then emptied and the count zeroed, so a later draw rebuilds it from the current
        // options.
        if (mRadioGroups.Count > 0)
        {
            foreach (RadioGroup ttextBox in mRadioGroups)
            {
                ttextBox.Tag = null;
                ttextBox.SelectedIndexChanged -= new System.EventHandler(radioGroup_SelectedIndexChanged);
                mFormControls.Remove(ttextBox);
            }
            mRadioGroups.Clear();
            this.mCurrentControlsCount = 0;
        }
        // The click group is detached the same way; clearing the field makes the next click build
        // a new one with the then-current options.
        if (mRadioGroupForClick != null)
        {
            mRadioGroupForClick.Tag = null;
            mRadioGroupForClick.SelectedIndexChanged -= new System.EventHandler(radioGroup_SelectedIndexChanged);
            mFormControls.Remove(mRadioGroupForClick);
            mRadioGroupForClick = null;
        }
        mCurrentUnUsedControlIndex = -1;
    }
}
