// Stand-in for DevExpress.XtraEditors.MemoEdit (DevExpress is not served here): a multi-line TextEdit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            AcceptsReturn = true;
        }
    }
}
