// Stand-in for DevExpress.Spreadsheet.Worksheet (DevExpress is not served here): one sheet holding its cells, row
// heights, column widths, hidden rows and columns, defined names, protection, selection and scroll position.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Spreadsheet
{
    public class Worksheet
    {
        internal const int MaxRowCount = 1048576;
        internal const int MaxColumnCount = 16384;
        internal const int DefaultRowHeight = 20;
        internal const int DefaultColumnWidth = 64;

        internal readonly Workbook mWorkbook;
        private string mName;

        internal readonly Dictionary<long, CellData> mCells = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, int> mRowHeights = new Dictionary<int, int>();
        internal readonly Dictionary<int, int> mColumnWidths = new Dictionary<int, int>();
        internal readonly HashSet<int> mHiddenRows = new HashSet<int>();
        internal readonly HashSet<int> mHiddenColumns = new HashSet<int>();
        internal int mTopRow;
        internal int mLeftColumn;
        private CellRange mSelection;

        internal Worksheet(Workbook workbook, string name, int id)
        {
            mWorkbook = workbook;
            mName = name;
            Id = id;
            Cells = new CellCollection(this);
            Rows = new RowCollection(this);
            Columns = new ColumnCollection(this);
            DefinedNames = new DefinedNameCollection(this);
            Range = new IRangeProvider(() => this, workbook);
        }

        public string Name
        {
            get { return mName; }
            set
            {
                if (mName == value)
                {
                    return;
                }
                if (mWorkbook != null && mWorkbook.Worksheets.Contains(value))
                {
                    throw new ArgumentException("A worksheet named '" + value + "' already exists.");
                }
                string oldName = mName;
                mName = value;
                mWorkbook?.RaiseSheetRenamed(oldName, value);
            }
        }

        public int Id { get; internal set; }
        public object Tag { get; set; }
        public CellCollection Cells { get; }
        public RowCollection Rows { get; }
        public ColumnCollection Columns { get; }
        public DefinedNameCollection DefinedNames { get; }
        public IRangeProvider Range { get; }
        public bool IsProtected { get; private set; }
        internal string ProtectionPassword { get; private set; } = "";

        /// <summary>
        /// DevExpress's Protect also takes the permissions the protected sheet still grants. This
        /// stub takes only the password and records no permissions.
        /// </summary>
        public void Protect(string password)
        {
            IsProtected = true;
            ProtectionPassword = password ?? "";
            NotifyChanged(true);
        }

        /// <summary>Removes the protection when the password matches; returns whether the sheet is unprotected.</summary>
        public bool Unprotect(string password)
        {
            if (IsProtected && (password ?? "") == ProtectionPassword)
            {
                IsProtected = false;
                ProtectionPassword = "";
                NotifyChanged(true);
            }
            return !IsProtected;
        }

        public CellRange SelectedCell
        {
            get { return mSelection ?? new Cell(this, 0, 0); }
            set
            {
                mSelection = value;
                mWorkbook?.RaiseSelectionChanged(this);
            }
        }

        /// <summary>The smallest range holding every non-blank cell (A1 when the sheet is empty).</summary>
        public CellRange GetUsedRange()
        {
            if (mCells.Count == 0)
            {
                return new CellRange(this, 0, 0, 0, 0);
            }
            var rows = mCells.Keys.Select(k => (int)(k >> 16)).ToList();
            var columns = mCells.Keys.Select(k => (int)(k & 0xFFFF)).ToList();
            return new CellRange(this, rows.Min(), columns.Min(), rows.Max(), columns.Max());
        }

        public void ScrollTo(CellRange range)
        {
            if (range == null)
            {
                return;
            }
            mTopRow = range.TopRowIndex;
            mLeftColumn = range.LeftColumnIndex;
            NotifyChanged(false);
        }

        public void ScrollToRow(int rowIndex)
        {
            mTopRow = Math.Max(0, Math.Min(rowIndex, MaxRowCount - 1));
            NotifyChanged(false);
        }

        /// <summary>Copies cells, sizes, hidden rows/columns and defined names (pointed at this sheet) from source.</summary>
        public void CopyFrom(Worksheet source)
        {
            mCells.Clear();
            foreach (var item in source.mCells)
            {
                mCells[item.Key] = item.Value.Clone();
            }
            CopyInto(source.mRowHeights, mRowHeights);
            CopyInto(source.mColumnWidths, mColumnWidths);
            mHiddenRows.Clear();
            mHiddenRows.UnionWith(source.mHiddenRows);
            mHiddenColumns.Clear();
            mHiddenColumns.UnionWith(source.mHiddenColumns);
            DefinedNames.Clear();
            foreach (DefinedName name in source.DefinedNames)
            {
                DefinedNames.AddCopy(name, name.mTarget == source ? this : name.mTarget);
            }
            NotifyChanged(true);
        }

        private static void CopyInto(Dictionary<int, int> from, Dictionary<int, int> to)
        {
            to.Clear();
            foreach (var item in from)
            {
                to[item.Key] = item.Value;
            }
        }

        #region cells and sizes

        internal static long Key(int row, int column) => ((long)row << 16) | (uint)column;

        internal CellData GetData(int row, int column)
        {
            mCells.TryGetValue(Key(row, column), out var data);
            return data;
        }

        internal CellData GetOrAddData(int row, int column)
        {
            long key = Key(row, column);
            if (!mCells.TryGetValue(key, out var data))
            {
                data = new CellData();
                mCells[key] = data;
            }
            return data;
        }

        internal void TrimData(int row, int column)
        {
            long key = Key(row, column);
            if (mCells.TryGetValue(key, out var data) && data.IsBlank)
            {
                mCells.Remove(key);
            }
        }

        internal int GetRowHeight(int row)
        {
            return mRowHeights.TryGetValue(row, out int h) ? h : DefaultRowHeight;
        }

        internal int GetColumnWidth(int column)
        {
            return mColumnWidths.TryGetValue(column, out int w) ? w : DefaultColumnWidth;
        }

        internal void NotifyChanged(bool isContent)
        {
            mWorkbook?.OnSheetChanged(this, isContent);
        }

        #endregion

        #region rows and columns inserted or removed

        internal void InsertRows(int index, int count)
        {
            Shift(true, index, count);
            mWorkbook?.RaiseRowsInserted(this, index, count);
        }

        internal void RemoveRows(int index, int count)
        {
            Shift(true, index, -count);
            mWorkbook?.RaiseRowsRemoved(this, index, count);
        }

        internal void InsertColumns(int index, int count)
        {
            Shift(false, index, count);
            mWorkbook?.RaiseColumnsInserted(this, index, count);
        }

        internal void RemoveColumns(int index, int count)
        {
            Shift(false, index, -count);
            mWorkbook?.RaiseColumnsRemoved(this, index, count);
        }

        /// <summary>Moves cells, sizes and hidden marks at/after index by delta (negative: those in the gap go away),
        /// and keeps every defined name pointing at this sheet in step.</summary>
        private void Shift(bool isRows, int index, int delta)
        {
            int removedEnd = delta < 0 ? index - delta - 1 : -1;
            var cells = mCells.ToList();
            mCells.Clear();
            foreach (var item in cells)
            {
                int row = (int)(item.Key >> 16);
                int column = (int)(item.Key & 0xFFFF);
                int position = isRows ? row : column;
                int moved = MovePosition(position, index, delta, removedEnd);
                if (moved < 0)
                {
                    continue;
                }
                mCells[isRows ? Key(moved, column) : Key(row, moved)] = item.Value;
            }
            ShiftSizes(isRows ? mRowHeights : mColumnWidths, index, delta, removedEnd);
            ShiftSet(isRows ? mHiddenRows : mHiddenColumns, index, delta, removedEnd);
            if (mWorkbook != null)
            {
                foreach (Worksheet sheet in mWorkbook.Worksheets)
                {
                    foreach (DefinedName name in sheet.DefinedNames)
                    {
                        if (name.mTarget == this)
                        {
                            name.Shift(isRows, index, delta);
                        }
                    }
                }
            }
            NotifyChanged(true);
        }

        private static int MovePosition(int position, int index, int delta, int removedEnd)
        {
            if (position < index)
            {
                return position;
            }
            if (delta < 0 && position <= removedEnd)
            {
                return -1;
            }
            return position + delta;
        }

        private static void ShiftSizes(Dictionary<int, int> sizes, int index, int delta, int removedEnd)
        {
            var items = sizes.ToList();
            sizes.Clear();
            foreach (var item in items)
            {
                int moved = MovePosition(item.Key, index, delta, removedEnd);
                if (moved >= 0)
                {
                    sizes[moved] = item.Value;
                }
            }
        }

        private static void ShiftSet(HashSet<int> set, int index, int delta, int removedEnd)
        {
            var items = set.ToList();
            set.Clear();
            foreach (int item in items)
            {
                int moved = MovePosition(item, index, delta, removedEnd);
                if (moved >= 0)
                {
                    set.Add(moved);
                }
            }
        }

        #endregion

        #region A1 references

        internal static string ColumnName(int column)
        {
            var sb = new StringBuilder();
            column++;
            while (column > 0)
            {
                int rest = (column - 1) % 26;
                sb.Insert(0, (char)('A' + rest));
                column = (column - 1) / 26;
            }
            return sb.ToString();
        }

        internal static string ToA1(int row, int column, bool isAbsolute)
        {
            string d = isAbsolute ? "$" : "";
            return d + ColumnName(column) + d + (row + 1).ToString(CultureInfo.InvariantCulture);
        }

        internal static string QuoteSheetName(string name)
        {
            bool isPlain = name.Length > 0 && !char.IsDigit(name[0]) && name.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '.');
            return isPlain ? name : "'" + name.Replace("'", "''") + "'";
        }

        /// <summary>Parses "A1", "$A$1:$B$2", "Sheet1!A1:B2", "'My sheet'!A1", "=Sheet1!A:A" or "1:3".</summary>
        internal static bool TryParseReference(string text, out string sheetName, out int top, out int left, out int bottom,
                                               out int right)
        {
            sheetName = null;
            top = left = bottom = right = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            text = text.Trim();
            if (text.StartsWith("="))
            {
                text = text.Substring(1);
            }
            int bang = text.LastIndexOf('!');
            if (bang >= 0)
            {
                sheetName = text.Substring(0, bang);
                if (sheetName.StartsWith("'") && sheetName.EndsWith("'") && sheetName.Length >= 2)
                {
                    sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
                }
                text = text.Substring(bang + 1);
            }
            string[] parts = text.Replace("$", "").ToUpperInvariant().Split(':');
            if (parts.Length > 2)
            {
                return false;
            }
            if (!TryParsePart(parts[0], out int r1, out int c1))
            {
                return false;
            }
            int r2 = r1, c2 = c1;
            if (parts.Length == 2 && !TryParsePart(parts[1], out r2, out c2))
            {
                return false;
            }
            // whole columns ("A:B") or whole rows ("1:3")
            if (r1 == -1 || r2 == -1)
            {
                if (r1 != -1 || r2 != -1)
                {
                    return false;
                }
                r1 = 0;
                r2 = MaxRowCount - 1;
            }
            if (c1 == -1 || c2 == -1)
            {
                if (c1 != -1 || c2 != -1)
                {
                    return false;
                }
                c1 = 0;
                c2 = MaxColumnCount - 1;
            }
            top = Math.Min(r1, r2);
            bottom = Math.Max(r1, r2);
            left = Math.Min(c1, c2);
            right = Math.Max(c1, c2);
            return true;
        }

        /// <summary>"B3" → row 2, column 1; "B" → column only (row -1); "3" → row only (column -1).</summary>
        private static bool TryParsePart(string part, out int row, out int column)
        {
            row = -1;
            column = -1;
            int i = 0;
            int col = 0;
            while (i < part.Length && part[i] >= 'A' && part[i] <= 'Z')
            {
                col = col * 26 + (part[i] - 'A' + 1);
                i++;
            }
            if (i > 3)
            {
                return false;
            }
            string digits = part.Substring(i);
            if (i == 0 && digits.Length == 0)
            {
                return false;
            }
            if (digits.Length > 0)
            {
                if (!digits.All(char.IsDigit) || !int.TryParse(digits, out int r) || r < 1 || r > MaxRowCount)
                {
                    return false;
                }
                row = r - 1;
            }
            if (i > 0)
            {
                if (col > MaxColumnCount)
                {
                    return false;
                }
                column = col - 1;
            }
            return true;
        }

        #endregion
    }
}
