// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCollection (DevExpress is not served here): the
// editors registered with a grid.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}
