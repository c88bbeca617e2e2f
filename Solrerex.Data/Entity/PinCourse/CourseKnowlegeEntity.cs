/*
 * Holds one record's values in private fields behind get/set properties that store and return
 * exactly what is assigned, with no validation or conversion. No property depends on another or
 * needs a set order, and a new instance starts at type defaults: zero numbers, null strings and
 * DateTime.MinValue dates.
 */
using System;

namespace Solrerex.Data.Entity.PinCourse
{
    public class CourseKnowlegeEntity
    {
        private int mRID;
        public int RID
        {
            get { return mRID; }
            set { mRID = value; }
        }
        private string mCatalogGUID;
        public string CatalogGUID
        {
            get { return mCatalogGUID; }
            set { mCatalogGUID = value; }
        }
        private string mKnowlegeTitle;
        public string KnowlegeTitle
        {
            get { return mKnowlegeTitle; }
            set { mKnowlegeTitle = value; }
        }
        private string mKnowlegeHTML;
        public string KnowlegeHTML
        {
            get { return mKnowlegeHTML; }
            set { mKnowlegeHTML = value; }
        }
        private int mDSort;
        public int DSort
        {
            get { return mDSort; }
            set { mDSort = value; }
        }
        /// <summary>
        /// Rstatus is a byte, so it holds only 0 to 255, and an int value needs an explicit cast
        /// such as (byte)1 to be assigned.
        /// </summary>
        private byte mRstatus;
        public byte Rstatus
        {
            get { return mRstatus; }
            set { mRstatus = value; }
        }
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
