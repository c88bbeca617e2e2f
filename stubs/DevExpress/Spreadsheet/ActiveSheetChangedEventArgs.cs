// Stand-in for DevExpress.Spreadsheet.ActiveSheetChangedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class ActiveSheetChangedEventArgs : EventArgs
    {
        internal ActiveSheetChangedEventArgs(string oldName, string newName)
        {
            OldActiveSheetName = oldName;
            NewActiveSheetName = newName;
        }

        public string OldActiveSheetName { get; }
        public string NewActiveSheetName { get; }
    }
}
