/*
 * A user control with one label whose text is replaced through the write-only Holder property.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 用来显示决策向导信息的自定义控件
    /// </summary>
    public partial class UCDecisionType : XtraUserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UCDecisionType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty string leaves the label as it is; write-only and hidden from designer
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
