/*
 * Places editor controls over cells of the tlFolder tree list and saves edited cell values back to
 * the database. IniCellControlData stores each control setting in one of three lookups chosen by
 * node type: column-wide, for the children of a node, or for one node. It also registers one
 * BaseCellControl2 per RID in mBaseCellControlWithRID. On every custom cell draw,
 * DoCustomDrawNodeCell checks those lookups in the order node, parent, column, and records what it
 * placed in two arrays indexed by control column and on-screen row. Scrolling, expanding,
 * collapsing, focus changes and edits clear that state through HideControls or HideControls2, so
 * the next repaint rebuilds it. Edits are saved one field at a time by RID, which also stamps
 * ModifyDate and increments DBChangeCount.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Menu;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.ESAnalysis;
using Solrerex.EvneVan.Utility;


namespace Solrerex.MyType.ExcelSheet2024
{
	public partial class UCDecsDocument : XtraUserControl
	{
		/// <param name="nodeRID">0, 共用条件; >0, 节点, 字段</param>
		private void IniCellControlData(int RID, int columnIndex, int nodeRID, int controlType, int baseControlType, int nodeType, int showType, string itemContent,
										string column1Name, string column1Value, string column2Name, string column2Value)
		{
			// load stays false for any nodeType other than 0, 1 or 2, so for those values nothing
			// is stored and no control is built.
			bool load = false;

			// nodeType picks the lookup. 0 is keyed by column index alone and applies to the whole
			// column. 1 is keyed by nodeRID, then column. 2 is also keyed by nodeRID, then column.
			// A repeat call with the same keys replaces the earlier entry.
			switch (nodeType)
			{
				case 0://共用条件
					ColumnCellControlInformation columnCellControlInformation = new ColumnCellControlInformation();
					columnCellControlInformation.RID = RID;
					columnCellControlInformation.ControlType = controlType;
					columnCellControlInformation.ShowType = showType;
					columnCellControlInformation.ItemContent = itemContent;

					// Only one column-wide setting is kept per column; a second call for the same
					// columnIndex overwrites the first.
					if (!mColumnCellControls.ContainsKey(columnIndex))
					{
						mColumnCellControls.Add(columnIndex, columnCellControlInformation);
					}
					else
					{
						mColumnCellControls[columnIndex] = columnCellControlInformation;
					}

					load = true;
					break;
				case 1://具体条件: 任务
					CellControlInformation cellControlInformation1 = new CellControlInformation();
					cellControlInformation1.RID = RID;
					cellControlInformation1.ColumnIndex = columnIndex;
					cellControlInformation1.ControlType = controlType;
					cellControlInformation1.ShowType = showType;
					cellControlInformation1.ItemContent = itemContent;


					// The drawing code reads mSubNodesControls with the RID of the drawn node's
					// parent, so an entry under nodeRID affects the direct children of that node,
					// not the node itself.
					if (!mSubNodesControls.ContainsKey(nodeRID))
					{
						Dictionary<int, CellControlInformation> dict3 = new Dictionary<int, CellControlInformation>();
						dict3.Add(columnIndex, cellControlInformation1);
						mSubNodesControls.Add(nodeRID, dict3);
					}
					else
					{
						Dictionary<int, CellControlInformation> dict3 = mSubNodesControls[nodeRID];
						if (!dict3.ContainsKey(columnIndex))
						{
							dict3.Add(columnIndex, cellControlInformation1);
						}
						else
						{
							dict3[columnIndex] = cellControlInformation1;
						}
					}

					load = true;
					break;
				case 2://具体条件: 节点
					CellControlInformation cellControlInformation2 = new CellControlInformation();
					cellControlInformation2.RID = RID;
					cellControlInformation2.ColumnIndex = columnIndex;
					cellControlInformation2.ControlType = controlType;
					cellControlInformation2.ShowType = showType;
					cellControlInformation2.ItemContent = itemContent;

					// mCellControls is checked first during drawing, so a node-specific entry
					// takes precedence over parent-level and column-wide settings for the same
					// cell.
					if (!mCellControls.ContainsKey(nodeRID))
					{
						Dictionary<int, CellControlInformation> dict3 = new Dictionary<int, CellControlInformation>();
						dict3.Add(columnIndex, cellControlInformation2);
						mCellControls.Add(nodeRID, dict3);
					}
					else
					{
						Dictionary<int, CellControlInformation> dict3 = mCellControls[nodeRID];
						if (!dict3.ContainsKey(columnIndex))
						{
							dict3.Add(columnIndex, cellControlInformation2);
						}
						else
						{
							dict3[columnIndex] = cellControlInformation2;
						}
					}

					load = true;
					break;
			}
			if (load)
			{
				// Stays null for controlType values not listed below, such as 0, which the draw
				// code treats as a plain cell. In that case the setting is stored but no control
				// is registered for RID.
				BaseCellControl2 baseCellControl2 = null;
				switch (controlType)
				{
					case 1:
						#region HolderCellControl
						HolderCellControl holderCellControl = new HolderCellControl(this, this.Controls, tlFolder);
						holderCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						// Integer division gives the number of rows that fit. For example, Height
						// 400 with RowHeight 20 gives 20, which is above 10, so AddControls(20)
						// pre-creates controls. A Height of 200 gives 10 and skips pre-creation.
						int tooManyEditControlCount = this.Height / tlFolder.RowHeight;//节点太多时, 所有节点都有这个控件, 可能会出现故障
						if (tooManyEditControlCount > 10)
						{
							holderCellControl.AddControls(tooManyEditControlCount);
						}
						holderCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = holderCellControl;
						#endregion
						break;
					case 2:
						#region HelperCellControl
						HelperCellControl helperCellControl = new HelperCellControl(this, this.Controls, tlFolder);
						helperCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						// tooManyEditControlCount was declared in the first case; all sections of
						// a switch share one scope, so it is reassigned here before use.
						tooManyEditControlCount = this.Height / tlFolder.RowHeight;//节点太多时, 所有节点都有这个控件, 可能会出现故障
						if (tooManyEditControlCount > 10)
						{
							helperCellControl.AddControls(tooManyEditControlCount);
						}
						helperCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = helperCellControl;
						#endregion
						break;
					case 3:
						#region IsAlarmCellControl
						IsAlarmCellControl isAlarmCellControl = new IsAlarmCellControl(this, this.Controls, tlFolder);
						isAlarmCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						tooManyEditControlCount = this.Height / tlFolder.RowHeight;//节点太多时, 所有节点都有这个控件, 可能会出现故障
						if (tooManyEditControlCount > 10)
						{
							isAlarmCellControl.AddControls(tooManyEditControlCount);
						}
						isAlarmCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = isAlarmCellControl;
						#endregion
						break;
					case 4:
						#region DecisionTypeCellControl
						DecisionTypeCellControl decisionTypeCellControl = new DecisionTypeCellControl(this, this.Controls, tlFolder);
						decisionTypeCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						tooManyEditControlCount = this.Height / tlFolder.RowHeight;//节点太多时, 所有节点都有这个控件, 可能会出现故障
						if (tooManyEditControlCount > 10)
						{
							decisionTypeCellControl.AddControls(tooManyEditControlCount);
						}
						decisionTypeCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = decisionTypeCellControl;
						#endregion
						break;
					case 5:
						#region IsHaveAttachCellControl
						IsHaveAttachCellControl isHaveAttachCellControl = new IsHaveAttachCellControl(this, this.Controls, tlFolder);
						isHaveAttachCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						tooManyEditControlCount = this.Height / tlFolder.RowHeight;//节点太多时, 所有节点都有这个控件, 可能会出现故障
						if (tooManyEditControlCount > 10)
						{
							isHaveAttachCellControl.AddControls(tooManyEditControlCount);
						}
						isHaveAttachCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = isHaveAttachCellControl;
						#endregion
						break;
					// Types 101 to 105 get no AddControls pre-sizing. They are the same five types
					// that GetCellControl can create on demand.
					case 101:
						CheckEditCellControl checkEditCellControl = new CheckEditCellControl(this, this.Controls, tlFolder);
						checkEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						checkEditCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = checkEditCellControl;
						break;
					case 102:
						MultiCheckEditCellControl multiCheckEditCellControl = new MultiCheckEditCellControl(this, this.Controls, tlFolder);
						multiCheckEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						multiCheckEditCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = multiCheckEditCellControl;
						break;
					case 103:
						RadioGroupCellControl radioGroupCellControl = new RadioGroupCellControl(this, this.Controls, tlFolder);
						radioGroupCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						radioGroupCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = radioGroupCellControl;
						break;
					case 104:
						ComboBoxEditCellControl comboBoxEditCellControl = new ComboBoxEditCellControl(this, this.Controls, tlFolder);
						comboBoxEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						comboBoxEditCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = comboBoxEditCellControl;
						break;
					case 105:
						MonthCalendarCellControl monthCalendarCellControl = new MonthCalendarCellControl(this, this.Controls, tlFolder);
						monthCalendarCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						monthCalendarCellControl.ChangeItemContent(nodeType, itemContent);
						baseCellControl2 = monthCalendarCellControl;
						break;
				}
				if (baseCellControl2 != null)
				{
					// The two column name/value pairs are handed to the control unchanged before
					// it is registered.
					baseCellControl2.SetConstraint(column1Name, column1Value, column2Name, column2Value);
					// When RID already has a control, the old one is removed and unsubscribed
					// before the new one takes its slot. This leaves only one control per RID
					// wired to the value-changed handler.
					if (!mBaseCellControlWithRID.ContainsKey(RID))
					{
						mBaseCellControlWithRID.Add(RID, baseCellControl2);
					}
					else
					{
						BaseCellControl2 oldBaseCellControl = mBaseCellControlWithRID[RID];
						RemoveBaseCellControl(oldBaseCellControl);

						mBaseCellControlWithRID[RID] = baseCellControl2;
					}
				}
			}
		}

		/// <summary>
		/// Keyboard shortcut entry points. Up and down move between nodes; left and right call the
		/// level helpers of this class.
		/// </summary>
		internal void DoShortcut_Up()
		{
			UpDownNode(true, false);
		}

		internal void DoShortcut_Down()
		{
			UpDownNode(false, false);
		}

		internal void DoShortcut_Left()
		{
			UpLevel();
		}

		internal void DoShortcut_Right()
		{
			DownLevel();
		}

		private void RemoveBaseCellControl(BaseCellControl2 oldBaseCellControl)
		{
			// The control is removed first, then its handler is detached, so a discarded control
			// stops reporting value changes.
			oldBaseCellControl.Remove();
			oldBaseCellControl.StringCellValueChangedEvent -= new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
		}

		internal void ChangeCellControl(int RID, int columnIndex, int nodeRID, int controlType, int baseControlType, int nodeType, int showType, string itemContent,
										string column1Name, string column1Value, string column2Name, string column2Value)
		{
			// The stored settings are updated first, and RefreshFolder then hides controls placed
			// under the old settings so the repaint uses the new ones.
			IniCellControlData(RID, columnIndex, nodeRID, controlType, baseControlType, nodeType, showType, itemContent,
								column1Name, column1Value, column2Name, column2Value);

			RefreshFolder();
		}

		internal void RefreshFolder()
		{
			// Placement state is cleared before Refresh, so the draw pass that follows rebuilds
			// every placement from the current settings.
			HideControls();
			tlFolder.Refresh();
		}

		internal void ClearCellControlConfig(int nodeType, int RID, int columnIndex, int nodeRID)
		{
			// The control registered under RID is removed further down whether or not a setting
			// was found here. For nodeType 0, the column entry is dropped only when nodeRID is 0.
			switch (nodeType)
			{
				case 0:
					if (nodeRID == 0 && mColumnCellControls.ContainsKey(columnIndex))
					{
						mColumnCellControls.Remove(columnIndex);
					}
					break;
				case 1:
					if (mSubNodesControls.ContainsKey(nodeRID))
					{
						// Dictionary.Remove returns false for a missing key, so no check on
						// columnIndex is needed here.
						mSubNodesControls[nodeRID].Remove(columnIndex);
					}
					break;
				case 2:
					if (mCellControls.ContainsKey(nodeRID))
					{
						Dictionary<int, CellControlInformation> dict3 = mCellControls[nodeRID];
						if (dict3.ContainsKey(columnIndex))
						{
							dict3.Remove(columnIndex);
						}
					}
					break;
			}

			if (mBaseCellControlWithRID.ContainsKey(RID))
			{
				BaseCellControl2 oldBaseCellControl = mBaseCellControlWithRID[RID];
				RemoveBaseCellControl(oldBaseCellControl);
				mBaseCellControlWithRID.Remove(RID);
			}

			RefreshFolder();
		}

		private void tlFolder_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			try
			{
				// While data is loading, cells keep the tree list's default drawing and no control
				// is placed.
				if (mIsDataLoading)
				{
					return;
				}

				// The flag marks that a draw is in progress. finally clears it even when drawing
				// throws, and the error is logged rather than rethrown, so one failing cell does
				// not stop the rest from painting.
				mIsCustomDrawNodeCelling = true;
				DoCustomDrawNodeCell(e);
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
			finally
			{
				mIsCustomDrawNodeCelling = false;
			}
		}


		private void DoCustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
		{
			// A change in visible row count, for example after a resize or a new row height,
			// reallocates both placement arrays, which also discards every current placement.
			if (tlFolder.ViewInfo.VisibleRowCount != mTreeVisibleNodesCount)
			{
				ReCalcTreeVisibleNodesCount();
			}

			// Marks that something may be placed after the last reset; HideControls does its reset
			// work only while this is true.
			if (!mHideControlsIsUsed)
			{
				mHideControlsIsUsed = true;
			}

			// Trace of draw calls shown in listBoxControl1. The list is emptied once it passes
			// 1500 entries so it cannot grow without limit.
			if (mListboxIsShow)
			{
				if (listBoxControl1.Items.Count > 1500)
				{
					listBoxControl1.Items.Clear();
				}
				listBoxControl1.Items.Add(e.Column.FieldName + "_" + DateTime.Now.ToString("HH:mm:ss fff"));
			}



			TreeListNode currentNode = e.Node;
			int currentRID = GetNodeRID(currentNode);
			int columnAbsoluteIndex = e.Column.AbsoluteIndex;

			bool isShow = false;
			bool isCellControlVisible = false;
			// Only columns whose absolute index lies between the start and end indexes can carry
			// cell controls.
			if (columnAbsoluteIndex >= CellControlStartAbsoluteIndex
				&& columnAbsoluteIndex <= CellControlEndAbsoluteIndex)
			{
				// treeVisibleIndex is the row's position on screen. A node at visible index 25
				// with TopVisibleNodeIndex 20 gives 5. If the start index is 4 and the column's
				// index is 6, ControllerIndex is 2.
				int treeVisibleIndex = tlFolder.GetVisibleIndexByNode(currentNode) - tlFolder.TopVisibleNodeIndex;
				int ControllerIndex = columnAbsoluteIndex - CellControlStartAbsoluteIndex;
				if (treeVisibleIndex < 0)
				{
					return;
				}
				// The second array dimension is VisibleRowCount + 1, so its upper bound equals
				// VisibleRowCount; rows past it are not handled.
				if (treeVisibleIndex > mColumnCellControlVisible.GetUpperBound(1))
				{
					return;
				}
				// This slot was already placed after the last reset. The cell text is hidden by
				// matching fore and back color, except for the slot that holds the focused click
				// control. Any delayed control is recoloured for this node, and the lookup is
				// skipped.
				if (mColumnCellControlVisible[ControllerIndex, treeVisibleIndex])
				{
					if (!(CellControlFormClick_Index == ControllerIndex && CellControlFormClick_ControlIndex == treeVisibleIndex))
					{
						e.Appearance.ForeColor = e.Appearance.BackColor;
					}
					Control cell = mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex];
					if (cell != null)
					{
						if (cell is RadioGroup)
						{
							RadioGroupCellControl.SetControlColor(cell as RadioGroup, currentNode);
						}
						else
						{
							CheckEditCellControl.SetControlColor(cell, currentNode);
						}
					}
					return;
				}
				// Settings are checked in the order node, parent, column. The first one that
				// claims the cell sets isShow, and the later lookups are skipped.
				if (treeVisibleIndex < mTreeVisibleNodesCount)
				{
					if (mCellControls.ContainsKey(currentRID))
					{
						Dictionary<int, CellControlInformation> dict1 = mCellControls[currentRID];
						if (dict1.ContainsKey(columnAbsoluteIndex))
						{
							CellControlInformation cellControlInformation = dict1[columnAbsoluteIndex];
							// ControlType 0 means the cell is drawn as plain text. It still claims
							// the cell, so the parent and column settings are not consulted.
							if (cellControlInformation.ControlType == 0)
							{
								isShow = true;
							}
							else
							{
								BaseCellControl2 CellControl2 = GetCellControl(cellControlInformation.RID, cellControlInformation.ControlType);
								if (CellControl2 != null)
								{
									// ShowType 1 places the control on every draw and keeps it in
									// mDelayShowColumnCellControls. Any other ShowType shows a
									// control only for the focused node in the focused column, and
									// records it as the single click control.
									if (cellControlInformation.ShowType != 1)
									{
										// In this branch, an unfocused cell leaves isShow false,
										// so the lookup falls through to the parent and column
										// settings. The parent and column branches below do not
										// fall through this way.
										if (currentNode.Focused && tlFolder.FocusedColumn.AbsoluteIndex == columnAbsoluteIndex)
										{
											Control cell = CellControl2.CustomDrawNodeCellForClick(e);
											cell.Visible = true;
											cell.BringToFront();
											// The click control replaces any delayed control for
											// this slot, and its slot indexes let the
											// already-placed check above keep its text visible.
											mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = null;
											mCurrentCellControlFormClick = cell;
											mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
											CellControlFormClick_Index = ControllerIndex;
											CellControlFormClick_ControlIndex = treeVisibleIndex;
											isShow = true;
										}
									}
									else
									{
										mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = CellControl2.CustomDrawNodeCell(e);
										mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
										isShow = true;
										isCellControlVisible = true;
									}
								}
							}
						}
					}
					if (!(isShow))
					{
						// Only a positive parent RID is looked up in mSubNodesControls.
						int parentRID = GetNodeRID(currentNode.ParentNode);
						if (parentRID > 0)
						{
							if (mSubNodesControls.ContainsKey(parentRID))
							{
								Dictionary<int, CellControlInformation> dict1 = mSubNodesControls[parentRID];
								if (dict1.ContainsKey(e.Column.AbsoluteIndex))
								{
									CellControlInformation cellControlInformation = dict1[e.Column.AbsoluteIndex];
									if (cellControlInformation.ControlType == 0)
									{
										// Here ControlType 0 also clears any delayed control left
										// in this slot.
										mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = null;
										isShow = true;
									}
									else
									{
										BaseCellControl2 CellControl2 = GetCellControl(cellControlInformation.RID, cellControlInformation.ControlType);
										if (CellControl2 != null)
										{
											// In this branch, every outcome of the focus checks
											// sets isShow, so the column-wide setting is never
											// used for a child whose parent has a setting for this
											// column.
											if (cellControlInformation.ShowType != 1)
											{
												if (currentNode.Focused)
												{
													if (tlFolder.FocusedColumn.AbsoluteIndex == columnAbsoluteIndex)
													{
														Control cell = CellControl2.CustomDrawNodeCellForClick(e);
														cell.Visible = true;
														cell.BringToFront();
														mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = null;
														mCurrentCellControlFormClick = cell;
														mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
														CellControlFormClick_Index = ControllerIndex;
														CellControlFormClick_ControlIndex = treeVisibleIndex;
														isShow = true;
													}
													else
													{
														isShow = true;
													}
												}
												else
												{
													isShow = true;
												}
											}
											else
											{
												mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = CellControl2.CustomDrawNodeCell(e);
												mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
												isShow = true;
												isCellControlVisible = true;
											}
										}
									}
								}
							}
						}
						// The column-wide setting applies only when nothing more specific claimed
						// the cell. Even then, the control's IsVisible(currentNode) can exclude
						// this node.
						if (!(isShow) && mColumnCellControls.ContainsKey(columnAbsoluteIndex))
						{
							isShow = true;

							ColumnCellControlInformation columnCellControlInformation = mColumnCellControls[columnAbsoluteIndex];
							BaseCellControl2 CellControl2 = GetCellControl(columnCellControlInformation.RID, columnCellControlInformation.ControlType);
							if (CellControl2 != null && CellControl2.IsVisible(currentNode))
							{
								if (columnCellControlInformation.ShowType != 1)
								{
									if (currentNode.Focused)
									{
										if (tlFolder.FocusedColumn.AbsoluteIndex == columnAbsoluteIndex)
										{
											Control cell = CellControl2.CustomDrawNodeCellForClick(e);
											cell.Visible = true;
											cell.BringToFront();
											mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = null;
											mCurrentCellControlFormClick = cell;
											mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
											CellControlFormClick_Index = ControllerIndex;
											CellControlFormClick_ControlIndex = treeVisibleIndex;
											isShow = true;
										}
										else
										{
											isShow = true;
										}
									}
									else
									{
										isShow = true;
									}
								}
								else
								{
									mDelayShowColumnCellControls[ControllerIndex, treeVisibleIndex] = CellControl2.CustomDrawNodeCell(e);
									mColumnCellControlVisible[ControllerIndex, treeVisibleIndex] = true;
									isCellControlVisible = true;
								}
							}
						}
					}
				}
				// A control placed in this pass covers the cell, so the text is hidden by drawing
				// it in the background color.
				if (isCellControlVisible)
				{
					if (mListboxIsShow)
					{
						listBoxControl1.Items.Add(treeVisibleIndex.ToString() + "_" + e.Column.FieldName + "_" + DateTime.Now.ToString("HH:mm:ss fff"));
					}
					e.Appearance.ForeColor = e.Appearance.BackColor;
				}
			}

			//节点内部文字和背景颜色//选中时, 是选中色; 没选中, 是底色
			if (((TreeListMultiSelection)tlFolder.Selection).Count <= 1)//未被选中
			{
				// Row colours apply only when at most one node is selected. For the focused node
				// they apply only while colJudgement is the focused column. GetRowColor values 1
				// to 4 give green, yellow, red and blue backgrounds; any other value gives black
				// on white.
				if (currentNode != tlFolder.FocusedNode || tlFolder.FocusedColumn.Name == "colJudgement")
				{
					switch (GetRowColor(currentNode))
					{
						case 1:
							e.Appearance.ForeColor = Color.White;
							e.Appearance.BackColor = Color.Green;
							break;
						case 2:
							e.Appearance.ForeColor = Color.Black;
							e.Appearance.BackColor = Color.Yellow;
							break;
						case 3:
							e.Appearance.ForeColor = Color.White;
							e.Appearance.BackColor = Color.Red;
							break;
						case 4:
							e.Appearance.ForeColor = Color.White;
							e.Appearance.BackColor = Color.Blue;
							break;
						default:
							e.Appearance.ForeColor = Color.Black;
							e.Appearance.BackColor = Color.White;
							break;
					}
				}
			}

			if (!mIsDataLoading && !mIsShowCellControllWithScrooling)
			{
				// Turning the timer off and on again restarts its interval on every draw, so it
				// fires only once drawing pauses. This is skipped while loading or while
				// mIsShowCellControllWithScrooling is set.
				tmrHideAfterShow.Enabled = false;
				tmrHideAfterShow.Enabled = true;
			}
		}

		/// <summary>
		/// Returns the control already registered for RID. Otherwise it creates, subscribes and
		/// registers one for types 101 to 105. Any other type, including 1 to 5, returns null and
		/// registers nothing. Unlike IniCellControlData, it calls neither ChangeItemContent nor
		/// SetConstraint.
		/// </summary>
		private BaseCellControl2 GetCellControl(int RID, int ControlType)
		{
			BaseCellControl2 CellControl = null;
			if (!mBaseCellControlWithRID.ContainsKey(RID))
			{
				switch (ControlType)
				{
					case 101:
						CheckEditCellControl checkEditCellControl = new CheckEditCellControl(this, this.Controls, tlFolder);
						checkEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						CellControl = checkEditCellControl;
						break;
					case 102:
						MultiCheckEditCellControl multiCheckEditCellControl = new MultiCheckEditCellControl(this, this.Controls, tlFolder);
						multiCheckEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						CellControl = multiCheckEditCellControl;
						break;
					case 103:
						RadioGroupCellControl radioGroupCellControl = new RadioGroupCellControl(this, this.Controls, tlFolder);
						radioGroupCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						CellControl = radioGroupCellControl;
						break;
					case 104:
						ComboBoxEditCellControl comboBoxEditCellControl = new ComboBoxEditCellControl(this, this.Controls, tlFolder);
						comboBoxEditCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						CellControl = comboBoxEditCellControl;
						break;
					case 105:
						MonthCalendarCellControl monthCalendarCellControl = new MonthCalendarCellControl(this, this.Controls, tlFolder);
						monthCalendarCellControl.StringCellValueChangedEvent += new Action<string, TreeListNode, string>(mCheckEditCellControl_StringCellValueChangedEvent);
						CellControl = monthCalendarCellControl;
						break;
				}
				if (CellControl != null)
				{
					mBaseCellControlWithRID.Add(RID, CellControl);
				}
			}
			else
			{
				return mBaseCellControlWithRID[RID];
			}
			return CellControl;
		}

		/// <summary>
		/// Write-only and hidden from designer serialization. A new row height changes
		/// VisibleRowCount, which the next draw detects and answers by reallocating the placement
		/// arrays.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int TreeRowHeight
		{
			set
			{
				tlFolder.RowHeight = value;
			}
		}

		private void tlFolder_Resize(object sender, EventArgs e)
		{
			// Skipped during form loading; otherwise each registered control repositions itself
			// against the tree.
			if (!mIsFormLoading)
			{
				foreach (BaseCellControl2 baseCellControl2 in mBaseCellControlWithRID.Values)
				{
					baseCellControl2.SetFolderLocaion();
				}
			}
		}

		internal void ReCalcTreeVisibleNodesCount()
		{
			// Both arrays are sized by control columns and visible rows plus one. For example, 3
			// control columns and 20 rows give 3 by 21. The row count is also passed to the static
			// BaseCellControl2 state shared by all controls.
			int treeVisbleNodesCount = tlFolder.ViewInfo.VisibleRowCount;
			mTreeVisibleNodesCount = treeVisbleNodesCount;
			BaseCellControl2.ChangeVisibleNodesCount(treeVisbleNodesCount);
			mColumnCellControlVisible = new bool[mCellControlsCount, treeVisbleNodesCount + 1];
			mDelayShowColumnCellControls = new Control[mCellControlsCount, treeVisbleNodesCount + 1];
		}

		private void checkEdit_CheckStateChanged(object sender, EventArgs e)
		{
			// The editor's Tag carries the cell's node and column. A checked box is stored as "1"
			// and an unchecked one as an empty string. The value is written to the node, then
			// saved.
			CheckEdit checkEdit = (CheckEdit)sender;
			object obj = checkEdit.Tag;
			if (obj != null)
			{
				CellControl cell = (CellControl)obj;
				string value = checkEdit.Checked ? "1" : "";
				cell.Node[cell.Column] = value;
				string fieldName = cell.Column.FieldName;
				StringCellValueChanged(fieldName, cell.Node, value);

			}
		}

		private void tlFolder_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
		{
			// Expanding, collapsing or scrolling vertically moves rows. Placements are indexed by
			// on-screen row, so they would point at the wrong nodes and are cleared.
			HideControls();
		}

		private void tlFolder_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			HideControls();
		}
		private void tlFolder_TopVisibleNodeIndexChanged(object sender, EventArgs e)
		{
			HideControls();
		}

		#region FormClick
		private void tlFolder_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			try
			{
				HideCellControlFormClick();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		/// <summary>
		/// Hides the click control, clears its slot flag and sets both indexes to -1 to mean none.
		/// It acts only while a click control exists, so the -1 indexes are never used as array
		/// positions here.
		/// </summary>
		private void HideCellControlFormClick()
		{
			if (mCurrentCellControlFormClick != null)
			{
				mCurrentCellControlFormClick.Visible = false;
				if (mColumnCellControlVisible[CellControlFormClick_Index, CellControlFormClick_ControlIndex])
				{
					mColumnCellControlVisible[CellControlFormClick_Index, CellControlFormClick_ControlIndex] = false;
				}
				mCurrentCellControlFormClick = null;
				CellControlFormClick_Index = -1;
				CellControlFormClick_ControlIndex = -1;
			}
		}
		#endregion

		private void tlFolder_LeftCoordChanged(object sender, EventArgs e)
		{
			// Each horizontal scroll step restarts the timer, so hiding and refreshing run once
			// after scrolling settles rather than on every step.
			tmrDealyLeftCoordChanged.Enabled = false;
			tmrDealyLeftCoordChanged.Enabled = true;
		}

		private void tmrDealyLeftCoordChanged_Tick(object sender, EventArgs e)
		{
			try
			{
				tmrDealyLeftCoordChanged.Enabled = false;
				// RefreshFolder calls HideControls again. That second call does nothing, because
				// the first one already cleared mHideControlsIsUsed.
				HideControls();
				RefreshFolder();
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void HideControls()
		{
			if (mIsFormLoading)
			{
				return;
			}
			this.SuspendLayout();
			mIsSuspendLayout = true;

			// Clears the row flags, lets each registered control reset, stops the post-draw timer
			// and hides the click control. mHideControlsIsUsed is then cleared, so further calls
			// before the next draw return without work.
			if (mHideControlsIsUsed)
			{
				int treeVisbleNodesCount = mTreeVisibleNodesCount;
				for (int n = 0; n < mCellControlsCount; n++)
				{
					for (int m = 0; m < treeVisbleNodesCount; m++)
					{
						mColumnCellControlVisible[n, m] = false;
					}
				}
				foreach (BaseCellControl2 _BaseCellControl2 in mBaseCellControlWithRID.Values)
				{
					_BaseCellControl2.Reset();
				}
				tmrHideAfterShow.Enabled = false;

				mHideControlsIsUsed = false;

				HideCellControlFormClick();
			}
		}

		private void tlFolder_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				// Topic has its own handler, and the three byte fields are converted with
				// Convert.ToByte. ModifyDate is not saved here, since the save methods set it on
				// the node themselves after each write.
				if (IsGarbageNode(e.Node))
				{
					return;
				}
				string fieldName = e.Column.FieldName;
				switch (fieldName)
				{
					case "Topic":
						TopicCellValueChanged(e);
						break;
					case "DecisionStatus":
						ByteCellValueChanged(fieldName, e.Node, Convert.ToByte(e.Value));
						break;
					case "DecisionStage":
						ByteCellValueChanged(fieldName, e.Node, Convert.ToByte(e.Value));
						break;
					case "Judgement":
						ByteCellValueChanged(fieldName, e.Node, Convert.ToByte(e.Value));
						break;
					case "ModifyDate":
						break;
					default:
						bool isUpdate = true;
						// DisplaySort edits are not saved one by one while
						// mIsBatchUpdateDisplaySort is set.
						if ("DisplaySort" == fieldName && mIsBatchUpdateDisplaySort)
						{
							isUpdate = false;
						}
						if (isUpdate)
						{
							TreeListNode currrentNode = e.Node;
							string value = e.Value.ToString().Trim();
							StringCellValueChanged(fieldName, currrentNode, value);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.WriteAppErrorLog(ex);
			}
		}

		private void ByteCellValueChanged(string ByteFieldName, TreeListNode currrentNode, byte value)
		{
			// Only nodes with a positive RID are saved. The update counts as saved only when it
			// reports exactly 1 row, and an SQLite exception counts as failure. A failure cancels
			// the current edit. Success refreshes the state image, stamps ModifyDate and
			// increments DBChangeCount.
			int currentRID = GetNodeRID(currrentNode);
			if (currentRID > 0)
			{
				bool returnValue = false;
				DateTime modifyDate = DateTime.Now;
				try
				{
					returnValue = LTAnalysisDAL.tTreeDocumentUpdateOneByteField(mDecsDocFileManager, currentRID, ByteFieldName, value, modifyDate) == 1;
				}
				catch (System.Data.SQLite.SQLiteException)
				{
				}
				if (!returnValue)
				{
					tlFolder.CancelCurrentEdit();
					return;
				}

				currrentNode.StateImageIndex = GetStatusStageJudgementImageIndex(currrentNode);
				currrentNode["ModifyDate"] = modifyDate;

				DBChangeCount++;
			}
		}

		private void StringCellValueChanged(string FieldName, TreeListNode currrentNode, string value)
		{
			// Follows the same save rules as the byte version. After a successful save, it clears
			// the placements of this row only, so the next draw shows controls with the new value.
			int currentRID = GetNodeRID(currrentNode);
			if (currentRID > 0)
			{
				bool returnValue = false;
				DateTime modifyDate = DateTime.Now;
				try
				{
					returnValue = LTAnalysisDAL.tTreeDocumentUpdateOneStringField(mDecsDocFileManager, currentRID, FieldName, value, modifyDate) == 1;
				}
				catch (System.Data.SQLite.SQLiteException)
				{
				}
				if (!returnValue)
				{
					tlFolder.CancelCurrentEdit();
					return;
				}
				DBChangeCount++;
				currrentNode["ModifyDate"] = modifyDate;
				HideControls2(currrentNode);
			}
		}

		private void HideControls2(TreeListNode currentNode)
		{
			// Rows above the top of the view or past the array bound are ignored. For the row in
			// range, every control column's flag is cleared and any delayed control in it is
			// hidden.
			int treeVisibleIndex = tlFolder.GetVisibleIndexByNode(currentNode) - tlFolder.TopVisibleNodeIndex;
			if (treeVisibleIndex < 0)
			{
				return;
			}
			if (treeVisibleIndex > mColumnCellControlVisible.GetUpperBound(1))
			{
				return;
			}
			for (int n = 0; n < mCellControlsCount; n++)
			{
				mColumnCellControlVisible[n, treeVisibleIndex] = false;
				if (mDelayShowColumnCellControls[n, treeVisibleIndex] != null)
				{
					mDelayShowColumnCellControls[n, treeVisibleIndex].Visible = false;
				}
			}
		}
	}
}
