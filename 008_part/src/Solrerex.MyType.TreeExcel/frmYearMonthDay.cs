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
        internal bool mIsCancel = true;
        internal int SelectedYear;

        public frmYearMonthDay()
        {
            InitializeComponent();
            int lYear = DateTime.Now.Year;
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
                SelectedYear = Convert.ToInt32(comboBoxEdit1.EditValue);
                mIsCancel = false;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.comboBoxEdit1 = new ComboBoxEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new System.Drawing.Point(30, 30);
            this.labelControl1.Size = new System.Drawing.Size(60, 22);
            this.labelControl1.Text = "年份：";
            this.comboBoxEdit1.Location = new System.Drawing.Point(95, 27);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Size = new System.Drawing.Size(150, 24);
            this.cmdSave.Location = new System.Drawing.Point(95, 75);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmYearMonthDay";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "生成年-月-日";
            this.FormClosing += new FormClosingEventHandler(this.frmYearMonthDay_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        internal ComboBoxEdit comboBoxEdit1;
        internal SimpleButton cmdSave;
    }
}
