/*
 * Keeps a pool of editor controls that sit over tree-list cells, reusing them across paint passes
 * instead of creating one per cell. Each pass is expected to call Reset, then CustomDrawNodeCell
 * once per cell, which claims the next slot by advancing mCurrentUnUsedControlIndex, and then
 * HideAfterShow to hide slots not claimed. Subclasses grow the pool when it runs out, using the
 * batch size from GetAddCount. SetConstraint and IsVisible let a caller restrict which nodes
 * qualify by matching up to two column values.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    internal abstract class BaseCellControl
    {
        /// <summary>
        /// This field is static, so ChangeVisibleNodesCount changes it for every pool. GetAddCount
        /// uses it as the size of the first batch.
        /// </summary>
        protected internal static int mVisibleNodesCount = 30;
        /// <summary>
        /// A value of -1 means no slot is claimed yet in this pass. Subclasses increment it before
        /// indexing, so the first cell gets slot 0.
        /// </summary>
        protected internal int mCurrentUnUsedControlIndex = -1; //mCurrentUnUsedControlIndex 属性 当前已用的控件序号，用于树节点不断变化时，循环使用对象
        /// <summary>
        /// Pooled controls are added to and removed from this collection. They are positioned in
        /// its coordinates.
        /// </summary>
        protected internal Control.ControlCollection mFormControls;
        protected internal UCDecsDocument mUCDecsDocument;
        protected internal TreeList mFolder;
        /// <summary>
        /// Matches the length of the subclass's control list. AddControls raises it and Remove sets
        /// it back to zero.
        /// </summary>
        protected internal int mCurrentControlsCount = 0; //当前控件总数
        /// <summary>
        /// Cached offset of the tree list inside its container, added to cell bounds. Call
        /// SetFolderLocaion again if the tree list moves, or the overlays will be misplaced.
        /// </summary>
        protected internal int FolderTop = 0;
        protected internal int FolderLeft = 0;
        /// <summary>
        /// Selects the batch size in GetAddCount. It is set by the combo subclass's
        /// ChangeItemContent.
        /// </summary>
        protected internal int mNodeType;
        bool isConstraint1 = false; //是否对列做出约束
        bool isConstraint2 = false;
        string mColumn1Name;
        string mColumn2Name;
        string mColumn1Value;
        string mColumn2Value;

        internal BaseCellControl(UCDecsDocument UCDecsDocument1, Control.ControlCollection Controls, TreeList tbFolder)
        {
            mUCDecsDocument = UCDecsDocument1;
            mFormControls = Controls;
            mFolder = tbFolder;
            // This call must follow the assignment of mFolder, because it reads mFolder.Top and
            // mFolder.Left.
            SetFolderLocaion();
        }

        ~BaseCellControl()
        {
        }

        internal void SetFolderLocaion()
        {
            FolderTop = mFolder.Top;
            FolderLeft = mFolder.Left;
        }

        internal static void ChangeVisibleNodesCount(int VisibleNodesCount)
        {
            mVisibleNodesCount = VisibleNodesCount;
        }

        internal event Action<string, TreeListNode, string> StringCellValueChangedEvent; //定义一个事件

        protected internal void StringCellValueChanged(string arg1, TreeListNode arg2, string arg3)
        {
            // Raising the event with no subscribers would throw, so the call is skipped when no
            // handler is attached.
            if (StringCellValueChangedEvent != null)
            {
                StringCellValueChangedEvent(arg1, arg2, arg3);
            }
        }

        protected internal abstract void ChangeItemContent(int NodeType, string ItemContent);

        protected internal abstract Control CustomDrawNodeCell(CustomDrawNodeCellEventArgs e);

        protected internal abstract void Reset();

        protected internal abstract void HideAfterShow();

        protected internal abstract void Remove();

        protected internal abstract Control CustomDrawNodeCellForClick(CustomDrawNodeCellEventArgs e);

        /// <summary>
        /// An empty column name turns that constraint off. Otherwise "Col" is prefixed to build the
        /// node column key, so ("Type", "A") requires node["ColType"] to read "A".
        /// </summary>
        internal void SetConstraint(string column1Name, string column1Value, string column2Name, string column2Value)
        {
            if (column1Name != "")
            {
                mColumn1Name = "Col" + column1Name;
                isConstraint1 = true;
                mColumn1Value = column1Value;
            }
            else
            {
                isConstraint1 = false;
            }

            if (column2Name != "")
            {
                mColumn2Name = "Col" + column2Name;
                isConstraint2 = true;
                mColumn2Value = column2Value;
            }
            else
            {
                isConstraint2 = false;
            }
        }

        /// <summary>
        /// A node qualifies only if every enabled constraint matches by string comparison. The
        /// second check is skipped once the first fails.
        /// </summary>
        internal bool IsVisible(TreeListNode CurrentNode)
        {
            bool result = true;
            if (isConstraint1)
            {
                if (CurrentNode[mColumn1Name].ToString() != mColumn1Value)
                {
                    result = false;
                }
            }

            if (result && isConstraint2)
            {
                if (CurrentNode[mColumn2Name].ToString() != mColumn2Value)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// For node type 0, the first growth adds the full mVisibleNodesCount and later growths add
        /// 2 each. With the default of 30, the first call adds 30, and the 31st cell adds 2. Type 1
        /// always adds 4, and any other type adds 1.
        /// </summary>
        protected internal int GetAddCount()
        {
            int result = 1;
            switch (mNodeType)
            {
                case 0:
                    if (mCurrentControlsCount >= mVisibleNodesCount)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = mVisibleNodesCount;
                    }
                    break;
                case 1:
                    result = 4;
                    break;
            }

            return result;
        }
    }
}
