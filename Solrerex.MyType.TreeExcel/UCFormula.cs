/*
 * Shows a read-only, right-aligned computed value for one tree-grid cell and lets the user edit
 * that cell's tree formula by double-clicking it. The host calls RefreshShowCondiction with the
 * formula result and its TreeFormula, which sets the percent flag and picks the colors of the
 * first matching display condition. The EditorFont, BackColorWyz, ForeColorWyz and URLAndCation
 * setters then apply font, colors and text, so conditional colors and percent formatting only show
 * if that call came first. Double-clicking loads the cell's stored formula configuration through
 * LTAnalysisDAL, edits it in frmFormulaConfig, writes any change back and reports the record to
 * mUCDecsDocument. Exceptions on both paths are logged rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.Data.Entity.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    public partial class UCFormula : XtraUserControl
    {
        #region --抽象成员--

        internal event Action<object, string> ValueChangedEvent;
        #endregion

        #region --组件赋值--

        public UCFormula()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Document host that receives the saved cell record through ChangeCellControl; it must be
        /// assigned before a formula edit is saved, otherwise the resulting exception is only
        /// logged.
        /// </summary>
        protected internal UCDecsDocument mUCDecsDocument;

        /// <summary>
        /// Set by RefreshShowCondiction when a display condition matched; while true the color
        /// setters ignore their argument and use the two condition colors below.
        /// </summary>
        private bool mIsUseShowCondictionColor = false;
        Color FontColor_ShowCondiction;
        Color BackColor_ShowCondiction;
        #endregion

        #region  --编辑与保存--

        /// <summary>
        /// Set from TreeFormula in RefreshShowCondiction; makes the URLAndCation setter show the
        /// value multiplied by 100 with a percent sign.
        /// </summary>
        private bool IsShowWithPereent = false;

        /// <summary>
        /// Opens the formula editor for the cell described by Tag and saves the result. Only a cell
        /// that already has a stored formula record (node type 2) is edited; when no row is found,
        /// no editor opens.
        /// </summary>
        private void txtValue_DoubleClick(object sender, EventArgs e)
        {
            // Wraps the modal editor; the finally block closes it on every path, including
            // exceptions.
            ShowDialogManager sdm = new ShowDialogManager(this);
            try
            {
                if (Tag != null)
                {
                    // Tag must hold the CellControl for this cell; any other type makes the cast
                    // throw, which the catch below logs.
                    CellControl cc = (CellControl)Tag;
                    TreeListNode TreeFolderNode = cc.Node;
                    TreeListColumn TreeListColumn1 = cc.Column;
                    if (TreeFolderNode != null && TreeFolderNode.TreeList != null)
                    {
                        string df_FolderName = TreeFolderNode.GetDisplayText("Topic");
                        // The node's RID column text must parse as an integer, otherwise Convert
                        // throws and the edit is abandoned.
                        int df_FolderRID = Convert.ToInt32(TreeFolderNode.GetDisplayText("RID"));
                        int df_ColIndex = TreeFormula.GetAbsoluteIndex(TreeListColumn1);
                        int df_TreeExcelRootID = cc.TreeExcelRootID;
                        DecsDocFileManager df_DecsDocFileManager = cc.mDecsDocFileManager;

                        // Looks up the existing record by folder RID, absolute column index, node
                        // type 2 and tree root ID.
                        DataTable df_dt = LTAnalysisDAL.tCellControlSelectOne(df_DecsDocFileManager,
                            df_FolderRID, df_ColIndex, 2, df_TreeExcelRootID);

                        if (df_dt.Rows.Count > 0)
                        {
                            //获取之前树型公式内容

                            DataRow dr = df_dt.Rows[0];

                            int df_oldRID = Convert.ToInt32(dr["RID"]);
                            // Stored content is Brotli-compressed; it is decompressed both to seed
                            // the editor and to compare with the editor's output later.
                            string df_oldItemContent = Zip.BrotliDecompress_Unicode(dr["ItemContent"].ToString());

                            frmFormulaConfig frm = new frmFormulaConfig();
                            frm.Ini(TreeFolderNode, TreeListColumn1, true);
                            frm.FolderColumns = TreeFolderNode.TreeList.Columns;
                            frm.FormulaConfigJson = df_oldItemContent;
                            frm.SetCaption(df_FolderName, TreeListColumn1.GetTextCaption());//Caption
                            sdm.ShowDialog(frm);
                            frm.ShowDialog();
                            // mIsCancle is false only when the user confirmed the dialog.
                            if (!frm.mIsCancle)
                            {
                                string df_newItemContent = frm.FormulaConfigJson;
                                // Saves only when the text changed and is not empty, so an
                                // unchanged or cleared configuration leaves the stored record
                                // untouched.
                                if (df_oldItemContent != df_newItemContent && df_newItemContent != "")
                                {
                                    //修改变动了.

                                    int df_NodeType = 2;
                                    // The record keeps the column index as a byte, so only indexes
                                    // 0 to 255 are stored as they are.
                                    byte df_ColumnIndex = (byte)df_ColIndex;
                                    CellControlEntity CellControl1 = new CellControlEntity();
                                    // Reusing the old RID ties the write to the existing record;
                                    // the remaining fields are fixed values for a tree formula
                                    // cell, with D1 set to the tree root ID.
                                    CellControl1.RID = df_oldRID;
                                    CellControl1.ColumnIndex = df_ColumnIndex;
                                    CellControl1.NodeRID = df_FolderRID;
                                    CellControl1.NodeType = (byte)df_NodeType;
                                    CellControl1.ShowType = (byte)1;
                                    CellControl1.ControlType = (short)108;
                                    CellControl1.BaseControlType = CellControl1.ControlType;
                                    CellControl1.ItemContent = df_newItemContent;
                                    CellControl1.ControlName = "树结构公式";
                                    CellControl1.Memo255 = "";
                                    CellControl1.Column1Name = "";
                                    CellControl1.Column1Value = "";
                                    CellControl1.Column2Name = "";
                                    CellControl1.Column2Value = "";
                                    CellControl1.D1 = df_TreeExcelRootID;
                                    CellControl1.S1 = "";

                                    //--数据库操作--↓↓
                                    CellControl1.ShowType = (byte)CellControl1.ShowType;
                                    // A positive return means the write succeeded; anything else
                                    // shows the failure prompt.
                                    if (LTAnalysisDAL.tCellControlAdd(df_DecsDocFileManager, CellControl1) > 0)
                                    {
                                        int df_newRID = CellControl1.RID;
                                        // When the add leaves RID at 0, the record's ID is read
                                        // back by column, folder and root.
                                        if (df_newRID == 0)
                                        {
                                            //修改replace版后
                                            df_newRID = LTAnalysisDAL.tCellControlGetRID(df_DecsDocFileManager, df_ColumnIndex, df_FolderRID, df_TreeExcelRootID);
                                        }

                                        // Only a resolved positive RID is pushed to the document,
                                        // so its in-memory cell matches the stored one.
                                        if (df_newRID > 0)
                                        {
                                            mUCDecsDocument.ChangeCellControl(
                                            df_newRID,//增加or替换以后从新取的RID
                                            df_ColumnIndex,
                                            df_FolderRID,
                                            CellControl1.ControlType,
                                            CellControl1.BaseControlType,
                                            df_NodeType,
                                            CellControl1.ShowType,
                                            CellControl1.ItemContent,
                                            CellControl1.Column1Name,
                                            CellControl1.Column1Value,
                                            CellControl1.Column2Name,
                                            CellControl1.Column2Value,
                                            false
                                            );
                                        }
                                    }
                                    else
                                    {
                                        DialogForm.ShowPrompt("变更失败，请重试或联系软件提供商。", this);
                                    }
                                }
                            }
                            frm.Close();
                        }
                        sdm.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                sdm.Close();
            }
        }


        #endregion

        #region --属性--

        /// <summary>
        /// Write-only; sets the same font for the normal and read-only appearance, because
        /// InitializeComponent makes the editor read-only and the read-only appearance is what
        /// shows.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]

        internal Font EditorFont
        {
            set
            {
                this.txtValue.Properties.Appearance.Font = value;
                this.txtValue.Properties.AppearanceReadOnly.Font = value;
            }
        }

        /// <summary>
        /// Write-only; while a display condition matched, the passed color is ignored and the
        /// condition's back color goes to both the editor and the control.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        internal Color BackColorWyz
        {
            set
            {
                if (mIsUseShowCondictionColor)
                {
                    Color v = this.BackColor_ShowCondiction;
                    this.txtValue.Properties.AppearanceReadOnly.BackColor = v;
                    this.BackColor = v;
                }
                else
                {
                    this.txtValue.Properties.AppearanceReadOnly.BackColor = value;
                    this.BackColor = value;
                }
            }
        }
        /// <summary>
        /// Same rule as BackColorWyz, using the condition's font color when one matched.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        internal Color ForeColorWyz
        {
            set
            {
                if (mIsUseShowCondictionColor)
                {
                    Color v = this.FontColor_ShowCondiction;
                    this.txtValue.Properties.AppearanceReadOnly.ForeColor = v;
                    this.ForeColor = v;
                }
                else
                {
                    this.txtValue.Properties.AppearanceReadOnly.ForeColor = value;
                    this.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// The setter formats and writes the display text; reading returns an empty string.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public string URLAndCation
        {
            get
            {
                return "";
            }
            internal set
            {
                try
                {
                    // Percent mode: unparsable text counts as 0 and shows as 0%; for example "0.5"
                    // becomes 50 and shows as "50%", with at most two decimals.
                    if (IsShowWithPereent)
                    {
                        decimal v;
                        decimal.TryParse(value, out v);
                        this.txtValue.Text = (v * 100).ToString("0.##") + "%";
                    }
                    else
                    {
                        this.txtValue.Text = value;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// Chooses display colors for a formula result. Conditions are tested in array order and
        /// the first match wins; entries whose value or operator is empty are skipped. The color
        /// flag is cleared first so an earlier match does not carry over, and it stays cleared if
        /// any array access throws.
        /// </summary>
        internal void RefreshShowCondiction(string FormulaResult, TreeFormula TreeFormula1)
        {
            IsShowWithPereent = TreeFormula1.IsShowWithPereent;
            mIsUseShowCondictionColor = false;
            if (TreeFormula1.mIsHaveShowCondictionConfig)
            {
                try
                {
                    var aryShowCondiction_Compare = TreeFormula1.aryShowCondiction_Compare;
                    var aryShowCondiction_Value = TreeFormula1.aryShowCondiction_Value;
                    var aryShowCondiction_Value_String_FromCalc = TreeFormula1.aryShowCondiction_Value_String_FromCalc;
                    var aryShowCondiction_Value_Decimal_FromCalc = TreeFormula1.aryShowCondiction_Value_Decimal_FromCalc;
                    var aryShowCondiction_Value_IsNumber = TreeFormula1.aryShowCondiction_Value_IsNumber;
                    var aryShowCondiction_FontColor_Calc = TreeFormula1.aryShowCondiction_FontColor_Calc;
                    var aryShowCondiction_BackColor_Calc = TreeFormula1.aryShowCondiction_BackColor_Calc;


                    // Every array is indexed up to the length of the operator array, so each must
                    // be at least that long; a shorter one throws and is logged.
                    int count = aryShowCondiction_Compare.Length;
                    byte df_IsConformCondiction = 0;
                    decimal df_FormulaResult_Decimal = 0;

                    int df_UseCondictionIndex = -1;

                    for (int i = 0; i < count; i++)
                    {
                        if (aryShowCondiction_Value[i] != "" && aryShowCondiction_Compare[i] != "")
                        {
                            bool IsConformCondiction = false;
                            if (aryShowCondiction_Value_IsNumber[i])
                            {
                                // Numeric conditions parse the result on each pass, and unparsable
                                // text compares as 0. For result "12" with ">" and value 10, the
                                // condition matches and index i is chosen. An operator outside the
                                // six cases leaves the condition unmatched.
                                decimal.TryParse(FormulaResult, out df_FormulaResult_Decimal);

                                switch (aryShowCondiction_Compare[i])
                                {
                                    case "=":
                                        IsConformCondiction = (df_FormulaResult_Decimal == aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                    case "<>":
                                        IsConformCondiction = (df_FormulaResult_Decimal != aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                    case ">":
                                        IsConformCondiction = (df_FormulaResult_Decimal > aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                    case "<":
                                        IsConformCondiction = (df_FormulaResult_Decimal < aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                    case "≥":
                                        IsConformCondiction = (df_FormulaResult_Decimal >= aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                    case "≤":
                                        IsConformCondiction = (df_FormulaResult_Decimal <= aryShowCondiction_Value_Decimal_FromCalc[i]);
                                        break;
                                }
                            }
                            else
                            {
                                // Text conditions compare the trimmed result with two outcomes
                                // only: "=" tests equality and every other operator tests
                                // inequality.
                                if (aryShowCondiction_Compare[i] == "=")
                                {
                                    IsConformCondiction = FormulaResult.Trim() == aryShowCondiction_Value_String_FromCalc[i];
                                }
                                else
                                {
                                    IsConformCondiction = FormulaResult.Trim() != aryShowCondiction_Value_String_FromCalc[i];
                                }
                            }

                            // 2 marks a match, 1 a miss and 0 an unconfigured entry; only 2 stops
                            // the loop.
                            df_IsConformCondiction = IsConformCondiction ? (byte)2 : (byte)1;
                        }
                        else
                        {
                            df_IsConformCondiction = 0;//未配置
                        }

                        if (df_IsConformCondiction == 2)
                        {
                            df_UseCondictionIndex = i;
                            break;
                        }

                    }//for结束

                    // The chosen colors take effect the next time BackColorWyz and ForeColorWyz
                    // are set.
                    if (df_UseCondictionIndex >= 0)
                    {
                        FontColor_ShowCondiction = aryShowCondiction_FontColor_Calc[df_UseCondictionIndex];
                        BackColor_ShowCondiction = aryShowCondiction_BackColor_Calc[df_UseCondictionIndex];
                        mIsUseShowCondictionColor = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
        }
        #endregion
    }
}
