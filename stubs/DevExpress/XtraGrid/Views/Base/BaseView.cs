// Stand-in for DevExpress.XtraGrid.Views.Base.BaseView (DevExpress is not served here): a view of a grid control.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
