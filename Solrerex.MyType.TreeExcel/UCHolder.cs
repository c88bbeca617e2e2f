/*
 * A user control with one label whose text is changed only through the write-only Holder property.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 用来显示负责人信息的自定义控件
    /// </summary>
    public partial class UCHolder : XtraUserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UCHolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Skips empty strings, leaving the current label text; excluded from designer
        /// serialization.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        internal string Holder
        {
            set
            {
                if (value != "")
                {
                    label1.Text = value;
                }
            }
        }

    }
}
