using Solrerex.EvneVan.Utility;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;

namespace Solrerex.MyType.TreeExcel;

/// <summary>
/// 日历（控件类型 105），由 017 的同名类写成 008 的 BaseCellControl 版本
/// </summary>
internal class MonthCalendarCellControl : BaseCellControl
{
    private string[] maryItemContent;

    int mCheckEditHeight;
    /// <summary>
    /// A single calendar serves every clicked cell and is created on the first click. Its Tag is
    /// re-pointed to the clicked node and column each time, so a pick always writes to the last
    /// cell opened.
    /// </summary>
    private System.Windows.Forms.MonthCalendar mMonthCalendarForClick;
    List<System.Windows.Forms.MonthCalendar> mComboBoxEdits = new List<System.Windows.Forms.MonthCalendar>();

    internal MonthCalendarCellControl(UCDecsDocument form, Control.ControlCollection Controls, TreeList tbFolder)
        : base(form, Controls, tbFolder)
    {
    }

    ~MonthCalendarCellControl()
    {
    }

    /// <summary>
    /// 构建数据结构
    /// </summary>
    /// <param name="VisibleNodesCount"></param>
    private void AddControls(int VisibleNodesCount)
    {
        mUCDecsDocument.SuspendLayout();
        System.Drawing.Font Font0= mUCDecsDocument.mTreeExcelConfig.TreeRowFont;
        System.Windows.Forms.MonthCalendar tMonthCalendar;
        for (int i = 0; i < VisibleNodesCount; i++)
        {
            tMonthCalendar = new System.Windows.Forms.MonthCalendar();            
            tMonthCalendar.SuspendLayout();
            tMonthCalendar.Visible = false;            
            tMonthCalendar.MaxSelectionCount = 1;
            tMonthCalendar.FirstDayOfWeek = Day.Monday;
            tMonthCalendar.Font = Font0;
            tMonthCalendar.DateSelected += new DateRangeEventHandler(monthCalendar_DateChanged);
            this.mFormControls.Add(tMonthCalendar);
            mComboBoxEdits.Add(tMonthCalendar);
        }
        // mComboBoxEdits must hold at least one calendar here or indexing [0] throws.
        mCheckEditHeight = mComboBoxEdits[0].Height;
        this.mCurrentControlsCount += VisibleNodesCount;
        // Moves the tree behind the new calendars so they draw over it.
        this.mFolder.SendToBack();
        mUCDecsDocument.ResumeLayout();
    }

    private void monthCalendar_DateChanged(object sender, DateRangeEventArgs e)
    {
        try {
            // Tag holds the CellControl for the node and column the calendar was opened on.
            // Without a Tag nothing is written and the calendar only hides.
            System.Windows.Forms.MonthCalendar monthCalendar = (System.Windows.Forms.MonthCalendar)sender;
            Object tTag = monthCalendar.Tag;
            if (tTag != null)
            {
                CellControl tCellControl = (CellControl)tTag;
                // Only the date part is kept, as year-month-day text.
                string strDateTime = monthCalendar.SelectionStart.ToString("yyyy-MM-dd");
                tCellControl.Node[tCellControl.Column] = strDateTime;
            }
            // Hides after any pick, so one selection both writes the value and closes the
            // calendar.
            monthCalendar.Visible = false;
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
    }
    protected internal override Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e)
    {                
        System.Windows.Forms.MonthCalendar monthCalendar=null;
        try {
            TreeListNode eNode = e.Node;
            if (mMonthCalendarForClick == null)
            {
                monthCalendar = new System.Windows.Forms.MonthCalendar();
                monthCalendar.SuspendLayout();
                monthCalendar.MaxSelectionCount = 1;
                monthCalendar.Visible = false;
                monthCalendar.FirstDayOfWeek = Day.Monday; //星期一
                monthCalendar.Font = mFolder.Appearance.Row.Font;
                mFormControls.Add(monthCalendar);
                monthCalendar.DateSelected += new DateRangeEventHandler(monthCalendar_DateChanged);
                mMonthCalendarForClick = monthCalendar;
                mFolder.SendToBack();
            }
            else
            {
                monthCalendar = mMonthCalendarForClick;
            }
            // A null cell value throws here. The exception is logged and the calendar is returned
            // without Visible being set.
            string strValue = e.Node[e.Column].ToString().Trim();
            SetSelectionStartDate(strValue, monthCalendar);
            Object tTag = monthCalendar.Tag;
            CellControl tCellControl = null;
            if (tTag != null)
            {
                tCellControl = (CellControl)tTag;
            }
            int iRowHeight0 = e.Bounds.Height;
            int iRowWidth0 = e.Bounds.Width;
            int iRowLeft0 = e.Bounds.Left;
            int iRowTop0 = e.Bounds.Top;
            int iWidth0 = iRowWidth0;
            int iHeight0 = iRowHeight0 - mCheckEditHeight;
            // FolderTop and FolderLeft shift cell coordinates from the tree into the form, which
            // owns the calendar.
            int iTop0 = iRowTop0 + FolderTop;
            if (iTop0 != monthCalendar.Top)
            {
                monthCalendar.Top = iTop0;
            }
            int iLeft0 = iRowLeft0 + FolderLeft;
            if(monthCalendar.Left!= iLeft0)
            {
                monthCalendar.Left = iLeft0;
            }
            if (tCellControl == null)
            {
                tCellControl = new CellControl();
                monthCalendar.Tag = tCellControl;
            }
            if (tCellControl.Node != eNode)
            {
                tCellControl.Node = eNode;
            }
            if (tCellControl.Column != e.Column)
            {
                tCellControl.Column = e.Column;
            }
            monthCalendar.Visible = true;            
        } catch (Exception ex) {
            Logger.WriteAppErrorLog(ex);
        }
        return monthCalendar;
    }

    protected internal override Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
    {
        return null;
    }
    /// <summary>
    /// An empty or unparsable value, or a year of 1900 or earlier, leaves the previous selection in
    /// place, which may come from another cell. A failed TryParse yields year 1.
    /// </summary>
    private void SetSelectionStartDate(string strValue, System.Windows.Forms.MonthCalendar checkEdit)
    {
        if (strValue != "")
        {
            DateTime tDateTime;
            DateTime.TryParse(strValue, out tDateTime);
            if (tDateTime.Year > 1900)
            {
                checkEdit.SelectionStart = tDateTime;
            }
        }
    }

    /// <summary>
    /// 重置使用情况
    /// </summary>
    protected internal override void Reset()
    {
        // -1 means no pooled calendar is in use, so HideAfterShow hides from index 0.
        mCurrentUnUsedControlIndex = -1;
    }

    /// <summary>
    /// 隐藏多余的控件
    /// </summary>
    protected internal override void HideAfterShow()
    {
        for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
        {
            if (mComboBoxEdits[i].Visible)
            {
                mComboBoxEdits[i].Visible = false;
            }
        }
    }

    /// <summary>
    /// 解除与窗体控件的关联
    /// </summary>
    protected internal override void Remove()
    {
        // Clears Tag and the handler before removing each calendar from the form.
        if (mComboBoxEdits.Count > 0)
        {
            foreach (System.Windows.Forms.MonthCalendar tMonthCalendar in mComboBoxEdits)
            {
                tMonthCalendar.Tag = null;
                // A new delegate unsubscribes correctly because delegates compare by target and
                // method.
                tMonthCalendar.DateSelected -= new DateRangeEventHandler(monthCalendar_DateChanged);
                mFormControls.Remove(tMonthCalendar);
            }
            mComboBoxEdits.Clear();
            this.mCurrentControlsCount =0;
        }
        if (mMonthCalendarForClick != null)
        {
            mMonthCalendarForClick.Tag = null;
            mMonthCalendarForClick.DateSelected -= new DateRangeEventHandler(monthCalendar_DateChanged);
            mFormControls.Remove(mMonthCalendarForClick);
            mMonthCalendarForClick = null;
        }
        mCurrentUnUsedControlIndex = -1;
    }
}
