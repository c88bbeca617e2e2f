using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmFormulaConfig
    {
        private MemoEdit txtFormula;
        private ListBoxControl lstColumns;
        private LabelControl lblCaption;

        private void InitializeComponent()
        {
            lblCaption = new LabelControl { Location = new Point(12, 10), AutoSize = true };
            txtFormula = new MemoEdit { Name = "txtFormula", Location = new Point(12, 35), Size = new Size(420, 260) };
            lstColumns = new ListBoxControl { Name = "lstColumns", Location = new Point(442, 35), Size = new Size(180, 260) };
            Button cmdOK = new Button { Name = "cmdOK", Text = "确定", Location = new Point(442, 305), Width = 85 };
            Button cmdCancel = new Button { Name = "cmdCancel", Text = "放弃", Location = new Point(537, 305), Width = 85 };
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;
            this.Text = "树结构公式";
            this.ClientSize = new Size(634, 340);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = cmdCancel;
            this.Controls.AddRange(new Control[] { lblCaption, txtFormula, lstColumns, cmdOK, cmdCancel });
        }
    }
}
