/*
 * Holds an int RID, a DateTime and two strings (page title and URL) as a mutable data object whose
 * properties read and write private fields without checks.
 */
namespace Solrerex.Data.Entity.WebURL
{
    using System;

    public class BrowseHistoryEntity
    {
        private int mRID;
        /// <summary>
        /// Left at DateTime.MinValue until assigned; the string fields stay null until set.
        /// </summary>
        private System.DateTime mModifyDate;
        private string mPageTitle;
        private string mURL;

        public int RID { get { return mRID; } set { mRID = value; } }

        public System.DateTime ModifyDate { get { return mModifyDate; } set { mModifyDate = value; } }

        public string PageTitle { get { return mPageTitle; } set { mPageTitle = value; } }

        public string URL { get { return mURL; } set { mURL = value; } }
    }
}
