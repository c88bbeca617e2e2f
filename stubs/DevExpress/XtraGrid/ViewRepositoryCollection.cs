// Stand-in for the views of DevExpress.XtraGrid.GridControl (DevExpress is not served here).
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView>
    {
    }
}
