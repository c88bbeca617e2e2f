using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 选择输入组件的设置方式：1 快速设置（本单元格）；2 完整设置
    /// </summary>
    public partial class frmSelectInputyTypeForm : XtraForm
    {
        /// <summary>0 放弃；1 快速设置；2 完整设置</summary>
        internal int InputyType;

        public frmSelectInputyTypeForm()
        {
            InitializeComponent();
        }

        private void cmdFast_Click(object sender, EventArgs e)
        {
            // 1 and 2 match the values listed on InputyType.
            InputyType = 1;
            this.Hide();
        }

        private void cmdFull_Click(object sender, EventArgs e)
        {
            InputyType = 2;
            this.Hide();
        }

        /// <summary>
        /// A title-bar close is turned into a hidden cancel with InputyType 0, so the instance
        /// stays usable and the caller sees a defined choice.
        /// </summary>
        private void frmSelectInputyTypeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                InputyType = 0;
                this.Hide();
            }
        }
    }
}
