/*
 * A CellControl is stored in a pooled control's Tag, linking it to the node and column it
 * currently shows so handlers can write edits back.
 */
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.TreeExcel
{
    internal class CellControl
    {
        public TreeListNode Node;
        public TreeListColumn Column;
        public int LastIndex = -1;
        public int LastControlIndex = -1;
        public DecsDocFileManager mDecsDocFileManager;
        public int TreeExcelRootID;
    }
}
