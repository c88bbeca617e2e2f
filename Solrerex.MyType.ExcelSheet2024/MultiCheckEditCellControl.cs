/*
 * Supplies multi-choice editors for tree-list cells, whose allowed values come from a setting
 * string split by ChangeItemContent. CustomDrawNodeCell hands out pooled UCMultiCheckEdit controls
 * one per drawn cell and grows the pool on demand. CustomDrawNodeCellForClick keeps a single
 * separate editor for the clicked cell. Each editor carries a CellControl in its Tag naming the
 * node and column it currently covers, and ValueChangedEvent writes the edited string back there.
 * Reset, the draw calls and HideAfterShow form one pass over the visible cells, and Remove
 * detaches the editors.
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
using UCMultiCheckEdit1 = Solrerex.MyType.TreeExcel.UCMultiCheckEdit;

namespace Solrerex.MyType.ExcelSheet2024;

internal class MultiCheckEditCellControl : BaseCellControl2
{
    /// <summary>
    /// Height of the most recently created editor, refreshed whenever a newly created one differs.
    /// </summary>
    int mCheckEditHeight;
    /// <summary>
    /// Allowed values produced by ChangeItemContent. They are passed to Ini when an editor is
    /// created and to ChangeCellValue on each draw, so ChangeItemContent should run first.
    /// </summary>
    private string[] maryItemContent;
    /// <summary>
    /// Single editor for the clicked cell, kept apart from the pool; it is null until the first
    /// click and again after Remove.
    /// </summary>
    private UCMultiCheckEdit1 mUCMultiCheckEditForClick;
    /// <summary>
    /// Pool used by CustomDrawNodeCell and indexed by mCurrentUnUsedControlIndex; it grows in step
    /// with mCurrentControlsCount.
    /// </summary>
    List<UCMultiCheckEdit1> mCheckEdits = new List<UCMultiCheckEdit1>();

    internal MultiCheckEditCellControl(XtraUserControl form, Control.ControlCollection Controls, TreeList tbFolder) : base(form, Controls, tbFolder)
    {
    }

    ~MultiCheckEditCellControl()
    {
    }

    /// <summary>
    /// 构建数据结构
    /// </summary>
    /// <param name="VisibleNodesCount"></param>
    private void AddControls(Font font, int VisibleNodesCount)
    {
        // Creates VisibleNodesCount hidden editors with the given font and the current allowed
        // values. Each is hooked to the value-changed handler and appended to the form and the
        // pool while form layout is suspended.
        mForm.SuspendLayout();
        for (int i = 0; i < VisibleNodesCount; i++)
        {
            UCMultiCheckEdit1 tUCMultiCheckEdit1 = new UCMultiCheckEdit1();
            tUCMultiCheckEdit1.Visible = false;
            tUCMultiCheckEdit1.Ini(font, maryItemContent);            
            tUCMultiCheckEdit1.ValueChangedEvent += new Action<object, String>(ucMultiCheckEdit_ValueChangedEvent);
            this.mFormControls.Add(tUCMultiCheckEdit1);
            mCheckEdits.Add(tUCMultiCheckEdit1);
            if(mCheckEditHeight!= tUCMultiCheckEdit1.Height)
            {
                mCheckEditHeight = tUCMultiCheckEdit1.Height;
            }
        }
        this.mCurrentControlsCount += VisibleNodesCount;
        // Keeps the tree list behind the newly added editors in z-order.
        this.mFolder.SendToBack();
        mForm.ResumeLayout();
    }

    /// <summary>
    /// Writes the editor's new value string into the node and column recorded in its Tag. Without a
    /// Tag the value is dropped, and any failure is logged.
    /// </summary>
    private void ucMultiCheckEdit_ValueChangedEvent(object sender, string Value)
    {
        try {
            Object tTag = ((UCMultiCheckEdit1)sender).Tag;
            if (tTag != null)
            {
                CellControl tCellControl = (CellControl)tTag;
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
        // Stores the node type, then splits the item text on the full-width semicolon, trimming
        // each piece and dropping empty ones. For example, "A；B； ；C " becomes A, B and C.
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
    /// Returns the click editor over the clicked cell, creating it on first use with the tree
    /// list's row font. The editor is loaded with the cell text and the current allowed values. It
    /// is moved so its top-left matches the cell bounds shifted by FolderTop and FolderLeft,
    /// retargeted through its Tag's CellControl, coloured by this class's SetControlColor and
    /// shown. Unlike the draw path, it keeps its own size and has no try block, so a null cell
    /// value throws to the caller.
    /// </summary>
    protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
    {                
        TreeListNode eNode = e.Node;
        UCMultiCheckEdit1 tUCMultiCheckEdit1;
        if (mUCMultiCheckEditForClick == null)
        {
            tUCMultiCheckEdit1 = new UCMultiCheckEdit1();
            tUCMultiCheckEdit1.Visible = false;
            tUCMultiCheckEdit1.Ini(mFolder.Appearance.Row.Font, maryItemContent);            
            tUCMultiCheckEdit1.ValueChangedEvent += new Action<object, String>(ucMultiCheckEdit_ValueChangedEvent);
            this.mFormControls.Add(tUCMultiCheckEdit1);
            if (mCheckEditHeight != tUCMultiCheckEdit1.Height)
            {
                mCheckEditHeight = tUCMultiCheckEdit1.Height;
            }
            mUCMultiCheckEditForClick = tUCMultiCheckEdit1;
            mFolder.SendToBack();
        }
        else
        {
            tUCMultiCheckEdit1 = mUCMultiCheckEditForClick;
        }
        string strValue = e.Node[e.Column].ToString();
        tUCMultiCheckEdit1.ChangeCellValue(strValue, maryItemContent);

        Object tTag = tUCMultiCheckEdit1.Tag;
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
            if (iTop0 != tUCMultiCheckEdit1.Top)
        {
                tUCMultiCheckEdit1.Top = iTop0;
        }
        int iLeft0 = iRowLeft0 + FolderLeft;
            if (tUCMultiCheckEdit1.Left != iLeft0)
        {
                tUCMultiCheckEdit1.Left = iLeft0;
        }
        if (tCellControl == null)
        {
            tCellControl = new CellControl();
            tUCMultiCheckEdit1.Tag = tCellControl;
        }
        if (tCellControl.Node != eNode)
        {
            tCellControl.Node = eNode;
        }
        if (tCellControl.Column != e.Column)
        {
            tCellControl.Column = e.Column;
        }
        SetControlColor(tUCMultiCheckEdit1, eNode);
        tUCMultiCheckEdit1.Visible = true;
        return tUCMultiCheckEdit1;
    }
    /// <summary>
    /// Maps the row colour code from UCDecsDocument.GetRowColor to ForeColorWyz and BackColorWyz: 1
    /// gives white on green, 2 black on yellow, 3 white on red, 4 white on blue, and any other code
    /// black on white.
    /// </summary>
    internal static void SetControlColor(UCMultiCheckEdit1 checkEdit, TreeListNode eNode)
    {
        int RowColor = UCDecsDocument.GetRowColor(eNode);
        if (RowColor == 1)
        {
            checkEdit.ForeColorWyz = Color.White;
            checkEdit.BackColorWyz = Color.Green;
        }
        else if (RowColor == 2)
        {
            checkEdit.ForeColorWyz = Color.Black;
            checkEdit.BackColorWyz = Color.Yellow;
        }
        else if (RowColor == 3)
        {
            checkEdit.ForeColorWyz = Color.White;
            checkEdit.BackColorWyz = Color.Red;
        }
        else if (RowColor == 4)
        {
            checkEdit.ForeColorWyz = Color.White;
            checkEdit.BackColorWyz = Color.Blue;
        }
        else
        {
            checkEdit.ForeColorWyz = Color.Black;
            checkEdit.BackColorWyz = Color.White;
        }
    }

    /// <summary>
    /// Hands out the next pooled editor for a drawn cell. The index is pre-incremented, so after
    /// Reset the first cell gets editor 0. When the index reaches the pool size, the pool grows by
    /// GetAddCount editors; with 8 pooled, the ninth cell triggers growth and receives editor 8.
    /// This relies on GetAddCount returning at least one. The editor is refilled, moved, sized to
    /// the full cell, retargeted and coloured, but its visibility is left unchanged.
    /// </summary>
    protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
    {
        TreeListNode eNode = e.Node;
        mCurrentUnUsedControlIndex++;
        if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
        {
            int iAddCount = GetAddCount();
            // New pooled editors use the configured row font, not the tree list's row appearance
            // font that the click editor uses.
            AddControls(UCDecsDocument.mTreeExcelConfig.TreeRowFont, iAddCount);
        }
        UCMultiCheckEdit1 checkEdit = mCheckEdits[mCurrentUnUsedControlIndex];
        string strValue = e.Node[e.Column].ToString();
        checkEdit.ChangeCellValue(strValue, maryItemContent);

        Object tTag = checkEdit.Tag;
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
            if (iTop0 != checkEdit.Top)
        {
            checkEdit.Top = iTop0;
        }
        int iLeft0 = iRowLeft0 + FolderLeft;
            if (checkEdit.Left != iLeft0)
        {
            checkEdit.Left = iLeft0;
        }
            if (checkEdit.Width != iWidth0)
        {
            checkEdit.Width = iWidth0;
        }
            if (checkEdit.Height != iHeight0)
            {
                checkEdit.Height = iHeight0;
            }
        if (tCellControl == null)
        {
            tCellControl = new CellControl ();
            checkEdit.Tag = tCellControl;
        }
        if (tCellControl.Node != eNode)
        {
            tCellControl.Node = eNode;
        }
        if (tCellControl.Column != e.Column)
        {
            tCellControl.Column = e.Column;
        }
        // Colours come from CheckEditCellControl.SetControlColor, not from this class's own
        // overload.
        CheckEditCellControl.SetControlColor(checkEdit, eNode);
        return checkEdit;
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
        // Hides the pooled editors this pass did not hand out, from the one after the last used
        // index to the end of the pool.
        for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
        {
            if (mCheckEdits[i].Visible)
            {
                mCheckEdits[i].Visible = false;
            }
        }
    }

    /// <summary>
    /// 解除与窗体控件的关联
    /// </summary>
    protected internal override void Remove()
    {
        // Clears each pooled editor's Tag, unhooks its handler and removes it from the form. The
        // pool is then emptied and the count zeroed, so a later draw rebuilds it.
        if (mCheckEdits.Count > 0)
        {
            foreach (UCMultiCheckEdit1 ttextBox in mCheckEdits)
            {
                ttextBox.Tag = null;
                ttextBox.ValueChangedEvent -= new Action<object, String>(ucMultiCheckEdit_ValueChangedEvent);
                mFormControls.Remove(ttextBox);
            }
            mCheckEdits.Clear();
            this.mCurrentControlsCount = 0;
        }
        // The click editor is detached the same way; clearing the field makes the next click
        // create a fresh one.
        if (mUCMultiCheckEditForClick != null)
        {
            mUCMultiCheckEditForClick.Tag = null;
            mUCMultiCheckEditForClick.ValueChangedEvent -= new Action<object, String>(ucMultiCheckEdit_ValueChangedEvent);
            mFormControls.Remove(mUCMultiCheckEditForClick);
            mUCMultiCheckEditForClick = null;
        }
        mCurrentUnUsedControlIndex = -1;
    }
}
