/*
 * Shows one formula editor control over the formula cell and keeps that cell's value in step with
 * its parsed formula. The three-argument ChangeItemContent parses the formula text,
 * Brotli-decompressing it when flagged, into mTreeFormula. IniCellControlData then looks up the
 * node by RID and the column by absolute index, runs the formula's pre-calculation when its
 * priority and calculation type are both positive, creates the control and tags it with the cell.
 * RefreshFomula computes the result and routes it through ValueChangedEvent, which writes it to
 * the node and notifies the document only when it differs from the stored value.
 * CustomDrawNodeCell moves that single control over the cell being painted and syncs its caption.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel;

internal class FormulaCellControl : BaseCellControl
{
    private UCFormula? mUCFormula1 = null;
    /// <summary>
    /// Parsed formula; stays null until ChangeItemContent succeeds, and every formula step is
    /// skipped while it is null.
    /// </summary>
    internal TreeFormula? mTreeFormula;

    /// <summary>
    /// Node and column bound by IniCellControlData; RefreshFomula evaluates the formula against
    /// them.
    /// </summary>
    private TreeListNode? mFormulaNode;
    private TreeListColumn? mFormulaColumn;
    private int mCheckEditHeight;
    private const int CheckEditWidth = 15;

    internal FormulaCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder) : base(
        form, Controls, tbFolder)
    {
    }

    ~FormulaCellControl()
    {
    }

    /// <summary>
    /// Creates the editor only once; later calls create nothing and only send the tree to the back
    /// again.
    /// </summary>
    private void AddControls(Font font)
    {
        if (mUCFormula1 == null)
        {
            UCFormula ucMultiCheckEdit = new();
            ucMultiCheckEdit.Visible = false;
            ucMultiCheckEdit.EditorFont = font;
            ucMultiCheckEdit.mUCDecsDocument = mUCDecsDocument;
            mFormControls.Add(ucMultiCheckEdit);
            mUCFormula1 = ucMultiCheckEdit;

            ucMultiCheckEdit.BackColor = Color.White;
            mCheckEditHeight = ucMultiCheckEdit.Height;
        }

        mFolder.SendToBack();
    }

    /// <summary>
    /// Writes a new value into the tagged cell. It returns early when the node has no value in that
    /// column, and does nothing when the stored value's string already equals Value (for example
    /// "12" against "12"). Otherwise it refreshes the display condition, writes the node, reports
    /// the change to the document and updates the caption, in that order.
    /// </summary>
    private void ValueChangedEvent(string Value)
    {
        try
        {
            UCFormula ucMultiCheckEdit = mUCFormula1!;
            object? obj = ucMultiCheckEdit.Tag;
            if (obj != null)
            {
                CellControl cellControl = (CellControl)obj;
                if (cellControl.Node != null)
                {
                    if (cellControl.Node[cellControl.Column] == null)
                    {
                        return;
                    }

                    String OldValue = cellControl.Node[cellControl.Column].ToString();
                    if (OldValue != Value)
                    {
                        if (mTreeFormula != null)
                            ucMultiCheckEdit.RefreshShowCondiction(Value, mTreeFormula);
                        cellControl.Node[cellControl.Column] = Value;
                        mUCDecsDocument.CellValueChanged(cellControl.Column.FieldName, Value, cellControl.Node,
                            true);
                        ucMultiCheckEdit.URLAndCation = Value;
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
    /// The two-argument override does nothing; formula content is loaded through the overload that
    /// takes the compression flag.
    /// </summary>
    protected internal override void ChangeItemContent(int NodeType, String ItemContent)
    {
    }

    protected internal void ChangeItemContent(int NodeType, String ItemContent, Boolean IsBrotliCompress)
    {
        try
        {
            String FormulaString;
            if (IsBrotliCompress)
            {
                FormulaString = Zip.BrotliDecompress_Unicode(ItemContent);
            }
            else
            {
                FormulaString = ItemContent;
            }

            // A parse or decompression failure is logged and leaves the previous mTreeFormula in
            // place.
            TreeFormula? formula = TreeFormula.GetTreeFormula(FormulaString);
            mTreeFormula = formula;
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// ChangeItemContent has to run first; otherwise mTreeFormula is null and the pre-calculation
    /// step is skipped.
    /// </summary>
    internal void IniCellControlData(Int32 columnIndex, Int32 nodeRID)
    {
        try
        {
            TreeList tblTree = mFolder;
            TreeListNode? node = mUCDecsDocument.GetNodeByRID(nodeRID);
            TreeListColumn? column = TreeFormula.GetColumnNameFromAbsoluteIndex(tblTree.Columns, columnIndex);

            mFormulaNode = node;
            mFormulaColumn = column;
            if (mTreeFormula != null)
            {
                // Pre-calculation runs only when both Priority and CalcType are above zero.
                if (mTreeFormula.Priority > 0 && mTreeFormula.CalcType > 0)
                    mTreeFormula.BefreCalcFomula(node, column);
            }

            AddControls(mUCDecsDocument.mTreeExcelConfig.TreeRowFont);
            // Each call tags the control with a new CellControl, replacing the previous binding.
            CellControl cellControl = new();
            mUCFormula1.Tag = cellControl;
            cellControl.Node = node;
            cellControl.Column = column;
            cellControl.mDecsDocFileManager = mUCDecsDocument.mDecsDocFileManager;
            cellControl.TreeExcelRootID = mUCDecsDocument.TreeExcelRootID;
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    internal void RefreshFomula()
    {
        try
        {
            if (mTreeFormula != null)
            {
                string NewValue = mTreeFormula.GetFomulaCalcResult(mFormulaNode, mFormulaColumn);
                ValueChangedEvent(NewValue);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    protected internal override Control? CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
    {
        return null;
    }

    protected internal override Control? CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
    {
        UCFormula? ucMultiCheckEdit = null;
        try
        {
            TreeListNode eNode = e.Node;
            // All cells share this one control. If IniCellControlData has not created it, the
            // first property access throws, the exception is logged and null is returned.
            ucMultiCheckEdit = mUCFormula1;

            Rectangle cellbounds = e.Bounds;
            int height = cellbounds.Height;
            int width = cellbounds.Width;
            int left = cellbounds.Left;
            int top = cellbounds.Top;
            int controlTop = top + FolderTop;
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

            string cellValue = eNode[e.Column].ToString();
            // The display condition and caption are refreshed only when the cell value differs
            // from what the control already shows.
            if (ucMultiCheckEdit.URLAndCation != cellValue)
            {
                if (mTreeFormula != null)
                    mUCFormula1.RefreshShowCondiction(cellValue, mTreeFormula);
                ucMultiCheckEdit.URLAndCation = cellValue;
            }

            SetControlColor(ucMultiCheckEdit, eNode);
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }

        return ucMultiCheckEdit;
    }

    internal static void SetControlColor(UCFormula UCFormula1, TreeListNode eNode)
    {
        Int32 RowColor = UCDecsDocument.GetRowColor(eNode);
        UCFormula1.ForeColorWyz = UCDecsDocument.GetForeColor(RowColor);
        UCFormula1.BackColorWyz = UCDecsDocument.GetBackColor(RowColor);
    }

    protected internal override void Reset()
    {
    }

    protected internal override void HideAfterShow()
    {
        if (mUCFormula1 != null)
        {
            if (mUCFormula1.Visible)
            {
                mUCFormula1.Visible = false;
            }
        }
    }

    /// <summary>
    /// Hides the control, removes it from the form and disposes it, and sets the control count to
    /// zero.
    /// </summary>
    protected internal override void Remove()
    {
        if (mUCFormula1 == null)
            return;
        mUCFormula1.Visible = false;
        mUCFormula1.Tag = null;
        mFormControls.Remove(mUCFormula1);
        mUCFormula1.Dispose();
        mCurrentControlsCount = 0;
    }
}
