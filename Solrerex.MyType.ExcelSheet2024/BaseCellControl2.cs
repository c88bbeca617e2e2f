/*
 * Manages pools of WinForms controls that are laid over the cells of a DevExpress TreeList.
 * Subclasses draw a cell by taking the next control from the pool and placing it using the tree's
 * stored top/left offset. If the cursor runs past the end of the pool, they grow it by a step
 * chosen in GetAddCount. A draw pass calls Reset to rewind the cursor, then CustomDrawNodeCell
 * once per shown cell, then HideAfterShow to hide the unused tail. Remove tears the pool down.
 * Optional column constraints decide through IsVisible whether a node should get a control.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

namespace Solrerex.MyType.ExcelSheet2024
{
    abstract class BaseCellControl2
    {
        /// <summary>
        /// Raised by StringCellValueChanged with its three arguments passed through unchanged.
        /// </summary>
        internal event Action<string, TreeListNode, string> StringCellValueChangedEvent;

        protected internal Control.ControlCollection mFormControls;
        protected internal XtraUserControl mForm;
        protected internal TreeList mFolder;
        /// <summary>
        /// Index of the last control handed out in the current pass. A value of -1 means none has
        /// been handed out yet, so the first draw moves it to 0.
        /// </summary>
        protected internal int mCurrentUnUsedControlIndex = -1;
        /// <summary>
        /// Count of controls created so far. Subclasses grow the pool when the cursor reaches this
        /// value.
        /// </summary>
        protected internal int mCurrentControlsCount = 0;

        /// <summary>
        /// Cell bounds are relative to the tree, so adding these offsets turns them into
        /// coordinates in the shared parent. SetFolderLocaion must run again if the tree moves.
        /// </summary>
        protected internal int FolderTop;
        protected internal int FolderLeft;

        /// <summary>
        /// Static, so ChangeVisibleNodesCount changes the growth step for every pool at once.
        /// </summary>
        protected internal static int mVisibleNodesCount =30;

        internal BaseCellControl2(XtraUserControl form, Control.ControlCollection Controls, TreeList tbFolder) 
        {
            mForm = form;
            mFormControls = Controls;
            mFolder = tbFolder;
            SetFolderLocaion();
        }
        ~BaseCellControl2() 
        {

        }

        internal void SetFolderLocaion()
        {
            FolderTop =mFolder.Top;
            FolderLeft = mFolder.Left;
        }

        internal static void ChangeVisibleNodesCount(int VisibleNodesCount)
        {
            mVisibleNodesCount = VisibleNodesCount;

        }

        /// <summary>
        /// The null check makes raising the event a no-op when nothing is subscribed.
        /// </summary>
        protected internal void StringCellValueChanged(string arg1, TreeListNode arg2, string arg3)
        {
            if (StringCellValueChangedEvent != null)
            {
                StringCellValueChangedEvent(arg1, arg2, arg3);
            }
        }

        #region 判断显示Cell的Node 与Control控件的Node类型有关


        /// <summary>
        /// Chooses the growth policy in GetAddCount: 0 and 1 have their own steps, and any other
        /// value grows by 1.
        /// </summary>
        protected internal int mNodeType;

        /// <summary>
        /// 约束值，限制那些内容的NodeType为mNodeType的不显示
        /// </summary>
        bool isConstraint1=false, isConstraint2 = false;
        string mColumn1Name, mColumn2Name;
        string mColumn1Value, mColumn2Value;
        /// <summary>
        /// An empty name turns that constraint off but keeps the old stored values. Otherwise the
        /// name gets a "Col" prefix to form the column key. A null name is not equal to "", so it
        /// enables the constraint with the key "Col".
        /// </summary>
        internal void SetConstraint(string column1Name, string column1Value,string column2Name, string column2Value)
        {
            if (column1Name != "")
            {
                mColumn1Name = "Col" + column1Name;
                isConstraint1 = true;
                mColumn1Value = column1Value;
            }
            else isConstraint1 = false;

            if (column2Name != "")
            {
                mColumn2Name = "Col" + column2Name;
                isConstraint2 = true;
                mColumn2Value = column2Value;
            }
            else isConstraint2 = false;
        }

        /// <summary>
        /// Both enabled constraints must match; the first mismatch returns false. The cell value is
        /// compared through ToString, so it must be non-null.
        /// </summary>
        internal bool IsVisible(TreeListNode CurrentNode)
        {
            bool visible = true;
            if (isConstraint1 && CurrentNode[mColumn1Name].ToString()!=mColumn1Value) { visible = false; return visible; }
            if (visible && isConstraint2 && CurrentNode[mColumn2Name].ToString() != mColumn2Value) { visible = false; return visible; }
            return visible;
        }

        protected internal abstract void ChangeItemContent(int NodeType, string ItemContent);

        /// <summary>
        /// Example with mVisibleNodesCount 30 and type 0: when the pool holds 0 controls, the step
        /// is 30; once it holds 30 or more, the step is 2. Type 1 always grows by 4.
        /// </summary>
        protected internal int GetAddCount()
        {
            int addCount=1;
            switch(mNodeType)
            {
                case 0:
                    if (mCurrentControlsCount >= mVisibleNodesCount) addCount = 2;
                    else addCount = mVisibleNodesCount;
                    break;
                case 1:
                    addCount = 4 ;
                    break;
            }
            return addCount;
        }



        #endregion

        /// <summary>
        /// Implementations return the control they placed over the cell given in the event
        /// arguments.
        /// </summary>
        protected internal abstract System.Windows.Forms.Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e);

        protected internal abstract void Reset();

        protected internal abstract void HideAfterShow();

        protected internal abstract void Remove();

        protected internal abstract Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e);
    }

    /// <summary>
    /// Kept in a pooled control's Tag to record which node and column it shows right now, so a
    /// click can write back to that cell.
    /// </summary>
    class CellControl
    {
        public TreeListNode Node;
        public TreeListColumn Column;
    }
}
