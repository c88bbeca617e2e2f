// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress is not served here): shows its DataTable DataSource
// through its GridView in a WinForms DataGridView (text, check-box and lookup columns, fixed columns, read-only
// columns; a view without columns gets one per data field), and reports the user's moves and edits to the view and
// to the columns' editors.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView mGrid;
        private GridView mMainView;
        private object mDataSource;
        private bool mIsMoving;

        public GridControl()
        {
            mGrid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect
            };
            mGrid.CurrentCellChanged += Grid_CurrentCellChanged;
            mGrid.RowValidating += Grid_RowValidating;
            mGrid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (mGrid.IsCurrentCellDirty && !(mGrid.CurrentCell is DataGridViewTextBoxCell))
                {
                    mGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            mGrid.CellValueChanged += Grid_CellValueChanged;
            mGrid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(mGrid);
        }

        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public GridView MainView
        {
            get { return mMainView; }
            set
            {
                mMainView = value;
                if (value != null && value.GridControl != this)
                {
                    value.GridControl = this;
                }
                RebuildColumns();
            }
        }

        public object DataSource
        {
            get { return mDataSource; }
            set
            {
                mDataSource = value;
                if (mMainView != null && mMainView.Columns.Count == 0 && mMainView.OptionsBehavior.AutoPopulateColumns && value is DataTable table)
                {
                    foreach (DataColumn dataColumn in table.Columns)   // a view with no columns shows every data field
                    {
                        mMainView.Columns.Add(new GridColumn { FieldName = dataColumn.ColumnName, Caption = dataColumn.ColumnName, Visible = true, VisibleIndex = dataColumn.Ordinal });
                    }
                }
                mIsMoving = true;
                try
                {
                    // Only a DataTable is shown, and only a DataTable fills an empty view with
                    // columns; any other source empties the grid, whereas DevExpress binds any
                    // IList or IListSource.
                    mGrid.DataSource = (value as DataTable)?.DefaultView;
                }
                finally
                {
                    mIsMoving = false;
                }
                RebuildColumns();
                mMainView?.SetFocusedRow(mMainView.RowCount > 0 ? 0 : -1);
                ShowFocus();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RebuildColumns()
        {
            mIsMoving = true;
            try
            {
                mGrid.Columns.Clear();
                if (mMainView == null)
                {
                    return;
                }
                bool isEditable = mMainView.OptionsBehavior.Editable && !mMainView.OptionsBehavior.ReadOnly;
                foreach (GridColumn column in mMainView.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    DataGridViewColumn gridColumn = CreateGridColumn(column.ColumnEdit);
                    gridColumn.Name = column.FieldName;
                    gridColumn.DataPropertyName = column.FieldName;
                    gridColumn.HeaderText = column.Caption;
                    gridColumn.Width = Math.Max(2, column.Width);
                    gridColumn.ReadOnly = !isEditable || !column.OptionsColumn.AllowEdit;
                    gridColumn.Tag = column;
                    mGrid.Columns.Add(gridColumn);
                    // Only left-fixed columns stay in view; FixedStyle.Right scrolls like any
                    // other column, unlike DevExpress.
                    gridColumn.Frozen = column.Fixed == FixedStyle.Left;
                }
            }
            finally
            {
                mIsMoving = false;
            }
        }

        private static DataGridViewColumn CreateGridColumn(RepositoryItem editor)
        {
            // Only check and lookup editors get their own cell type; every other editor shows as
            // plain text, unlike DevExpress's in-place editors.
            switch (editor)
            {
                case RepositoryItemCheckEdit _:
                    return new DataGridViewCheckBoxColumn();
                case RepositoryItemLookUpEdit lookUp:
                    return new DataGridViewComboBoxColumn
                    {
                        DataSource = lookUp.DataSource,
                        DisplayMember = lookUp.DisplayMember,
                        ValueMember = lookUp.ValueMember,
                        DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton,
                        MaxDropDownItems = Math.Max(1, Math.Min(100, lookUp.DropDownRows))
                    };
                default:
                    return new DataGridViewTextBoxColumn();
            }
        }

        /// <summary>Moves the grid's current cell to the view's focused row and column.</summary>
        internal void ShowFocus()
        {
            if (mMainView == null || mIsMoving)
            {
                return;
            }
            int row = mMainView.FocusedRowHandle;
            DataGridViewColumn column = mGrid.Columns.Cast<DataGridViewColumn>()
                .FirstOrDefault(c => c.Tag == mMainView.FocusedColumn) ?? mGrid.Columns.Cast<DataGridViewColumn>().FirstOrDefault();
            if (row < 0 || row >= mGrid.Rows.Count || column == null)
            {
                return;
            }
            mIsMoving = true;
            try
            {
                mGrid.CurrentCell = mGrid.Rows[row].Cells[column.Index];
            }
            catch (InvalidOperationException)
            {
                // the grid refuses to move while it edits; the view keeps its focus
            }
            finally
            {
                mIsMoving = false;
            }
        }

        internal void ShowRowError(int rowHandle, string errorText)
        {
            if (rowHandle >= 0 && rowHandle < mGrid.Rows.Count)
            {
                mGrid.Rows[rowHandle].ErrorText = errorText ?? "";
            }
        }

        private void Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (mIsMoving || mMainView == null)
            {
                return;
            }
            mGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            (mGrid.Rows[e.RowIndex].DataBoundItem as DataRowView)?.EndEdit();
            if (!mMainView.LeaveFocusedRow())
            {
                e.Cancel = true;
            }
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (mIsMoving || mMainView == null || mGrid.CurrentCell == null)
            {
                return;
            }
            mIsMoving = true;
            try
            {
                mMainView.SetFocusedRow(mGrid.CurrentCell.RowIndex);
                mMainView.FocusedColumn = mGrid.Columns[mGrid.CurrentCell.ColumnIndex].Tag as GridColumn;
            }
            finally
            {
                mIsMoving = false;
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (mIsMoving || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var column = mGrid.Columns[e.ColumnIndex].Tag as GridColumn;
            object newValue = mGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            switch (column?.ColumnEdit)
            {
                case RepositoryItemLookUpEdit lookUp:
                    // The sender is a new BaseEdit holding only the picked value, not the grid's
                    // active in-place editor as in DevExpress.
                    lookUp.RaiseEditValueChanged(new DevExpress.XtraEditors.BaseEdit { EditValue = newValue }, EventArgs.Empty);
                    break;
                case RepositoryItemCheckEdit check:
                    check.RaiseEditValueChanged(check, new ChangingEventArgs(null, newValue));
                    break;
            }
        }
    }
}
