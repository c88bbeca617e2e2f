// Stand-in for DevExpress.XtraEditors.SplitContainerControl (DevExpress is not served here): a WinForms
// SplitContainer; SplitterPosition is the splitter distance, PanelVisibility collapses a pane, and moving the
// splitter raises SplitterPositionChanged.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private SplitPanelVisibility mPanelVisibility = SplitPanelVisibility.Both;

        public SplitContainerControl()
        {
            SplitterMoved += (s, e) => SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SplitterPositionChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                int position = Math.Max(Panel1MinSize, value);
                if (position != SplitterDistance && position < Width - Panel2MinSize - SplitterWidth)
                {
                    SplitterDistance = position;
                    SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return mPanelVisibility; }
            set
            {
                mPanelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
