using System;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 修改列标题（由 017 的同名窗体写成 008 的版本：按文档根节点保存）
    /// </summary>
    public partial class frmColumnCaption : DevExpress.XtraEditors.XtraForm
    {
        private int mAbsoluteIndex;
        private string mFieldName;

        internal Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager mDecsDocFileManager;
        internal int TreeExcelRootID;
        public DevExpress.XtraTreeList.Columns.TreeListColumn CurrentColumn;

        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal int AbsoluteIndex
        {
            set
            {
                mAbsoluteIndex = value;
                // The value must be a valid index into UCDecsDocument.mColumnsOriginalCaption; the
                // caption found there is shown read-only as the original title.
                this.textEdit3.Text = UCDecsDocument.mColumnsOriginalCaption[value];
            }
        }

        /// <summary>
        /// 列的标题
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal string ColumnCation
        {
            set
            {
                this.mIsLoading = true;
                this.txtOldCaption.Text = value;
                // Every new column clears the new-caption box, so an earlier entry never carries
                // over.
                this.txtNewCaption.Text = "";
                this.mIsLoading = false;
            }
        }

        /// <summary>
        /// 字段名
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal string FieldName
        {
            set
            {
                mFieldName = value;
            }
        }

        private bool mIsLoading = true;

        public frmColumnCaption()
        {
            InitializeComponent();
        }
        private void frmTreeConfig_Load(object sender, EventArgs e)
        {
            // The timer is left at the default 100 ms interval. Focus is set on the first tick,
            // after the form has been shown, rather than during Load.
            timer1.Enabled = true;
        }
        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A user close only hides the form so the same instance can be shown again. Other
                // close reasons, such as application exit, are not cancelled.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                string sNewCaption = this.txtNewCaption.Text.Trim();
                // A blank or whitespace-only caption is rejected and the form stays open.
                if (sNewCaption != "")
                {
                    // 从未改过列宽、未移动过的列还没有配置行：先如列宽、列序改变时那样加入
                    Solrerex.Data.QUAVABEX.LTAnalysis.LTAnalysisDAL.tTreeColumnConfigAdd(this.mDecsDocFileManager, mFieldName, Convert.ToByte(this.CurrentColumn.VisibleIndex), this.CurrentColumn.Width, TreeExcelRootID,
                        (this.CurrentColumn.AppearanceCell.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Near) ? ((byte)1) : ((byte)2));
                    // The tree caption changes only after the update reports at least one row.
                    // With zero rows the form stays open and the new-caption box is selected
                    // again.
                    if (Solrerex.Data.QUAVABEX.LTAnalysis.LTAnalysisDAL.tTreeColumnConfigUpdateCaption(this.mDecsDocFileManager, sNewCaption, mFieldName, TreeExcelRootID) > 0)
                    {
                        this.CurrentColumn.Caption = sNewCaption;
                        this.Hide();
                    }
                    else
                    {
                        Solrerex.EvneVan.Utility.DialogForm.ShowPrompt("保存失败，请重试或联系应用程序提供商。", this);
                        this.frmDecsPassword_Activated(null, null);
                    }
                }
                else
                {
                    Solrerex.EvneVan.Utility.DialogForm.ShowPrompt("请输入新的标题后重试。", this);
                    this.frmDecsPassword_Activated(null, null);
                }
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void frmDecsPassword_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void frmDecsPassword_Activated(object sender, EventArgs e)
        {
            try
            {
                // Focus and SelectAll together let the next keystroke replace the whole entry.
                txtNewCaption.Focus();
                txtNewCaption.SelectionStart = 0;
                txtNewCaption.SelectAll();
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timer1.Enabled = false;
                this.frmDecsPassword_Activated(null, null);
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }
    }
}
