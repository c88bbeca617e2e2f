// Stand-in for DevExpress.XtraSpreadsheet.DefinedNameEditingEventArgs (DevExpress is not served here).
using System.ComponentModel;

namespace DevExpress.XtraSpreadsheet
{
    public class DefinedNameEditingEventArgs : CancelEventArgs
    {
    }
}
