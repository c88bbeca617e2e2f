/*
 * Overlays the cells of a tree list column with pooled file-link editor controls and writes their
 * edits back into the tree. Each paint pass starts with Reset, which sets the pool index to -1.
 * CustomDrawNodeCell then hands out the next pooled control for each drawn cell, growing the pool
 * when it runs out, moving the control over the cell and tagging it with the cell's node and
 * column. HideAfterShow hides whatever the pass did not use. Edits come back through the
 * value-changed handler, which stores the value in the tagged node cell, and file-selection clicks
 * are passed to the document.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel;

internal class FileLinkCellControl : BaseCellControl
{
    /// <summary>
    /// Pool of editors, indexed by mCurrentUnUsedControlIndex; entries below mCurrentControlsCount
    /// are the ones a paint pass may hand out.
    /// </summary>
    private List<UCFileLink> mCheckEdits = new();
    /// <summary>
    /// Height of the most recently created editor, refreshed whenever a new control reports a
    /// different height.
    /// </summary>
    private int mCheckEditHeight;
    private UCFileLink? mUCMultiCheckEditForClick = null;

    internal FileLinkCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder) : base(
        form, Controls, tbFolder)
    {
    }

    ~FileLinkCellControl()
    {
    }

    /// <summary>
    /// Grows the pool by VisibleNodesCount hidden editors, each wired to both handlers and added to
    /// the form. Raising mCurrentControlsCount is what lets CustomDrawNodeCell index the new slots.
    /// Layout is suspended on the document while the controls are added.
    /// </summary>
    private void AddControls(Font font, int VisibleNodesCount)
    {
        mUCDecsDocument.SuspendLayout();
        for (int i = 0; i < VisibleNodesCount; i++)
        {
            UCFileLink ucMultiCheckEdit = new(mUCDecsDocument);
            ucMultiCheckEdit.Visible = false;
            ucMultiCheckEdit.EditorFont = font;
            ucMultiCheckEdit.ValueChangedEvent += ucMultiCheckEdit_ValueChangedEvent;
            ucMultiCheckEdit.OnSelectFileClicked += UcMultiCheckEdit_OnSelectFileClicked;
            mFormControls.Add(ucMultiCheckEdit);
            mCheckEdits.Add(ucMultiCheckEdit);
            if (mCheckEditHeight != ucMultiCheckEdit.Height)
            {
                mCheckEditHeight = ucMultiCheckEdit.Height;
            }
        }

        mCurrentControlsCount += VisibleNodesCount;
        // Puts the tree behind the newly added overlays so they paint on top of its cells.
        mFolder.SendToBack();
        mUCDecsDocument.ResumeLayout();
    }

    private void UcMultiCheckEdit_OnSelectFileClicked(UCFileLink UCFileLink1)
    {
        try
        {
            mUCDecsDocument.SelectingFileName(UCFileLink1);
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    private void ucMultiCheckEdit_ValueChangedEvent(object sender, string Value)
    {
        try
        {
            // The Tag is the CellControl set by CustomDrawNodeCell; an editor that has never been
            // placed has no tag, and its change is ignored.
            Object obj = ((UCFileLink)sender).Tag;
            if (obj != null)
            {
                CellControl cellControl = (CellControl)obj;
                String NewValue = "";
                // An empty or whitespace-only value is stored as an empty string; anything else is
                // first passed through GetFileOrFolderForSave together with the document's file
                // path.
                if (Value.Trim() != "")
                {
                    NewValue = Solrerex.CATD.Utility.Utility.GetFileOrFolderForSave(Value, mUCDecsDocument.mDecsDocFileManager.DecsFilePath);
                }
                cellControl.Node[cellControl.Column] = NewValue;
            }
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    protected internal override void ChangeItemContent(int NodeType, String ItemContent)
    {
    }

    protected internal override Control? CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
    {
        return null;
    }

    internal static void SetControlColor(UCFileLink checkEdit, TreeListNode eNode)
    {
        Int32 RowColor = UCDecsDocument.GetRowColor(eNode);
        checkEdit.ForeColorWyz = UCDecsDocument.GetForeColor(RowColor);
        checkEdit.BackColorWyz = UCDecsDocument.GetBackColor(RowColor);
    }

    protected internal override Control? CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
    {
        UCFileLink? ucMultiCheckEdit = null;
        try
        {
            TreeListNode eNode = e.Node;
            // The index is -1 after Reset, so the first cell drawn in a pass uses slot 0, the
            // second slot 1, and so on.
            mCurrentUnUsedControlIndex++;
            if (mCurrentUnUsedControlIndex < 0)
            {
                mCurrentUnUsedControlIndex = 0;
            }

            // When every pooled control is already in use, for example index 10 with 10 controls,
            // more controls are added before the index is read.
            if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
            {
                Int32 AddCount = GetAddCount();
                AddControls(mUCDecsDocument.mTreeExcelConfig.TreeRowFont, AddCount);
            }

            ucMultiCheckEdit = mCheckEdits[mCurrentUnUsedControlIndex];
            // The displayed value is refreshed from the node on every draw, so a reused control
            // shows the cell it now covers.
            ucMultiCheckEdit.ChangeCellValue(eNode[e.Column].ToString());
            object? obj = ucMultiCheckEdit.Tag;
            CellControl? cellControl = null;
            if (obj != null)
            {
                cellControl = (CellControl)obj;
            }

            Rectangle cellbounds = e.Bounds;
            int height = cellbounds.Height;
            int width = cellbounds.Width;
            int left = cellbounds.Left;
            int top = cellbounds.Top;
            int UCMultiCheckEditHeight = mCheckEditHeight;
            // Cell bounds are relative to the tree, and the editor sits in the parent's control
            // collection, so the folder offset is added. For example, cell top 40 plus FolderTop
            // 100 gives 140.
            int controlTop = top + FolderTop;
            // Position and size are assigned only when they differ, so redraws of an unchanged
            // layout do not reset the control's bounds.
            if (controlTop != ucMultiCheckEdit.Top)
            {
                ucMultiCheckEdit.Top = controlTop;
            }

            int controlLeft = left + FolderLeft;
            if (ucMultiCheckEdit.Left != controlLeft)
            {
                ucMultiCheckEdit.Left = controlLeft;
            }

            if (ucMultiCheckEdit.Width != width)
            {
                ucMultiCheckEdit.Width = width;
            }

            if (ucMultiCheckEdit.Height != height)
            {
                ucMultiCheckEdit.Height = height;
            }

            // The CellControl is created once per pooled editor and then reused; later passes only
            // update its node and column.
            if (cellControl == null)
            {
                cellControl = new CellControl();
                ucMultiCheckEdit.Tag = cellControl;
            }

            if (cellControl.Node != eNode)
            {
                cellControl.Node = eNode;
            }

            if (cellControl.Column != e.Column)
            {
                cellControl.Column = e.Column;
            }

            CheckEditCellControl.SetControlColor(ucMultiCheckEdit,eNode);
        }
        catch (Exception ex)
        {
            // On any failure the caller gets null instead of a half-configured control.
            ucMultiCheckEdit = null;
            Logger.WriteAppErrorLog(ex);
        }

        return ucMultiCheckEdit;
    }

    protected internal override void Reset()
    {
        mCurrentUnUsedControlIndex = -1;
    }

    protected internal override void HideAfterShow()
    {
        // Hides only the controls past the last one handed out. For example, with 8 controls and
        // index 4 after a pass, slots 5 to 7 are hidden.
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
        // Detaches every pooled editor from its handlers and the form, then empties the pool so
        // the next draw rebuilds it from zero.
        if (mCheckEdits.Count > 0)
        {
            foreach (UCFileLink ucMultiCheckEdit in mCheckEdits)
            {
                ucMultiCheckEdit.Tag = null;
                ucMultiCheckEdit.ValueChangedEvent -= ucMultiCheckEdit_ValueChangedEvent;
                ucMultiCheckEdit.OnSelectFileClicked -= UcMultiCheckEdit_OnSelectFileClicked;
                mFormControls.Remove(ucMultiCheckEdit);
            }
            mCheckEdits.Clear();
            mCurrentControlsCount = 0;
        }

        if (mUCMultiCheckEditForClick != null)
        {
            mUCMultiCheckEditForClick.Tag = null;
            mUCMultiCheckEditForClick.ValueChangedEvent -= ucMultiCheckEdit_ValueChangedEvent;
            mFormControls.Remove(mUCMultiCheckEditForClick);
        }

        // Back to -1 so the next paint pass starts at slot 0 of the new pool.
        mCurrentUnUsedControlIndex = -1;
    }
}
