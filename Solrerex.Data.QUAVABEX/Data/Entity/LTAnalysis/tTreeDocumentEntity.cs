/*
 * Holds one record's values as plain get/set properties with private backing fields, with no
 * validation or logic between them.
 */
using System;

namespace Solrerex.Data.Entity.LTAnalysis
{
    public class tTreeDocumentEntity
    {
        /// <summary>
        /// The constructor assigns nothing, so until set the int fields are 0, strings null, dates
        /// DateTime.MinValue and byte fields 0.
        /// </summary>
        public tTreeDocumentEntity()
        {

        }

        int mRID;

        /// <summary>
        /// Each setter stores the value unchanged, so negative or duplicate ids are accepted as
        /// given.
        /// </summary>
        public int RID
        {
            get { return mRID; }
            set { mRID = value; }
        }
        int mParentID;

        public int ParentID
        {
            get { return mParentID; }
            set { mParentID = value; }
        }
        int mDisplaySort;

        public int DisplaySort
        {
            get { return mDisplaySort; }
            set { mDisplaySort = value; }
        }
        string mtopic;

        /// <summary>
        /// Accepts any string, including null or empty.
        /// </summary>
        public string topic
        {
            get { return mtopic; }
            set { mtopic = value; }
        }
        byte mRstatus;

        /// <summary>
        /// Byte properties hold only 0 to 255; callers with an int must cast, and an unchecked cast
        /// of 256 stores 0.
        /// </summary>
        public byte Rstatus
        {
            get { return mRstatus; }
            set { mRstatus = value; }
        }
        string mMemo255;

        public string Memo255
        {
            get { return mMemo255; }
            set { mMemo255 = value; }
        }
        DateTime mCreateDate;

        /// <summary>
        /// Stored exactly as passed, with no time zone or Kind conversion.
        /// </summary>
        public DateTime CreateDate
        {
            get { return mCreateDate; }
            set { mCreateDate = value; }
        }
        DateTime mModifyDate;

        public DateTime ModifyDate
        {
            get { return mModifyDate; }
            set { mModifyDate = value; }
        }
        byte mAttachCount;

        public byte AttachCount
        {
            get { return mAttachCount; }
            set { mAttachCount = value; }
        }
        byte mNodeType;

        public byte NodeType
        {
            get { return mNodeType; }
            set { mNodeType = value; }
        }


        byte mIsHaveRTF;

        public byte IsHaveRTF
        {
            get { return mIsHaveRTF; }
            set { mIsHaveRTF = value; }
        }
    }

}
