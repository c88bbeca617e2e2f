// Stand-in for DevExpress's TreeList appearances (DevExpress is not served here): the looks of rows and headers.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
        {
            SelectedRow.BackColor = Color.FromArgb(200, 220, 245);
            FocusedRow.BackColor = Color.FromArgb(253, 244, 191);
        }

        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }
}
