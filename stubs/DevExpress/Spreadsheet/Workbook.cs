// Stand-in for the DevExpress.Spreadsheet workbook (IWorkbook; DevExpress is not served here): its worksheets, a
// range provider on the active sheet, the document events, and real .xlsx load/save (through ClosedXML).
using System;
using System.IO;

namespace DevExpress.Spreadsheet
{
    public class Workbook
    {
        private int mLastSheetId;

        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
            Range = new IRangeProvider(() => Worksheets.ActiveWorksheet, this);
            CreateNewDocument();
        }

        public WorksheetCollection Worksheets { get; }
        public IRangeProvider Range { get; }

        public event EventHandler<RowsChangedEventArgs> RowsInserted;
        public event EventHandler<RowsChangedEventArgs> RowsRemoved;
        public event EventHandler<ColumnsChangedEventArgs> ColumnsInserted;
        public event EventHandler<ColumnsChangedEventArgs> ColumnsRemoved;
        public event EventHandler<ActiveSheetChangedEventArgs> ActiveSheetChanged;
        public event EventHandler<SheetRenamedEventArgs> SheetRenamed;

        /// <summary>For the control: a sheet changed (true: its content, false: only its view).</summary>
        internal event Action<Worksheet, bool> Changed;
        internal event Action<Worksheet, int> RowHeightChanged;
        internal event Action<Worksheet, int> ColumnWidthChanged;
        internal event Action<Worksheet> SelectionChanged;

        internal int NextSheetId() => ++mLastSheetId;

        internal void UseSheetId(int id)
        {
            mLastSheetId = Math.Max(mLastSheetId, id);
        }

        public void CreateNewDocument()
        {
            Worksheets.Reset();
            mLastSheetId = 0;
            Worksheets.Add("Sheet1");
        }

        /// <summary>
        /// The format argument is ignored and the stream is always read as .xlsx through ClosedXML,
        /// unlike DevExpress, which reads the stream in the format it is given.
        /// </summary>
        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            XlsxFile.Load(this, stream);
        }

        /// <summary>
        /// The format argument is ignored and the workbook is always written as .xlsx, unlike
        /// DevExpress, which writes the format it is given.
        /// </summary>
        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            XlsxFile.Save(this, stream);
        }

        internal void OnSheetChanged(Worksheet sheet, bool isContent) => Changed?.Invoke(sheet, isContent);

        internal void RaiseRowsInserted(Worksheet sheet, int index, int count) =>
            RowsInserted?.Invoke(this, new RowsChangedEventArgs(sheet.Name, index, count));

        internal void RaiseRowsRemoved(Worksheet sheet, int index, int count) =>
            RowsRemoved?.Invoke(this, new RowsChangedEventArgs(sheet.Name, index, count));

        internal void RaiseColumnsInserted(Worksheet sheet, int index, int count) =>
            ColumnsInserted?.Invoke(this, new ColumnsChangedEventArgs(sheet.Name, index, count));

        internal void RaiseColumnsRemoved(Worksheet sheet, int index, int count) =>
            ColumnsRemoved?.Invoke(this, new ColumnsChangedEventArgs(sheet.Name, index, count));

        internal void RaiseActiveSheetChanged(string oldName, string newName)
        {
            OnSheetChanged(Worksheets.ActiveWorksheet, false);
            ActiveSheetChanged?.Invoke(this, new ActiveSheetChangedEventArgs(oldName, newName));
        }

        internal void RaiseSheetRenamed(string oldName, string newName)
        {
            OnSheetChanged(Worksheets[newName], true);
            SheetRenamed?.Invoke(this, new SheetRenamedEventArgs(oldName, newName));
        }

        internal void RaiseRowHeightChanged(Worksheet sheet, int row) => RowHeightChanged?.Invoke(sheet, row);

        internal void RaiseColumnWidthChanged(Worksheet sheet, int column) => ColumnWidthChanged?.Invoke(sheet, column);

        internal void RaiseSelectionChanged(Worksheet sheet) => SelectionChanged?.Invoke(sheet);
    }
}
