// Stand-in for DevExpress.XtraTreeList.TreeListOptionsCustomization (DevExpress is not served here): customization settings, only stored.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsCustomization
    {
        public DefaultBoolean UseAdvancedCustomizationForm { get; set; }
    }
}
