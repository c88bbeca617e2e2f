/*
 * Carries one record as private fields behind get/set properties that pass values through
 * untouched, so any checking falls to callers. There is no constructor logic and no link between
 * members; until set, the numbers read 0, the strings null and both dates DateTime.MinValue.
 */
using System;

namespace Solrerex.Data.Entity.PinCourse
{
    public class KnowlegeQAEntity
    {
        private int mRID;
        public int RID
        {
            get { return mRID; }
            set { mRID = value; }
        }
        private int mKnowlegeID;
        public int KnowlegeID
        {
            get { return mKnowlegeID; }
            set { mKnowlegeID = value; }
        }
        private string mQATarget;
        public string QATarget
        {
            get { return mQATarget; }
            set { mQATarget = value; }
        }
        /// <summary>
        /// QAType and Rstatus are bytes limited to 0 to 255, so assigning an int such as 3 needs a
        /// cast like (byte)3.
        /// </summary>
        private byte mQAType;
        public byte QAType
        {
            get { return mQAType; }
            set { mQAType = value; }
        }
        private string mQ;
        public string Q
        {
            get { return mQ; }
            set { mQ = value; }
        }
        private string mA;
        public string A
        {
            get { return mA; }
            set { mA = value; }
        }
        private int mDsort;
        public int Dsort
        {
            get { return mDsort; }
            set { mDsort = value; }
        }
        private byte mRstatus;
        public byte Rstatus
        {
            get { return mRstatus; }
            set { mRstatus = value; }
        }
        /// <summary>
        /// Neither date is stamped on creation or on any change; each stays DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime mCreateDate;
        public DateTime CreateDate
        {
            get { return mCreateDate; }
            set { mCreateDate = value; }
        }
        private DateTime mModifyDate;
        public DateTime ModifyDate
        {
            get { return mModifyDate; }
            set { mModifyDate = value; }
        }
    }
}
