// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit (DevExpress is not served here).
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string mCaption = "";

        public string Caption
        {
            get { return mCaption; }
            set
            {
                mCaption = value;
                CaptionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool AutoWidth { get; set; }

        internal event EventHandler CaptionChanged;

        /// <summary>Raised by a grid when the user ticks or clears the check box of a cell.</summary>
        public event EventHandler EditValueChanged;

        internal void RaiseEditValueChanged(object sender, EventArgs e)
        {
            EditValueChanged?.Invoke(sender, e);
        }
    }
}
