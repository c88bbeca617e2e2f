using System;
        using System.Xml.Serialization;

        namespace Solrerex.Data.Entity.FullTextIndex
        {
            /// <summary>
            /// Setters store values unchecked. A new instance has RID, DBID, FolderLevel and
            /// Rstatus 0 and RelativePath null.
            /// </summary>
            public class FolderEntity
            {
                /// <summary>Private field RID.</summary>
                private int  mRID;      
                /// <summary>Private field DBID.</summary>
                private int  mDBID;      
                /// <summary>Private field FolderLevel.</summary>
                private byte  mFolderLevel;      
                /// <summary>Private field RelativePath.</summary>
                private String  mRelativePath;      
                /// <summary>Private field Rstatus.</summary>
                private byte  mRstatus;      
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
        /// Public property DBID.
        /// </summary>
        public int DBID {
            get {
                  return mDBID;
            }
            set {
                  mDBID = value;
            }

        }
                /// <summary>
        /// Public property FolderLevel.
        /// </summary>
        public byte FolderLevel {
            get {
                  return mFolderLevel;
            }
            // Holds 0 to 255. A depth taken from an int needs an explicit cast, and 256 would wrap
            // to 0 unless checked.
            set {
                  mFolderLevel = value;
            }

        }
                /// <summary>
        /// Public property RelativePath.
        /// </summary>
        public String RelativePath {
            get {
                  return mRelativePath;
            }
            // Null and the empty string are both accepted and kept distinct.
            set {
                  mRelativePath = value;
            }

        }
                /// <summary>
        /// Public property Rstatus.
        /// </summary>
        public byte Rstatus {
            get {
                  return mRstatus;
            }
            set {
                  mRstatus = value;
            }

        }
        
    }
        }
