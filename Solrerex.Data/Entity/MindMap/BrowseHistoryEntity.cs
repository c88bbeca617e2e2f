/*
 * Holds one browsing-history record in four mutable fields, each property reading or writing its
 * field directly with no checks.
 */
using System;

namespace Solrerex.Data.Entity.MindMap
{
 public   class BrowseHistoryEntity
    {
     /// <summary>
     /// 序列号
     /// </summary>
     private Int32 mRID;
      /// <summary>
      /// 最后修改日期
      /// </summary>
     private DateTime mModifyDate;
      /// <summary>
      /// 页面标题
      /// </summary>
     private String mPageTitle;
      /// <summary>
      /// 页面地址
      /// </summary>
     private String mURL;

        /// <summary>
        /// No range check, so zero, negative or repeated values are stored as given; an unset
        /// instance reads 0.
        /// </summary>
        public Int32 RID   //序列号
           {
               get
               {
                   return mRID;
               }
               set
               {
                   mRID = value;
               }
          }
        /// <summary>
        /// Reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime ModifyDate//最后修改日期
        {
            get
            {
                return mModifyDate;
            }
            set
            {
                mModifyDate = value;
            }
        }
        /// <summary>
        /// Null until assigned; empty or null strings are accepted unchanged.
        /// </summary>
        public String PageTitle//页面标题
        {
            get
            {
                return mPageTitle;
            }
            set
            {
                mPageTitle = value;
            }
        }
        /// <summary>
        /// Stored as raw text; the setter neither parses nor validates the address.
        /// </summary>
        public String URL//页面地址
        {
            get
            {
                return mURL;
            }
            set
            {
                mURL = value;
            }
        }
    }
}
