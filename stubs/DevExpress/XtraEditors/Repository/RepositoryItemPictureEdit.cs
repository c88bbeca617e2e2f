// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit (DevExpress is not served here).
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        internal System.Action<PictureSizeMode> SizeModeChanged;
        private PictureSizeMode mSizeMode;

        public PictureSizeMode SizeMode
        {
            get { return mSizeMode; }
            set
            {
                mSizeMode = value;
                SizeModeChanged?.Invoke(value);
            }
        }

        public ZoomingOperationMode ZoomingOperationMode { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
    }
}
