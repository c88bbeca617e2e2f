/*
 * Turns pasted, indented lines of text into a parent/child DataTable of nodes. It also runs the
 * context menus, the expand and collapse commands, slow-second-click editing and data loading for
 * the tlFolder tree list. ConverToDataTable normalizes and de-indents the lines, turns leading
 * markers into levels with GetSpaceCount and GetLineLevel, strips the markers with
 * GetTopicFromBatchInput and writes each row through WriteNodeData. The menu handlers wrap
 * tlFolder changes in BeginUpdate/EndUpdate and send exceptions to the application error log; the
 * expand commands share ShowCloseSubNode and ExplandAllNode. The two menu builders reuse the same
 * menu item objects, so each one sets Visible, BeginGroup and Caption again, and ReadData reloads
 * the table, adds a garbage node row and attaches the tree's event handlers once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel;

public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
{
    /// <summary>
    /// Builds rows with sequential IDs starting at 1, ParentID 0 for level-1 lines and a display
    /// sort value in the mString2 column. Leading spaces and the marker characters - = _ + set a
    /// line's depth, and the rest becomes the Topic. The first loop writes back into the caller's
    /// array, so the caller sees the normalized lines. Any exception is swallowed, and the table
    /// built up to that point is returned.
    /// </summary>
    internal static DataTable ConverToDataTable(string[] lines)
    {
        int lineCount = lines.Length;
        string line;
        string markedLine;
        int nonEmptyCount;
        List<string> markedLines = new List<string>();
        int index;
        for (index = 0; index < lineCount; index++)
        {
            // Maps full-width equals, minus and plus and the em dash to ASCII = - + _, so later
            // steps only have to test for those four markers.
            lines[index] = lines[index].Replace("＝", "=").Replace("－", "-").Replace("＋", "+").Replace("—", "_");
        }

        for (index = 0; index < lineCount; index++)
        {
            // A line holding nothing but markers, line breaks and whitespace is dropped here and
            // never becomes a node.
            if (lines[index].Replace("\n", "").Replace("-", "").Replace("=", "").Replace("+", "").Replace("_", "").Trim() != "")
            {
                line = lines[index].TrimEnd().Replace("\n", "");
                markedLine = line.TrimStart();
                // Leading whitespace of any kind is replaced by the same number of '=' characters,
                // so tabs count as markers later. For example, "  Topic" becomes "==Topic".
                if (line.Length - markedLine.Length > 0)
                {
                    markedLine = markedLine.PadLeft(line.Length, '=');
                }
                markedLines.Add(markedLine);
            }
        }
        lines = markedLines.ToArray();
        lineCount = lines.Length;

        // With more than one line, each line loses up to as many leading markers as the first line
        // has, which puts the first line at level 1. For example, a first line "==A" and a next
        // line "====B" become "A" and "==B"; a line not longer than the amount removed becomes
        // empty and is dropped below.
        if (lineCount > 1)
        {
            int firstIndent = GetSpaceCount(lines[0]);
            if (firstIndent > 0)
            {
                for (index = 0; index < lineCount; index++)
                {
                    line = lines[index];
                    int indent = Math.Min(firstIndent, GetSpaceCount(line));
                    if (line.Length > indent)
                    {
                        markedLine = line.Substring(indent);
                    }
                    else
                    {
                        markedLine = "";
                    }
                    lines[index] = markedLine;
                }
            }
        }

        // Counts and then copies only the lines that are still non-blank after de-indenting; from
        // here on lineCount is that smaller count.
        nonEmptyCount = 0;
        for (index = 0; index < lineCount; index++)
        {
            if (lines[index].Trim() != "")
            {
                nonEmptyCount++;
            }
        }

        var nonEmptyLines = new string[nonEmptyCount];
        int nonEmptyIndex = 0;

        for (index = 0; index < lineCount; index++)
        {
            if (lines[index].Trim() != "")
            {
                nonEmptyLines[nonEmptyIndex] = lines[index].Replace("\n", "");
                nonEmptyIndex++;
            }
        }
        lineCount = nonEmptyCount;
        DataTable dtNodes = GetIniDecsDataTable();
        try
        {
            int[] NodeLevelArray = new int[lineCount];
            int CurrentLevel = 0;
            int AfterLevel = 1;

            // First pass, levels only. Depth is capped at 29 to fit the 30-slot arrays below, and
            // a line may be at most one level deeper than the line before it, with the first line
            // at most level 2. So "A" followed by "======B" gives B level 2 instead of 4.
            for (int ii = 0; ii < lineCount; ii++)
            {
                CurrentLevel = GetLineLevel(nonEmptyLines[ii]);
                if (CurrentLevel >= 30)
                {
                    CurrentLevel = 29;
                }
                if (CurrentLevel > AfterLevel + 1)
                {
                    CurrentLevel = AfterLevel + 1;
                }
                if (CurrentLevel >= 30)
                {
                    CurrentLevel = 29;
                }
                AfterLevel = CurrentLevel;
                NodeLevelArray[ii] = CurrentLevel;
            }

            int CurrentID = 0;
            int LastID = 0;
            int displaySort = 0;
            int ParentID = 0;

            AfterLevel = 1;

            // Both arrays are indexed by level, and slot 0 is not used. DisplaySortArray keeps one
            // running sort value per level that is never reset, so values at a level keep rising
            // across different parents: A(1)=10, B(2)=10, C(1)=20, D(2)=20. ParentIDArray holds
            // the parent ID currently in force for each level.
            int[] DisplaySortArray = new int[30];
            int[] ParentIDArray = new int[30];

            for (int ii = 0; ii < lineCount; ii++)
            {
                CurrentLevel = NodeLevelArray[ii];
                // Going deeper makes the last written row the parent; going back up reuses the
                // entry recorded when that level was last entered. Trace: A is id 1 at level 1, B
                // at level 2 gets parent 1 and id 2, C at level 3 gets parent 2, and D back at
                // level 2 reuses parent 1.
                if (CurrentLevel != AfterLevel)
                {
                    if (CurrentLevel == 1)
                    {
                        ParentIDArray[CurrentLevel] = 0;

                    }
                    else if (CurrentLevel > AfterLevel)
                    {
                        ParentIDArray[CurrentLevel] = LastID;
                    }
                }

                if (CurrentLevel >= 30)
                {
                    break;
                }
                // The sort value rises by 10 even when the topic turns out empty and no row is
                // written.
                DisplaySortArray[CurrentLevel] = DisplaySortArray[CurrentLevel] + 10;

                // An empty topic writes no row and leaves LastID unchanged, so a deeper line that
                // follows attaches to the row written before it.
                string topic = GetTopicFromBatchInput(nonEmptyLines[ii].Trim());
                if (topic != "")
                {
                    displaySort = DisplaySortArray[CurrentLevel];
                    if (CurrentLevel != 1)
                    {
                        ParentID = ParentIDArray[CurrentLevel];
                    }
                    else
                    {
                        ParentID = 0;
                    }

                    LastID++;

                    CurrentID = LastID;

                    WriteNodeData(dtNodes, topic, displaySort, CurrentID, ParentID);
                }
                AfterLevel = CurrentLevel;
            }
            // AcceptChanges leaves the new rows in the Unchanged state rather than Added.
            dtNodes.AcceptChanges();
        }
        catch (Exception)
        {
        }
        return dtNodes;
    }

    /// <summary>
    /// Trims the text and removes every leading - = _ + character. Spaces between the markers and
    /// the text are kept, so "- A" yields " A".
    /// </summary>
    private static string GetTopicFromBatchInput(string NodeText)
    {
        int increase = 0;
        NodeText = NodeText.Trim();
        foreach (char chhr in NodeText)
        {
            if (chhr != '-' && chhr != '=' && chhr != '_' && chhr != '+')
            {
                break;
            }
            else
            {
                increase++;
            }
        }
        NodeText = NodeText.Substring(increase);
        return NodeText;
    }

    /// <summary>
    /// Adds one row with the given ID, parent, topic and sort value; Memo255 is set to an empty
    /// string here.
    /// </summary>
    private static void WriteNodeData(DataTable dtData, string topic, int displaySort, int CurrentID, int ParentID)
    {
        string memo = "";
        DataRow newRow = dtData.NewRow();
        newRow["ID"] = CurrentID;
        newRow["ParentID"] = ParentID;
        newRow["Topic"] = topic;
        newRow["Memo255"] = memo;
        newRow[mString2] = displaySort;
        dtData.Rows.Add(newRow);
    }

    /// <summary>
    /// Maps the number of leading markers or spaces to a level: 0 gives 1, otherwise 1 + (n + 1) /
    /// 2 with integer division. So 1 or 2 markers give level 2, and 3 or 4 give level 3.
    /// </summary>
    private static int GetLineLevel(string NodeText)
    {
        int spaceCount = GetSpaceCount(NodeText);
        if (spaceCount < 1)
        {
            return 1;
        }
        spaceCount++;
        return 1 + spaceCount / 2;
    }

    /// <summary>
    /// Counts leading spaces and - = _ + characters, stopping at the first other character. A blank
    /// or whitespace-only string gives 0, and tabs stop the count.
    /// </summary>
    private static int GetSpaceCount(string NodeText)
    {
        int count = 0;
        if (NodeText.Trim() != "")
        {
            foreach (char chhr in NodeText)
            {
                if (chhr != '-' && chhr != '=' && chhr != '_' && chhr != '+' && chhr != ' ')
                {
                    break;
                }
                else
                {
                    count++;
                }
            }
            return count;
        }
        return 0;
    }

    /// <summary>
    /// Runs AddNewNodeBefore; any exception is logged instead of reaching the menu.
    /// </summary>
    private void mnuAddWithBefore_Click(object sender, EventArgs e)
    {
        try
        {
            AddNewNodeBefore();
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// Runs AddNewNode; any exception is logged instead of reaching the menu.
    /// </summary>
    private void mnuAddWithAfter_Click(object sender, EventArgs e)
    {
        try
        {
            AddNewNode();
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// Collapses every subtree under each root returned by GetRootNode. If GetRootNode returned
    /// exactly one root, that root is left expanded so its first level stays visible. Roots whose
    /// TreeList is null are gathered and removed from that list after the loop, because removing
    /// during the foreach would throw.
    /// </summary>
    private void mnuCloseAllExpland_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();

            List<DevExpress.XtraTreeList.Nodes.TreeListNode> removedNode = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
            var nodesList = GetRootNode();
            // Taken before pruning, so an entry that is no longer in the tree still counts toward
            // the single-root test.
            int nodecount = nodesList.Count;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in nodesList)
            {
                if (treeListNode.TreeList != null)
                {
                    ExplandAllNode(treeListNode, false);
                    if (nodecount == 1)
                    {
                        treeListNode.Expanded = true;
                    }
                }
                else
                {
                    removedNode.Add(treeListNode);
                }
            }
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in removedNode)
            {
                nodesList.Remove(treeListNode);
            }
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }

    }

    /// <summary>
    /// Sets the node and then, recursively, every descendant to the requested state.
    /// </summary>
    private void ExplandAllNode(DevExpress.XtraTreeList.Nodes.TreeListNode CurrrentNode, bool IsExpanded)
    {
        CurrrentNode.Expanded = IsExpanded;
        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in CurrrentNode.Nodes)
        {
            treeListNode.Expanded = IsExpanded;
            if (treeListNode.HasChildren)
            {
                ExplandAllNode(treeListNode, IsExpanded);
            }
        }

    }

    /// <summary>
    /// Same walk as the collapse command, but expanding; there is no single-root special case here.
    /// </summary>
    private void mnuExplandAll_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();

            List<DevExpress.XtraTreeList.Nodes.TreeListNode> removedNode = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
            var nodesList = GetRootNode();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in nodesList)
            {
                if (treeListNode.TreeList != null)
                {
                    ExplandAllNode(treeListNode, true);
                }
                else
                {
                    removedNode.Add(treeListNode);
                }
            }
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in removedNode)
            {
                nodesList.Remove(treeListNode);
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// Expands the current node, or each top-level node when none is current, with MaxLevel 1. Only
    /// direct children become visible, and any deeper open levels are closed.
    /// </summary>
    private void mnuShowSub1Node_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();
            bool IsShow = true;
            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();
            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 1);

            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in this.tlFolder.Nodes)
                {
                    ShowCloseSubNode(IsShow, treeListNode, 0, 1);
                }
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// MaxLevel 2: children and grandchildren are shown, and open levels below them are closed.
    /// </summary>
    private void mnuShowSub2Node_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();
            bool IsShow = true;

            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();

            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 2);

            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in this.tlFolder.Nodes)
                {
                    ShowCloseSubNode(IsShow, treeListNode, 0, 2);
                }
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }

    }

    /// <summary>
    /// MaxLevel 3: three levels under the node are shown.
    /// </summary>
    private void mnuShowSub3Node_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();
            bool IsShow = true;

            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();
            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 3);

            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in this.tlFolder.Nodes)
                {
                    ShowCloseSubNode(IsShow, treeListNode, 0, 3);
                }
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// MaxLevel 4: four levels under the node are shown.
    /// </summary>
    private void mnuShowSub4Node_Click_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();
            bool IsShow = true;

            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();
            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 4);

            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in this.tlFolder.Nodes)
                {
                    ShowCloseSubNode(IsShow, treeListNode, 0, 4);
                }
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// 255 serves as the depth limit that opens the whole subtree of the current node. Without a
    /// current node it falls back to the expand-all command, whose own BeginUpdate/EndUpdate pair
    /// runs nested inside this one.
    /// </summary>
    private void mnuShowSubAllNode_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();
            bool IsShow = true;

            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();
            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 255);

            }
            else
            {
                mnuExplandAll_Click(null, null);
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// With isShow false, every open level under the current node is closed. Without a current node
    /// it falls back to the collapse-all command.
    /// </summary>
    private void mnuCloseSubAllNode_Click(object sender, EventArgs e)
    {
        try
        {
            tlFolder.BeginUpdate();

            bool IsShow = false;
            DevExpress.XtraTreeList.Nodes.TreeListNode editingNode = GetCurrentNode();
            if (editingNode != null)
            {
                ShowCloseSubNode(IsShow, editingNode, 0, 255);

            }
            else
            {
                mnuCloseAllExpland_Click(null, null);
            }
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            tlFolder.EndUpdate();
        }
    }

    /// <summary>
    /// Sets the node's state, then gives each child the expanded state only while showing and while
    /// the child's depth (1 for direct children) is below MaxLevel. Recursion enters a child that
    /// was open before or is open now, so subtrees open past the limit get closed and closed ones
    /// are skipped. Trace with MaxLevel 2: the node opens, its children open (1 &lt; 2), the
    /// grandchildren close (2 &lt; 2 is false), and any open nodes under those grandchildren close
    /// as well.
    /// </summary>
    private void ShowCloseSubNode(bool isShow, DevExpress.XtraTreeList.Nodes.TreeListNode currrentNode, int CurrentLevel, int MaxLevel)
    {
        if (currrentNode != null)
        {
            currrentNode.Expanded = isShow;
            CurrentLevel = CurrentLevel + 1;
            bool currentNodeIsExpanded = false;
            if (isShow)
            {
                currentNodeIsExpanded = CurrentLevel < MaxLevel;
            }
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode in currrentNode.Nodes)
            {
                bool orgExpandState = treeListNode.Expanded;

                treeListNode.Expanded = currentNodeIsExpanded;

                if (orgExpandState || currentNodeIsExpanded)
                {
                    ShowCloseSubNode(currentNodeIsExpanded, treeListNode, CurrentLevel, MaxLevel);
                }
            }
        }
    }

    /// <summary>
    /// Header (column) menus are left as DevExpress built them. For other menus, the hit info and
    /// the node under the pointer are stored so later commands know which node was right-clicked.
    /// </summary>
    private void tlFolder_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
    {
        try
        {
            if (e.Menu.MenuType != DevExpress.XtraTreeList.Menu.TreeListMenuType.Column)
            {
                DevExpress.XtraTreeList.TreeListHitInfo hi = this.tlFolder.CalcHitInfo(e.Point);
                mTreeListHitInfo = hi;
                if (hi != null)
                {
                    PopupMenuHitTreeList = hi.Node;
                }
                else
                {
                    PopupMenuHitTreeList = null;
                }
                switch (hi.HitInfoType)
                {
                    case DevExpress.XtraTreeList.HitInfoType.Cell:
                        {
                            // Walks a copy made with ToArray so items can be removed from the live
                            // collection. Every built-in item is removed except the one tagged
                            // MenuColumnRemoveColumn.
                            foreach (DevExpress.Utils.Menu.DXMenuItem current in ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.ToArray<DevExpress.Utils.Menu.DXMenuItem>())
                            {
                                object tag = current.Tag;
                                if (!(tag is DevExpress.XtraTreeList.Localization.TreeListStringId) || (DevExpress.XtraTreeList.Localization.TreeListStringId)tag != DevExpress.XtraTreeList.Localization.TreeListStringId.MenuColumnRemoveColumn)
                                {
                                    ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Remove(current);
                                }
                            }
                            this.mnuRowCount.Visible = true;
                            // The caption shows the row count of mdtData less one.
                            this.mnuRowCount.Caption = (this.mdtData.Rows.Count - 1) + "行";
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuRowCount);



                            // These items are shared with SetFolderMenu, so Visible and BeginGroup
                            // are set on each showing rather than left from the last menu.
                            this.mnuShowFastCellControl.Visible = true;
                            this.mnuShowFastCellControl.BeginGroup = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuShowFastCellControl);

                            this.mnuShowCellControl.Visible = true;
                            this.mnuShowCellControl.BeginGroup = false;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuShowCellControl);




                            this.mnuCopyColumnFormula.Visible = true;
                            this.mnuCopyColumnFormula.BeginGroup = false;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuCopyColumnFormula);

                            this.mnuChangeColumnCaption.BeginGroup = true;
                            mnuChangeColumnCaption.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuChangeColumnCaption);


                            this.mnuChangeColumnWidth.BeginGroup = false;
                            mnuChangeColumnWidth.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuChangeColumnWidth);

                            // The URL parameter item is only added for PURL documents.
                            if (mDocumentType == DocumentTypeEnum.PURL)
                            {
                                mnuChangeURLParameter.BeginGroup = true;
                                mnuChangeURLParameter.Visible = true;
                                ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuChangeURLParameter);
                            }

                            this.mnuClearColumnContent.BeginGroup = true;
                            mnuClearColumnContent.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuClearColumnContent);


                            mnuResetTopicColumnSelect.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuResetTopicColumnSelect);


                            this.mnuShowTreeConfig.BeginGroup = true;
                            this.mnuShowTreeConfig.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuShowTreeConfig);


                            mnuRowFilter.BeginGroup = true;
                            mnuRowFilter.Visible = true;
                            // FlowChart documents take the row-filter check state from
                            // mIschkRowFilter; other types take it from
                            // mTreeExcelConfig.IsUseRowFilter.
                            if (mDocumentType == DocumentTypeEnum.FlowChart)
                            {
                                mnuRowFilter.Checked = mIschkRowFilter;
                            }
                            else
                            {
                                mnuRowFilter.Checked = mTreeExcelConfig.IsUseRowFilter;
                            }

                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuRowFilter);


                            this.mnuRefreshTree.BeginGroup = true;
                            this.mnuRefreshTree.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuRefreshTree);

                            if (mDocumentType == DocumentTypeEnum.FlowChart)
                            {
                                this.mnuSetDefaultColumnOrder.BeginGroup = false;
                                this.mnuSetDefaultColumnOrder.Visible = true;
                                ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuSetDefaultColumnOrder);

                            }



                            this.mnuTools.BeginGroup = false;
                            this.mnuTools.Visible = true;
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mnuTools);
                            e.Allow = true;
                            break;
                        }

                    // A right-click on empty area gets the folder menu built in node mode. Other
                    // hit types leave the menu untouched and do not set e.Allow here.
                    case DevExpress.XtraTreeList.HitInfoType.Empty:
                        SetFolderMenu(e.Menu, true);
                        e.Allow = true;
                        break;
                }
            }

        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// A right-click on empty space builds a new TreeListMenu in non-node mode and shows it at the
    /// cursor. A left click drives slow-second-click editing of the focused node.
    /// </summary>
    private void tlFolder_MouseClick(object sender, MouseEventArgs e)
    {
        try
        {
            if (e.Button == MouseButtons.Right)
            {
                if (tlFolder.CalcHitInfo(e.Location).Node == null)
                {
                    DevExpress.XtraTreeList.Menu.TreeListMenu treeListMenu = new DevExpress.XtraTreeList.Menu.TreeListMenu(tlFolder);
                    SetFolderMenu(treeListMenu, false);
                    treeListMenu.Show(e.Location);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = this.tlFolder.FocusedNode;
                if (focusedNode != null)
                {
                    DevExpress.XtraTreeList.TreeListHitInfo hitinfo = tlFolder.CalcHitInfo(e.Location);
                    if (hitinfo.Node != null)
                    {
                        // Clicking a node other than the focused one moves mLastFolderClick a day
                        // back and leaves mLastFocusedNode alone. That way the next click falls
                        // outside the timing window and cannot open the editor.
                        if (hitinfo.Node != focusedNode)
                        {
                            mLastFolderClick = mLastFolderClick.AddDays(-1);
                            return;
                        }
                        else
                        {
                            if (hitinfo.Node == focusedNode)
                            {
                                // A click on the already focused node first calls DoOnURLChanged
                                // with it. A click that hits no node falls through to the timing
                                // check.
                                DoOnURLChanged(hitinfo.Node);
                            }
                        }
                    }
                    bool IsEdit = false;
                    var thisTime = DateTime.Now;
                    // A second click on the same focused node 600 ms to just under 23 s after the
                    // previous one is an edit request. For example, 1,000 ms opens the editor,
                    // while 400 ms (double-click speed) or 30 s does not.
                    if (mLastFocusedNode != null && mLastFocusedNode == focusedNode)
                    {
                        int timeSpan = Convert.ToInt32((thisTime - mLastFolderClick).TotalMilliseconds);
                        if (timeSpan >= 600 && timeSpan < 23000)
                        {
                            if (this.PopupMenuHitTreeList != null)
                            {
                                PopupMenuHitTreeList = null;
                            }
                            var column = this.tlFolder.FocusedColumn;
                            if (column != null)
                            {
                                // Only the Topic column is opened for editing here, and never for
                                // the garbage node. A click in any other column still counts as an
                                // edit, so the timer is reset.
                                if (this.tlFolder.FocusedColumn.FieldName == "Topic")
                                {
                                    if (IsGarbageNode(focusedNode) == false)
                                    {
                                        column.OptionsColumn.AllowEdit = true;
                                        this.tlFolder.ShowEditor();
                                        IsEdit = true;
                                    }
                                }
                                else
                                {
                                    IsEdit = true;
                                }
                            }

                        }
                    }

                    // After an edit the stored time moves a day back, so a third click does not
                    // reopen the editor. Otherwise this click's time starts the next window.
                    if (IsEdit == true)
                    {
                        mLastFolderClick = thisTime.AddDays(-1);
                    }
                    else
                    {
                        mLastFolderClick = thisTime;
                    }
                    mLastFocusedNode = focusedNode;
                }
            }
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// Fills a tree menu either for a node (isNode true) or for the tree as a whole. It returns
    /// early, leaving the menu unchanged, while mnuRowCount is null. Existing items are cleared
    /// first, so the menu holds only what is added below.
    /// </summary>
    private void SetFolderMenu(DevExpress.XtraTreeList.Menu.TreeListMenu menu, bool isNode)
    {
        if (mnuRowCount == null)
        {
            return;
        }
        DevExpress.Utils.Menu.DXMenuItemCollection docmenu = menu.Items;

        ((System.Collections.CollectionBase)docmenu).Clear();

        this.mnuRowCount.Visible = true;
        // The default caption uses mdtData's row count less one. In node mode with a hit node, it
        // is replaced by GetRowsCount for that single node.
        this.mnuRowCount.Caption = (this.mdtData.Rows.Count - 1) + "行";
        docmenu.Add(mnuRowCount);



        this.mnuAddWithAfter.Visible = true;
        this.mnuAddWithAfter.BeginGroup = true;
        docmenu.Add(mnuAddWithAfter);
        if (isNode == true)
        {
            if (this.PopupMenuHitTreeList != null)
            {
                List<DevExpress.XtraTreeList.Nodes.TreeListNode> nodeList = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
                nodeList.Add(PopupMenuHitTreeList);
                var result = GetRowsCount(nodeList);
                mnuRowCount.Caption = result + "行";
            }


            this.mnuAddWithBefore.Visible = true;
            docmenu.Add(mnuAddWithBefore);

            this.mnuAddSubNode.Visible = true;
            docmenu.Add(mnuAddSubNode);

            this.mnuAddBatch.Visible = true;
            docmenu.Add(mnuAddBatch);



            mnuCut.BeginGroup = true;
            mnuCut.Visible = true;
            docmenu.Add(mnuCut);

            mnuCopy.Visible = true;
            docmenu.Add(mnuCopy);

            mnuPaste.Visible = true;
            docmenu.Add(mnuPaste);

            mnuPasteBrother.Visible = true;
            docmenu.Add(mnuPasteBrother);

            mnuDeleteNode.BeginGroup = true;
            mnuDeleteNode.Visible = true;
            docmenu.Add(mnuDeleteNode);

            mnuClearGarbage.Visible = true;
            docmenu.Add(mnuClearGarbage);

            mnuShowCloseSubNode.Visible = true;
            mnuShowCloseSubNode.BeginGroup = true;
            // The same item gets a different caption in the tree-wide branch, so the caption is
            // reassigned on each build.
            mnuShowCloseSubNode.Caption = "展开收缩当前行的子行";
            docmenu.Add(mnuShowCloseSubNode);

        }


        // The expand-all item starts a new group only in node mode, where the node items come
        // before it.
        mnuExplandAll.BeginGroup = isNode;
        mnuExplandAll.Visible = true;
        docmenu.Add(mnuExplandAll);

        mnuCloseAllExpland.BeginGroup = false;
        mnuCloseAllExpland.Visible = true;
        docmenu.Add(mnuCloseAllExpland);


        if (isNode == true)
        {
            mnuMoveUp.BeginGroup = true;
            mnuMoveUp.Visible = true;
            docmenu.Add(mnuMoveUp);

            mnuMoveDown.Visible = true;
            docmenu.Add(mnuMoveDown);

            mnuMoveUpToTop.Visible = true;
            docmenu.Add(mnuMoveUpToTop);

            mnuMoveDownToBottom.Visible = true;
            docmenu.Add(mnuMoveDownToBottom);

            mnuUpLevel.BeginGroup = true;
            mnuUpLevel.Visible = true;
            docmenu.Add(mnuUpLevel);
            mnuDownLevel.Visible = true;
            docmenu.Add(mnuDownLevel);
            mnuUpToRoot.Visible = true;
            docmenu.Add(mnuUpToRoot);
        }



        // A node gets the cell control form item. The tree as a whole gets the fast and normal
        // cell control items plus the expand/collapse item.
        if (isNode == true)
        {
            this.mnuCellControlForm.Visible = true;
            this.mnuCellControlForm.BeginGroup = true;
            docmenu.Add(mnuCellControlForm);
        }
        else
        {
            this.mnuShowFastCellControl.Visible = true;
            this.mnuShowFastCellControl.BeginGroup = true;
            docmenu.Add(mnuShowFastCellControl);

            this.mnuShowCellControl.Visible = true;
            this.mnuShowCellControl.BeginGroup = false;
            docmenu.Add(mnuShowCellControl);

            this.mnuShowCloseSubNode.Visible = true;
            this.mnuShowCloseSubNode.BeginGroup = true;
            mnuShowCloseSubNode.Caption = "展开收缩子行";
            docmenu.Add(mnuShowCloseSubNode);
        }

        this.mnuTools.BeginGroup = false;
        this.mnuTools.Visible = true;
        docmenu.Add(mnuTools);

    }

    /// <summary>
    /// Read-only access to the root ID that ReadData passes to DisplayNode and uses as the parent
    /// of the garbage node row.
    /// </summary>
    public int TreeExcelRootID
    {
        get
        {
            return mTreeExcelRootID;
        }
    }

    /// <summary>
    /// Reloads the tree. It clears the node map, mdtData and the copy buffer, loads rows with
    /// tTreeDocumentSelect, appends one garbage node row and displays the result. mIsDataLoading is
    /// true during DisplayNode and is reset in finally even when loading throws. mNodesCount
    /// includes the garbage row.
    /// </summary>
    private void ReadData(bool IsRefresh)
    {
        try
        {
            mTreeListNodesWithRID.Clear();
            this.mdtData.Clear();
            mCopyTreeListNodes.Clear();
            var dt = Solrerex.Data.QUAVABEX.LTAnalysis.LTAnalysisDAL.tTreeDocumentSelect(mDecsDocFileManager, mFolderType, mString1);
            DataRow mRow = dt.NewRow();
            // The garbage row uses GetGarbageNodeID for both RID and the mString2 column and sits
            // under the root. Its status, stage, judgement and lock fields are all 0.
            mRow["RID"] = GetGarbageNodeID();
            mRow[mString2] = GetGarbageNodeID();
            mRow["Topic"] = "回收站";
            mRow["ParentID"] = mTreeExcelRootID;
            mRow["DecisionStatus"] = 0;
            mRow["DecisionStage"] = 0;
            mRow["Judgement"] = 0;
            mRow["IsLockEdit"] = 0;
            dt.Rows.Add(mRow);
            mNodesCount = dt.Rows.Count;
            mIsDataLoading = true;
            DisplayNode(dt, mTreeExcelRootID, null);
        }
        catch (Exception ex)
        {
            Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            mIsDataLoading = false;
        }

        // Handlers are attached only on the first non-refresh load, and the flag stops later loads
        // from subscribing again, which would run each handler twice per event. Because this block
        // comes after DisplayNode, the first load runs with none of these handlers attached, and a
        // refresh before any normal load attaches nothing.
        if (mIsAddExpandAndRowFilterEvent == false && IsRefresh == false)
        {
            mIsAddExpandAndRowFilterEvent = true;
            this.tlFolder.StateImageClick += new DevExpress.XtraTreeList.NodeClickEventHandler(this.tlFolder_StateImageClick);
            this.tlFolder.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.tlFolder_BeforeExpand);
            this.tlFolder.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.tlFolder_BeforeCollapse);
            this.tlFolder.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterExpand);
            this.tlFolder.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterCollapse);
            this.tlFolder.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.tlFolder_AfterDragNode);
            this.tlFolder.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFolder_AfterCheckNode);
            this.tlFolder.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlFolder_FocusedNodeChanged);
            this.tlFolder.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.tlFolder_FocusedColumnChanged);
            this.tlFolder.SelectionChanged += new EventHandler(this.tlFolder_SelectionChanged);
            this.tlFolder.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.tlFolder_PopupMenuShowing);
            this.tlFolder.LeftCoordChanged += new EventHandler(this.tlFolder_LeftCoordChanged);
            this.tlFolder.TopVisibleNodeIndexChanged += new EventHandler(this.tlFolder_TopVisibleNodeIndexChanged);
            this.tlFolder.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tlFolder_CellValueChanged);
            this.tlFolder.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tlFolder_ShowingEditor);
            this.tlFolder.DragDrop += new DragEventHandler(this.tlFolder_DragDrop);
            this.tlFolder.DragEnter += new DragEventHandler(this.tlFolder_DragEnter);
            this.tlFolder.DragOver += new DragEventHandler(this.tlFolder_DragOver);
            this.tlFolder.DoubleClick += new EventHandler(this.tlFolder_DoubleClick);
            this.tlFolder.Click += TlFolder_Click;
            this.tlFolder.MouseClick += new MouseEventHandler(this.tlFolder_MouseClick);
            this.tlFolder.MouseDoubleClick += new MouseEventHandler(this.tlFolder_MouseDoubleClick);
            this.tlFolder.MouseMove += new MouseEventHandler(this.tlFolder_MouseMove);
            this.tlFolder.Resize += new EventHandler(this.tlFolder_Resize);
            this.tlFolder.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.tlFolder_CustomDrawNodeImages);
        }

    }
}
