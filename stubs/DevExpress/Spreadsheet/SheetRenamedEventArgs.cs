// Stand-in for DevExpress.Spreadsheet.SheetRenamedEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.Spreadsheet
{
    public class SheetRenamedEventArgs : EventArgs
    {
        internal SheetRenamedEventArgs(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; }
        public string NewName { get; }
    }
}
