// Stand-in for DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs (DevExpress is not served here): raised when a
// modified row is left; Valid = false keeps the focus on it and shows ErrorText.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ValidateRowEventArgs : EventArgs
    {
        internal ValidateRowEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
    }
}
