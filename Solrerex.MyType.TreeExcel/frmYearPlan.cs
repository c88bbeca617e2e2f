/*
 * Shows a dialog where the user picks a year, a first-week rule and whether weeks are counted per
 * month. On load it fills the year list around the current year. Pressing OK copies the choices
 * into internal fields, clears the cancel flag and hides the form. Closing it by hand hides it and
 * keeps the cancel flag set.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using Solrerex.EvneVan.Utility;
using System;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    public partial class frmYearPlan : XtraForm {
        public frmYearPlan() {
            InitializeComponent();
        }

        /// <summary>
        /// The caller reads these after the form hides. They hold the user's choices only when
        /// mIsCancel is false.
        /// </summary>
        internal int SelectedYear;
        internal int mFirstWeekType;
        internal bool mIsCancel = true;
        internal bool mIsUseMonth = true;//按月计算周数，反之日历周数
        TreeListColumn CurrentColumn;

        private void frmTreeConfig_Load(object sender, EventArgs e) {
            try {
                int lYear = DateTime.Now.Year;
                ComboBoxItemCollection lItem = comboBoxEdit1.Properties.Items;
                // Offsets -2 to 9 give twelve years, e.g. 2024 lists 2022 through 2033.
                for(int i=-2;i<10;i++) {
                    lItem.Add(lYear+i);
                }
                comboBoxEdit1.EditValue = lYear;
            } catch (Exception ex) {
                Logger.WriteAppErrorLog(ex);
            }
        }

        //放弃
        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                // The close is cancelled and the form hidden, so the instance and its fields
                // remain readable.
                if (e.CloseReason == CloseReason.UserClosing) {
                    e.Cancel = true;
                    mIsCancel = true;
                    this.Hide();
                }
            } catch (Exception ex) {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e) {
            try {
                mIsCancel = false;
                // EditValue holds a boxed byte (1–3), so it must be unboxed as byte before
                // widening; casting straight to int would throw.
                this.mFirstWeekType = (byte)radioGroup4.EditValue;
                // Items were added as int values, so the unboxing cast matches.
                SelectedYear = (int)comboBoxEdit1.EditValue;
                mIsUseMonth = checkBox1.Checked;
                this.Hide();
            } catch (Exception) {
            }
        }
    }
}
