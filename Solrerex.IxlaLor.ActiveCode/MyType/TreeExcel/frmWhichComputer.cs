using Solrerex.EvneVan.Utility;
using System;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 选择注册码要用在哪台电脑
    /// </summary>
    public partial class frmWhichComputer : DevExpress.XtraEditors.XtraForm
    {
        public frmWhichComputer()
        {
            InitializeComponent();
        }

        private void frmTreeConfig_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A user close is turned into a hide, so the form object and MachineType are still
        /// readable afterwards, with mIsCancel marking it as cancelled.
        /// </summary>
        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    mIsCancel = true;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        internal bool mIsCancel = true;


        /// <summary>
        /// The value comes from the radio items: 1 is the current computer and 2 is another
        /// computer.
        /// </summary>
        public int MachineType
        {
            get
            {
                return Convert.ToInt32(rgpCurrentType.EditValue);
            }
        }


        private void cmdSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The form is hidden only after confirmation. Declining leaves the dialog open.
        /// </summary>
        private void cmdBuyOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogForm.Confirm("每个订单仅限成功绑定一台电脑，且该绑定操作不可撤销或更改。\r\n确认是否继续？", null))
                {
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tmeDelayShowCode_Tick(object sender, EventArgs e)
        {

        }

        private void cmdRetry_Click(object sender, EventArgs e)
        {

        }
    }
}
