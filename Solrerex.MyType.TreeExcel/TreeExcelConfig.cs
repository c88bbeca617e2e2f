using System;
using System.Drawing;
using Solrerex.Data.QUAVABEX.LTAnalysis;

namespace Solrerex.MyType.TreeExcel
{
    /// <summary>
    /// 文档的树表设置（行字体、标题字体、行高、检查框、行过滤、视图类型），按文档根节点保存在文档的 tConfig 表中
    /// </summary>
    public class TreeExcelConfig
    {
        private readonly DecsDocFileManager mDecsDocFileManager;
        private readonly int mTreeExcelRootID;
        private bool mIsUseCheckList;
        private bool mIsUseRowFilter;
        private int mTreeRowHeight = 22;
        private string mViewType = "Web";

        public TreeExcelConfig(DecsDocFileManager decsDocFileManager, int TreeExcelRootID)
        {
            mDecsDocFileManager = decsDocFileManager;
            mTreeExcelRootID = TreeExcelRootID;
        }

        /// <summary>行字体</summary>
        public Font TreeRowFont { get; set; } = new Font("宋体", 10.5F);

        /// <summary>列标题字体</summary>
        public Font TreeHeadFont { get; set; } = new Font("宋体", 10.5F);

        /// <summary>
        /// 从文档读出设置（未保存过的项保持当前值）
        /// </summary>
        public void Ini()
        {
            // The current value is passed as the default, so a key never saved leaves it
            // unchanged. The flags are stored as "1" or "0".
            mIsUseCheckList = Read("IsUseCheckList", mIsUseCheckList ? "1" : "0") == "1";
            mIsUseRowFilter = Read("IsUseRowFilter", mIsUseRowFilter ? "1" : "0") == "1";
            mViewType = Read("ViewType", mViewType);
            int rowHeight;
            // Only a positive integer replaces the row height. "0", "-5" or text keep the current
            // value, 22 until set.
            if (int.TryParse(Read("TreeRowHeight", ""), out rowHeight) && rowHeight > 0)
            {
                mTreeRowHeight = rowHeight;
            }
            TreeRowFont = ReadFont("TreeRowFont", TreeRowFont);
            TreeHeadFont = ReadFont("TreeHeadFont", TreeHeadFont);
        }

        /// <summary>是否用检查框</summary>
        public bool IsUseCheckList
        {
            get { return mIsUseCheckList; }
            // Setters write to the document immediately. With no DecsDocFileManager the value
            // lives only in memory.
            set { mIsUseCheckList = value; Write("IsUseCheckList", value ? "1" : "0"); }
        }

        /// <summary>是否显示行过滤</summary>
        public bool IsUseRowFilter
        {
            get { return mIsUseRowFilter; }
            set { mIsUseRowFilter = value; Write("IsUseRowFilter", value ? "1" : "0"); }
        }

        /// <summary>行高</summary>
        public int TreeRowHeight
        {
            get { return mTreeRowHeight; }
            set { mTreeRowHeight = value; Write("TreeRowHeight", value.ToString()); }
        }

        /// <summary>视图类型：Web、WebExcel、Excel、ExcelProperty</summary>
        public string ViewType
        {
            get { return mViewType; }
            set { mViewType = value; Write("ViewType", value); }
        }

        /// <summary>
        /// 保存字体（行字体、标题字体）
        /// </summary>
        public void SaveFonts()
        {
            // Only name and size are stored, as "Name,Size", for example "宋体,10.5". Style is not
            // kept.
            Write("TreeRowFont", TreeRowFont.Name + "," + TreeRowFont.Size);
            Write("TreeHeadFont", TreeHeadFont.Name + "," + TreeHeadFont.Size);
        }

        private Font ReadFont(string key, Font defaultFont)
        {
            string[] value = Read(key, "").Split(',');
            float size;
            // Requires exactly two comma-separated parts and a positive size, otherwise the
            // default font stays. A size written with a comma decimal separator splits into three
            // parts and is ignored.
            if (value.Length == 2 && value[0] != "" && float.TryParse(value[1], out size) && size > 0)
            {
                return new Font(value[0], size);
            }
            return defaultFont;
        }

        private string Read(string key, string defaultValue)
        {
            // With no DecsDocFileManager every read returns its default, and a stored empty value
            // does too.
            if (mDecsDocFileManager == null)
            {
                return defaultValue;
            }
            string value = LTAnalysisDAL.tConfigSelectValueWithKey(mDecsDocFileManager, key, mTreeExcelRootID).Trim();
            return value == "" ? defaultValue : value;
        }

        private void Write(string key, string value)
        {
            if (mDecsDocFileManager != null)
            {
                LTAnalysisDAL.tConfigUpdate(mDecsDocFileManager, key, value, mTreeExcelRootID);
            }
        }
    }
}
