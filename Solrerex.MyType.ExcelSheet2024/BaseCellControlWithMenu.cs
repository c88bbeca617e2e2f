using System;
using System.Windows.Forms;
using DevExpress.Spreadsheet;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 带右键菜单的单元格控件（菜单项1、菜单项2，标题为空的菜单项不显示）
    /// </summary>
    public abstract class BaseCellControlWithMenu : BaseCellControl
    {
        internal NameManager NameManager1 = null;

        /// <summary>
        /// 选项是否来自字典表
        /// </summary>
        internal bool mIsUseDictionary = false;

        /// <summary>
        /// 字典表中选项所在的列
        /// </summary>
        internal int DictionaryColumnIndex = -1;

        internal event Action Item1_ItemClick;
        internal event Action Item2_ItemClick;

        private readonly ContextMenuStrip mPopupMenu = new ContextMenuStrip();
        private readonly ToolStripMenuItem mItem1 = new ToolStripMenuItem();
        private readonly ToolStripMenuItem mItem2 = new ToolStripMenuItem();

        internal BaseCellControlWithMenu(ControlCollection Controls, UCTreeExcel2024 UCTreeExcel1, CellRange ExcelCell)
            : base(Controls, UCTreeExcel1, ExcelCell)
        {
            // Events are raised with a null check, so a click with no subscriber does nothing.
            mItem1.Click += (sender, e) => Item1_ItemClick?.Invoke();
            mItem2.Click += (sender, e) => Item2_ItemClick?.Invoke();
            mPopupMenu.Items.Add(mItem1);
            mPopupMenu.Items.Add(mItem2);
            // Both items start hidden until they are given a caption.
            SetItem1Capton("");
            SetItem2Capton("");
        }

        internal void SetItem1Capton(string caption)
        {
            mItem1.Text = caption;
            // An empty caption hides the item, so the menu can show just one entry.
            mItem1.Visible = caption != "";
        }

        internal void SetItem2Capton(string caption)
        {
            mItem2.Text = caption;
            mItem2.Visible = caption != "";
        }

        /// <summary>
        /// 在鼠标位置显示右键菜单
        /// </summary>
        internal void ShowPopupMenu()
        {
            // With both items hidden, no menu opens.
            if (mItem1.Visible || mItem2.Visible)
            {
                // MousePosition is in screen coordinates, so it is converted to this control's
                // coordinates before Show.
                mPopupMenu.Show(this, this.PointToClient(Control.MousePosition));
            }
        }
    }
}
