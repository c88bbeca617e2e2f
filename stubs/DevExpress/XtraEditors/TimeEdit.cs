// Stand-in for DevExpress.XtraEditors.TimeEdit (DevExpress is not served here): a ButtonEdit holding a time of day;
// its text shows Time in the edit format (HH:mm when none is set).
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit() : base(new RepositoryItemTimeEdit())
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Time
        {
            get
            {
                DateTime time;
                // Time is parsed back from the text, so the date and any part the format omits are
                // lost; DevExpress returns the DateTime that was set.
                return DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out time) ? time : DateTime.MinValue;
            }
            set
            {
                string format = string.IsNullOrEmpty(Properties.EditFormat.FormatString) ? "HH:mm" : Properties.EditFormat.FormatString;
                Text = value.ToString(format, CultureInfo.CurrentCulture);
            }
        }
    }
}
