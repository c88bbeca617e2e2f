using System;
        using System.Xml.Serialization;

        namespace Solrerex.Data.Entity.FullTextIndex
        {
            /// <summary>
            /// Setters store values unchecked. A new instance has FileID 0, FileName null and
            /// LastIndexDate DateTime.MinValue.
            /// </summary>
            public class FileEntity
            {
                /// <summary>Private field RID.</summary>
                private int  mRID;      
                /// <summary>Private field FileID.</summary>
                private long  mFileID;      
                /// <summary>Private field FolderID.</summary>
                private int  mFolderID;      
                /// <summary>Private field FileName.</summary>
                private String  mFileName;      
                /// <summary>Private field LastIndexDate.</summary>
                private System.DateTime  mLastIndexDate;      
                /// <summary>Private field RStatus.</summary>
                private byte  mRStatus;      
        /// <summary>
        /// Public property RID.
        /// </summary>
        public int RID {
            get {
                  return mRID;
            }
            set {
                  mRID = value;
            }

        }
                /// <summary>
        /// Public property FileID.
        /// </summary>
        public long FileID {
            get {
                  return mFileID;
            }
            // FileID is a long while RID and FolderID are int, so an ID above 2,147,483,647 fits
            // here but not in those fields.
            set {
                  mFileID = value;
            }

        }
                /// <summary>
        /// Public property FolderID.
        /// </summary>
        public int FolderID {
            get {
                  return mFolderID;
            }
            set {
                  mFolderID = value;
            }

        }
                /// <summary>
        /// Public property FileName.
        /// </summary>
        public String FileName {
            get {
                  return mFileName;
            }
            set {
                  mFileName = value;
            }

        }
                /// <summary>
        /// Public property LastIndexDate.
        /// </summary>
        public System.DateTime LastIndexDate {
            get {
                  return mLastIndexDate;
            }
            // An unassigned date and an explicit DateTime.MinValue read back the same, so this
            // property cannot tell them apart.
            set {
                  mLastIndexDate = value;
            }

        }
                /// <summary>
        /// Public property RStatus.
        /// </summary>
        public byte RStatus {
            get {
                  return mRStatus;
            }
            // Range is 0 to 255, as for Rstatus on the other entities. The casing differs, which
            // matters to anything that binds by property name.
            set {
                  mRStatus = value;
            }

        }
        
    }
        }
