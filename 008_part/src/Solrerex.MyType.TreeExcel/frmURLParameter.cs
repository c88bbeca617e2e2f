using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 列的网址参数（如 id=）：转到网址时，该列的值作为参数加在网址后；按文档根节点保存在列设置中
    /// </summary>
    public partial class frmURLParameter : XtraForm
    {
        private string mFieldName;
        internal DecsDocFileManager mDecsDocFileManager;
        internal UCDecsDocument mURLParameterManager;
        internal int TreeExcelRootID;
        internal TreeListColumn CurrentColumn;

        public frmURLParameter()
        {
            InitializeComponent();
        }

        internal int AbsoluteIndex
        {
            set { txtOriginalCaption.Text = UCDecsDocument.mColumnsOriginalCaption[value]; }
        }

        internal string FieldName
        {
            set
            {
                mFieldName = value;
                txtParameter.Text = mURLParameterManager.GetURLParameterManager(value);
            }
        }

        internal string ColumnCation
        {
            set { txtCaption.Text = value; }
        }

        private void frmURLParameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                string parameter = txtParameter.Text.Trim();
                if (parameter != "" && parameter.IndexOf("=") <= 0)
                {
                    DialogForm.ShowPrompt("参数请写成 名称= 的形式，如 id=", this);
                    return;
                }
                if (LTAnalysisDAL.tTreeColumnConfigUpdateS1(mDecsDocFileManager, parameter, mFieldName, TreeExcelRootID) > 0)
                {
                    mURLParameterManager.AddURLParameterManager(mFieldName, parameter);
                    this.Hide();
                }
                else
                {
                    DialogForm.ShowPrompt("保存失败，请重试或联系应用程序提供商。", this);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.txtOriginalCaption = new TextEdit();
            this.txtCaption = new TextEdit();
            this.txtParameter = new TextEdit();
            this.cmdSave = new SimpleButton();
            this.SuspendLayout();
            this.labelControl1.Location = new Point(30, 30);
            this.labelControl1.Size = new Size(100, 22);
            this.labelControl1.Text = "原始标题：";
            this.txtOriginalCaption.Location = new Point(135, 27);
            this.txtOriginalCaption.Properties.ReadOnly = true;
            this.txtOriginalCaption.Size = new Size(200, 24);
            this.labelControl2.Location = new Point(30, 65);
            this.labelControl2.Size = new Size(100, 22);
            this.labelControl2.Text = "列的标题：";
            this.txtCaption.Location = new Point(135, 62);
            this.txtCaption.Properties.ReadOnly = true;
            this.txtCaption.Size = new Size(200, 24);
            this.labelControl3.Location = new Point(30, 100);
            this.labelControl3.Size = new Size(100, 22);
            this.labelControl3.Text = "网址参数：";
            this.txtParameter.Location = new Point(135, 97);
            this.txtParameter.Name = "txtParameter";
            this.txtParameter.Size = new Size(200, 24);
            this.cmdSave.Location = new Point(135, 140);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(100, 30);
            this.cmdSave.Text = "确 定";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            this.ClientSize = new Size(370, 190);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtOriginalCaption);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtCaption);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtParameter);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmURLParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "网址参数";
            this.FormClosing += new FormClosingEventHandler(this.frmURLParameter_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private TextEdit txtOriginalCaption;
        private TextEdit txtCaption;
        internal TextEdit txtParameter;
        internal SimpleButton cmdSave;
    }
}
