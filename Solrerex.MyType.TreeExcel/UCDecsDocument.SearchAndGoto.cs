/*
 * Backs the paste, export, selection-history navigation, expand/collapse icon and search-filter
 * features of a tree-document control whose tree nodes are mirrored in a SQLite store and in the
 * table mdtData. Paste runs inside one transaction: the outer PasteFromClip works out sort
 * spacing, the recursive overload walks the clipboard table by ParentID, and CopyNodeAndSubNode
 * inserts each row and appends its tree node. Search reads mdtData, whose first column holds each
 * row's TreeListNode, hides the rows that do not match and reveals matches with their ancestors.
 * CancelFilter later restores the expand states saved in mFolderNodeExpandStatus. The flags
 * mIsDataLoading and mIsGotoing stop the expand handlers and the history recorder from reacting to
 * changes the code makes itself.
 */
using System;
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;
using System.Data.SQLite;

#endregion

namespace Solrerex.MyType.TreeExcel
{
	public partial class UCDecsDocument : XtraUserControl
	{
		#region 粘贴

		/// <summary>
		/// With IsAddWithBrother the rows become siblings placed after focusedNode, spaced 5 apart
		/// from its sort value. Otherwise they become children, placed after the last existing
		/// child with spacing of the child count times 10, but never below 60. Example: 3 children
		/// give 30, which is raised to 60; 8 children give 80.
		/// </summary>
		private void PasteFromClip(DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode, DataTable dtData,
			bool IsAddWithBrother = false)
		{
			try
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = null;
				int addValue = 60;
				int intDisplaySort = 0;
				if (IsAddWithBrother)
				{
					// Sibling mode re-targets focusedNode to the parent, so the rows are appended
					// beside the originally focused node. A top-level node yields null here, and
					// targetNodes then falls back to the root collection.
					intDisplaySort = GetNodeDisplaySortValue(focusedNode);
					focusedNode = focusedNode.ParentNode;
					int parentNodeRID = GetNodeRID(focusedNode);
					addValue = 5;
				}
				else
				{
					GetNodeRID(focusedNode);
					if (focusedNode.HasChildren)
					{
						// The last child's sort value is the base, so the pasted rows sort after
						// every existing child.
						parentNode = focusedNode.Nodes[focusedNode.Nodes.Count - 1];
						addValue = focusedNode.Nodes.Count * 10;
						if (addValue < 60)
						{
							addValue = 60;
						}

						intDisplaySort = GetNodeDisplaySortValue(parentNode);
					}
				}
				// Begin/EndUnboundLoad are nested: this call pairs with the EndUnboundLoad in the
				// outer finally, and the second call below pairs with the inner finally.
				tlFolder.BeginUnboundLoad();
				mDecsDocFileManager.BeginTransaction(600000);
				//只开启一个事务
				SQLiteConnection connection = mDecsDocFileManager.GetNewDbConnection();
				// Every insert in the recursive paste uses this connection, so one Commit or
				// Rollback covers the whole pasted subtree.
				SQLiteTransaction transaction = connection.BeginTransaction();
				DevExpress.XtraTreeList.Nodes.TreeListNodes targetNodes = focusedNode != null ? focusedNode.Nodes : tlFolder.Nodes;
				// The child count from before the paste lets a failed paste remove exactly the
				// nodes it appended.
				int oldNodesCount = targetNodes.Count;
				try
				{
					// The flag stays true only for the span of the inserts and is cleared in the
					// finally.
					mIsBatchUpdateDisplaySort = true;
					tlFolder.BeginUnboundLoad();
					int parentID = 0;
					// ParentID 0 selects the top-level rows of the clipboard table. Nested rows
					// are reached through recursion.
					PasteFromClip(connection, dtData, parentID, focusedNode, intDisplaySort, addValue);
					transaction.Commit();
				}
				catch (Exception exception)
				{
					transaction.Rollback();
					Logger.WriteAppErrorLog(exception);
					// Only direct entries of targetNodes are counted. Nested rows were appended
					// beneath those nodes, so deleting the new top-level nodes from the end takes
					// them away as well.
					while (targetNodes.Count > oldNodesCount)
					{
						tlFolder.DeleteNode(targetNodes[targetNodes.Count - 1]);
					}

					// The early return skips the recalculation, refresh and lines after the outer
					// finally, but both finally blocks still run EndUnboundLoad.
					return;
				}
				finally
				{
					mIsBatchUpdateDisplaySort = false;
					mDecsDocFileManager.EndTransaction();
					tlFolder.EndUnboundLoad();
				}

				//默认都需要计算，有些时候不必须计算，但是为了确保数据正确，还是先统一计算加上DecsStarters的更新
				ChangedNeedReCalcFormulas_FromNodeChanged();
				if (focusedNode != null)
				{
					focusedNode.Expanded = true;
				}

				// These steps run only after a successful commit: paste is disabled, the change
				// counter is bumped and sort values and state images are rechecked.
				EnabledPaste(false);
				DBChangeCount++;
				CheckNodeDisplaySort(focusedNode);
				RefreshFolder();
			}
			finally
			{
				tlFolder.EndUnboundLoad();
			}

			mCutOrCopySourceNodeParentNode = null;
			CheckChildrenNodeStateImageIndex(focusedNode);
		}

		/// <summary>
		/// Recursive step. It takes the rows whose ParentID equals parentID, sorted by the column
		/// named in mString2, and gives each row the running sort value plus addValue. Each row's
		/// own ID then selects its children, which restart at 0 with a step of 10. Example: base 40
		/// and step 60 give top rows 100 and 160, and their children get 10, 20, 30.
		/// </summary>
		private void PasteFromClip(SQLiteConnection connection, DataTable dtData, int parentID,
			DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode, int displaySort, int addValue)
		{
			DataView dv = new DataView(dtData, "ParentID=" + parentID.ToString(),
				"[" + mString2 + "]", DataViewRowState.CurrentRows);
			List<DevExpress.XtraTreeList.Nodes.TreeListNode> lstParentNodes =
				new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
			foreach (DataRowView drView in dv)
			{
				displaySort = displaySort + addValue;
				var newNode = CopyNodeAndSubNode(connection, drView, focusedNode, displaySort);
				if (parentID == 0)
				{
					lstParentNodes.Add(newNode);
				}

				// This is the source row's ID in the clipboard table, not the new RID. Child rows
				// in dtData still point to the old IDs.
				int nodeRID = Convert.ToInt32(drView["ID"]);
				PasteFromClip(connection, dtData, nodeRID, newNode, 0, 10);
				if (parentID == 0)
				{
					// State images are recalculated only for top-level pasted nodes, after their
					// whole subtree exists.
					CheckChildrenNodeStateImageIndex(newNode);
				}
			}

			// Turning the timer off and on restarts its interval, so the cache clear fires only
			// after the last paste step.
			tmrDelayClearCache.Enabled = false;
			tmrDelayClearCache.Enabled = true;
		}

		/// <summary>
		/// Builds an entity from the source row, inserts it through the shared connection and, when
		/// exactly one row is reported, appends a tree node under ParentNode with the new RID. When
		/// the insert reports anything else it returns null. A DBNull in Judgement, DecisionStatus,
		/// DecisionStage or the date columns makes Convert throw, and the caller then rolls the
		/// whole paste back.
		/// </summary>
		private DevExpress.XtraTreeList.Nodes.TreeListNode CopyNodeAndSubNode(SQLiteConnection connection,
			DataRowView drSourceNode,
			DevExpress.XtraTreeList.Nodes.TreeListNode ParentNode, int DisplaySort)
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode theNode = null;
			int nodeRID = 0;
			string NewNodeTopic = drSourceNode["Topic"].ToString();
			string NewNodeMemo255 = drSourceNode["Memo255"].ToString();

			//2019-07-02不被继承，但是被修改的问题
			object SourceNodeCreateDateObs = drSourceNode["CreateDate"];
			object SourceNodeModifyDateObs = drSourceNode["ModifyDate"];

			TreeDocumentEntity newNodeEntity = new TreeDocumentEntity();
			// The parent is the newly created node, so pasted children link to the copy and not to
			// the source subtree.
			newNodeEntity.ParentID = GetNodeRID(ParentNode);
			newNodeEntity.Topic = NewNodeTopic.ToString();
			newNodeEntity.Memo255 = NewNodeMemo255.ToString();
			newNodeEntity.DisplaySort = DisplaySort;

			newNodeEntity.ColW = drSourceNode["ColW"].ToString();
			newNodeEntity.ColX = drSourceNode["ColX"].ToString();
			newNodeEntity.Judgement = Convert.ToByte(drSourceNode["Judgement"]);
			newNodeEntity.DecisionStatus = Convert.ToByte(drSourceNode["DecisionStatus"]);
			newNodeEntity.DecisionStage = Convert.ToByte(drSourceNode["DecisionStage"]);
			newNodeEntity.CreateDate = Convert.ToDateTime(SourceNodeCreateDateObs);
			newNodeEntity.ModifyDate = Convert.ToDateTime(SourceNodeModifyDateObs);


			bool ds;
			try
			{
				ds = LTAnalysisDAL.tTreeDocumentAdd(connection, newNodeEntity) == 1;
			}
			catch (SQLiteException ex)
			{
				ProcessSQLiteException(ex, mDecsDocFileManager.DecsFullFileName);
				throw;
			}

			if (ds)
			{
				nodeRID = newNodeEntity.RID;
				// Columns are filled by fixed position, with "" as the default. ShowColumnsCount
				// must be at least 36, or the write to index 35 throws.
				object[] NodeValue = new object[ShowColumnsCount];

				for (int i = 0; i < ShowColumnsCount; i++)
				{
					NodeValue[i] = "";
				}

				NodeValue[0] = nodeRID;
				NodeValue[1] = DisplaySort;
				NodeValue[2] = NewNodeTopic;
				NodeValue[3] = newNodeEntity.DecisionStatus;
				NodeValue[4] = newNodeEntity.DecisionStage;
				NodeValue[5] = newNodeEntity.Judgement;
				NodeValue[8] = NewNodeMemo255;
				NodeValue[28] = newNodeEntity.ColW;
				NodeValue[29] = newNodeEntity.ColX;
				NodeValue[33] = newNodeEntity.CreateDate;
				NodeValue[34] = newNodeEntity.ModifyDate;
				NodeValue[35] = 0;
				theNode = AppendNode(nodeRID, NodeValue, ParentNode);
				// New nodes start at state image 2, inside the 0–2 range that the expand and
				// collapse handlers switch between.
				theNode.StateImageIndex = 2;
				AddRow(nodeRID, theNode, NewNodeTopic, false, newNodeEntity.ParentID != 0);
				// Check-box style for children is set only when a check-list field is configured,
				// and only for the two ColW values matched below. Any other value leaves the
				// default style.
				if (mCheckListFieldName != "")
				{
					switch (newNodeEntity.ColW.Trim())
					{
						case "子行多选":
							theNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
							break;
						case "子行单选":
							theNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Radio;
							break;
					}
				}
			}

			return theNode;
		}

		#endregion

		#region 菜单功能

		internal void ExportTo(string ext, string filter)
		{
			// A cancelled dialog returns an empty name, so nothing is exported or opened.
			string fileName = GetFileName(string.Format("*.{0}", ext), filter);
			if (!string.IsNullOrEmpty(fileName))
			{
				try
				{
					ExportToCore(fileName, ext);
					OpenExportedFile(fileName);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// The dialog opens with the current document's file name. The method returns string.Empty
		/// on cancel, which is what every caller tests for.
		/// </summary>
		internal string GetFileName(string extension, string filter)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				saveDialog.Filter = filter;
				saveDialog.FileName = mDecsDocFileManager.DecsFileName;
				saveDialog.DefaultExt = extension;
				if (saveDialog.ShowDialog() == DialogResult.OK)
				{
					return saveDialog.FileName;
				}
			}

			return string.Empty;
		}

		internal static void OpenExportedFile(string fileName)
		{
			SafeProcess.Start(fileName);
		}

		internal void ExportToCore(string filename, string ext)
		{
			// The extension must be one of the exact lowercase strings below. Any other value
			// writes no file but still toggles the wait cursor.
			if (tlFolder == null)
			{
				return;
			}

			Cursor prevCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			if (ext == "rtf")
			{
				tlFolder.ExportToRtf(filename);
			}

			if (ext == "docx")
			{
				tlFolder.ExportToDocx(filename);
			}

			if (ext == "pdf")
			{
				tlFolder.ExportToPdf(filename);
			}

			if (ext == "mht")
			{
				tlFolder.ExportToMht(filename, new MhtExportOptions());
			}

			if (ext == "html")
			{
				tlFolder.ExportToHtml(filename);
			}

			if (ext == "txt")
			{
				tlFolder.ExportToText(filename);
			}

			if (ext == "xls")
			{
				tlFolder.ExportToXls(filename);
			}

			if (ext == "xlsx")
			{
				tlFolder.ExportToXlsx(filename);
			}

			Cursor.Current = prevCursor;
		}

		internal void ExportToPDF()
		{
			// PDF is written without being opened, unlike the HTML and XLSX exports.
			string fileName = GetFileName("pdf", "PDF document (*.pdf)|*.pdf");
			if (fileName != string.Empty && fileName != null)
			{
				ExportToCore(fileName, "pdf");
			}
		}

		internal void ExportToHTML()
		{
			string fileName = GetFileName("html", "HTML document (*.html)|*.html");
			if (fileName != string.Empty && fileName != null)
			{
				ExportToCore(fileName, "html");
				OpenExportedFile(fileName);
			}
		}

		internal void ExportToMHT()
		{
			string fileName = GetFileName("mht", "MHT document (*.mht)|*.mht");
			if (fileName != string.Empty && fileName != null)
			{
			}
		}

		internal void ExportToXLS()
		{
			string fileName = GetFileName("xls", "XLS document (*.xls)|*.xls");
			if (fileName != string.Empty && fileName != null)
			{
			}
		}

		internal void ExportToXLSX()
		{
			string fileName = GetFileName("xlsx", "XLSX document (*.xlsx)|*.xlsx");
			if (fileName != string.Empty && fileName != null)
			{
				// The extension is appended if it is missing, so the file that is written and the
				// one passed to OpenExportedFile have the same name.
				if (!fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
				{
					fileName = fileName + ".xlsx";
				}

				ExportToCore(fileName, "xlsx");
				OpenExportedFile(fileName);
			}
		}

		internal void ExportToRTF()
		{
			string fileName = GetFileName("rtf", "RTF document (*.rtf)|*.rtf");
			if (fileName != string.Empty && fileName != null)
			{
			}
		}

		internal void ExportToDOCX()
		{
			string fileName = GetFileName("docx", "DOCX document (*.docx)|*.docx");
			if (fileName != string.Empty && fileName != null)
			{
			}
		}

		internal void ExportToText()
		{
			string fileName = GetFileName("txt", "Text document (*.txt)|*.txt");
			if (fileName != string.Empty && fileName != null)
			{
			}
		}

		#endregion

		#region 跳转功能

		private void tlFolder_SelectionChanged()
		{
			// History is recorded only when the back button exists and no back/forward jump is
			// running. mIsGotoing keeps the jumps themselves from adding entries.
			if (cmdGotoLeft != null)
			{
				try
				{
					var focusSelection = tlFolder.Selection;
					if (focusSelection.Count > 0 && !mIsGotoing)
					{
						AddSelectHistory(focusSelection);
					}
				}
				catch (Exception exception)
				{
					Logger.WriteAppErrorLog(exception);
				}
			}
		}

		/// <summary>
		/// Pushes at most one node per call: the first selected node that differs from
		/// mLastAddedHistory. Re-selecting that same single node adds nothing.
		/// </summary>
		private void AddSelectHistory(DevExpress.XtraTreeList.TreeListSelection selectedItems)
		{
			var lastNode = mLastAddedHistory;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in selectedItems)
			{
				if (lastNode != item)
				{
					lastNode = item;
					PushGotoLeft(item);
					return;
				}
			}
		}

		private void PushGotoLeft(DevExpress.XtraTreeList.Nodes.TreeListNode item)
		{
			if (cmdGotoLeft != null)
			{
				var selectHistory = mSelectedHistory;
				selectHistory.Enqueue(item);
				// The queue holds at most 100 entries. Entry 101 pushes out the oldest.
				if (selectHistory.Count > 100)
				{
					selectHistory.Dequeue();
				}

				// Back needs at least two entries, the current one and one to return to.
				cmdGotoLeft.Visible = selectHistory.Count > 1;
				// 解决历史查看跳转错乱问题
				if (maryHistorySelectedTreeListNode != null)
				{
					// A new selection drops the back/forward snapshot and hides forward, so the
					// next back click takes a fresh snapshot that ends with this node.
					maryHistorySelectedTreeListNode = null;
					cmdGotoRight.Visible = false;
				}
			}
		}

		/// <summary>
		/// On the first back click the queue is copied into maryHistorySelectedTreeListNode and the
		/// cursor is set to its last index. Each click moves one step back. Example: queue A,B,C
		/// gives snapshot [A,B,C] at index 2. The first click goes to B and shows forward, and the
		/// second goes to A and hides back.
		/// </summary>
		public void cmdGotoLeft_Click(Object sender, EventArgs e)
		{
			try
			{
				mIsGotoing = true;
				var selectHistory = mSelectedHistory;
				DevExpress.XtraTreeList.Nodes.TreeListNode[] selectedArrary;

				if (maryHistorySelectedTreeListNode == null)
				{
					var selectedArrary1 = selectHistory.ToArray();
					bool isCleared = false;
					foreach (var item in selectedArrary1)
					{
						// A node with no TreeList has been removed from the tree. Any such node
						// triggers a rebuild of the queue from the surviving nodes, keeping their
						// order.
						if (item.TreeList == null)
						{
							isCleared = true;
							break;
						}
					}

					if (isCleared)
					{
						selectHistory.Clear();
						foreach (var item in selectedArrary1)
						{
							if (item.TreeList != null)
							{
								selectHistory.Enqueue(item);
							}
						}
					}
				}
				else
				{
					var selectedArrary1 = maryHistorySelectedTreeListNode;
					bool isCleared = false;
					foreach (var item in selectedArrary1)
					{
						if (item.TreeList == null)
						{
							isCleared = true;
							break;
						}
					}

					if (isCleared)
					{
						selectHistory.Clear();
						foreach (var item in selectedArrary1)
						{
							if (item.TreeList != null)
							{
								selectHistory.Enqueue(item);
							}
						}

						// When the snapshot held removed nodes, the queue is rebuilt from it and
						// the snapshot is discarded. The block below then takes a new snapshot and
						// resets the cursor to the end.
						maryHistorySelectedTreeListNode = null;
					}
				}

				if (maryHistorySelectedTreeListNode == null)
				{
					maryHistorySelectedTreeListNode = selectHistory.ToArray();
					cmdGotoRight.Visible = false;
					mCurrentHistorySelectedTreeListNodeShow = maryHistorySelectedTreeListNode.Length - 1;
				}

				selectedArrary = maryHistorySelectedTreeListNode;
				int newIndex = mCurrentHistorySelectedTreeListNodeShow - 1;
				if (newIndex >= 0)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode GoToNode = selectedArrary[newIndex];
					GotoTreeListNode(GoToNode);

					mCurrentHistorySelectedTreeListNodeShow = newIndex;
					if (!cmdGotoRight.Visible)
					{
						cmdGotoRight.Visible = true;
					}

					if (newIndex == 0)
					{
						cmdGotoLeft.Visible = false;
					}
				}
				else
				{
					cmdGotoLeft.Visible = false;
				}
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				mIsGotoing = false;
			}
		}

		private void GotoTreeListNode(DevExpress.XtraTreeList.Nodes.TreeListNode gotoNode)
		{
			// The node is stamped with the current time in Tag before being scrolled into view, as
			// CancelFilter also does for the focused node.
			if (gotoNode != null)
			{
				gotoNode.Tag = DateTime.Now;
				tlFolder.MakeNodeVisible(gotoNode);
			}
		}

		/// <summary>
		/// Moves the cursor one step forward in the snapshot. Forward is shown only after a back
		/// click has created that snapshot. Reaching the last index hides forward again.
		/// </summary>
		public void cmdGotoRight_Click(Object sender, EventArgs e)
		{
			try
			{
				mIsGotoing = true;
				DevExpress.XtraTreeList.Nodes.TreeListNode[] selectedArrary = maryHistorySelectedTreeListNode;
				int newIndex = mCurrentHistorySelectedTreeListNodeShow + 1;
				if (newIndex < selectedArrary.Length)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode GoToNode = selectedArrary[newIndex];
					GotoTreeListNode(GoToNode);

					mCurrentHistorySelectedTreeListNodeShow = newIndex;
					if (!cmdGotoLeft.Visible)
					{
						cmdGotoLeft.Visible = true;
					}

					if (newIndex == selectedArrary.Length - 1)
					{
						cmdGotoRight.Visible = false;
					}
				}
				else
				{
					cmdGotoRight.Visible = false;
				}
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				mIsGotoing = false;
			}
		}

		public void cmdGotoList_Click(Object sender, EventArgs e)
		{
			try
			{
				// The history window is created once and reused. Each click reloads it from the
				// live queue.
				if (mfrmGotoHistory1 == null)
				{
					mfrmGotoHistory1 = new frmGotoHistory();
					mfrmGotoHistory1.tlFolder = tlFolder;
				}

				mfrmGotoHistory1.ShowData(mSelectedHistory);
				mfrmGotoHistory1.TopMost = true;
				mfrmGotoHistory1.Show();
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				mIsGotoing = false;
			}
		}

		#endregion

		#region 折叠层级功能

		/// <summary>
		/// Skipped during data loading and for nodes with a negative Id. Any state index at or
		/// below 2, including -1 for none, becomes the expanded icon 1. Higher indexes, such as
		/// stage icons, are kept.
		/// </summary>
		private void tlFolder_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			try
			{
				if (mIsDataLoading)
				{
					return;
				}

				if (e.Node.Id < 0)
				{
					return;
				}

				DevExpress.XtraTreeList.Nodes.TreeListNode node = e.Node;
				// 优化虚线框
				if (node.StateImageIndex <= 2)
				{
					if (node.StateImageIndex != 1)
					{
						node.StateImageIndex = 1;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Mirrors the expand handler: indexes at or below 2 become the collapsed icon 0, and
		/// higher ones are left alone.
		/// </summary>
		private void tlFolder_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			try
			{
				if (mIsDataLoading)
				{
					return;
				}

				if (e.Node.Id < 0)
				{
					return;
				}

				DevExpress.XtraTreeList.Nodes.TreeListNode node = e.Node;
				// 优化虚线框
				if (node.StateImageIndex <= 2)
				{
					if (node.StateImageIndex != 0)
					{
						node.StateImageIndex = 0;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Looks up the icon's position in images by key. It returns 0 when the key is absent.
		/// </summary>
		private Int32 GetStateImageIndex(string ImageName)
		{
			Int32 iReturn = 0;
			if (images.ContainsKey(ImageName))
			{
				iReturn = images.IndexOfKey(ImageName);
			}

			return iReturn;
		}

		/// <summary>
		/// The default is 1 for nodes with children and 2 for leaves. A non-empty icon key for the
		/// node's DecisionStage replaces it with that icon's index.
		/// </summary>
		private Int32 GetStatusStageJudgementImageIndex(DevExpress.XtraTreeList.Nodes.TreeListNode theNode)
		{
			Int32 iReturn = theNode.HasChildren ? 1 : 2;
			int DecisionStage = Convert.ToInt32(theNode["DecisionStage"]);
			string iconKey = GetIconKey(DecisionStage);
			if (iconKey != "")
			{
				iReturn = GetStateImageIndex(iconKey);
			}

			return iReturn;
		}

		#endregion

		#region 查找功能

		/// <summary>
		/// Press Enter in txtSearch, will do DoSearch()
		/// </summary>
		public void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Any key cancels a pending delayed filter display. Enter also cancels the typing
				// debounce and runs the full search at once.
				tmrDelayShowFindFilter.Enabled = false;
				if (e.KeyCode == Keys.Enter)
				{
					tmrDelayInput.Enabled = false;
					Cursor.Current = Cursors.WaitCursor;
					tmrDelayShowFindFilter.Enabled = false;
					DoSearch(false);
					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
		}


		public void txtSearch_EditValueChanged(TextEdit txtSearch)
		{
			try
			{
				// Both timers are stopped on every edit. The debounce restarts only after the last
				// change, so the search runs once typing pauses.
				tmrDelayInput.Enabled = false;
				tmrDelayShowFindFilter.Enabled = false;
				if (mtxtSearch == null)
				{
					mtxtSearch = txtSearch;
				}

				// A trimmed length of exactly one character, or text ending in ".", starts no
				// delayed search. Example: "a" waits, and "ab" searches after the delay.
				if (mtxtSearch.Text.Trim().Length != 1 && !mtxtSearch.Text.EndsWith("."))
				{
					tmrDelayInput.Enabled = true;
				}
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
		}

		/// <summary>
		/// Input text in txtSearch and stop inputing for a delay will do DoSearch()
		/// </summary>
		private void tmrDelayInput_Tick(object sender, EventArgs e)
		{
			// Runs the quick search after typing pauses. If that left no find-filter text, the
			// second timer later runs the full DoSearch(false). mInputIsProcessOK is false only
			// while this runs.
			try
			{
				tmrDelayInput.Enabled = false;
				mInputIsProcessOK = false;
				mDelayShowFindFilter = DoSearch(true);
				
				if ( tlFolder.FindFilterText == string.Empty)
				{
					tmrDelayShowFindFilter.Enabled = true;
				}
			}
			finally
			{
				mInputIsProcessOK = true;
			}
		}

		private void tmrDelayShowFindFilter_Tick(object sender, EventArgs e)
		{
			tmrDelayShowFindFilter.Enabled = false;
			DoSearch(false);
		}

		public void CancelRowFilter()
		{
			// The inner check repeats the outer one after BeginUpdate. mIsCancelingRowFilter marks
			// that the auto-filter row is being turned off by code.
			if (tlFolder.OptionsView.ShowAutoFilterRow)
			{
				tlFolder.BeginUpdate();
				if (tlFolder.OptionsView.ShowAutoFilterRow)
				{
					mIsCancelingRowFilter = true;
					tlFolder.OptionsView.ShowAutoFilterRow = false;
					tlFolder.OptionsBehavior.EnableFiltering = false;
					tlFolder.ResetAutoFilterConditions();
				}

				tlFolder.EndUpdate();
			}
		}

		public void cmdFilterFind_Click()
		{
			try
			{
				// A manual search cancels both pending timers so that a delayed search does not
				// run again right after it.
				Cursor.Current = Cursors.WaitCursor;
				tmrDelayInput.Enabled = false;
				tmrDelayShowFindFilter.Enabled = false;
				DoSearch(false);
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// 查询
		/// 1.初始，保存扩展状态
		/// 2.将逻辑表达式转化成数据过滤，标记不显示节点
		/// 3.显示找到的节点并展开到根节点
		/// </summary>
		/// <param name="IsRealSearch"></param>
		private string DoSearch(bool IsRealSearch)
		{
            // Three passes over mdtData, whose column 0 holds each row's TreeListNode. Rows that
            // do not match are hidden and collapsed. Matches are shown, expanded, and have their
            // ancestors revealed. thisSearch stamps each visited node so that later matches stop
            // climbing at an ancestor already handled in this search.
            DateTime dtBegin = DateTime.Now;
			tmrDelayFormDoSearch.Enabled = false;
			int thisSearch = mCurrentSearch++;
			DateTime dt = DateTime.Now;
			string retMessage = "";
			try
			{
				// Expand handlers are detached while the code expands and collapses nodes itself.
				// The finally re-attaches them.
				RemoveExpandAndRowFilterEvent();
				mIsDataLoading = true;
				tlFolder.BeginUpdate();
				string searchText = mtxtSearch.Text.Trim();
				DevExpress.XtraTreeList.Nodes.TreeListNodes nodes = tlFolder.Nodes;
				// Any earlier find-filter text is cleared first so it cannot hide rows during the
				// passes.
				tlFolder.FindFilterText = string.Empty;
				if (searchText != "")
				{
					// Only the first search of a session saves the top row and expand states, so
					// CancelFilter returns to the state before any search and not to a filtered
					// one.
					if (!mIsSearching)
					{
						mFilteringAddNode.Clear();
						mIsSearching = true;
						tmrShowNewAdd.Enabled = true;
						//保存当前目录第一行显示节点
						mBeforeFilterTopVisibleNodeIndex = tlFolder.TopVisibleNodeIndex;

						//保存当前目录中节点的扩展状态
						GetFolderExpandStatus();
					}

					DataView dataView = mdtData.DefaultView;
					//1.将逻辑表达式转化成数据视图
					dataView.RowFilter = "not (" + GetRowFilter(searchText) + ")";
					DevExpress.XtraTreeList.Nodes.TreeListNode node, parentNode;
					//2.1先折叠所有行并隐藏以便减少搜索结果
					foreach (DataRowView dr in dataView)
					{
						node = (DevExpress.XtraTreeList.Nodes.TreeListNode)dr[0];
						if (node.Visible)
						{
							node.Visible = false;
						}

						if (node.Expanded)
						{
							node.Expanded = false;
						}
					}

					//2.2有结果的行反折叠并显示
					if (!IsRealSearch || mIsUseFilterText)
					{
						// Real searches set the find filter only while mIsUseFilterText holds.
						// Asterisks are removed because they are wildcards only in the row filter.
						tlFolder.FindFilterText = searchText.Replace("*", "");
					}

					DateTime dt1 = DateTime.Now;
					dataView.RowFilter = GetRowFilter(searchText);
					if (dataView.Count > 0)
					{
						List<DevExpress.XtraTreeList.Nodes.TreeListNode> lstParentNodes= new List<DevExpress.XtraTreeList.Nodes.TreeListNode >();
						//这是是搜索的情况
						bool Sure1stShow = false;
						foreach (DataRowView dr in dataView)
						{
							node = (DevExpress.XtraTreeList.Nodes.TreeListNode)dr[0];
							if (!node.Visible)
							{
								node.Visible = true;
							}

							//显示搜索找到的节点
							if (!node.Expanded)
							{
								node.Expanded = true;
							}

							//显示结果节点向上的线条图形
							if (node.HasChildren)
							{
								lstParentNodes.Add(node);
							}

							parentNode = node.ParentNode;
							DevExpress.XtraTreeList.Nodes.TreeListNode LastPN = null; //记录查找到的树顶节点
							// This stays true only for a node with a parent whose climb reaches
							// the root without meeting a stamped ancestor. The first such match
							// scrolls its topmost ancestor into view. Matches at the top level
							// cause no scroll.
							bool isReachedTop = parentNode != null;
							while (parentNode != null)
							{
								if (parentNode.CurrentSearchCount == thisSearch)
								{
									isReachedTop = false;
									break;
								}

								if (!parentNode.Visible)
								{
									parentNode.Visible = true;
								}

								if (!parentNode.Expanded)
								{
									parentNode.Expanded = true;
								}

								parentNode.CurrentSearchCount = thisSearch;
								LastPN = parentNode;
								parentNode = parentNode.ParentNode;
							}

							if (!Sure1stShow && isReachedTop)
							{
								tlFolder.MakeNodeVisible(LastPN);
								Sure1stShow = true;
							}

							node.CurrentSearchCount = thisSearch;
						}

						// Full searches also show every direct child of matched nodes that have
						// children.
						if (!IsRealSearch)
						{
							//有总是搜索不到需要处理的第二级目录节点，特此处理
							foreach (var pNode in lstParentNodes)
							{
								foreach (DevExpress.XtraTreeList.Nodes.TreeListNode chdNode in pNode.Nodes)
								{
									if (!chdNode.Visible)
									{
										chdNode.Visible = true;
									}
								}
							}
						}
					}
				}
				else
				{
					CancelFilter();
				}
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				mIsDataLoading = false;
                AddExpandAndRowFilterEvent();
				tlFolder.EndUpdate();
			}

			tmrDelayFormDoSearch.Enabled = true;
            DateTime dtEnd = DateTime.Now;
            // A search that takes longer than 500 ms turns off mIsUseFilterText, so later
            // debounced searches skip FindFilterText.
            if ((dtEnd - dtBegin).TotalMilliseconds > 500)
            {
                if (mIsUseFilterText)
                {
                    mIsUseFilterText = false;
                }
            }
            Logger.WriteRunLog("总用时-" + (dtEnd - dtBegin).TotalMilliseconds.ToString());
            return retMessage;
		}

		private void AddExpandAndRowFilterEvent()
		{
			// The flag makes attaching idempotent, so the handlers are never subscribed twice.
			if (!mIsAddExpandAndRowFilterEvent)
			{
				tlFolder.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(tlFolder_BeforeExpand);
				tlFolder.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(tlFolder_BeforeCollapse);
				tlFolder.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(tlFolder_AfterExpand);
				tlFolder.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(tlFolder_AfterCollapse);
				mIsAddExpandAndRowFilterEvent = true;
			}
		}

		private void RemoveExpandAndRowFilterEvent()
		{
			if (mIsAddExpandAndRowFilterEvent)
			{
				mIsAddExpandAndRowFilterEvent = false;
				tlFolder.BeforeExpand -= new DevExpress.XtraTreeList.BeforeExpandEventHandler(tlFolder_BeforeExpand);
				tlFolder.BeforeCollapse -=
					new DevExpress.XtraTreeList.BeforeCollapseEventHandler(tlFolder_BeforeCollapse);
				tlFolder.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(tlFolder_AfterExpand);
				tlFolder.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(tlFolder_AfterCollapse);
			}
		}

		private void GetFolderExpandStatus()
		{
			// Records the expanded state of every node, recursively and keyed by RID, overwriting
			// older entries. The row count is saved with it.
			GetFolderExpandStatus(tlFolder.Nodes);
			mNodesCount = mdtData.Rows.Count;
		}

		private void GetFolderExpandStatus(DevExpress.XtraTreeList.Nodes.TreeListNodes Nodes1)
		{
			int NodeID;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in Nodes1)
			{
				NodeID = GetNodeRID(node);
				if (!mFolderNodeExpandStatus.ContainsKey(NodeID))
				{
					mFolderNodeExpandStatus.Add(NodeID, node.Expanded);
				}
				else
				{
					mFolderNodeExpandStatus[NodeID] = node.Expanded;
				}

				//递归本身
				if (node.HasChildren)
				{
					GetFolderExpandStatus(node.Nodes);
				}
			}
		}

		/// <summary>
		/// 恢复目录树
		/// 1.进行行反向过滤，取消过滤数据，显示当前节点
		/// 2.显示之前保存展开状态树
		/// 3.滚动到当前节息显示范围
		/// </summary>
		private void CancelFilter()
		{
			// The focused node and each of its ancestors overwrite their saved expand state, so
			// the path to the current node is kept as it is now when the states are restored.
			mIsDataLoading = true;
			tlFolder.FindFilterText = string.Empty;
			int newTopVisibleNodeIndex = 0;
			var currNode = GetCurrentNode();
			var oldCurrNode = GetCurrentNode();
			//收集当期树应该有的展开状态备用
			if (oldCurrNode != null)
			{
				do
				{
					int rid = GetNodeRID(oldCurrNode);
					if (!mFolderNodeExpandStatus.ContainsKey(rid))
					{
						mFolderNodeExpandStatus.Add(rid, oldCurrNode.Expanded);
					}
					else
					{
						mFolderNodeExpandStatus[rid] = oldCurrNode.Expanded;
					}

					oldCurrNode = oldCurrNode.ParentNode;
				} while (oldCurrNode != null);
			}

			//消除掉数据源中已经删除的数据，将未删除的数据节点重新显示出来
			DataView dataView = new DataView(mdtData);
			DevExpress.XtraTreeList.Nodes.TreeListNode nextNode;
			bool hasNodeNotShow = false; //是否消除了显示对的节点
			foreach (DataRowView dr in dataView)
			{
				nextNode = (DevExpress.XtraTreeList.Nodes.TreeListNode)dr[0];
				// A row whose node is no longer in the tree is deleted from mdtData. AcceptChanges
				// runs only when at least one row was deleted.
				if (nextNode.TreeList != null)
				{
					//显示当前节点
					nextNode.Visible = true;
				}
				else
				{
					//清除之前删除的节点的引用
					dr.Delete();
					if (!hasNodeNotShow)
					{
						hasNodeNotShow = true;
					}
				}
			}

			if (hasNodeNotShow)
			{
				mdtData.AcceptChanges();
			}

			//设置之前的展开状态
			ResumeFolderExpandStatus();

			//调整新的焦点和焦点在屏幕上的显示范围
			if (currNode != null)
			{
				currNode.Tag = DateTime.Now;
			}

			// The focused node is scrolled to the top. Without one, the top row saved before the
			// search is used. A hidden node gives -1, which is clamped to 0.
			if (currNode != null)
			{
				newTopVisibleNodeIndex = tlFolder.GetVisibleIndexByNode(currNode);
			}
			else
			{
				newTopVisibleNodeIndex = mBeforeFilterTopVisibleNodeIndex;
			}

			if (newTopVisibleNodeIndex < 0)
			{
				newTopVisibleNodeIndex = 0;
			}

			tlFolder.TopVisibleNodeIndex = newTopVisibleNodeIndex;
			mIsDataLoading = false;
		}

		private void ResumeFolderExpandStatus()
		{
			// Clearing mIsSearching makes the next search save fresh expand states.
			mIsSearching = false;
			ResumeFolderExpandStatus(tlFolder.Nodes);
		}

		private void ResumeFolderExpandStatus(DevExpress.XtraTreeList.Nodes.TreeListNodes Nodes1)
		{
			int nodeID;
			bool oldstate;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in Nodes1)
			{
				// Nodes without a saved state keep their current expanded state.
				nodeID = Convert.ToInt32(node.GetValue("RID"));
				if (mFolderNodeExpandStatus.ContainsKey(nodeID))
				{
					oldstate = mFolderNodeExpandStatus[nodeID];
					node.Expanded = oldstate;
				}

				if (node.HasChildren)
				{
					ResumeFolderExpandStatus(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Converts text into a DataView filter on NodeName. A full-width "。" becomes ".", words
		/// split on spaces are joined with "and", "**" collapses to "*", and quotes are doubled.
		/// Words containing "*" are used as given, and other words are wrapped in %. Example: "ab
		/// c*" gives "NodeName like '%ab%' and NodeName like 'c*'".
		/// </summary>
		private string GetRowFilter(string searchText)
		{
			searchText = searchText.Replace("。", ".");
			//如果是以空格分隔多个条件查找就会用and结尾.
			string filterString = "";
			string strWords;
			foreach (string searchSubWord in searchText.Split(' '))
			{
				string searchWord = searchSubWord;
				if (searchWord != "")
				{
					searchWord = searchWord.Replace("**", "*");
					searchWord = searchWord.Replace("'", "''");
					if (searchWord.IndexOf("*") >= 0)
					{
						strWords = "NodeName like '" + searchWord + "'";
					}
					else
					{
						strWords = "NodeName like '%" + searchWord + "%'";
					}

					if (filterString == "")
					{
						filterString = strWords;
					}
					else
					{
						filterString = filterString + " and " + strWords;
					}
				}
			}

			return filterString;
		}

		public void cmdCancelFilter_Click(Object sender, EventArgs e)
		{
			DoCancelFilter_Click();
		}

		private void DoCancelFilter_Click()
		{
			try
			{
				// BeginUpdate stops repainting while CancelFilter shows rows and restores states.
				// The finally also clears mIsDataLoading in case CancelFilter threw before
				// resetting it.
				tlFolder.BeginUpdate();
				CancelFilter();
			}
			catch (Exception exception)
			{
				Logger.WriteAppErrorLog(exception);
			}
			finally
			{
				tlFolder.EndUpdate();
				mIsDataLoading = false;
			}
		}

		#endregion
		/// <summary>
		/// Hidden from designer serialization, so the value is set only at run time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNavigation { get; set; }
		public event Action<UCFileLink> OnSelectFileClicked;
		#region 选中文件并返回文件名称
		/// <summary>
		/// 选中文件并返回文件名称
		/// </summary>
		internal void SelectingFileName(UCFileLink UCFileLink1)
		{
			// The request is forwarded only when a subscriber exists. With none, selecting a file
			// does nothing.
			if (OnSelectFileClicked != null)
			{
				OnSelectFileClicked(UCFileLink1);
			}
		}
		#endregion
		public event Action<string> OnURLClicked;
		#region 网页链接
		/// <summary>
		/// 打开网页链接
		/// </summary>
		internal void OpenURL(string URL)
		{
			// PURL documents report a non-empty URL through OnURLChanged with true and an empty
			// string. All other document types raise OnURLClicked, even for an empty URL.
			if (mDocumentType == DocumentTypeEnum.PURL)
			{
				
				if (OnURLChanged != null && URL != "")
				{
					OnURLChanged(URL, true, "");
				}
			}
			else
			{
				if (OnURLClicked != null)
				{
					OnURLClicked(URL);
				}
			}
		}
		#endregion

		// 优化清理缓存
		private void ClearodesControlsCache()
		{
			mAllSubNodesControlsCache.Clear();
			mSubEndNodesControlsCache.Clear();
		}

	}
}
