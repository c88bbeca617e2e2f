using System;

namespace Solrerex.Data.Entity.TDMS
{
    /// <summary>
    /// Plain holder of one record's values: each property reads and writes its own private field
    /// with no checks, conversion or change tracking, so any value the caller assigns is stored as
    /// is.
    /// </summary>
    public class tTreeDocumentEntity
    {
        #region 字段

        private int mRID;
        private int mParentID;
        private int mDisplaySort;
        private string mtopic;
        /// <summary>
        /// Like mAttachCount, mNodeType and mIsHaveRTF, this is a byte, so only 0 to 255 fit; an
        /// int must be cast, and an unchecked cast truncates, e.g. 300 becomes 44.
        /// </summary>
        private byte mRstatus;
        private string mMemo255;
        /// <summary>
        /// Nothing in this class stamps either date when the object is created or changed; both
        /// hold whatever a caller assigns.
        /// </summary>
        private DateTime mCreateDate;
        private DateTime mModifyDate;
        private byte mAttachCount;
        private byte mNodeType;
        private byte mIsHaveRTF;

        #endregion 字段

        #region 属性

        public int RID
        {
            get { return mRID; }
            set { mRID = value; }
        }

        public int ParentID
        {
            get { return mParentID; }
            set { mParentID = value; }
        }

        public int DisplaySort
        {
            get { return mDisplaySort; }
            set { mDisplaySort = value; }
        }

        public string topic
        {
            get { return mtopic; }
            set { mtopic = value; }
        }

        public byte Rstatus
        {
            get { return mRstatus; }
            set { mRstatus = value; }
        }

        public string Memo255
        {
            get { return mMemo255; }
            set { mMemo255 = value; }
        }

        public DateTime CreateDate
        {
            get { return mCreateDate; }
            set { mCreateDate = value; }
        }

        public DateTime ModifyDate
        {
            get { return mModifyDate; }
            set { mModifyDate = value; }
        }

        public byte AttachCount
        {
            get { return mAttachCount; }
            set { mAttachCount = value; }
        }

        public byte NodeType
        {
            get { return mNodeType; }
            set { mNodeType = value; }
        }

        public byte IsHaveRTF
        {
            get { return mIsHaveRTF; }
            set { mIsHaveRTF = value; }
        }

        #endregion 属性

        #region 构造函数

        /// <summary>
        /// Assigns nothing, so the numbers start at 0, the strings at null and the dates at
        /// DateTime.MinValue until a caller fills them.
        /// </summary>
        public tTreeDocumentEntity()
        {

        }

        #endregion 构造函数
    }
}
