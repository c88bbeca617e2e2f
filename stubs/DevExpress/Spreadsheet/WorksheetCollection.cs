// Stand-in for the worksheets of a DevExpress.Spreadsheet workbook (DevExpress is not served here); changing the
// active worksheet raises the workbook's ActiveSheetChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook mWorkbook;
        internal readonly List<Worksheet> mSheets = new List<Worksheet>();
        private Worksheet mActive;

        internal WorksheetCollection(Workbook workbook)
        {
            mWorkbook = workbook;
        }

        public int Count => mSheets.Count;

        public Worksheet this[int index] => mSheets[index];

        /// <summary>The sheet of that name, or null.</summary>
        public Worksheet this[string name] =>
            mSheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;

        public Worksheet ActiveWorksheet
        {
            get { return mActive ?? mSheets.FirstOrDefault(); }
            set
            {
                Worksheet old = ActiveWorksheet;
                mActive = value;
                if (old != value)
                {
                    mWorkbook.RaiseActiveSheetChanged(old?.Name, value?.Name);
                }
            }
        }

        public Worksheet Add()
        {
            int i = mSheets.Count + 1;
            while (Contains("Sheet" + i))
            {
                i++;
            }
            return Add("Sheet" + i);
        }

        public Worksheet Add(string name)
        {
            if (Contains(name))
            {
                throw new ArgumentException("A worksheet named '" + name + "' already exists.");
            }
            var sheet = new Worksheet(mWorkbook, name, mWorkbook.NextSheetId());
            mSheets.Add(sheet);
            mWorkbook.OnSheetChanged(sheet, true);
            return sheet;
        }

        public void Remove(Worksheet sheet)
        {
            bool wasActive = sheet == ActiveWorksheet;
            mSheets.Remove(sheet);
            if (wasActive)
            {
                mActive = null;
                mWorkbook.RaiseActiveSheetChanged(sheet.Name, ActiveWorksheet?.Name);
            }
            mWorkbook.OnSheetChanged(sheet, true);
        }

        internal void Reset()
        {
            mSheets.Clear();
            mActive = null;
        }

        internal void SetActiveSilently(Worksheet sheet)
        {
            mActive = sheet;
        }

        public IEnumerator<Worksheet> GetEnumerator() => mSheets.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
