// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit (DevExpress is not served here).
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public ContextImageOptions ContextImageOptions { get; } = new ContextImageOptions();
        public string Caption { get; set; } = "";
    }

    public class ContextImageOptions
    {
        public Size SvgImageSize { get; set; }
    }
}
