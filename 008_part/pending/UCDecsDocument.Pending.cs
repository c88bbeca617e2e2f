using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// TEMPORARY (issue 6): the members of UCDecsDocument that the built cell controls and dialogs call, until issue 7
    /// builds UCDecsDocument's 14 partial files (which declare every one of these). Delete this file then.
    /// </summary>
    public partial class UCDecsDocument : XtraUserControl
    {
        internal TreeExcelConfig mTreeExcelConfig;
        internal DecsDocFileManager mDecsDocFileManager;
        internal static int ColumnAAbsoluteIndex = 6;
        internal static string[] mColumnsOriginalCaption = null;
        internal TreeList tlFolder;
        private DocumentTypeEnum mDocumentType;
        private int mTreeExcelRootID;

        internal UCDecsDocument(TreeExcelConfig treeExcelConfig, TreeList tlFolder1, int TreeExcelRootID)
        {
            mTreeExcelConfig = treeExcelConfig;
            tlFolder = tlFolder1;
            mTreeExcelRootID = TreeExcelRootID;
        }

        public DocumentTypeEnum DocumentType
        {
            get { return this.mDocumentType; }
            set { this.mDocumentType = value; }
        }

        public int TreeExcelRootID => mTreeExcelRootID;

        public event Action<UCFileLink> OnSelectFileClicked;
        public event Action<string> OnURLClicked;
        /// <summary>cell value written by a cell control: (field name, value, node)</summary>
        internal event Action<string, string, TreeListNode> OnCellValueChanged;
        /// <summary>cell-control configuration changed: the document reloads its cell controls</summary>
        internal event Action OnCellControlsChanged;

        internal static int GetRowColor(TreeListNode node)
        {
            return node == null ? 0 : Convert.ToInt32(node.GetValue("Judgement"));
        }

        internal static Color GetForeColor(int RowColor)
        {
            return RowColor == 2 || RowColor == 6 || RowColor == 8 || RowColor < 1 || RowColor > 11 ? Color.Black : Color.White;
        }

        internal static Color GetBackColor(int RowColor)
        {
            Color[] backColors = { Color.White, Color.Green, Color.Yellow, Color.Red, Color.Blue, Color.Black, Color.Orange, Color.Purple, Color.Pink, Color.Brown, Color.Gray, Color.Maroon };
            return RowColor >= 1 && RowColor <= 11 ? backColors[RowColor] : Color.White;
        }

        public TreeListNode GetNodeByRID(int RID)
        {
            return tlFolder?.FindNodeByFieldValue("RID", RID);
        }

        internal void CellValueChanged(string fieldName, string eValue, TreeListNode currrentNode, bool eChangedByUser)
        {
            OnCellValueChanged?.Invoke(fieldName, eValue, currrentNode);
        }

        internal void SelectingFileName(UCFileLink UCFileLink1)
        {
            OnSelectFileClicked?.Invoke(UCFileLink1);
        }

        internal void OpenURL(string URL)
        {
            OnURLClicked?.Invoke(URL);
        }

        internal void ChangeCellControl(int RID, int columnIndex,
            int nodeRID, int controlType, int baseControlType, int nodeType, int showType,
            string itemContent, string column1Name, string column1Value, string column2Name, string column2Value,
            bool IsBrotliCompress)
        {
            OnCellControlsChanged?.Invoke();
        }

        internal void ClearCellControlConfig(int nodeType, int RID, int columnIndex, int nodeRID)
        {
            OnCellControlsChanged?.Invoke();
        }

        internal void IniCellControlData()
        {
            OnCellControlsChanged?.Invoke();
        }

        internal void RefreshFolder()
        {
            tlFolder?.Invalidate();
        }

        internal void CalcFormulas()
        {
            OnCellControlsChanged?.Invoke();
        }
    }
}
