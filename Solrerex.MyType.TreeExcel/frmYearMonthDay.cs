using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 生成年-月-日：选择年份
    /// </summary>
    public partial class frmYearMonthDay : XtraForm
    {
        /// <summary>
        /// Stays true unless OK succeeds. SelectedYear holds the choice only when this is false.
        /// </summary>
        internal bool mIsCancel = true;
        internal int SelectedYear;

        public frmYearMonthDay()
        {
            InitializeComponent();
            int lYear = DateTime.Now.Year;
            // Offers twelve years. If the current year is Y, the list runs from Y-2 to Y+9.
            for (int i = -2; i < 10; i++)
            {
                comboBoxEdit1.Properties.Items.Add(lYear + i);
            }
            comboBoxEdit1.EditValue = lYear;
        }

        //放弃
        private void frmYearMonthDay_FormClosing(object sender, FormClosingEventArgs e)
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
                // A value that does not convert to an integer throws here. The error is logged,
                // the form stays open, and mIsCancel stays true.
                SelectedYear = Convert.ToInt32(comboBoxEdit1.EditValue);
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
