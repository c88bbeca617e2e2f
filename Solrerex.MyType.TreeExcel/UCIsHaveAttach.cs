/*
 * A user control with a single label whose text is set only through the write-only Holder
 * property.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 用来显示附件信息的自定义控件
    /// </summary>
    public partial class UCIsHaveAttach : XtraUserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UCIsHaveAttach()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ignores an empty string, so the label keeps its previous text; hidden from designer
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
