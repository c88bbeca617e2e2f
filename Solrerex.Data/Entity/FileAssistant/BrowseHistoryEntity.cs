/*
 * Holds one record of a browsed page: its title, URL, a modification timestamp and an integer RID.
 * Each get/set property wraps a private field and stores values unchanged, with no checks.
 */
using System;

namespace Solrerex.Data.Entity.FileAssistant
{
    public class BrowseHistoryEntity
    {
        private int mRID;
        /// <summary>
        /// Stays DateTime.MinValue until set, while the string fields stay null.
        /// </summary>
        private DateTime mModifyDate;
        private string mPageTitle;
        private string mURL;
        public int RID
        {
            get { return this.mRID; }
            set { this.mRID = value; }
        }
        public DateTime ModifyDate
        {
            get { return this.mModifyDate; }
            set { this.mModifyDate = value; }
        }
        public string PageTitle
        {
            get { return this.mPageTitle; }
            set { this.mPageTitle = value; }
        }
        public string URL
        {
            get { return this.mURL; }
            set { this.mURL = value; }
        }
    }
}
