// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs (DevExpress is not served here).
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeImagesEventArgs : NodeEventArgs
    {
        private readonly Action mDefaultDraw;

        public CustomDrawNodeImagesEventArgs(TreeListNode node, Utils.Drawing.GraphicsCache cache, System.Drawing.Rectangle stateRect, Action defaultDraw) : base(node)
        {
            Cache = cache;
            StateRect = stateRect;
            mDefaultDraw = defaultDraw;
        }

        public Utils.Drawing.GraphicsCache Cache { get; }
        public System.Drawing.Rectangle StateRect { get; }
        public bool Handled { get; set; }

        public void DefaultDraw()
        {
            mDefaultDraw?.Invoke();
            Handled = true;
        }
    }
}
