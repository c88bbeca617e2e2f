// Stand-in for DevExpress.XtraSpreadsheet.DefinedNameConflictResolvingEventArgs (DevExpress is not served here).
using System;

namespace DevExpress.XtraSpreadsheet
{
    public class DefinedNameConflictResolvingEventArgs : EventArgs
    {
    }
}
