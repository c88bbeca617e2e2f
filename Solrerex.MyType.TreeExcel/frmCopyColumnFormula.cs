/*
 * Dialog that copies the formula settings of one tree column onto another. The caller fills both
 * column pickers through FolderColumns, can preselect the source with SetTreeListColumn, and must
 * set mUCDecsDocument, mDecsDocFileManager and TreeExcelRootID before Save is clicked. Save checks
 * the selection and asks for two confirmations before running the copy through LTAnalysisDAL. When
 * the copy succeeds, the document reloads its cell control data, refreshes and recalculates, and
 * the dialog closes.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel;

public partial class frmCopyColumnFormula : XtraForm
{
    /// <summary>
    /// Raised while the pickers are being filled; the finally block clears it even if filling
    /// fails.
    /// </summary>
    private bool mIsLoading = true;

    internal DecsDocFileManager mDecsDocFileManager;
    internal UCDecsDocument mUCDecsDocument;
    internal Int32 TreeExcelRootID;

    public frmCopyColumnFormula()
    {
        InitializeComponent();
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal TreeListColumnCollection FolderColumns
    {
        set
        {
            try
            {
                mIsLoading = true;
                UCColumnForCellControl1.IniColumnsData(value);
                UCColumnForCellControl2.IniColumnsData(value);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsLoading = false;
            }
        }
    }

    private void frmTreeConfig_Load(object sender, EventArgs e)
    {
    }

    private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    internal void SetTreeListColumn(TreeListColumn Column1)
    {
        try
        {
            // Preselects the source picker by the column's absolute index.
            int Index = TreeFormula.GetAbsoluteIndex(Column1);
            UCColumnForCellControl1.AbsoluteIndex = Index;
        }
        catch (Exception e)
        {
            Logger.WriteAppErrorLog(e);
        }
    }

    private void cmdSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Absolute indices are narrowed to byte for the data-layer call.
            byte FromColumn = (byte)UCColumnForCellControl1.AbsoluteIndex;
            byte TargetColumn = (byte)UCColumnForCellControl2.AbsoluteIndex;
            string FromColumnName = UCColumnForCellControl1.GetText();
            string TargetColumnName = UCColumnForCellControl2.GetText();
            
            // An index of zero or an empty name counts as no selection.
            if (FromColumn > 0 && TargetColumn > 0 && FromColumnName != "" && TargetColumnName != "")
            {
                if (FromColumn != TargetColumn)
                {
                    // Two confirmations are needed. Declining the first reasserts TopMost, while
                    // declining the second leaves the dialog as it is.
                    if (DialogForm.Confirm("确定要复制和覆盖列的公式吗？\r\n 从列："+FromColumnName+"，复制到列："+TargetColumnName, this))
                    {
                        if (DialogForm.ConfirmWarning("将删除目标列："+TargetColumnName+" 的现有公式设置，\r\n确定要继续吗？",this))
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            int rowsAffected = LTAnalysisDAL.tCellControlCopyColumnFormula(TreeExcelRootID,
                                mDecsDocFileManager, FromColumn, TargetColumn);
                            // A positive row count means the copy succeeded. The reload has to run
                            // before CalcFormulas so the recalculation sees the new formulas.
                            if (rowsAffected > 0)
                            {
                                mUCDecsDocument.IniCellControlData();
                                mUCDecsDocument.RefreshFolder();
                                mUCDecsDocument.CalcFormulas();
                                // Drops the document references before closing, after they have
                                // been used for the reload.
                                mUCDecsDocument = null;
                                mDecsDocFileManager = null;
                                Close();
                            }
                            else
                            {
                                DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                                // Reasserted after the message box so the dialog stays in front.
                                TopMost = true;
                            }
                        }
                    }
                    else
                    {
                        TopMost = true;
                    }
                }
                else
                {
                    DialogForm.ShowAlarmPrompt("源列和目标列不能相同，请确认后重试", this);
                    TopMost = true;
                }
            }
            else
            {
                DialogForm.ShowAlarmPrompt("请选取要从哪个列复制到哪个列后重试", this);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
        finally
        {
            // Restores the cursor on every path, including after an exception.
            Cursor.Current = Cursors.Default;
        }
    }

    private void frmDecsPassword_KeyDown(object sender, KeyEventArgs e)
    {
    }
}
