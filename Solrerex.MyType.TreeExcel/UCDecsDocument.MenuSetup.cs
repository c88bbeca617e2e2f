/*
 * Builds the in-place lookup editors and the context-menu items for the tree grid tlFolder, and
 * handles the column-level menu commands. One factory filters a caller-supplied table by
 * classification. Three others build small fixed tables of byte values, and their editors share a
 * handler that closes the cell editor as soon as a value is picked. IniMenu creates the menu item
 * fields, wires their click handlers, groups some into submenus and then assigns icons. Column
 * commands find their target through GetFocusedColumn, which consumes the stored right-click hit
 * info. They then either walk the node tree recursively between BeginUpdate and EndUpdate with
 * mIsDataLoading raised, or open a configuration form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Localization;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel {
public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl {

	/// <summary>
	/// Builds a lookup editor over the rows of dt whose Classification column equals the argument,
	/// so dt must carry Classification, ItemValue and ItemName columns.
	/// </summary>
	private RepositoryItem GetlookUpEdit(DataTable dt, int Classification) {
		RepositoryItemLookUpEdit edit1 = new RepositoryItemLookUpEdit();
		// The classification number is kept in Tag, so code holding only the repository item can
		// still tell which list it shows.
		edit1.Tag = Classification;
		// ItemValue is added with width 0 and not visible, and ItemName is the only shown column.
		// The editor stores the value and displays the name.
		edit1.Columns.AddRange(new LookUpColumnInfo[]
			 {
				new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"", false, HorzAlignment.Near),
				new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near)
			}
		);
		edit1.DisplayMember = "ItemName";
		edit1.ValueMember = "ItemValue";
		edit1.ShowHeader = false;
		// The popup uses the grid's row font, so the drop-down text matches the cells.
		edit1.AppearanceDropDown.Font = this.tlFolder.Appearance.Row.Font;
		edit1.PopupFormMinSize = new System.Drawing.Size(10, -1);
		edit1.BestFitMode = BestFitMode.BestFitResizePopup;
		// The view works over dt itself, so later changes to dt show through this editor's data
		// source.
		DataView dv = new DataView(dt);
		dv.RowFilter = "Classification=" + Classification.ToString();
		dv.Sort = "ItemValue";
		// Only Unchanged rows are listed, so rows added, modified or deleted since the table's
		// last AcceptChanges are left out of the drop-down.
		dv.RowStateFilter = DataViewRowState.Unchanged;
		// The popup height follows the item count, capped at 20. For example, 5 matching rows give
		// 6 visible rows, while 35 matching rows give 20 rows plus scrolling.
		if (dv.Count < 20) {
			edit1.DropDownRows = dv.Count + 1;
		} else {
			edit1.DropDownRows = 20;
		}
		edit1.DataSource = dv;
		return edit1;
	}

	/// <summary>
	/// Builds the fixed category lookup. Its display order is set by the order of the Add calls
	/// below, not by ItemValue, since no sort is applied.
	/// </summary>
	private RepositoryItem GetFenLeilookUpEdit() {
		RepositoryItemLookUpEdit edit1 = new RepositoryItemLookUpEdit();
		edit1.Columns.AddRange(new LookUpColumnInfo[]
			 {
				new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"", false, HorzAlignment.Near),
				new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near)
			}
		);
		edit1.DisplayMember = "ItemName";
		edit1.ValueMember = "ItemValue";
		edit1.ShowHeader = false;
		edit1.AppearanceDropDown.Font = this.tlFolder.Appearance.Row.Font;
		edit1.PopupFormMinSize = new System.Drawing.Size(10, -1);
		edit1.BestFitMode = BestFitMode.BestFitResizePopup;
		// ItemValue is a byte column, so every value added must lie between 0 and 255 or Rows.Add
		// fails.
		DataTable dt = new DataTable();
		dt.Columns.Add("ItemName", typeof(string));
		dt.Columns.Add("ItemValue", typeof(byte));
		// The first entry is a single space with value 0, which lets the user pick a visible blank
		// to clear the cell.
		dt.Rows.Add(new object[] {" ", 0});
		//未定分类
		dt.Rows.Add(new object[] {"问题", 30});
		dt.Rows.Add(new object[] {"任务", 2});
		dt.Rows.Add(new object[] {"做什么", 5});//做什么
		dt.Rows.Add(new object[] {"不做什么", 29});//不做什么
		dt.Rows.Add(new object[] {"备选方案", 19});//方案，备选方案
		dt.Rows.Add(new object[] {"决定决策", 1});//决策
		dt.Rows.Add(new object[] {"瓶颈资源", 20});//瓶颈资源
		dt.Rows.Add(new object[] {"目的目标", 21});
		dt.Rows.Add(new object[] {"原则", 22});
		dt.Rows.Add(new object[] {"指导思想", 23});
		dt.Rows.Add(new object[] {"方式方法", 24});
		dt.Rows.Add(new object[] {"战略策略", 25});
		dt.Rows.Add(new object[] {"成功要素", mCellControlsCount});
		dt.Rows.Add(new object[] {"失败风险", 27});
		dt.Rows.Add(new object[] {"做错犯错", 28});
		dt.Rows.Add(new object[] {"低级错误", 18});
		dt.Rows.Add(new object[] {"经验总结", 3});
		dt.Rows.Add(new object[] {"假设", 9});
		dt.Rows.Add(new object[] {"猜测", 10});
		dt.Rows.Add(new object[] {"预测", 11});
		dt.Rows.Add(new object[] {"真假判断", 6});
		dt.Rows.Add(new object[] {"对错判断", 7});
		dt.Rows.Add(new object[] {"好坏判断", 8});
		dt.Rows.Add(new object[] {"主观观点", 14});
		dt.Rows.Add(new object[] {"客观观点", 15});
		dt.Rows.Add(new object[] {"待定事实", 16});
		dt.Rows.Add(new object[] {"已定事实", 17});
		dt.Rows.Add(new object[] {"个人观点", 12});
		dt.Rows.Add(new object[] {"他人观点", 13});
		dt.Rows.Add(new object[] {"知识要点", 4});
		// AcceptChanges marks every row Unchanged, so the table reads as settled data, like the
		// filtered view in GetlookUpEdit.
		dt.AcceptChanges();
		edit1.DataSource = dt;
		// Picking an entry closes the cell editor at once through the shared handler.
		edit1.EditValueChanged += LookUpEdit_EditValueChanged;
		return edit1;
	}

	/// <summary>
	/// Builds the fixed progress-state lookup with nine entries, a blank 0 first, listed in the
	/// order added rather than by value. DropDownRows is left at the editor's default.
	/// </summary>
	private RepositoryItem GetProcesslookUpEdit() {
		RepositoryItemLookUpEdit edit1 = new RepositoryItemLookUpEdit();
		edit1.Columns.AddRange(new LookUpColumnInfo[]
			 {
				new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"", false, HorzAlignment.Near),
				new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near)
			}
		);
		edit1.DisplayMember = "ItemName";
		edit1.ValueMember = "ItemValue";
		edit1.ShowHeader = false;
		edit1.AppearanceDropDown.Font = this.tlFolder.Appearance.Row.Font;
		edit1.PopupFormMinSize = new System.Drawing.Size(10, -1);
		edit1.BestFitMode = BestFitMode.BestFitResizePopup;
		DataTable dt = new DataTable();
		dt.Columns.Add("ItemName", typeof(string));
		dt.Columns.Add("ItemValue", typeof(byte));
		// Values are stored as bytes, as in the other fixed lists, and the blank 0 entry clears
		// the state.
		dt.Rows.Add(new object[] {" ", 0});
		dt.Rows.Add(new object[] {"待办任务", 1});
		dt.Rows.Add(new object[] {"主管交办", 6});
		dt.Rows.Add(new object[] {"委托他人", 7});
		dt.Rows.Add(new object[] {"执行中", 2});
		dt.Rows.Add(new object[] {"暂停", 3});
		dt.Rows.Add(new object[] {"完成", 4});
		dt.Rows.Add(new object[] {"结案", 8});
		dt.Rows.Add(new object[] {"取消", 5});
		dt.AcceptChanges();
		edit1.DataSource = dt;
		edit1.EditValueChanged += LookUpEdit_EditValueChanged;
		return edit1;
	}

	/// <summary>
	/// Builds the row-colour lookup, which holds a blank 0 entry followed by eleven colours
	/// numbered 1 to 11.
	/// </summary>
	private RepositoryItem GetRowColorlookUpEdit() {
		RepositoryItemLookUpEdit edit1 = new RepositoryItemLookUpEdit();
		edit1.Columns.AddRange(new LookUpColumnInfo[]
			 {
				new LookUpColumnInfo("ItemValue", "ItemValue", 0, FormatType.None,"", false, HorzAlignment.Near),
				new LookUpColumnInfo("ItemName", "ItemName", 60, FormatType.None, "", true, HorzAlignment.Near)
			}
		);
		edit1.DisplayMember = "ItemName";
		edit1.ValueMember = "ItemValue";
		edit1.ShowHeader = false;
		edit1.AppearanceDropDown.Font = this.tlFolder.Appearance.Row.Font;
		edit1.PopupFormMinSize = new System.Drawing.Size(10, -1);
		edit1.BestFitMode = BestFitMode.BestFitResizePopup;
		// Twelve drop-down rows match the twelve entries exactly, so the whole list shows without
		// scrolling.
		edit1.DropDownRows = 12;
		DataTable dt = new DataTable();
		dt.Columns.Add("ItemName", typeof(string));
		dt.Columns.Add("ItemValue", typeof(byte));
		dt.Rows.Add(new object[] {" ", 0});
		dt.Rows.Add(new object[] {"绿色", 1});
		dt.Rows.Add(new object[] {"黄色", 2});
		dt.Rows.Add(new object[] {"红色", 3});
		dt.Rows.Add(new object[] {"蓝色", 4});
		dt.Rows.Add(new object[] {"黑色", 5});
		dt.Rows.Add(new object[] {"橙色", 6});
		dt.Rows.Add(new object[] {"紫色", 7});
		dt.Rows.Add(new object[] {"粉红", 8});
		dt.Rows.Add(new object[] {"棕色", 9});
		dt.Rows.Add(new object[] {"灰色", 10});
		dt.Rows.Add(new object[] {"紫红", 11});
		dt.AcceptChanges();
		edit1.DataSource = dt;
		edit1.EditValueChanged += LookUpEdit_EditValueChanged;
		return edit1;
	}

	///选择后立即结束编辑。不然需要按回车键结束
	private void LookUpEdit_EditValueChanged(object sender, System.EventArgs e) {
		try {
			// The editor is closed only when a node is focused and its Id is not negative.
			// Otherwise the selection is left uncommitted.
			if ((this.tlFolder.FocusedNode != null && this.tlFolder.FocusedNode.Id >= 0)) {
				this.tlFolder.CloseEditor();
			}

		} catch (Exception ex) {
			// Errors are logged and swallowed, so a failed close never reaches the editor's event
			// chain.
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}

	/// <summary>
	/// Looks a column up by its name through the column collection's string indexer.
	/// </summary>
	private TreeListColumn GetColumn(string ColumnName) {
		return this.tlFolder.Columns[ColumnName];
	}

	#region 工具功能菜单定义

	/// <summary>
	/// Each item is stored in a field, so other code can add it to popups or change it later. The
	/// shortcut text is only part of the caption and binds no key.
	/// </summary>
	private void IniMenu() {
		// mnuRowCount gets an empty caption and no click handler.
		mnuRowCount = new DevExpress.Utils.Menu.DXMenuItem();
		mnuRowCount.Caption = "";

		mnuAddWithAfter = new DevExpress.Utils.Menu.DXMenuItem();
		mnuAddWithAfter.Caption = "新增 Enter、Ctrl+N";
		mnuAddWithAfter.Click += mnuAddWithAfter_Click;

		mnuAddWithBefore = new DevExpress.Utils.Menu.DXMenuItem();
		mnuAddWithBefore.Caption = "新增(在前面插入) Shift+Enter";
		mnuAddWithBefore.Click += mnuAddWithBefore_Click;

		mnuAddSubNode = new DevExpress.Utils.Menu.DXMenuItem();
		mnuAddSubNode.Caption = "新增子行 insert";
		mnuAddSubNode.Click += mnuAddSubNode_Click;

		mnuAddBatch = new DevExpress.Utils.Menu.DXMenuItem();
		mnuAddBatch.Caption = "批量新增行 Ctrl+Shift+N";
		mnuAddBatch.Click += mnuAddBatch_Click;

		mnuDeleteNode = new DevExpress.Utils.Menu.DXMenuItem();
		mnuDeleteNode.Caption = "删除 delete";
		mnuDeleteNode.Click += mnuDeleteNode_Click;


		mnuClearGarbage = new DevExpress.Utils.Menu.DXMenuItem();
		mnuClearGarbage.Caption = "清空回收站";
		mnuClearGarbage.Click += mnuClearGarbage_Click;


		mnuShowSubAllNode = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowSubAllNode.Caption = "展开全部子行 Shift+→";
		mnuShowSubAllNode.Click += mnuShowSubAllNode_Click;

		mnuCloseSubNode = new DevExpress.Utils.Menu.DXMenuItem();
		mnuCloseSubNode.Caption = "收缩子行 Shift+←";
		mnuCloseSubNode.Click += mnuCloseSubAllNode_Click;

		mnuShowSub1Node = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowSub1Node.Caption = "仅显示直接子行 Ctrl+Shoft+1";
		mnuShowSub1Node.Click += mnuShowSub1Node_Click;

		mnuShowSub2Node = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowSub2Node.Caption = "显示下二级子行 Ctrl+Shoft+2";
		mnuShowSub2Node.Click += mnuShowSub2Node_Click;

		mnuShowSub3Node = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowSub3Node.Caption = "显示下三级子行 Ctrl+Shoft+3";
		mnuShowSub3Node.Click += mnuShowSub3Node_Click;

		mnuShowSub4Node = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowSub4Node.Caption = "显示下四级子行 Ctrl+Shoft+4";
		mnuShowSub4Node.Click += mnuShowSub4Node_Click_Click;


		// The submenu holds the expand-all and collapse items first. The depth-limited items
		// follow after a separator.
		mnuShowCloseSubNode = new DevExpress.Utils.Menu.DXSubMenuItem();
		mnuShowCloseSubNode.Caption = "展开收缩当前行的子行";
		mnuShowCloseSubNode.Items.Add(mnuShowSubAllNode);
		mnuShowCloseSubNode.Items.Add(mnuCloseSubNode);

		// BeginGroup draws a separator above this item inside the submenu.
		mnuShowSub1Node.BeginGroup = true;
		mnuShowCloseSubNode.Items.Add(mnuShowSub1Node);
		mnuShowCloseSubNode.Items.Add(mnuShowSub2Node);
		mnuShowCloseSubNode.Items.Add(mnuShowSub3Node);
		mnuShowCloseSubNode.Items.Add(mnuShowSub4Node);

		mnuExplandAll = new DevExpress.Utils.Menu.DXMenuItem();
		mnuExplandAll.Caption = "全部展开 Ctrl+Shift+→";
		mnuExplandAll.Click += mnuExplandAll_Click;

		mnuCloseAllExpland = new DevExpress.Utils.Menu.DXMenuItem();
		mnuCloseAllExpland.Caption = "全部收缩 Ctrl+Shift+←";
		mnuCloseAllExpland.Click += mnuCloseAllExpland_Click;

		mnuMoveUp = new DevExpress.Utils.Menu.DXMenuItem();
		mnuMoveUp.Caption = "上移 Ctrl+↑";
		mnuMoveUp.Click += mnuMoveUp_Click;

		mnuMoveDown = new DevExpress.Utils.Menu.DXMenuItem();
		mnuMoveDown.Caption = "下移 Ctrl+↓";
		mnuMoveDown.Click += mnuMoveDown_Click;

		mnuMoveUpToTop = new DevExpress.Utils.Menu.DXMenuItem();
		mnuMoveUpToTop.Caption = "上移到顶";
		mnuMoveUpToTop.Click += mnuMoveUpToTop_Click;

		mnuMoveDownToBottom = new DevExpress.Utils.Menu.DXMenuItem();
		mnuMoveDownToBottom.Caption = "下移到底";
		mnuMoveDownToBottom.Click += mnuMoveDownToBottom_Click;

		mnuUpLevel = new DevExpress.Utils.Menu.DXMenuItem();
		mnuUpLevel.Caption = "上升一级 Ctrl+←";
		mnuUpLevel.Click += mnuUpLevel_Click;

		mnuUpToRoot = new DevExpress.Utils.Menu.DXMenuItem();
		mnuUpToRoot.Caption = "上升到顶";
		mnuUpToRoot.Click += mnuUpToRoot_Click;

		mnuDownLevel = new DevExpress.Utils.Menu.DXMenuItem();
		mnuDownLevel.Caption = "下降一级 Ctrl+→";
		mnuDownLevel.Click += mnuDownLevel_Click;

		mnuCut = new DevExpress.Utils.Menu.DXMenuItem();
		mnuCut.Caption = "剪切 Ctrl+Y";
		mnuCut.Click += mnuCut_Click;

		mnuCopy = new DevExpress.Utils.Menu.DXMenuItem();
		mnuCopy.Caption = "复制 Ctrl+C";
		mnuCopy.Click += mnuCopy_Click;

		mnuPaste = new DevExpress.Utils.Menu.DXMenuItem();
		mnuPaste.Caption = "粘贴 为子行 Ctrl+V";
		mnuPaste.Click += mnuPaste_Click;

		mnuPasteBrother = new DevExpress.Utils.Menu.DXMenuItem();
		mnuPasteBrother.Caption = "粘贴 到当前行的下方 Ctrl+Shift+V";
		mnuPasteBrother.Click += mnuPasteBrother_Click;

		mnuSetDefaultColumnOrder = new DevExpress.Utils.Menu.DXMenuItem();
		mnuSetDefaultColumnOrder.Caption = "设置为默认列顺序";
		mnuSetDefaultColumnOrder.Click += mnuSetDefaultColumnOrder_Click;

		mnuExportToPDF = new DevExpress.Utils.Menu.DXMenuItem();
		mnuExportToPDF.Caption = "导出为Excel ...";
		mnuExportToPDF.BeginGroup = true;
		mnuExportToPDF.Click += mnuExportToPDF_Click;

		mnuYearPlan = new DevExpress.Utils.Menu.DXMenuItem();
		mnuYearPlan.Caption = "按周生成年度计划 ...";
		mnuYearPlan.Click += mnuYearPlan_Click;

		mnuTools_Weeks = new DevExpress.Utils.Menu.DXMenuItem();
		mnuTools_Weeks.Caption = "按日期生成周数 ...";
		mnuTools_Weeks.Click += mnuTools_Weeks_Click;

		mnuYearMonthDay = new DevExpress.Utils.Menu.DXMenuItem();
		mnuYearMonthDay.Caption = "生成年-月-日 ...";
		mnuYearMonthDay.Click += mnuYearMonthDay_Click;

		mnuRefreshTree = new DevExpress.Utils.Menu.DXMenuItem();
		mnuRefreshTree.Caption = "刷新";
		mnuRefreshTree.Click += mnuRefreshTree_Click;

		mnuShowTreeConfig = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowTreeConfig.Caption = "外观设置 ...";
		mnuShowTreeConfig.Click += mnuShowTreeConfig_Click;

		// The Tools submenu puts Refresh first, then appearance settings behind a separator, then
		// a separated group of the planning generators followed by the export item.
		mnuTools = new DevExpress.Utils.Menu.DXSubMenuItem();
		mnuTools.Caption = "工具";
		mnuTools.Items.Add(mnuRefreshTree);
		mnuShowTreeConfig.BeginGroup = true;
		mnuTools.Items.Add(mnuShowTreeConfig);
		mnuYearPlan.BeginGroup = true;
		mnuTools.Items.Add(mnuYearPlan);
		mnuTools.Items.Add(mnuTools_Weeks);
		mnuTools.Items.Add(mnuYearMonthDay);
		mnuTools.Items.Add(mnuExportToPDF);



		mnuShowCellControl = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowCellControl.Caption = "单元格输入组件";
		mnuShowCellControl.Click += mnuShowCellControl_Click;

		mnuShowFastCellControl = new DevExpress.Utils.Menu.DXMenuItem();
		mnuShowFastCellControl.Caption = "单个单元格输入组件  Ctrl+I";
		mnuShowFastCellControl.Click += mnuShowFastCellControl_Click;

		mnuCellControlForm = new DevExpress.Utils.Menu.DXSubMenuItem();
		mnuCellControlForm.Caption = "输入组件";
		mnuCellControlForm.Items.Add(mnuShowFastCellControl);
		mnuCellControlForm.Items.Add(mnuShowCellControl);

		mnuChangeColumnCaption = new DevExpress.Utils.Menu.DXMenuItem();
		mnuChangeColumnCaption.Caption = "修改列标题 ...";
		mnuChangeColumnCaption.Click += mnuChangeColumnCaption_Click;

		mnuClearColumnContent = new DevExpress.Utils.Menu.DXMenuItem();
		mnuClearColumnContent.Caption = "清除整列的内容";
		mnuClearColumnContent.Click += mnuClearColumnContent_Click;

		mnuResetTopicColumnSelect = new DevExpress.Utils.Menu.DXMenuItem();
		mnuResetTopicColumnSelect.Caption = "清除主题列选取状态";
		mnuResetTopicColumnSelect.Click += mnuResetTopicColumnSelect_Click;

		mnuCopyColumnFormula = new DevExpress.Utils.Menu.DXMenuItem();
		mnuCopyColumnFormula.Caption = "复制列的公式到其它列 ...";
		mnuCopyColumnFormula.Click += mnuCopyColumnFormula_Click;

		mnuChangeURLParameter = new DevExpress.Utils.Menu.DXMenuItem();
		mnuChangeURLParameter.Caption = "修改列作为网址的参数名称 ...";
		mnuChangeURLParameter.Click += mnuChangeURLParameter_Click;

		mnuChangeColumnWidth = new DevExpress.Utils.Menu.DXMenuItem();
		mnuChangeColumnWidth.Caption = "修改列宽和文本对齐 ...";
		mnuChangeColumnWidth.Click += mnuChangeColumnWidth_Click;


		// Row filtering is a check item, so it shows an on or off tick rather than acting as a
		// plain command.
		mnuRowFilter = new DevExpress.Utils.Menu.DXMenuCheckItem();
		mnuRowFilter.Caption = "行过滤";
		mnuRowFilter.Click += mnuRowFilter_Click;


		// Icons are assigned last, after every item above has been created.
		this.IniMenuIcon16();
	}
	private void mnuChangeColumnCaption_Click(object sender, System.EventArgs e) {
		try {
			// true makes the right-clicked column take precedence over the focused column.
			TreeListColumn focusedColumn = GetFocusedColumn(true);
			this.ChangeColumnCaption(focusedColumn);
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}

	private void mnuClearColumnContent_Click(object sender, System.EventArgs e) {
		try {
			TreeListColumn focusedColumn = GetFocusedColumn(true);
			if ((object)focusedColumn != null) {
				// Only absolute indexes 6 to 23 may be cleared, 18 columns in all, matching the
				// prompt's A to R range. For example, index 5 falls through to the prompt, and
				// index 6 asks for confirmation.
				int absIndex = TreeFormula.GetAbsoluteIndex(focusedColumn);
				if (absIndex >= 6 && absIndex <= 23) {
					if (DialogForm.Confirm("确定清除列名：" + focusedColumn.Caption + "，整列的内容吗？", this)) {
						try {
							Cursor.Current = Cursors.WaitCursor;
							// mIsDataLoading stays raised while the cells are blanked and is
							// lowered in finally, so it is never left set after an error.
							this.mIsDataLoading = true;
							// BeginUpdate holds repainting until the whole recursive clear is
							// done. EndUpdate in finally always releases it.
							this.tlFolder.BeginUpdate();
							ClearColumnContent(this.tlFolder.Nodes, focusedColumn);
						} catch (Exception err) {
							Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(err);
						} finally {
							this.tlFolder.EndUpdate();
							this.mIsDataLoading = false;
							// Formulas are recalculated once, after the bulk change, and this also
							// runs if the clear threw partway.
							this.CalcFormulas();
							Cursor.Current = Cursors.Default;
						}
					}
				} else {
					DialogForm.ShowPrompt("此列不能整列清除。允许清除A~R列", this);
				}
			}
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}
	/// <summary>
	/// Resolves the column a command applies to. Menu calls prefer the column under the last
	/// recorded hit and fall back to the focused column, while other calls use the focused column
	/// only.
	/// </summary>
	private TreeListColumn GetFocusedColumn(bool IsFromMenu) {
		TreeListColumn focusedColumn = null;
		if (IsFromMenu) {
			if ((object)this.mTreeListHitInfo != null) {
				focusedColumn = this.mTreeListHitInfo.Column;
			}
			if ((object)focusedColumn == null) {
				focusedColumn = this.tlFolder.FocusedColumn;
			}
		} else {
			focusedColumn = this.tlFolder.FocusedColumn;
		}
		// The hit info is cleared on every call, so a stale right-click position never carries
		// over to the next command.
		this.mTreeListHitInfo = null;
		return focusedColumn;
	}
	/// <summary>
	/// Walks the tree depth-first, covering every descendant of the given node collection.
	/// </summary>
	private void ClearColumnContent(TreeListNodes nodes, TreeListColumn focusedColumn) {
		foreach (TreeListNode item in nodes) {
			// Only cells whose trimmed text is non-empty are written, so already blank cells are
			// not assigned again.
			if (item[focusedColumn].ToString().Trim() != "") {
				item[focusedColumn] = "";
			}
			if (item.Nodes.Count > 0) {
				ClearColumnContent(item.Nodes, focusedColumn);
			}
		}
	}

	/// <summary>
	/// Unchecks every checked node in the tree after confirmation, using the same update bracket as
	/// the column clear.
	/// </summary>
	private void mnuResetTopicColumnSelect_Click(object sender, System.EventArgs e) {
		try {
			if (DialogForm.Confirm("确定清除主题列的所有行的选取状态为：未选取 吗？", this)) {
				try {
					Cursor.Current = Cursors.WaitCursor;
					this.mIsDataLoading = true;
					this.tlFolder.BeginUpdate();
					ResetTopicSelect(this.tlFolder.Nodes);
				} catch (Exception err) {
					Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(err);
				} finally {
					this.tlFolder.EndUpdate();
					this.mIsDataLoading = false;
					// Recalculation from node check state runs in finally, once, after all nodes
					// are reset.
					ChangedNeedReCalcFormulas_FromNodeCheck();
					Cursor.Current = Cursors.Default;
				}
			}
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}

	/// <summary>
	/// Recursively unchecks each checked node and mirrors the new state into the node's IsLockEdit
	/// byte.
	/// </summary>
	private void ResetTopicSelect(TreeListNodes nodes) {
		foreach (TreeListNode item in nodes) {
			if (item.Checked) {
				item.CheckState = CheckState.Unchecked;
				// The value is derived from the state just set, so it is always 0 here. Unchecked
				// nodes are skipped and never written.
				this.ByteCellValueChanged2022("IsLockEdit", item, System.Convert.ToByte(item.CheckState == CheckState.Checked ? 1 : 0));
			}
			if (item.Nodes.Count > 0) {
				ResetTopicSelect(item.Nodes);
			}
		}
	}

	/// <summary>
	/// Opens a non-modal form for copying the chosen column's formula, passing it the file manager,
	/// this control, the root id and the grid's columns.
	/// </summary>
	private void mnuCopyColumnFormula_Click(object sender, System.EventArgs e) {
		try {
			TreeListColumn currentColumn = GetFocusedColumn(true);
			frmCopyColumnFormula frm = new frmCopyColumnFormula();
			frm.mDecsDocFileManager = this.mDecsDocFileManager;
			frm.mUCDecsDocument = this;
			frm.TreeExcelRootID =  this.mTreeExcelRootID;
			frm.FolderColumns = tlFolder.Columns;
			// The column is handed over after the form's context properties are assigned.
			frm.SetTreeListColumn(currentColumn);
			// TopMost keeps the non-modal form above the document while the user works in the
			// grid.
			frm.TopMost = true;
			frm.Show();
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}
	/// <summary>
	/// Shows the caption editor for one column, then recalculates. A null column throws at the
	/// first Caption read, and the exception is logged.
	/// </summary>
	private void ChangeColumnCaption(TreeListColumn currentColumn) {
		Solrerex.EvneVan.Utility.ShowDialogManager smg = new Solrerex.EvneVan.Utility.ShowDialogManager(this);
		try {
			string caption = currentColumn.Caption;
			// The form is created once and reused. Its file manager is set only at creation, while
			// the per-column values below are refreshed on every call.
			if ((object)this.mfrmColumnCaption == null) {
				this.mfrmColumnCaption = new frmColumnCaption();
				this.mfrmColumnCaption.mDecsDocFileManager = this.mDecsDocFileManager;
			}
			this.mfrmColumnCaption.TreeExcelRootID = this.mTreeExcelRootID;
			this.mfrmColumnCaption.CurrentColumn = currentColumn;
			this.mfrmColumnCaption.AbsoluteIndex = currentColumn.AbsoluteIndex;
			this.mfrmColumnCaption.FieldName = currentColumn.FieldName;
			this.mfrmColumnCaption.ColumnCation = caption;
			// The dialog-manager call comes before the form's own modal ShowDialog, which blocks
			// until the user closes it.
			smg.ShowDialog(this.mfrmColumnCaption);
			this.mfrmColumnCaption.ShowDialog();
			smg.Close();
			// After the dialog returns, the dependent values are recomputed and the pinned-form
			// state is checked again, so a new caption takes effect.
			CalcAutoExplanAndOther();
			PinUICommon.CheckShowForm(this);
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		} finally {
			// Close is also called in finally, so the dialog manager is closed even when an
			// exception skips the earlier call.
			smg.Close();
		}
	}

	/// <summary>
	/// Same pattern as the caption command: the column is resolved, preferring the right-clicked
	/// one, and handed to ChangeURLParameter, and any error is logged.
	/// </summary>
	private void mnuChangeURLParameter_Click(object sender, System.EventArgs e) {
		try {
			TreeListColumn focusedColumn = GetFocusedColumn(true);
			this.ChangeURLParameter(focusedColumn);
		} catch (Exception ex) {
			Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
		}
	}



	#endregion
}
}
