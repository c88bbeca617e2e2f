/*
 * Builds the tree list's right-click menu items and the lookup editors used inside its cells, and
 * sends each menu click to a node-editing, moving, clipboard or display routine of the same
 * control. IniMenu must run before any menu field is used: it creates each item, attaches its
 * Click handler and only then calls IniMenuIcon16, which reads those fields. Every click handler
 * catches exceptions and passes them to Logger.WriteAppErrorLog, so a failing action is logged
 * rather than shown. Handlers that touch many nodes wrap the work in tlFolder.BeginUpdate and an
 * EndUpdate in finally, so the tree redraws once even after an error. The four lookup builders
 * share one layout: a hidden ItemValue column holds the stored value and a visible ItemName column
 * holds the text.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel;
using Solrerex.MyType.ExcelSheet2024.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
	public partial class UCDecsDocument: XtraUserControl
	{
		#region Method
		/// <summary>
		/// Builds a lookup editor over the rows of dt whose Classification matches, sorted by
		/// ItemValue, and keeps the Classification in Tag. Only rows in the Unchanged state are
		/// used, so rows added or edited in dt without a later AcceptChanges do not appear in the
		/// list.
		/// </summary>
		private RepositoryItem GetlookUpEdit(DataTable dt, int Classification)
		{
			RepositoryItemLookUpEdit modelData = new RepositoryItemLookUpEdit();
			modelData.Tag = Classification;
			// ItemValue has width 0 and is not visible, so the drop-down shows only names while
			// the value written to the cell is ItemValue.
			modelData.Columns.AddRange(new LookUpColumnInfo[] { 
					new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"",false, HorzAlignment.Near)
					, new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near) });

			modelData.DisplayMember = "ItemName";
			modelData.ValueMember = "ItemValue";
			modelData.ShowHeader = false;
			// The drop-down text uses the tree's row font so the popup matches the cells it edits.
			modelData.AppearanceDropDown.Font = tlFolder.Appearance.Row.Font;
			modelData.PopupFormMinSize = new System.Drawing.Size(10, -1);
			modelData.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			// The row filter is built as text, so Classification 5 gives the filter
			// Classification=5; the view reads its rows from dt.
			DataView dv = new DataView(dt, "Classification=" + Classification.ToString(), "ItemValue", DataViewRowState.Unchanged);
			// The list shows one row more than the item count, capped at 20: 7 items give 8 rows,
			// 19 items give 20, and 30 items also give 20.
			if (dv.Count < 20)
			{
				modelData.DropDownRows = dv.Count + 1;
			}
			else
			{
				modelData.DropDownRows = 20;
			}
			modelData.DataSource = dv;
			return modelData;
		}

		/// <summary>
		/// Builds a lookup editor over a fixed in-memory table of five entries valued 0 to 4, where
		/// value 0 shows a single space as a blank choice. Unlike GetlookUpEdit it applies no
		/// Classification filter and hooks EditValueChanged so a choice is committed at once.
		/// </summary>
		private RepositoryItem GetFenLeilookUpEdit()
		{
			RepositoryItemLookUpEdit modelData = new RepositoryItemLookUpEdit();
			modelData.Columns.AddRange(new LookUpColumnInfo[] { 
					new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"",false, HorzAlignment.Near)
					, new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near) });

			modelData.DisplayMember = "ItemName";
			modelData.ValueMember = "ItemValue";
			modelData.ShowHeader = false;
			modelData.AppearanceDropDown.Font = tlFolder.Appearance.Row.Font;
			modelData.PopupFormMinSize = new System.Drawing.Size(10, -1);
			modelData.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			DataTable dtSource = new DataTable();
			dtSource.Columns.Add("ItemName", typeof(string));
			// ItemValue is typed byte, so the values this editor writes to a cell are bytes, not
			// ints.
			dtSource.Columns.Add("ItemValue", typeof(byte));
			dtSource.Rows.Add(new object[] { " ", 0 });
			dtSource.Rows.Add(new object[] { "决策", 1 });
			dtSource.Rows.Add(new object[] { "任务", 2 });
			dtSource.Rows.Add(new object[] { "AAR", 3 });
			dtSource.Rows.Add(new object[] { "知识点", 4 });
			// AcceptChanges marks the added rows Unchanged, the same state as rows of a loaded
			// table.
			dtSource.AcceptChanges();
			modelData.DataSource = dtSource;
			// Committing on every value change lets a picked item take effect without the user
			// leaving the cell; see RowColorValueChanged.
			modelData.EditValueChanged += LookUpEdit_EditValueChanged;
			return modelData;
		}

		/// <summary>
		/// Same layout and commit-on-change behaviour as GetFenLeilookUpEdit, with six entries
		/// valued 0 to 5 and the blank entry at 0.
		/// </summary>
		private RepositoryItem GetProcesslookUpEdit()
		{
			RepositoryItemLookUpEdit modelData = new RepositoryItemLookUpEdit();
			modelData.Columns.AddRange(new LookUpColumnInfo[] { 
					new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"",false, HorzAlignment.Near)
					, new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near) });

			modelData.DisplayMember = "ItemName";
			modelData.ValueMember = "ItemValue";
			modelData.ShowHeader = false;
			modelData.AppearanceDropDown.Font = tlFolder.Appearance.Row.Font;
			modelData.PopupFormMinSize = new System.Drawing.Size(10, -1);
			modelData.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			DataTable dtSource = new DataTable();
			dtSource.Columns.Add("ItemName", typeof(string));
			dtSource.Columns.Add("ItemValue", typeof(byte));
			dtSource.Rows.Add(new object[] { " ", 0 });
			dtSource.Rows.Add(new object[] { "待办", 1 });
			dtSource.Rows.Add(new object[] { "执行中", 2 });
			dtSource.Rows.Add(new object[] { "暂停", 3 });
			dtSource.Rows.Add(new object[] { "完成", 4 });
			dtSource.Rows.Add(new object[] { "取消", 5 });
			dtSource.AcceptChanges();
			modelData.DataSource = dtSource;
			modelData.EditValueChanged += LookUpEdit_EditValueChanged;
			return modelData;
		}

		/// <summary>
		/// Same pattern a third time: five entries valued 0 to 4, blank at 0, and the same
		/// commit-on-change handler.
		/// </summary>
		private RepositoryItem GetRowColorlookUpEdit()
		{
			RepositoryItemLookUpEdit modelData = new RepositoryItemLookUpEdit();
			modelData.Columns.AddRange(new LookUpColumnInfo[] { 
					new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"",false, HorzAlignment.Near)
					, new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near) });

			modelData.DisplayMember = "ItemName";
			modelData.ValueMember = "ItemValue";
			modelData.ShowHeader = false;
			modelData.AppearanceDropDown.Font = tlFolder.Appearance.Row.Font;
			modelData.PopupFormMinSize = new System.Drawing.Size(10, -1);
			modelData.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			DataTable dtSource = new DataTable();
			dtSource.Columns.Add("ItemName", typeof(string));
			dtSource.Columns.Add("ItemValue", typeof(byte));
			dtSource.Rows.Add(new object[] { " ", 0 });
			dtSource.Rows.Add(new object[] { "重要", 1 });
			dtSource.Rows.Add(new object[] { "警告", 2 });
			dtSource.Rows.Add(new object[] { "禁止", 3 });
			dtSource.Rows.Add(new object[] { "注意", 4 });
			dtSource.AcceptChanges();
			modelData.DataSource = dtSource;
			modelData.EditValueChanged += LookUpEdit_EditValueChanged;
			return modelData;
		}

		/// <summary>
		/// Shared by all three fixed-list editors, so a change in any of them ends in
		/// RowColorValueChanged.
		/// </summary>
		private void LookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			RowColorValueChanged();
		}

		private void RowColorValueChanged()
		{
			try
			{
				// CloseEditor ends the active in-place editor and posts its value to the node, so
				// the new choice is saved as soon as it is picked; an error here is only logged.
				tlFolder.CloseEditor();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private TreeListColumn GetColumn(string ColumnName)
		{
			return tlFolder.Columns[ColumnName];
		}
		#endregion

		#region Menu事件
		/// <summary>
		/// Creates the menu items as fields and wires each Click to its handler; it does not put
		/// them into a menu. Each call makes new item objects, so earlier references to the old
		/// items no longer match the fields.
		/// </summary>
		private void IniMenu()
		{
			// mnuRowCount starts with an empty caption and no Click handler.
			mnuRowCount = new DevExpress.Utils.Menu.DXMenuItem();
			mnuRowCount.Caption = "";
			//新增
			mnuAddWithAfter = new DevExpress.Utils.Menu.DXMenuItem();
			mnuAddWithAfter.Caption = "新增";
			mnuAddWithAfter.Click += new System.EventHandler(mnuAddWithAfter_Click);

			//新增(在前面插入)
			mnuAddWithBefore = new DevExpress.Utils.Menu.DXMenuItem();
			mnuAddWithBefore.Caption = "新增(在前面插入)";
			mnuAddWithBefore.Click += new System.EventHandler(mnuAddWithBefore_Click);
			//新增子行
			mnuAddSubNode = new DevExpress.Utils.Menu.DXMenuItem();
			mnuAddSubNode.Caption = "新增子行";
			mnuAddSubNode.Click += new System.EventHandler(mnuAddSubNode_Click);
			//删除
			mnuDeleteNode = new DevExpress.Utils.Menu.DXMenuItem();
			mnuDeleteNode.Caption = "删除";
			mnuDeleteNode.Click += new System.EventHandler(mnuDeleteNode_Click);
			//清空回收站
			mnuClearGarbage = new DevExpress.Utils.Menu.DXMenuItem();
			mnuClearGarbage.Caption = "清空回收站";
			mnuClearGarbage.Click += new System.EventHandler(mnuClearGarbage_Click);

			//下级展开
			mnuShowSubNode = new DevExpress.Utils.Menu.DXMenuItem();
			mnuShowSubNode.Caption = "展开子行(全部)";
			mnuShowSubNode.Click += new System.EventHandler(mnuShowSubNode_Click);
			//下级收缩
			mnuCloseSubNode = new DevExpress.Utils.Menu.DXMenuItem();
			mnuCloseSubNode.Caption = "收缩子行(全部)";
			mnuCloseSubNode.Click += new System.EventHandler(mnuCloseSubNode_Click);
			//展开全部
			mnuExplandAll = new DevExpress.Utils.Menu.DXMenuItem();
			mnuExplandAll.Caption = "全部展开";
			mnuExplandAll.Click += new System.EventHandler(mnuExplandAll_Click);
			//收缩全部
			mnuCloseAllExpland = new DevExpress.Utils.Menu.DXMenuItem();
			mnuCloseAllExpland.Caption = "全部收缩";
			mnuCloseAllExpland.Click += new System.EventHandler(mnuCloseAllExpland_Click);

			//上移
			mnuMoveUp = new DevExpress.Utils.Menu.DXMenuItem();
			mnuMoveUp.Caption = "上移";
			mnuMoveUp.Click += new System.EventHandler(mnuMoveUp_Click);
			//下移
			mnuMoveDown = new DevExpress.Utils.Menu.DXMenuItem();
			mnuMoveDown.Caption = "下移";
			mnuMoveDown.Click += new System.EventHandler(mnuMoveDown_Click);
			//上移到顶
			mnuMoveUpToTop = new DevExpress.Utils.Menu.DXMenuItem();
			mnuMoveUpToTop.Caption = "上移到顶";
			mnuMoveUpToTop.Click += new System.EventHandler(mnuMoveUpToTop_Click);
			//下移到底
			mnuMoveDownToBottom = new DevExpress.Utils.Menu.DXMenuItem();
			mnuMoveDownToBottom.Caption = "下移到底";
			mnuMoveDownToBottom.Click += new System.EventHandler(mnuMoveDownToBottom_Click);
			//上升一级
			mnuUpLevel = new DevExpress.Utils.Menu.DXMenuItem();
			mnuUpLevel.Caption = "上升一级";
			mnuUpLevel.Click += new System.EventHandler(mnuUpLevel_Click);
			//上升到顶
			mnuUpToRoot = new DevExpress.Utils.Menu.DXMenuItem();
			mnuUpToRoot.Caption = "上升到顶";
			mnuUpToRoot.Click += new System.EventHandler(mnuUpToRoot_Click);
			//下降一级
			mnuDownLevel = new DevExpress.Utils.Menu.DXMenuItem();
			mnuDownLevel.Caption = "下降一级";
			mnuDownLevel.Click += new System.EventHandler(mnuDownLevel_Click);

			//剪切
			mnuCut = new DevExpress.Utils.Menu.DXMenuItem();
			mnuCut.Caption = "剪切";
			mnuCut.Click += new System.EventHandler(mnuCut_Click);
			//复制
			mnuCopy = new DevExpress.Utils.Menu.DXMenuItem();
			mnuCopy.Caption = "复制";
			mnuCopy.Click += new System.EventHandler(mnuCopy_Click);
			//粘贴
			mnuPaste = new DevExpress.Utils.Menu.DXMenuItem();
			mnuPaste.Caption = "粘贴";
			mnuPaste.Click += new System.EventHandler(mnuPaste_Click);

			mnuShowTreeConfig = new DevExpress.Utils.Menu.DXMenuItem();
			mnuShowTreeConfig.Caption = "外观设置 ...";
			mnuShowTreeConfig.Click += new System.EventHandler(mnuShowTreeConfig_Click);
			mnuShowCellControl = new DevExpress.Utils.Menu.DXMenuItem();
			mnuShowCellControl.Caption = "单元格输入组件 ...";
			mnuShowCellControl.Click += new System.EventHandler(mnuShowCellControl_Click);
			mnuChangeColumnCaption = new DevExpress.Utils.Menu.DXMenuItem();
			mnuChangeColumnCaption.Caption = "修改列标题 ...";
			mnuChangeColumnCaption.Click += new System.EventHandler(mnuChangeColumnCaption_Click);

			// Icons are set last because IniMenuIcon16 dereferences the fields created above; ten
			// of the items receive an image.
			IniMenuIcon16();
		}

		/// <summary>
		/// Takes the focused column first and falls back to the column under the last recorded hit
		/// only when nothing is focused; ChangeColumnCaption then makes its own choice between the
		/// two.
		/// </summary>
		private void mnuChangeColumnCaption_Click(object sender, EventArgs e)
		{
			try
			{
				TreeListColumn col = null;
				col = tlFolder.FocusedColumn;
				if (col == null)
				{
					if (mTreeListHitInfo != null)
					{
						col = mTreeListHitInfo.Column;
					}
				}
				ChangeColumnCaption(col);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// The hit-test column wins over the argument: focusedColumn is used only when
		/// mTreeListHitInfo is null or holds no column. For example, if the hit column is B and the
		/// argument is column A, B's caption is the one edited.
		/// </summary>
		private void ChangeColumnCaption(TreeListColumn focusedColumn)
		{
			ShowDialogManager sdm = new ShowDialogManager(this);
			try
			{
				TreeListColumn col = null;
				if (mTreeListHitInfo != null)
				{
					if (mTreeListHitInfo.Column != null)
					{
						col = mTreeListHitInfo.Column;
					}
					else
					{
						col = focusedColumn;
					}
				}
				else
				{
					col = focusedColumn;
				}
				String sCaption = col.Caption;
				// The caption dialog is created once and reused, so mDecsDocFileManager is handed
				// to it only when it is first created.
				if (mfrmColumnCaption == null)
				{
					mfrmColumnCaption = new frmColumnCaption();
					mfrmColumnCaption.mDecsDocFileManager = mDecsDocFileManager;
				}
				// Column, index, field name and current caption are loaded before showing so the
				// dialog opens with this column's values.
				mfrmColumnCaption.CurrentColumn = col;
				mfrmColumnCaption.AbsoluteIndex = col.AbsoluteIndex;
				mfrmColumnCaption.FieldName = col.FieldName;
				mfrmColumnCaption.ColumnCation = sCaption;
				// ShowDialogManager receives the dialog before the modal ShowDialog and is closed
				// afterwards, and again in finally so it is closed even when showing throws.
				sdm.ShowDialog(mfrmColumnCaption);
				mfrmColumnCaption.ShowDialog();
				sdm.Close();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				sdm.Close();
			}
		}

		/// <summary>
		/// Calls RemovePassword with no check on mFolderType, unlike the set-password handler
		/// below.
		/// </summary>
		private void mnuRemovePassword_Click(object sender, EventArgs e)
		{
			try
			{
				RemovePassword();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuSetPassword_Click(object sender, EventArgs e)
		{
			try
			{
				// SetPassword runs only when mFolderType is 3; for any other value the click does
				// nothing.
				if (mFolderType == 3)
				{
					SetPassword();
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// Chooses the column the same way as the caption item, focused first, then the last hit
		/// column, and passes the result to ChangeCellControl.
		/// </summary>
		private void mnuShowCellControl_Click(object sender, EventArgs e)
		{
			try
			{
				TreeListColumn col = null;
				col = tlFolder.FocusedColumn;
				if (col == null)
				{
					if (mTreeListHitInfo != null)
					{
						col = mTreeListHitInfo.Column;
					}
				}
				ChangeCellControl(col);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuShowTreeConfig_Click(object sender, EventArgs e)
		{
			try
			{
				// Each click opens a new topmost, non-modal window sharing mTreeExcelConfig, this
				// control and the tree's header and row appearance objects.
				frmTreeConfig frm = new frmTreeConfig(mTreeExcelConfig);
				frm.TopMost = true;
				frm.formTree = this;
				frm.FolderAppearanceHead = tlFolder.Appearance.HeaderPanel;
				frm.FolderAppearanceRow = tlFolder.Appearance.Row;
				frm.Show();
				// Ini runs after Show and receives the tree's current row height.
				frm.Ini(tlFolder.RowHeight);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuPaste_Click(object sender, EventArgs e)
		{
			try
			{
				Paste();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuCopy_Click(object sender, EventArgs e)
		{
			try
			{
				// Copy and cut both go through CopyNodes and differ only in mIsCopy, which is set
				// before CopyNodes runs.
				mIsCopy = true;
				CopyNodes();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuCut_Click(object sender, EventArgs e)
		{
			try
			{
				mIsCopy = false;
				CopyNodes();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuDownLevel_Click(object sender, EventArgs e)
		{
			try
			{
				DownLevel();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuUpToRoot_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				//移动节点
				RemoveGarbage(tlFolder.Selection);
				if (tlFolder.Selection.Count > 0)
				{

					// The selection is copied into a list so it can be sorted into display order
					// before any node is moved.
					List<TreeListNode> nodesNew = new List<TreeListNode>();
					foreach (TreeListNode nodeLoop in tlFolder.Selection)
					{
						nodesNew.Add(nodeLoop);
					}
					if (nodesNew.Count > 1)
					{
						SortTreeListNodesByDisplaySort(nodesNew);
					}
					// Each pass gives MoveNodes the first node's current parent and that parent's
					// parent, lifting the whole group together. Only the first node is checked, so
					// the loop ends when it has no parent, or after 51 passes because Count is
					// tested after each move.
					int Count = 0;
					do
					{
						TreeListNode CurrentNodeLoop;
						CurrentNodeLoop = nodesNew[0].ParentNode;
						if (CurrentNodeLoop == null)
						{
							break;
						}
						MoveNodes(nodesNew, CurrentNodeLoop, CurrentNodeLoop.ParentNode);
						Count += 1;
						if (Count > 50)
						{
							break;
						}
					} while (true);
					// After the moves, display order is checked across all root nodes and the tree
					// is re-sorted.
					List<TreeListNode> RootNodes = GetRootNode();
					CheckNodeDisplaySort(RootNodes);
					ReSort();
				}
				else
				{
					// Reached when nothing is selected, including when RemoveGarbage left the
					// selection empty.
					DialogForm.ShowPrompt("请选择行后重试。", this);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		/// <summary>
		/// Copies tlFolder's top-level nodes into a new list, so callers can remove entries from it
		/// without touching tlFolder.Nodes.
		/// </summary>
		private List<TreeListNode> GetRootNode()
		{
			List<TreeListNode> Nodes = new List<TreeListNode>();
			foreach (TreeListNode NodeLoop in tlFolder.Nodes)
			{
				Nodes.Add(NodeLoop);
			}
			return Nodes;
		}

		private void mnuUpLevel_Click(object sender, EventArgs e)
		{
			try
			{
				UpLevel();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// Repeats single downward steps until UpDownNode returns false or 501 calls have been
		/// made, then redraws once in EndUpdate. The second argument true marks these as repeated
		/// steps, unlike the single step in mnuMoveDown_Click.
		/// </summary>
		internal void mnuMoveDownToBottom_Click(object sender, EventArgs e)
		{
			bool Result;
			Boolean IsUp = false;
			int Count = 0;
			try
			{
				tlFolder.BeginUpdate();
				do
				{
					Result = UpDownNode(IsUp, true);
					Count += 1;
					if (Count > 500 || Result == false)
					{
						break;
					}
				} while (true);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		/// <summary>
		/// Mirror of mnuMoveDownToBottom_Click moving upward, with the same stop rules: UpDownNode
		/// returning false or 501 calls.
		/// </summary>
		internal void mnuMoveUpToTop_Click(object sender, EventArgs e)
		{
			bool Result;
			Boolean IsUp = true;
			int Count = 0;
			try
			{
				tlFolder.BeginUpdate();
				do
				{
					Result = UpDownNode(IsUp, true);
					Count += 1;
					if (Count > 500 || Result == false)
					{
						break;
					}
				} while (true);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		private void mnuMoveDown_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				// One step down; the result of UpDownNode is not used here.
				UpDownNode(false, false);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		private void mnuMoveUp_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				// One step up; the result of UpDownNode is not used here.
				UpDownNode(true, false);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		/// <summary>
		/// Needs IniMenu to have created the items first, because each line dereferences a menu
		/// field.
		/// </summary>
		private void IniMenuIcon16()
		{
			mnuAddWithAfter.Image = Resources.Add;
			mnuAddSubNode.Image = Resources.AddSubNode;
			mnuDeleteNode.Image = Resources.delete;
			mnuMoveUp.Image = Resources.MoveUp;
			mnuMoveDown.Image = Resources.MoveDown;
			mnuUpLevel.Image = Resources._112_LeftArrowLong_Green_16x16_72;
			mnuDownLevel.Image = Resources._112_RightArrowShort_Green_16x16_72;
			mnuCut.Image = Resources.Cut;
			mnuCopy.Image = Resources.Copy;
			mnuPaste.Image = Resources.Paste;
			// Paste begins disabled.
			mnuPaste.Enabled = false;
		}

		private void mnuDeleteNode_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				// DeleteNodeToGarbage runs inside BeginUpdate so a multi-node delete redraws once.
				DeleteNodeToGarbage();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		private void mnuClearGarbage_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				// ClearGarbage runs only when mGarbageNode has children, so an empty recycle node
				// costs nothing; mGarbageNode must already exist or this check throws and the
				// error is logged.
				if (mGarbageNode.Nodes.Count > 0)
				{
					ClearGarbage();
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		private void mnuAddSubNode_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewSubNode();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuAddWithBefore_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewNodeBefore();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuAddWithAfter_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewNode();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// Collapses every level under each root; when the tree has exactly one root, that root is
		/// re-expanded so its direct children stay visible. Roots whose TreeList is null are
		/// skipped and left unchanged.
		/// </summary>
		private void mnuCloseAllExpland_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				List<TreeListNode> RemoveNodeList = new List<TreeListNode>();
				List<TreeListNode> Nodes = GetRootNode();
				int Count = Nodes.Count;
				foreach (TreeListNode NodeLoop in Nodes)
				{
					if (NodeLoop.TreeList != null)
					{
						ExplandAllNode(NodeLoop, false);
						if (Count == 1)
						{
							NodeLoop.Expanded = true;
						}
					}
					else
					{
						RemoveNodeList.Add(NodeLoop);
					}
				}
				foreach (TreeListNode RemoveNodeLoop in RemoveNodeList)
				{
					Nodes.Remove(RemoveNodeLoop);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		/// <summary>
		/// Sets the node's state, then each child's, and recurses into children that have children,
		/// so the whole subtree ends in the same expanded or collapsed state.
		/// </summary>
		private void ExplandAllNode(TreeListNode CurrrentNode, bool IsExpanded)
		{
			CurrrentNode.Expanded = IsExpanded;
			foreach (TreeListNode NodeLoop in CurrrentNode.Nodes)
			{
				NodeLoop.Expanded = IsExpanded;
				if (NodeLoop.HasChildren == true)
				{
					ExplandAllNode(NodeLoop, IsExpanded);
				}
			}
		}

		/// <summary>
		/// Expands every subtree under each root node still attached to a tree list.
		/// </summary>
		private void mnuExplandAll_Click(object sender, EventArgs e)
		{
			try
			{
				tlFolder.BeginUpdate();
				List<TreeListNode> RemoveNodeList = new List<TreeListNode>();
				List<TreeListNode> Nodes = GetRootNode();
				foreach (TreeListNode NodeLoop in Nodes)
				{
					if (NodeLoop.TreeList != null)
					{
						ExplandAllNode(NodeLoop, true);
					}
					else
					{
						RemoveNodeList.Add(NodeLoop);
					}
				}
				foreach (TreeListNode RemoveNodeLoop in RemoveNodeList)
				{
					Nodes.Remove(RemoveNodeLoop);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				tlFolder.EndUpdate();
			}
		}

		private void mnuShowSubNode_Click(object sender, EventArgs e)
		{
			try
			{
				ShowSubNode(true);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void mnuCloseSubNode_Click(object sender, EventArgs e)
		{
			try
			{
				ShowSubNode(false);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// Does nothing when GetCurrentNode returns null. Otherwise only the current node and its
		/// direct children change: the children are made visible and given the same expanded state,
		/// and deeper levels keep theirs.
		/// </summary>
		private void ShowSubNode(bool isShow)
		{
			TreeListNode CurrentNode = GetCurrentNode();
			if (CurrentNode != null)
			{
				CurrentNode.Expanded = isShow;
				foreach (TreeListNode NodeLoop in CurrentNode.Nodes)
				{
					NodeLoop.Visible = true;
					NodeLoop.Expanded = isShow;
				}
			}

		}
		#endregion
	}
}
