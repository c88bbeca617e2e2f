/*
 * Holds one record tied to a file path: a recent date, a minute count, a status byte, a creation
 * date and an integer RID. Each get/set property wraps a private field and stores values as given,
 * without validation.
 */
using System;

namespace Solrerex.Data.Entity.FileAssistant
{
    public class LearnQAEntity
    {
        private int mRID;
        private string mFullFilePath;
        private DateTime mNearLearnDate;
        /// <summary>
        /// Nothing rejects a negative count, so any int is kept as given.
        /// </summary>
        private int mNearWeekUseMinutes;
        /// <summary>
        /// Being a Byte, Status can only hold values 0 through 255.
        /// </summary>
        private Byte mStatus;
        private DateTime mCreateDate;
        public int RID
        {
            get { return this.mRID; }
            set { this.mRID = value; }
        }
        public string FullFilePath
        {
            get { return this.mFullFilePath; }
            set { this.mFullFilePath = value; }
        }
        public DateTime NearLearnDate
        {
            get { return this.mNearLearnDate; }
            set { this.mNearLearnDate = value; }
        }
        public int NearWeekUseMinutes
        {
            get { return this.mNearWeekUseMinutes; }
            set { this.mNearWeekUseMinutes = value; }
        }
        public Byte Status
        {
            get { return this.mStatus; }
            set { this.mStatus = value; }
        }
        public DateTime CreateDate
        {
            get { return this.mCreateDate; }
            set { this.mCreateDate = value; }
        }
    }
}
