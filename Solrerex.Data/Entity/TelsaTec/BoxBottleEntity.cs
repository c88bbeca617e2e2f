/*
 * Turns a bottle ID string into a bottle serial and a one-byte day offset between the date in the
 * ID and a box timestamp. It keeps these together with a box serial and a status byte that callers
 * set.
 */
using System;

namespace Solrerex.Data.Entity.TelsaTec
{
    public class BoxBottleEntity
    {
        #region Fields

        private int mBoxSN;
        private int mBottleSN;
        private byte mBSNDateOffset;
        private byte mRstatus;

        #endregion Fields

        #region Methods

        public BoxBottleEntity(string bottleID, DateTime BoxIDSNTime)
        {
            // The first six characters are read as yyMMdd with the century fixed at 20, characters
            // 6 and 7 are skipped, and the rest is the serial.
            string mmm = bottleID.Substring(0, 6);
            string nnn = bottleID.Substring(8);
            string yyyy = "20" + mmm.Substring(0, 2);
            string MM = mmm.Substring(2, 2);
            string dd = mmm.Substring(4);
            int year = Convert.ToInt16(yyyy);
            int month = Convert.ToInt16(MM);
            int day = Convert.ToInt16(dd);
            DateTime BSNDateTime = new DateTime(year, month, day);
            // Example: ID date 240101 with box time 2024-01-05 gives 4; only the date part of the
            // box time counts.
            int ldiff = Convert.ToInt32((BoxIDSNTime.Date - BSNDateTime).TotalDays);
            if (ldiff != 0)
            {
                if (ldiff > 125)
                {
                    ldiff = 125;
                }
                else if (ldiff < -125)
                {
                    ldiff = -125;
                }
                if (ldiff >= 0)
                    mBSNDateOffset = Convert.ToByte(ldiff);
                else
                    mBSNDateOffset = Convert.ToByte(Math.Abs(255 + ldiff + 1));
            }
            // If the part after character 8 is not numeric, this throws FormatException.
            mBottleSN = Convert.ToInt32(nnn);
        }

        #endregion Methods

        #region Properties

        public int BoxSN
        {
            get { return mBoxSN; }
            set { mBoxSN = value; }
        }

        public int BottleSN
        {
            get { return mBottleSN; }
            set { mBottleSN = value; }
        }

        public byte BSNDateOffset
        {
            get { return mBSNDateOffset; }
            set { mBSNDateOffset = value; }
        }

        public byte Rstatus
        {
            get { return mRstatus; }
            set { mRstatus = value; }
        }

        #endregion Properties
    }
}
