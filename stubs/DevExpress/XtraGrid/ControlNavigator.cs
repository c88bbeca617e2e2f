// Stand-in for the embedded navigator of DevExpress.XtraGrid.GridControl (DevExpress is not served here): stored.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class ControlNavigator
    {
        public Padding Margin { get; set; }
    }
}
