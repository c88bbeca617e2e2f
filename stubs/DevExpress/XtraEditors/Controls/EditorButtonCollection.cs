// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonCollection (DevExpress is not served here).
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : List<EditorButton>
    {
    }
}
