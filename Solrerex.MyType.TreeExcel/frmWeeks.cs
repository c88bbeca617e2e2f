using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 生成周数：选择开始、结束日期
    /// </summary>
    public partial class frmWeeks : XtraForm
    {
        /// <summary>
        /// Stays true unless OK passes validation. StartDate and EndDate hold the choice only when
        /// this is false.
        /// </summary>
        internal bool mIsCancel = true;
        internal DateTime StartDate;
        internal DateTime EndDate;

        public frmWeeks()
        {
            InitializeComponent();
            // The default range is the whole current year, 1 January to 31 December.
            int year = DateTime.Now.Year;
            dateStart.EditValue = new DateTime(year, 1, 1);
            dateEnd.EditValue = new DateTime(year, 12, 31);
        }

        //放弃
        private void frmWeeks_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                mIsCancel = true;
                this.Hide();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Time parts are dropped so that only calendar days are compared. A start and end
                // on the same day are accepted.
                DateTime startDate = Convert.ToDateTime(dateStart.EditValue).Date;
                DateTime endDate = Convert.ToDateTime(dateEnd.EditValue).Date;
                if (endDate < startDate)
                {
                    DialogForm.ShowPrompt("结束日期不能早于开始日期，请重新选择。", this);
                    return;
                }
                StartDate = startDate;
                EndDate = endDate;
                mIsCancel = false;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
