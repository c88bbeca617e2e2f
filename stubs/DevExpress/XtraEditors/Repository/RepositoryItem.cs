// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem (DevExpress is not served here): an editor's settings
// (the `Properties` of each editor). Looks are stored; ReadOnly is honoured by the editors.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        private bool mReadOnly;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; } = true;

        public bool ReadOnly
        {
            get { return mReadOnly; }
            set
            {
                mReadOnly = value;
                ReadOnlyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler ReadOnlyChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
