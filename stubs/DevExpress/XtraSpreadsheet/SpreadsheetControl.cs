// Stand-in for DevExpress.XtraSpreadsheet.SpreadsheetControl (DevExpress is not served here): a WinForms control
// that shows the active worksheet of its workbook (headers, cells with fills, fonts and values, hidden rows and
// columns, zoom, sheet tabs), lets the user select and edit cells (double-click, F2, Enter or typing on the selected
// cell opens its editor), insert/remove rows and columns and switch sheets,
// raises the events the project handles, gives cell bounds for overlay controls, and loads/saves real .xlsx.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using ColumnWidthChangedEventArgs = DevExpress.Spreadsheet.ColumnWidthChangedEventArgs;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetControl : Control
    {
        private const int RowHeaderWidth = 40;
        private const int ColumnHeaderHeight = 20;
        private const int TabHeight = 24;

        private Workbook mDocument;
        private int mZoom = 100;
        private readonly TextBox mEditor;
        private Cell mEditedCell;

        public SpreadsheetControl()
        {
            // The control adds no scroll bars, and only the mouse wheel scrolls it, by rows; the
            // DevExpress control has horizontal and vertical scroll bars.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                     | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            mEditor = new TextBox { Visible = false, BorderStyle = BorderStyle.FixedSingle };
            mEditor.KeyDown += Editor_KeyDown;
            mEditor.Leave += (s, e) => CloseCellEditor(CellEditorEnterValueMode.Default);
            Controls.Add(mEditor);
            ContextMenuStrip = CreateContextMenu();
            AttachDocument(new Workbook());
        }

        #region document

        public Workbook Document => mDocument;

        public Worksheet ActiveWorksheet
        {
            get { return mDocument.Worksheets.ActiveWorksheet; }
            set { mDocument.Worksheets.ActiveWorksheet = value; }
        }

        public SpreadsheetControlOptions Options { get; } = new SpreadsheetControlOptions();

        /// <summary>True after a content change since the last load or save.</summary>
        public bool Modified { get; set; }

        public event EventHandler DocumentLoaded;
        public event EventHandler ContentChanged;

        private void AttachDocument(Workbook document)
        {
            mDocument = document;
            mDocument.Changed += Document_Changed;
            mDocument.RowHeightChanged += (s, r) => RowHeightChanged?.Invoke(this, new RowHeightChangedEventArgs(s.Name, r));
            mDocument.ColumnWidthChanged += (s, c) =>
                ColumnWidthChanged?.Invoke(this, new ColumnWidthChangedEventArgs(s.Name, c));
            mDocument.SelectionChanged += s => OnSelectionChanged();
        }

        private void Document_Changed(Worksheet sheet, bool isContent)
        {
            if (isContent)
            {
                Modified = true;
                ContentChanged?.Invoke(this, EventArgs.Empty);
            }
            Invalidate();
        }

        public void CreateNewDocument()
        {
            CloseCellEditor(CellEditorEnterValueMode.Cancel);
            mDocument.CreateNewDocument();
            Modified = false;
            Invalidate();
        }

        public void LoadDocument(Stream stream, DevExpress.Spreadsheet.DocumentFormat format)
        {
            CloseCellEditor(CellEditorEnterValueMode.Cancel);
            mDocument.LoadDocument(stream, format);
            Modified = false;
            Invalidate();
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The file is always read as .xlsx, whatever its extension; DevExpress picks the format
        /// from the extension, so .xls or .csv files load there but not here.
        /// </summary>
        public void LoadDocument(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                LoadDocument(stream, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
            }
        }

        public void SaveDocument(Stream stream, DevExpress.Spreadsheet.DocumentFormat format)
        {
            CloseCellEditor(CellEditorEnterValueMode.Default);
            mDocument.SaveDocument(stream, format);
            Modified = false;
        }

        /// <summary>
        /// The file is always written as .xlsx, even under another extension; DevExpress picks the
        /// format to save in from the file extension.
        /// </summary>
        public void SaveDocument(string fileName)
        {
            using (var stream = File.Create(fileName))
            {
                SaveDocument(stream, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
            }
        }

        #endregion

        #region view

        public event EventHandler ZoomChanged;
        public event EventHandler<RowHeightChangedEventArgs> RowHeightChanged;
        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;
        public event EventHandler<CustomDrawCellEventArgs> CustomDrawCell;

        public int ActiveViewZoom
        {
            get { return mZoom; }
            set
            {
                int zoom = Math.Max(10, Math.Min(400, value));
                if (zoom != mZoom)
                {
                    mZoom = zoom;
                    Invalidate();
                    ZoomChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private float Scale => mZoom / 100f;

        private int SheetBottom => ClientSize.Height - (Options.TabSelector.Visibility == SpreadsheetElementVisibility.Hidden ? 0 : TabHeight);

        private int ScaledWidth(Worksheet sheet, int column) =>
            sheet.mHiddenColumns.Contains(column) ? 0 : (int)(sheet.GetColumnWidth(column) * Scale);

        private int ScaledHeight(Worksheet sheet, int row) =>
            sheet.mHiddenRows.Contains(row) ? 0 : (int)(sheet.GetRowHeight(row) * Scale);

        /// <summary>The cells shown now (at least one).</summary>
        public CellRange VisibleRange
        {
            get
            {
                Worksheet sheet = ActiveWorksheet;
                if (sheet == null)
                {
                    return null;
                }
                int bottom = sheet.mTopRow;
                for (int y = ColumnHeaderHeight, r = sheet.mTopRow; r < Worksheet.MaxRowCount && y < SheetBottom; r++)
                {
                    bottom = r;
                    y += ScaledHeight(sheet, r);
                }
                int right = sheet.mLeftColumn;
                for (int x = RowHeaderWidth, c = sheet.mLeftColumn; c < Worksheet.MaxColumnCount && x < ClientSize.Width; c++)
                {
                    right = c;
                    x += ScaledWidth(sheet, c);
                }
                return new CellRange(sheet, sheet.mTopRow, sheet.mLeftColumn, bottom, right);
            }
        }

        /// <summary>Bounds of a cell in control pixels at the current zoom; empty when it is scrolled out of view above
        /// or to the left; hidden rows/columns give a zero height/width.</summary>
        public Rectangle GetCellBounds(int rowIndex, int columnIndex)
        {
            Worksheet sheet = ActiveWorksheet;
            if (sheet == null || rowIndex < sheet.mTopRow || columnIndex < sheet.mLeftColumn)
            {
                return Rectangle.Empty;
            }
            int x = RowHeaderWidth;
            for (int c = sheet.mLeftColumn; c < columnIndex; c++)
            {
                x += ScaledWidth(sheet, c);
            }
            int y = ColumnHeaderHeight;
            for (int r = sheet.mTopRow; r < rowIndex; r++)
            {
                y += ScaledHeight(sheet, r);
            }
            return new Rectangle(x, y, ScaledWidth(sheet, columnIndex), ScaledHeight(sheet, rowIndex));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Worksheet sheet = ActiveWorksheet;
            if (sheet == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            CellRange visible = VisibleRange;
            using (var gridPen = new Pen(Color.Gainsboro))
            using (var headerBrush = new SolidBrush(Color.FromArgb(240, 240, 240)))
            using (var headerFont = new Font(Font.FontFamily, 8f * Scale))
            {
                var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                for (int r = visible.TopRowIndex; r <= visible.BottomRowIndex; r++)
                {
                    for (int c = visible.LeftColumnIndex; c <= visible.RightColumnIndex; c++)
                    {
                        Rectangle bounds = GetCellBounds(r, c);
                        if (bounds.Width == 0 || bounds.Height == 0)
                        {
                            continue;
                        }
                        PaintCell(g, sheet, r, c, bounds, gridPen);
                        CustomDrawCell?.Invoke(this, new CustomDrawCellEventArgs(new Cell(sheet, r, c),
                            new Rectangle((int)(bounds.X / Scale), (int)(bounds.Y / Scale), (int)(bounds.Width / Scale),
                                (int)(bounds.Height / Scale))));
                    }
                }
                // headers
                g.FillRectangle(headerBrush, 0, 0, ClientSize.Width, ColumnHeaderHeight);
                g.FillRectangle(headerBrush, 0, 0, RowHeaderWidth, SheetBottom);
                for (int c = visible.LeftColumnIndex; c <= visible.RightColumnIndex; c++)
                {
                    Rectangle b = GetCellBounds(visible.TopRowIndex, c);
                    var header = new Rectangle(b.X, 0, b.Width, ColumnHeaderHeight);
                    g.DrawRectangle(gridPen, header);
                    g.DrawString(Worksheet.ColumnName(c), headerFont, Brushes.Black, header, center);
                }
                for (int r = visible.TopRowIndex; r <= visible.BottomRowIndex; r++)
                {
                    Rectangle b = GetCellBounds(r, visible.LeftColumnIndex);
                    var header = new Rectangle(0, b.Y, RowHeaderWidth, b.Height);
                    g.DrawRectangle(gridPen, header);
                    g.DrawString((r + 1).ToString(CultureInfo.InvariantCulture), headerFont, Brushes.Black, header, center);
                }
                PaintSelection(g, sheet);
                PaintTabs(g, center);
            }
        }

        private void PaintCell(Graphics g, Worksheet sheet, int row, int column, Rectangle bounds, Pen gridPen)
        {
            CellData data = sheet.GetData(row, column);
            if (data != null && !data.Fill.IsEmpty)
            {
                using (var fill = new SolidBrush(data.Fill))
                {
                    g.FillRectangle(fill, bounds);
                }
            }
            g.DrawRectangle(gridPen, bounds);
            if (data == null || data.Value.IsEmpty)
            {
                return;
            }
            float size = (float)Math.Max(1, data.FontSize * Scale);
            using (var font = new Font(data.FontName ?? Font.FontFamily.Name, size, GraphicsUnit.Point))
            using (var brush = new SolidBrush(data.FontColor.IsEmpty ? Color.Black : data.FontColor))
            {
                var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.None };
                bool isNumber = data.Value.IsNumeric;
                switch (data.Horizontal)
                {
                    case SpreadsheetHorizontalAlignment.Center:
                        format.Alignment = StringAlignment.Center;
                        break;
                    case SpreadsheetHorizontalAlignment.Right:
                        format.Alignment = StringAlignment.Far;
                        break;
                    case SpreadsheetHorizontalAlignment.General:
                        format.Alignment = isNumber ? StringAlignment.Far : StringAlignment.Near;
                        break;
                }
                format.FormatFlags = StringFormatFlags.NoWrap;
                // The value is drawn with ToString and never wraps, so a cell's number format and
                // wrap setting are ignored; DevExpress shows the value formatted as the cell
                // specifies and wraps text when the cell is set to wrap.
                g.DrawString(data.Value.ToString(), font, brush, bounds, format);
            }
        }

        private void PaintSelection(Graphics g, Worksheet sheet)
        {
            CellRange selection = sheet.SelectedCell;
            Rectangle first = GetCellBounds(selection.TopRowIndex, selection.LeftColumnIndex);
            Rectangle last = GetCellBounds(selection.BottomRowIndex, selection.RightColumnIndex);
            if (first.IsEmpty || last.IsEmpty)
            {
                return;
            }
            using (var pen = new Pen(Color.FromArgb(33, 115, 70), 2))
            {
                g.DrawRectangle(pen, Rectangle.FromLTRB(first.Left, first.Top, last.Right, last.Bottom));
            }
        }

        private void PaintTabs(Graphics g, StringFormat center)
        {
            if (Options.TabSelector.Visibility == SpreadsheetElementVisibility.Hidden)
            {
                return;
            }
            g.FillRectangle(SystemBrushes.Control, 0, SheetBottom, ClientSize.Width, TabHeight);
            for (int i = 0; i < mDocument.Worksheets.Count; i++)
            {
                Worksheet sheet = mDocument.Worksheets[i];
                Rectangle tab = GetTabBounds(i);
                g.FillRectangle(sheet == ActiveWorksheet ? Brushes.White : SystemBrushes.ControlLight, tab);
                g.DrawRectangle(Pens.Gray, tab);
                g.DrawString(sheet.Name, Font, Brushes.Black, tab, center);
            }
        }

        private Rectangle GetTabBounds(int index) => new Rectangle(RowHeaderWidth + index * 100, SheetBottom, 100, TabHeight - 2);

        #endregion

        #region selection and editing

        public event EventHandler SelectionChanged;
        public event EventHandler<SpreadsheetCellEventArgs> CellValueChanged;
        public event EventHandler<CellEditorOpenedEventArgs> CellEditorOpened;
        public event EventHandler<SpreadsheetCellValidatingEventArgs> CellEndEdit;

        public CellRange Selection
        {
            get { return ActiveWorksheet.SelectedCell; }
            set { ActiveWorksheet.SelectedCell = value; }
        }

        public Cell ActiveCell => Selection[0];

        public bool IsCellEditorActive => mEditedCell != null;

        private void OnSelectionChanged()
        {
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Hit test: the cell under a point of the control, or null.</summary>
        private Cell GetCellAt(Point point)
        {
            CellRange visible = VisibleRange;
            if (point.X < RowHeaderWidth || point.Y < ColumnHeaderHeight || point.Y >= SheetBottom)
            {
                return null;
            }
            for (int r = visible.TopRowIndex; r <= visible.BottomRowIndex; r++)
            {
                for (int c = visible.LeftColumnIndex; c <= visible.RightColumnIndex; c++)
                {
                    if (GetCellBounds(r, c).Contains(point))
                    {
                        return new Cell(ActiveWorksheet, r, c);
                    }
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Y >= SheetBottom)
            {
                for (int i = 0; i < mDocument.Worksheets.Count; i++)
                {
                    if (GetTabBounds(i).Contains(e.Location))
                    {
                        CloseCellEditor(CellEditorEnterValueMode.Default);
                        ActiveWorksheet = mDocument.Worksheets[i];
                    }
                }
                return;
            }
            Cell cell = GetCellAt(e.Location);
            if (cell != null)
            {
                CloseCellEditor(CellEditorEnterValueMode.Default);
                // A click selects one cell only; dragging or Shift-clicking to select a range,
                // which DevExpress supports, is not handled.
                Selection = cell;
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (GetCellAt(e.Location) != null)
            {
                OpenCellEditor();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                ActiveViewZoom += e.Delta > 0 ? 10 : -10;
                return;
            }
            CloseCellEditor(CellEditorEnterValueMode.Default);
            ActiveWorksheet.ScrollToRow(ActiveWorksheet.mTopRow + (e.Delta > 0 ? -3 : 3));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            Cell cell = ActiveCell;
            switch (e.KeyCode)
            {
                case Keys.F2:
                // Enter opens the editor here, and Enter in the editor (Editor_KeyDown) commits
                // but leaves the selection in place; in DevExpress, Enter commits and moves the
                // active cell down.
                case Keys.Enter:
                    OpenCellEditor();
                    break;
                // Only the arrow keys move the selection here; Tab, Page Up/Down, Home and
                // Ctrl+arrow are not handled, and Delete does not clear the cell as it does in
                // DevExpress.
                case Keys.Up:
                    Selection = new Cell(ActiveWorksheet, Math.Max(0, cell.RowIndex - 1), cell.ColumnIndex);
                    break;
                case Keys.Down:
                    Selection = new Cell(ActiveWorksheet, cell.RowIndex + 1, cell.ColumnIndex);
                    break;
                case Keys.Left:
                    Selection = new Cell(ActiveWorksheet, cell.RowIndex, Math.Max(0, cell.ColumnIndex - 1));
                    break;
                case Keys.Right:
                    Selection = new Cell(ActiveWorksheet, cell.RowIndex, cell.ColumnIndex + 1);
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || mEditedCell != null || char.IsControl(e.KeyChar) || (ModifierKeys & (Keys.Control | Keys.Alt)) != Keys.None)
            {
                return;
            }
            OpenCellEditor();
            if (mEditedCell != null)
            {
                mEditor.Text = e.KeyChar.ToString();
                mEditor.SelectionStart = 1;
                e.Handled = true;
            }
        }

        /// <summary>Opens the in-place editor on the active cell (refused on a protected sheet).</summary>
        private void OpenCellEditor()
        {
            // On a protected sheet every cell is refused here; DevExpress still lets the user edit
            // cells that are not locked.
            if (ActiveWorksheet.IsProtected || mEditedCell != null)
            {
                return;
            }
            Cell cell = ActiveCell;
            Rectangle bounds = GetCellBounds(cell.RowIndex, cell.ColumnIndex);
            if (bounds.IsEmpty)
            {
                return;
            }
            mEditedCell = cell;
            mEditor.Bounds = bounds;
            mEditor.Text = cell.Value.ToString();
            mEditor.Visible = true;
            mEditor.Focus();
            CellEditorOpened?.Invoke(this, new CellEditorOpenedEventArgs(cell));
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CloseCellEditor(CellEditorEnterValueMode.Default);
                e.Handled = true;
                Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CloseCellEditor(CellEditorEnterValueMode.Cancel);
                e.Handled = true;
                Focus();
            }
        }

        /// <summary>Closes the cell editor; Default writes the edited text into the cell (numbers as numbers).</summary>
        public void CloseCellEditor(CellEditorEnterValueMode mode)
        {
            Cell cell = mEditedCell;
            if (cell == null)
            {
                return;
            }
            mEditedCell = null;
            mEditor.Visible = false;
            if (mode != CellEditorEnterValueMode.Default)
            {
                return;
            }
            var validating = new SpreadsheetCellValidatingEventArgs(cell, mEditor.Text);
            CellEndEdit?.Invoke(this, validating);
            if (validating.Cancel)
            {
                return;
            }
            CellValue oldValue = cell.Value;
            string text = validating.EditorText ?? "";
            // Only text that parses as a number becomes a number; text starting with "=" is stored
            // as plain text rather than a formula, and dates stay text, while DevExpress evaluates
            // formulas and recognizes dates.
            cell.Value = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
                ? (CellValue)number
                : text;
            CellValueChanged?.Invoke(this, new SpreadsheetCellEventArgs(cell, oldValue));
        }

        private ContextMenuStrip CreateContextMenu()
        {
            // The menu holds just these four row and column commands; the built-in DevExpress
            // context menu also offers clipboard, formatting and other commands.
            var menu = new ContextMenuStrip();
            menu.Items.Add("Insert row", null, (s, e) => EditStructure(sheet => sheet.Rows.Insert(ActiveCell.RowIndex)));
            menu.Items.Add("Delete row", null, (s, e) => EditStructure(sheet => sheet.Rows.Remove(ActiveCell.RowIndex)));
            menu.Items.Add("Insert column", null,
                (s, e) => EditStructure(sheet => sheet.Columns.Insert(ActiveCell.ColumnIndex)));
            menu.Items.Add("Delete column", null,
                (s, e) => EditStructure(sheet => sheet.Columns.Remove(ActiveCell.ColumnIndex)));
            return menu;
        }

        private void EditStructure(Action<Worksheet> change)
        {
            CloseCellEditor(CellEditorEnterValueMode.Default);
            if (!ActiveWorksheet.IsProtected)
            {
                change(ActiveWorksheet);
            }
        }

        #endregion
    }
}
