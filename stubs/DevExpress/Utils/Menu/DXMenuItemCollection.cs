// Stand-in for DevExpress.Utils.Menu.DXMenuItemCollection (DevExpress is not served here): the items of a menu.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : CollectionBase, IEnumerable<DXMenuItem>
    {
        public DXMenuItem this[int index] => (DXMenuItem)List[index];

        public void Add(DXMenuItem item)
        {
            List.Add(item);
        }

        public void Remove(DXMenuItem item)
        {
            List.Remove(item);
        }

        public new IEnumerator<DXMenuItem> GetEnumerator()
        {
            foreach (DXMenuItem item in InnerList)
            {
                yield return item;
            }
        }
    }
}
