// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfo (DevExpress is not served here): a column shown in
// a lookup editor's drop-down.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
                                bool visible, HorzAlignment alignment)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            Visible = visible;
        }

        public string FieldName { get; }
        public string Caption { get; }
        public int Width { get; }
        public bool Visible { get; }
    }
}
