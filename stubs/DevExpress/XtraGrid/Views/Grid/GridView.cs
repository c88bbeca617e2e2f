// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress is not served here): the table view of a grid
// control; holds the columns and options, tracks the focused row and column, and raises FocusedRowChanged,
// FocusedColumnChanged and ValidateRow (when a modified row is left) as the user moves through the grid.
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        private GridControl mGridControl;
        private GridColumn mFocusedColumn;
        private int mFocusedRowHandle = -1;
        private object[] mFocusedRowValues;

        public GridView()
        {
            Columns.Changed += () => mGridControl?.RebuildColumns();
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int DetailHeight { get; set; }

        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;
        public event EventHandler<FocusedColumnChangedEventArgs> FocusedColumnChanged;
        public event EventHandler<ValidateRowEventArgs> ValidateRow;

        public GridControl GridControl
        {
            get { return mGridControl; }
            set
            {
                mGridControl = value;
                if (value != null && value.MainView != this)
                {
                    value.MainView = this;
                }
            }
        }

        private DataView DataView => (mGridControl?.DataSource as DataTable)?.DefaultView;

        public int RowCount => DataView?.Count ?? 0;

        /// <summary>The data row shown at that row handle (its index in the grid), or null.</summary>
        public DataRow GetDataRow(int rowHandle)
        {
            DataView view = DataView;
            return view != null && rowHandle >= 0 && rowHandle < view.Count ? view[rowHandle].Row : null;
        }

        /// <summary>Focuses another row; a modified row being left is validated first and keeps the focus when invalid.</summary>
        public int FocusedRowHandle
        {
            get { return mFocusedRowHandle; }
            set
            {
                if (value == mFocusedRowHandle)
                {
                    return;
                }
                if (!LeaveFocusedRow())
                {
                    return;
                }
                SetFocusedRow(value);
                mGridControl?.ShowFocus();
            }
        }

        public GridColumn FocusedColumn
        {
            get { return mFocusedColumn; }
            set
            {
                if (value == mFocusedColumn)
                {
                    return;
                }
                GridColumn old = mFocusedColumn;
                mFocusedColumn = value;
                mGridControl?.ShowFocus();
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(old, value));
            }
        }

        internal void SetFocusedRow(int rowHandle)
        {
            int old = mFocusedRowHandle;
            mFocusedRowHandle = rowHandle >= 0 && rowHandle < RowCount ? rowHandle : -1;
            mFocusedRowValues = GetDataRow(mFocusedRowHandle)?.ItemArray;
            if (old != mFocusedRowHandle)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, mFocusedRowHandle));
            }
        }

        /// <summary>Raises ValidateRow for the focused row when its values changed since it got the focus; returns
        /// whether the row may be left.</summary>
        internal bool LeaveFocusedRow()
        {
            DataRow row = GetDataRow(mFocusedRowHandle);
            if (row == null || mFocusedRowValues == null || row.ItemArray.SequenceEqual(mFocusedRowValues))
            {
                return true;
            }
            var e = new ValidateRowEventArgs(mFocusedRowHandle, row);
            ValidateRow?.Invoke(this, e);
            if (!e.Valid)
            {
                mGridControl?.ShowRowError(mFocusedRowHandle, e.ErrorText);
                return false;
            }
            mGridControl?.ShowRowError(mFocusedRowHandle, "");
            mFocusedRowValues = row.ItemArray;
            return true;
        }
    }
}
