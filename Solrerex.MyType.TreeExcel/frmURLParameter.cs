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
        /// <summary>
        /// Used as the key for both the database update and the in-memory parameter map.
        /// </summary>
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
            // The value indexes the shared original-caption list in UCDecsDocument, so it must lie
            // within that list.
            set { txtOriginalCaption.Text = UCDecsDocument.mColumnsOriginalCaption[value]; }
        }

        /// <summary>
        /// mURLParameterManager must be assigned before this is set, because the current parameter
        /// is read through it.
        /// </summary>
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

        /// <summary>
        /// Closing from the title bar only hides the form. Unsaved edits are dropped, but the
        /// instance can be shown again.
        /// </summary>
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
                // Empty text is allowed. Otherwise "=" must follow at least one character, so
                // "id=" passes while "=id" and "id" are refused.
                if (parameter != "" && parameter.IndexOf("=") <= 0)
                {
                    DialogForm.ShowPrompt("参数请写成 名称= 的形式，如 id=", this);
                    return;
                }
                // The in-memory map is updated only when the database reports at least one changed
                // row, which keeps the two in step.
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
    }
}
