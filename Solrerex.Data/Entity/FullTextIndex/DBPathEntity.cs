using System;
        using System.Xml.Serialization;

        namespace Solrerex.Data.Entity.FullTextIndex
        {
            /// <summary>
            /// Mutable holder with no checks in any setter. A new instance has RID and DBID 0,
            /// DBPath null, FinishedTime DateTime.MinValue and Rstatus 0 until they are assigned.
            /// </summary>
            public class DBPathEntity
            {
                /// <summary>Private field RID.</summary>
                private int  mRID;      
                /// <summary>Private field DBID.</summary>
                private int  mDBID;      
                /// <summary>Private field DBPath.</summary>
                private String  mDBPath;      
                /// <summary>Private field FinishedTime.</summary>
                private System.DateTime  mFinishedTime;      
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
        /// Public property DBPath.
        /// </summary>
        public String DBPath {
            get {
                  return mDBPath;
            }
            set {
                  mDBPath = value;
            }

        }
                /// <summary>
        /// Public property FinishedTime.
        /// </summary>
        public System.DateTime FinishedTime {
            get {
                  return mFinishedTime;
            }
            // The value is stored as given. Its DateTimeKind is not converted, so UTC and local
            // times stay as they were passed.
            set {
                  mFinishedTime = value;
            }

        }
                /// <summary>
        /// Public property Rstatus.
        /// </summary>
        public byte Rstatus {
            get {
                  return mRstatus;
            }
            // Holds only 0 to 255. An int status needs an explicit cast, which wraps silently
            // outside a checked context: (byte)256 gives 0.
            set {
                  mRstatus = value;
            }

        }
        
    }
        }
