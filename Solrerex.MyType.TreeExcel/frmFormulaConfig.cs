using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 树结构公式设置：公式（TreeFormula 的 JSON）及可用的列
    /// </summary>
    public partial class frmFormulaConfig : XtraForm
    {
        /// <summary>
        /// Starts as cancelled, so any exit other than a validated OK reads as cancel. Only
        /// cmdOK_Click sets it false.
        /// </summary>
        internal bool mIsCancle = true;
        internal TreeListColumnCollection FolderColumns;
        private TreeListNode mCurrentNode;
        private TreeListColumn mCurrentColumn;
        private bool mIsFromCell;

        public frmFormulaConfig()
        {
            InitializeComponent();
            this.Load += frmFormulaConfig_Load;
        }

        internal string FormulaConfigJson
        {
            // Trimmed on read, so whitespace-only text counts as empty and OK rejects it.
            get { return txtFormula.Text.Trim(); }
            set { txtFormula.Text = value; }
        }

        internal void Ini(TreeListNode CurrentNode, TreeListColumn CurrentColumn, bool IsFromCell)
        {
            mCurrentNode = CurrentNode;
            mCurrentColumn = CurrentColumn;
            mIsFromCell = IsFromCell;
        }

        internal void SetCaption(string RowCaption, string ColumnCaption)
        {
            lblCaption.Text = "行：" + RowCaption + "，列：" + ColumnCaption;
        }

        /// <summary>
        /// 是否数值（可带千分位、百分号）
        /// </summary>
        internal static bool IsNumeral(string Text)
        {
            // Null counts as empty, and any number of trailing ASCII or full-width percent signs
            // is dropped. Invariant culture, so "1,234.5%" passes, while "%" alone fails.
            string text = (Text ?? "").Trim().TrimEnd('%', '％');
            return text != "" && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// 颜色文本（名称、#RRGGBB 或 ARGB 整数）转为颜色；空或无法识别时用缺省颜色
        /// </summary>
        internal static Color GetColor(string ColorText, Color DefaultColor)
        {
            string text = (ColorText ?? "").Trim();
            if (text == "")
            {
                return DefaultColor;
            }
            // Integers are tried before colour names and include alpha. For example, "255" gives
            // blue with alpha 0, which is fully transparent.
            if (int.TryParse(text, out int argb))
            {
                return Color.FromArgb(argb);
            }
            try
            {
                Color color = ColorTranslator.FromHtml(text);
                // Unrecognised text either throws or yields an empty colour, and both fall back to
                // the default.
                return color.IsEmpty ? DefaultColor : color;
            }
            catch (Exception)
            {
                return DefaultColor;
            }
        }

        private void frmFormulaConfig_Load(object sender, EventArgs e)
        {
            lstColumns.Items.Clear();
            if (FolderColumns != null)
            {
                foreach (TreeListColumn column in FolderColumns)
                {
                    if (column.Visible)
                    {
                        // Only visible columns are listed, each as absolute index plus caption,
                        // e.g. "3：Amount".
                        lstColumns.Items.Add(column.AbsoluteIndex + "：" + column.GetTextCaption());
                    }
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                string json = FormulaConfigJson;
                if (json == "" || TreeFormula.GetTreeFormula(json) == null)
                {
                    DialogForm.ShowPrompt("公式格式不正确，请确认后重试。", this);
                    return;
                }
                // Set only after the JSON parses. Hide rather than close leaves the text readable
                // by the caller.
                mIsCancle = false;
                this.Hide();
            }
            catch (Exception ex)
            {
                // On error the dialog stays open and mIsCancle keeps its prior value.
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            mIsCancle = true;
            this.Hide();
        }
    }
}
