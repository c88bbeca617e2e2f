using System;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 文档的界面配置：树表部分（视图、检查框、行字体、行高）见 TreeExcel 的 TreeExcelConfig；
    /// 这里加上 2024 表格的是否显示表单组件、分隔条位置，保存在文档的 tConfigForExcelSheet 表中
    /// </summary>
    public class TreeExcelConfig : Solrerex.MyType.TreeExcel.TreeExcelConfig
    {
        internal DecsDocFileManager mDecsDocFileManager;

        private bool mIsShowInDesktop;
        private int mTreeExcelSplitterPosition = 400;
        private int mTreeMemoSplitterPosition = 400;
        private int mRowMemoSplitterPosition = 200;

        internal TreeExcelConfig(DecsDocFileManager decsDocFileManager) : base(decsDocFileManager, 0)
        {
            mDecsDocFileManager = decsDocFileManager;
        }

        /// <summary>
        /// 从文档读出配置
        /// </summary>
        internal new void Ini()
        {
            // Declared with new, so this runs only when called through this type. Base settings
            // are read first.
            base.Ini();
            // Stored as "1" or "0". Any other stored text reads as false, and a missing key keeps
            // the current value.
            mIsShowInDesktop = Read("IsShowInDesktop", mIsShowInDesktop ? "1" : "0") == "1";
            mTreeExcelSplitterPosition = ReadInt("TreeExcelSplitterPosition", mTreeExcelSplitterPosition);
            mTreeMemoSplitterPosition = ReadInt("TreeMemoSplitterPosition", mTreeMemoSplitterPosition);
            mRowMemoSplitterPosition = ReadInt("RowMemoSplitterPosition", mRowMemoSplitterPosition);
        }

        internal bool IsShowInDesktop
        {
            get { return mIsShowInDesktop; }
            // Each setter writes through to the document at once.
            set { mIsShowInDesktop = value; Write("IsShowInDesktop", value ? "1" : "0"); }
        }

        internal int TreeExcelSplitterPosition
        {
            get { return mTreeExcelSplitterPosition; }
            set { mTreeExcelSplitterPosition = value; Write("TreeExcelSplitterPosition", value.ToString()); }
        }

        internal int TreeMemoSplitterPosition
        {
            get { return mTreeMemoSplitterPosition; }
            set { mTreeMemoSplitterPosition = value; Write("TreeMemoSplitterPosition", value.ToString()); }
        }

        internal int RowMemoSplitterPosition
        {
            get { return mRowMemoSplitterPosition; }
            set { mRowMemoSplitterPosition = value; Write("RowMemoSplitterPosition", value.ToString()); }
        }

        /// <summary>
        /// 屏幕宽度变小时，分隔条位置不超过屏幕的一半
        /// </summary>
        internal void CheckScreenWidth(int width)
        {
            // Caps at the integer half of the width, e.g. width 1001 caps at 500. It goes through
            // the setters so clamped values are written back. RowMemoSplitterPosition is not
            // clamped.
            if (mTreeExcelSplitterPosition > width / 2)
            {
                TreeExcelSplitterPosition = width / 2;
            }
            if (mTreeMemoSplitterPosition > width / 2)
            {
                TreeMemoSplitterPosition = width / 2;
            }
        }

        private string Read(string key, string defaultValue)
        {
            string value = LTAnalysisDAL.tConfigForExcelSheetSelectValueWithKey(mDecsDocFileManager, key).Trim();
            // A missing or blank stored value falls back to the default, so an empty string cannot
            // be kept as a real value.
            return value == "" ? defaultValue : value;
        }

        private int ReadInt(string key, int defaultValue)
        {
            int value;
            // Non-numeric stored text also falls back to the default.
            return int.TryParse(Read(key, ""), out value) ? value : defaultValue;
        }

        private void Write(string key, string value)
        {
            LTAnalysisDAL.tConfigForExcelSheetUpdate(mDecsDocFileManager, key, value);
        }
    }
}
