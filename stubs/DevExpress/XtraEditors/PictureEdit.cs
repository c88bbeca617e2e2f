// Stand-in for DevExpress.XtraEditors.PictureEdit (DevExpress is not served here): a WinForms PictureBox.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PictureEdit : PictureBox, ISupportInitialize
    {
        public PictureEdit()
        {
            Properties.SizeModeChanged = mode => SizeMode = mode == PictureSizeMode.Zoom || mode == PictureSizeMode.Squeeze
                ? PictureBoxSizeMode.Zoom
                : mode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.StretchImage;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();

        public object EditValue
        {
            get { return Image; }
            // A byte array clears the picture here, whereas DevExpress PictureEdit also shows an
            // image given as bytes.
            set { Image = value as System.Drawing.Image; }
        }
    }
}
