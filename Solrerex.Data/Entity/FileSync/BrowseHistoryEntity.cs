/*
 * Holds a file's size, name and last modification date as plain properties that store whatever
 * they are given, with no checks on null names or negative sizes.
 */
using System;

namespace Solrerex.Data.Entity.FileSync {
    public class BrowseHistoryEntity {
        private Int64 mFileSize;
        private String mFileName;
        /// <summary>
        /// Stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime mModifyDate;
        public Int64 FileSize {
            get { return this.mFileSize; }
            set {
                this.mFileSize = value;
            }
        }
        public String FileName {
            get { return this.mFileName; }
            set {
                this.mFileName = value;
            }
        }

        public DateTime ModifyDate {
            get { return mModifyDate; }
            set { 
                mModifyDate = value;
            }
        }
    }
}
