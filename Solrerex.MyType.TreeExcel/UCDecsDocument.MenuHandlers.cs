/*
 * Context-menu handlers for the tree document control: most click handlers wrap one operation in a
 * try/catch that logs through Logger.WriteAppErrorLog, and many show the wait cursor meanwhile.
 * Dialog actions open a ShowDialogManager on this control, show a modal form, then close the
 * manager and read the form's result fields. The week, year-plan and year-month-day generators
 * build string arrays, turn them into a table with ConverToDataTable and insert it under the
 * focused node with PasteFromClip2. The handlers share the control's fields: mDecsDocFileManager,
 * mTreeExcelRootID, mFolderType, the tlFolder tree and the cached dialog forms.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using Solrerex.MyType.TreeExcel.Properties;
using System.Text.Json;

using DevExpress.XtraTreeList.Columns;

using Solrerex.Data.QUAVABEX.LTAnalysis;
using DevExpress.XtraGrid.Columns;
using Solrerex.Common.Controls.RibbonButtonMenu;
using DevExpress.Utils.Menu;


namespace Solrerex.MyType.TreeExcel
{
    public partial class UCDecsDocument : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Opens the URL-parameter dialog for the given column. The form is created and wired to
        /// the file manager and to this control only on the first call, then reused. Root ID,
        /// column, index, field name and caption are set again on every call, so each opening shows
        /// the current column.
        /// </summary>
        private void ChangeURLParameter(TreeListColumn currentColumn)
        {
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                string columnCation = currentColumn.Caption;
                if (mfrmURLParameter == null)
                {
                    mfrmURLParameter = new frmURLParameter();
                    mfrmURLParameter.mDecsDocFileManager = mDecsDocFileManager;
                    mfrmURLParameter.mURLParameterManager = this;
                }
                mfrmURLParameter.TreeExcelRootID = mTreeExcelRootID;
                mfrmURLParameter.CurrentColumn = currentColumn;
                mfrmURLParameter.AbsoluteIndex = currentColumn.AbsoluteIndex;
                mfrmURLParameter.FieldName = currentColumn.FieldName;
                mfrmURLParameter.ColumnCation = columnCation;
                // The manager is shown for the form before the form's own modal ShowDialog, and
                // closed as soon as that returns. The finally block closes it again, so an
                // exception thrown earlier still ends the manager's handling.
                sdm.ShowDialog(mfrmURLParameter);
                mfrmURLParameter.ShowDialog();
                sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递

                PinUICommon.CheckShowForm(this);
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

        private void mnuChangeColumnWidth_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeColumnWidth();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Opens the column-width dialog for the focused column. The form is built once and given
        /// the tree's column collection; IniColumnsData runs on every opening, before AbsoluteIndex
        /// is set, so the dialog reloads column data first.
        /// </summary>
        private void ChangeColumnWidth()
        {
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                TreeListColumn focusedColumn = GetFocusedColumn(true);
                string columnCation = focusedColumn.Caption;
                if (mfrmColumnWidth == null)
                {
                    mfrmColumnWidth = new frmColumnWidth();
                    mfrmColumnWidth.mDecsDocFileManager = mDecsDocFileManager;
                    mfrmColumnWidth.mTreeExcelRootID = mTreeExcelRootID;
                    mfrmColumnWidth.FolderColumns = tlFolder.Columns;
                }
                mfrmColumnWidth.IniColumnsData();
                mfrmColumnWidth.AbsoluteIndex = focusedColumn.AbsoluteIndex;
                sdm.ShowDialog(mfrmColumnWidth);
                mfrmColumnWidth.ShowDialog();
                sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递

                PinUICommon.CheckShowForm(this);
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

        /// <summary>
        /// Setting a password only acts when mFolderType is 3; any other folder type makes this
        /// click do nothing. Removing a password has no such check.
        /// </summary>
        private void mnuSetPassword_Click(object sender, EventArgs e)
        {
            try
            {
                if (mFolderType == 3 /*备忘录*/)
                {
                    SetPassword();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void mnuShowCellControl_Click(object sender, EventArgs e)
        {
            try
            {
                TreeListColumn focusedColumn = GetFocusedColumn(true);
                ChangeCellControl(focusedColumn);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void mnuShowFastCellControl_Click(object sender, EventArgs e)
        {
            try
            {
                ShowFastCellControl(true);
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
                // A new config form is made on each click. It is shown modeless and kept above
                // other windows, and the tree's header and row appearance objects are passed to
                // it.
                frmTreeConfig ftc = new frmTreeConfig(mTreeExcelConfig);
                ftc.TopMost = true;
                ftc.formTree = this;

                ftc.FolderAppearanceHead = tlFolder.Appearance.HeaderPanel;
                ftc.FolderAppearanceRow = tlFolder.Appearance.Row;

                ftc.Show();
                // Ini receives the current row height and runs after Show, so the form is already
                // visible when it initialises.
                ftc.Ini(tlFolder.RowHeight);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// After the user confirms, the current column order is stored as the default for this tree
        /// root through the data layer; declining changes nothing.
        /// </summary>
        private void mnuSetDefaultColumnOrder_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogForm.Confirm("确定要将当前列的顺序设置为默认列顺序吗？\r\n默认列顺序为新增树状组件时的初始设置", this))
                {
                    LTAnalysisDAL.tTreeColumnConfigSetDefaultColumnOrder(mDecsDocFileManager, mTreeExcelRootID);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void mnuExportToPDF_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ExportToXLSX();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Generates week rows under the focused node. It needs a focused node, otherwise it shows
        /// a prompt. The dialog's start and end dates go to GetWeeksData, and the labels are pasted
        /// only if the dialog was not cancelled and the user confirms.
        /// </summary>
        private void mnuTools_Weeks_Click(object sender, EventArgs e)
        {
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                TreeListNode focusedNode = GetCurrentNode();
                if (focusedNode != null)
                {
                    string oldTopic = GetColumnValue(focusedNode, "Topic");
                    frmWeeks fm = new frmWeeks();
                    sdm.ShowDialog(fm);
                    fm.ShowDialog();
                    if (!fm.mIsCancel)
                    {
                        DateTime startDate = fm.StartDate;
                        DateTime endDate = fm.EndDate;
                        if (DialogForm.Confirm($"确定要在“{oldTopic}”下，\r\n{startDate.ToString("yyyy-MM-dd")} - {endDate.ToString("yyyy-MM-dd")} 生成周数吗？", this))
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            // This inner try logs paste errors on its own, so fm.Close and
                            // sdm.Close below still run when the paste fails.
                            try
                            {
                                var dtWeeks = ConverToDataTable(GetWeeksData(startDate, endDate));
                                PasteFromClip2(focusedNode, dtWeeks, false, true);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteAppErrorLog(ex);
                            }
                        }
                    }
                    fm.Close();
                    sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递
                }
                else
                {
                    DialogForm.ShowAlarmPrompt("请先选择要放在哪一个行后重试。", this);
                }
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
        /// Splits the range into weeks ending on Sunday and makes one label per week: the week
        /// number as two digits plus "MM.DD~MM.DD". Example: the range starts on a Wednesday and
        /// ends on a Tuesday twelve days later. Week 01 runs from that Wednesday to Sunday, week 02
        /// from Monday to Sunday, and week 03 from Monday to the Tuesday.
        /// </summary>
        private static string[] GetWeeksData(DateTime startDate, DateTime endDate)
        {
            string dateString;
            DateTime maxDate;
            int n = 1;
            List<string> items = new List<string>();
            // minDate is the first day of the week still open. It starts at startDate, so a range
            // that does not begin on a Monday still gets a short first week.
            DateTime minDate = startDate;

            // 计算在 DateFrom DateTo 这个区间里所有的周 
            for (DateTime dt = startDate; dt <= endDate; dt = dt.AddDays(1))
            {
                if (dt.DayOfWeek == DayOfWeek.Sunday)
                {
                    maxDate = dt;

                    dateString = $"第{n.ToString("00")}周" +
                           $"({minDate.Month.ToString("00")}.{minDate.Day.ToString("00")}~{maxDate.Month.ToString("00")}.{maxDate.Day.ToString("00")})";
                    // The next week opens on the Monday after the Sunday just closed.
                    minDate = maxDate.AddDays(1);

                    items.Add(dateString);
                    n++;
                }
            }
            // Closes a trailing partial week when the range does not end on a Sunday. If it does
            // end on a Sunday, the loop has already added that week, and adding another here would
            // duplicate it.
            if (endDate.DayOfWeek != DayOfWeek.Sunday)
            {
                maxDate = endDate;
                dateString = $"第{n.ToString("00")}周" +
                       $"({minDate.Month.ToString("00")}.{minDate.Day.ToString("00")}~{maxDate.Month.ToString("00")}.{maxDate.Day.ToString("00")})";

                items.Add(dateString);
            }

            return items.ToArray();
        }

        /// <summary>
        /// Generates a year plan of week rows under the focused node. The year, first-week rule and
        /// month-grouping choice come from frmYearPlan.
        /// </summary>
        private void mnuYearPlan_Click(object sender, EventArgs e)
        {
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                TreeListNode focusedNode = GetCurrentNode();
                if (focusedNode != null)
                {
                    string oldTopic = GetColumnValue(focusedNode, "Topic");
                    frmYearPlan fm = new frmYearPlan();
                    sdm.ShowDialog(fm);
                    fm.ShowDialog();
                    // These defaults stay in place when the dialog is cancelled. yearType then
                    // remains 0, so the yearType > 0 check below skips generation.
                    int yearType = 0;
                    int SelectedYear = 0;
                    bool isUseMonth = true;
                    if (!fm.mIsCancel)
                    {
                        yearType = fm.mFirstWeekType;
                        SelectedYear = fm.SelectedYear;
                        isUseMonth = fm.mIsUseMonth;
                    }
                    fm.Close();
                    sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递


                    // yearType is cast to FirstWeekTypeEnum for GetYearPlanData. A value that
                    // matches no handled case makes GetFirstWeekFirstDate throw, and the outer
                    // catch logs it.
                    if (yearType > 0)
                    {
                        if (DialogForm.Confirm($"确定要在“{oldTopic}”下，\r\n生成 {SelectedYear} 的年度计划吗？", this))
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            var dtYearPlan = ConverToDataTable(GetYearPlanData(SelectedYear, isUseMonth, (FirstWeekTypeEnum)yearType));
                            PasteFromClip2(focusedNode, dtYearPlan, false, true);
                        }
                    }
                }
                else
                {
                    DialogForm.ShowAlarmPrompt("请先选择要放在哪一个行后重试。", this);
                }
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
        /// Generates a year, month and day outline under the focused node for the selected year. A
        /// cancelled dialog leaves SelectedYear at 0, which skips generation.
        /// </summary>
        private void mnuYearMonthDay_Click(object sender, EventArgs e)
        {
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                TreeListNode focusedNode = GetCurrentNode();
                if (focusedNode != null)
                {
                    string oldTopic = GetColumnValue(focusedNode, "Topic");
                    frmYearMonthDay fm = new frmYearMonthDay();
                    sdm.ShowDialog(fm);
                    fm.ShowDialog();
                    int SelectedYear = 0;
                    if (!fm.mIsCancel)
                    {
                        SelectedYear = fm.SelectedYear;
                    }
                    fm.Close();
                    sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递

                    if (SelectedYear > 0)
                    {
                        if (DialogForm.Confirm($"确定要在“{oldTopic}”下，\r\n生成 {SelectedYear} 年的年-月-日 用于做日记等吗？", this))
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            var dtYearPlan = ConverToDataTable(GetYearMonthDayData(SelectedYear));
                            PasteFromClip2(focusedNode, dtYearPlan, false, false);
                        }
                    }
                }
                else
                {
                    DialogForm.ShowAlarmPrompt("请先选择要放在哪一个行后重试。", this);
                }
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
        /// Builds the outline as a flat array. The year label comes first, then for each month a
        /// month label indented two spaces, followed by its days indented four spaces.
        /// </summary>
        private static string[] GetYearMonthDayData(int SelectedYear)
        {
            string[] result;

            {   //计算数据量
                DateTime dtFrom = new DateTime(SelectedYear, 1, 1);
                DateTime dtTo = new DateTime(SelectedYear + 1, 1, 1);
                // The size is the days in the year plus 12 month labels plus 1 year label: 365 +
                // 13 = 378 slots, or 366 + 13 = 379 in a leap year. Every slot is filled.
                result = new string[(int)(dtTo - dtFrom).TotalDays + 12 + 1];
            }

            string month;
            string day;

            int n = 0;
            bool[] noNulls = new bool[13];
            result[n++] = $"{SelectedYear}年";
            //计算在 DateFrom DateTo 这个区间里所有的月
            for (int i = 1; i <= 12; i++)
            {
                month = i.ToString("00") + "月";
                result[n++] = "  " + month;
                DateTime minDate = new DateTime(SelectedYear, i, 1);
                DateTime maxDate;
                // For December the end bound is January 1 of the next year, because month 13
                // cannot be constructed.
                if (i == 12)
                {
                    maxDate = new DateTime(SelectedYear + 1, 1, 1);
                }
                else
                {
                    maxDate = new DateTime(SelectedYear, i + 1, 1);
                }

                // The end bound is exclusive, so each month yields exactly its own days: 28 to 31
                // entries.
                for (DateTime dt = minDate; dt < maxDate; dt = dt.AddDays(1))
                {
                    day = dt.Day.ToString("00") + "日";
                    result[n++] = "    " + day;
                }
            }

            return result;

        }

        /// <summary>
        /// Builds week labels for the year, optionally grouped under month headers. Each week is
        /// seven days from Monday to Sunday, counted from the Monday that GetFirstWeekFirstDate
        /// picks for this year.
        /// </summary>
        private static string[] GetYearPlanData(int SelectedYear, bool IsUseMonth, FirstWeekTypeEnum FirstWeekType)
        {
            string[] result;
            //计算数据量
            DateTime dtFrom = new DateTime(SelectedYear, 1, 1);
            DateTime dtTo = new DateTime(SelectedYear + 1, 1, 1);
            DateTime firstDate = GetFirstWeekFirstDate(dtFrom, FirstWeekType);
            // The week count is the number of whole weeks between this year's first-week Monday
            // and next year's first-week Monday, which gives 52 or 53.
            int weeksCount = (int)((GetFirstWeekFirstDate(dtTo, FirstWeekType) - firstDate).TotalDays / 7);
            if (IsUseMonth)
            {
                // Each month gets at most one header, because noNulls (indexes 1 to 12) is marked
                // after the first one. Twelve extra slots therefore cover every header.
                result = new string[weeksCount + 12];
            }
            else
            {
                result = new string[weeksCount];
            }


            string dateString;
            string yearMonth;
            DateTime maxDate;
            DateTime minDate;
            int n = 0;
            bool[] noNulls = new bool[13];
            int yearMonthPos;
            //计算在 DateFrom DateTo 这个区间里所有的周 
            for (int i = 1; i <= weeksCount; i++)
            {
                // Week i starts (i - 1) * 7 days after firstDate. The first week can therefore
                // begin in the previous December when the rule moves back to a Monday.
                minDate = firstDate.AddDays((i - 1) * 7);
                maxDate = minDate.AddDays(6);

                dateString = $"第{i.ToString("00")}周" +
                       $"({minDate.Month.ToString("00")}.{minDate.Day.ToString("00")}~{maxDate.Month.ToString("00")}.{maxDate.Day.ToString("00")})";

                if (IsUseMonth)
                {
                    yearMonthPos = minDate.Month;
                    // A week that crosses into a new month belongs to that new month only when
                    // fewer than four of its days fall before the 1st. Example: a Monday on the
                    // 29th of a 31-day month is 3 days before the 1st, so the week goes to the
                    // next month. A Monday on the 28th is 4 days before, so the week stays in its
                    // starting month.
                    if (minDate.Month != maxDate.Month)
                    {
                        if ((new DateTime(maxDate.Year, maxDate.Month, 1) - minDate).TotalDays < 4)
                        {
                            yearMonthPos = maxDate.Month;
                        }
                    }

                    if (!noNulls[yearMonthPos])
                    {
                        // The header text is SelectedYear as four digits followed by the two-digit
                        // month. The year part comes from SelectedYear even for a week that starts
                        // in a different year.
                        yearMonth = SelectedYear.ToString("0000") + yearMonthPos.ToString("00");
                        result[n++] = yearMonth;
                        noNulls[yearMonthPos] = true;
                    }
                    // Week labels are indented two spaces under a month header only when grouping
                    // by month; otherwise they carry no indent.
                    dateString = "  " + dateString;
                }

                result[n++] = dateString;
            }

            return result;
        }


        /// <summary>
        /// Finds the Monday that starts week 1 of the year. The first seven days from yearFirstDate
        /// are scanned for a day that satisfies the rule. If that day is not a Monday, the code
        /// steps back to the Monday before it, which may fall in the previous year.
        /// </summary>
        private static DateTime GetFirstWeekFirstDate(DateTime yearFirstDate, FirstWeekTypeEnum firstWeekType)
        {
            bool find = false;
            DateTime yearFristWeekFristDate = yearFirstDate;
            DateTime temp = yearFirstDate;
            for (int i = 0; i < 7; i++)
            {
                temp = yearFirstDate.AddDays(i);
                switch (firstWeekType)
                {
                    // 全周 takes the first Monday on or after the given date, so week 1 never starts
                    // before it.
                    case FirstWeekTypeEnum.全周:
                        if (temp.DayOfWeek == DayOfWeek.Monday)
                        {
                            yearFristWeekFristDate = temp;
                            find = true;
                        }
                        break;
                    // 第一个周四 takes the first Thursday. Example: if that Thursday is the 2nd, the
                    // step back below lands on the Monday three days earlier, in the previous
                    // month.
                    case FirstWeekTypeEnum.第一个周四:
                        if (temp.DayOfWeek == DayOfWeek.Thursday)
                        {
                            yearFristWeekFristDate = temp;
                            find = true;
                        }
                        break;
                    // 第一个满四天的周 accepts the first day from Monday to Thursday. Example: if the date
                    // is a Friday, Friday to Sunday are skipped and the following Monday is
                    // chosen.
                    case FirstWeekTypeEnum.第一个满四天的周:
                        if (temp.DayOfWeek != DayOfWeek.Friday &&
                            temp.DayOfWeek != DayOfWeek.Saturday &&
                            temp.DayOfWeek != DayOfWeek.Sunday)
                        {
                            yearFristWeekFristDate = temp;
                            find = true;
                        }
                        break;
                    default:
                        break;
                }
                if (find) break;
            }

            if (find)
            {
                if (yearFristWeekFristDate.DayOfWeek != DayOfWeek.Monday)
                {
                    // At most six steps back are needed, because a Monday lies within six days
                    // before any other weekday.
                    for (int i = 1; i < 7; i++)
                    {
                        yearFristWeekFristDate = yearFristWeekFristDate.AddDays(-1);
                        if (yearFristWeekFristDate.DayOfWeek == DayOfWeek.Monday)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Only an enum value that matches none of the cases gets here, because seven
                // consecutive days always contain a Monday and a Thursday.
                throw (new Exception("没有找到第一周的第一天"));
            }

            return yearFristWeekFristDate;
        }

        /// <summary>
        /// Reloads the whole tree after the user confirms. The load is wrapped in
        /// BeginUnboundLoad/EndUnboundLoad, and mIsSearching stays true while reading. The finally
        /// block resets the flag and ends the load even when reading fails.
        /// </summary>
        private void mnuRefreshTree_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogForm.Confirm("确定要刷新文档吗？", this))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    tlFolder.BeginUnboundLoad();
                    mFilteringAddNode.Clear();

                    mIsSearching = true;

                    // Expand states must be captured before ClearNodes removes the nodes.
                    // ResumeFolderExpandStatus restores them after ReadData has rebuilt the tree.
                    GetFolderExpandStatus();
                    tlFolder.ClearNodes();

                    ReadData(true);

                    ResumeFolderExpandStatus();
                    RefreshFolder();

                    // When mNoSaveDataFileName is non-empty, the garbage node and the deleted
                    // nodes under it are hidden after the reload, and the tree's state images are
                    // removed.
                    if (mNoSaveDataFileName != "")
                    {
                        if (mGarbageNode != null)
                        {
                            mGarbageNode.Visible = false;
                            tlFolder.StateImageList = null;
                            if (mGarbageNode.HasChildren)
                            {
                                HideDeletedNodes(mGarbageNode.Nodes);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsSearching = false;
                tlFolder.EndUnboundLoad();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 在对应控件中重写此事件，以支持行筛选 
        /// </summary>
        public event Action<DevExpress.Utils.Menu.DXMenuCheckItem> OnRowFilterClick;
        /// <summary>
        /// A subscriber to OnRowFilterClick receives the row-filter menu item and takes over the
        /// whole action. Without one, only flow-chart documents get the built-in filter toggle;
        /// other document types do nothing.
        /// </summary>
        private void mnuRowFilter_Click(object sender, EventArgs e)
        {
            try
            {
                if (OnRowFilterClick != null)
                {
                    this.OnRowFilterClick(this.mnuRowFilter);
                }
                else
                {
                    if (this.mDocumentType == DocumentTypeEnum.FlowChart)
                    {
                        RowFilter_CheckedChanged_ForFlowChartControl();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// 在对应控件中重写此事件，以支持勾选数量统计 
        /// </summary>
        public event Action<DXMenuCheckItem> OnCheckListClick;
        private void mnuCheckList_Click(object sender, EventArgs e)
        {
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Paste(false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuPasteBrother_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Paste(true);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copy and cut both call CopyNodes. Setting mIsCopy beforehand is the only difference
        /// between them, so the flag must be assigned before the call.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                mIsCopy = true;
                CopyNodes();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                mIsCopy = false;
                CopyNodes();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuDownLevel_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DownLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Moves the selected rows to the top level. The whole move runs inside
        /// BeginUpdate/EndUpdate so the tree redraws once.
        /// </summary>
        private void mnuUpToRoot_Click(object sender, EventArgs e)
        {
            bool actionSuccess = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tlFolder.BeginUpdate();
                RemoveGarbage(tlFolder.Selection);
                if (this.tlFolder.Selection.Count > 0)
                {
                    var selectNodes = new List<TreeListNode>();
                    foreach (TreeListNode node in tlFolder.Selection)
                    {
                        selectNodes.Add(node);
                    }

                    // The selection is ordered by display sort before moving, so the moved rows
                    // keep their relative order.
                    if (selectNodes.Count > 1)
                    {
                        SortTreeListNodesByDisplaySort(selectNodes);
                    }

                    TreeListNode parentNode;

                    int n = 0;
                    // Each pass lifts the rows one level, from their parent to the grandparent. It
                    // ends when the first row has no parent or after 51 passes, whichever comes
                    // first.
                    do
                    {
                        parentNode = selectNodes[0].ParentNode;
                        if (parentNode == null) break;
                        MoveNodes(selectNodes, parentNode, parentNode.ParentNode);

                        if (++n > 50) break;
                    }
                    while (parentNode != null);
                    actionSuccess = true;
                }
                else
                {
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
                Cursor.Current = Cursors.Default;
            }
            // The display sort of the top-level nodes is rechecked only after a successful move,
            // and only once EndUpdate has run.
            if (actionSuccess)
            {
                var rootNodes = GetRootNode();
                CheckNodeDisplaySort(rootNodes);
            }
        }

        /// <summary>
        /// Copies the tree's top-level nodes into a new list, so the caller does not work on the
        /// tree's own collection.
        /// </summary>
        private List<TreeListNode> GetRootNode()
        {
            List<TreeListNode> result = new List<TreeListNode>();
            foreach (TreeListNode item in tlFolder.Nodes)
            {
                result.Add(item);
            }
            return result;
        }


        private void mnuUpLevel_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                UpLevel();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Repeats single-step moves down until UpDownNode returns false, meaning no further move
        /// happened. The loop stops after at most 501 calls.
        /// </summary>
        public void mnuMoveDownToBottom_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                bool result;
                bool isMoveUp = false;
                int n = 0;
                do
                {
                    result = UpDownNode(isMoveUp, true);
                    if (++n > 500) break;
                }
                while (result != false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same loop as moving to the bottom, with the direction set to up.
        /// </summary>
        public void mnuMoveUpToTop_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                bool result;
                bool isMoveUp = true;
                int n = 0;
                do
                {
                    result = UpDownNode(isMoveUp, true);
                    if (++n > 500) break;
                }
                while (result != false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                UpDownNode(false, false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                UpDownNode(true, false);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Assigns the 16-pixel menu icons. Both paste entries start disabled.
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
            mnuPaste.Enabled = false;
            mnuPasteBrother.Enabled = false;

        }

        /// <summary>
        /// Deletion moves nodes into the garbage node. The update bracket makes the tree repaint
        /// once after all nodes have moved.
        /// </summary>
        private void mnuDeleteNode_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tlFolder.BeginUpdate();
                DeleteNodeToGarbage();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                tlFolder.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuClearGarbage_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                tlFolder.BeginUpdate();
                // ClearGarbage runs only when the garbage node has children, so an empty bin needs
                // no work.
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
                Cursor.Current = Cursors.Default;
            }
        }

        private void mnuAddSubNode_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                AddNewSubNode();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Batch-adds rows from text typed into frmBatchCreateNodes. The form is created before the
        /// try, so the finally block can close it on every path, including the early return.
        /// </summary>
        private void mnuAddBatch_Click(object sender, EventArgs e)
        {
            frmBatchCreateNodes fbcn = new frmBatchCreateNodes();
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                bool enableBatch = false;
                int smecPadding = 16;
                // With these constants, max works out as 184 + 16 = 200, then (200 + 2) - 3 = 199,
                // then 199 - 5 = 194.
                int headHeight = 184 + smecPadding;
                int max = (headHeight + 2) - 3;
                int small = (600 + headHeight + 2) - 3;
                int big = (1800 + headHeight + 3) - 10;

                max = max - 5;
                small = small - 8;

                // Folder type 0 allows batch add only while mNodesCount is at most 194. Types 1, 2
                // and 3 always allow it. Any other type goes to the else branch below.
                switch (mFolderType)
                {
                    case 0://通用普通
                        if (mNodesCount <= max)
                        {
                            enableBatch = true;
                        }
                        break;
                    case 1://会议
                    case 2://括弧
                    case 3://备忘录
                        enableBatch = true;
                        break;
                    default:
                        break;
                }

                if (enableBatch)
                {
                    if (mFolderType == 0)//只有通用普通是每日任务，年度计划，备忘录，会议在加载时，不确定点击批量时是免费用户还是收费用户，为简化逻辑，限制到批量后再提示，若是收费用户则放行
                    {
                        // For folder type 0, the per-control counter allows two uses. On the third
                        // use and after, the prompt is shown and the method returns; the finally
                        // block still closes the dialog manager and the form.
                        mBatchUseCount++;
                        if (mBatchUseCount > 2)
                        {
                            DialogForm.ShowPrompt("批量新增功能，非会员用户只能试用两次。\r\n购买会员请点慧自文档左上角的购买会员按钮查看。", this);
                            return;
                        }
                    }

                    TreeListNode focusedNode = tlFolder.FocusedNode;
                    // The dialog receives the text from GetTopicWithNear3 for the focused node,
                    // plus the tree's row font, for its display.
                    string focusedTopic = GetTopicWithNear3(focusedNode);
                    fbcn.CurrentRow = focusedTopic;
                    fbcn.TreeRowFont = mTreeExcelConfig.TreeRowFont;
                    sdm.ShowDialog(fbcn);
                    fbcn.ShowDialog();
                    sdm.Close();              //模式窗体的whell事件失灵， 手工关闭消息传递

                    if (fbcn.mIsCancle == false)
                    {
                        int Level = fbcn.mRelation;
                        string txtInputText = fbcn.mInput;
                        if (txtInputText != "")
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            // The input is split on carriage returns, each piece becoming one row.
                            // A non-zero mRelation is passed as true for PasteFromClip2's third
                            // argument.
                            var dtBatch = ConverToDataTable(txtInputText.Split('\r'));
                            PasteFromClip2(focusedNode, dtBatch, Level != 0, true);
                        }
                    }
                    PinUICommon.CheckShowForm(this);
                }
                else
                {
                    // When batch add is not allowed, subscribers to OnRowsCountChangeEventHandler
                    // are notified instead, if there are any.
                    if (OnRowsCountChangeEventHandler != null)
                    {
                        OnRowsCountChangeEventHandler();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                sdm.Close();
                Cursor.Current = Cursors.Default;
                fbcn.Close();
                fbcn = null;
            }
        }
    }
}
