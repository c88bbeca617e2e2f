// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection (DevExpress is not served here).
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }
}
