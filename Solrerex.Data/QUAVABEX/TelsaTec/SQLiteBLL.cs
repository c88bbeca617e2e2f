/*
 * Records a serial-number bucket against the current hour, calling SQLiteDAL.tBottleTimeAdd first
 * when tBottleTimeExists returns 0.
 */
using System;

namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    public class SQLiteBLL
    {
        public static void tBottleTimeUpdate(int SN)
        {
            if (SQLiteDAL.tBottleTimeExists() == 0)
            {
                SQLiteDAL.tBottleTimeAdd();
            }
            string sSN;
            // Integer division keeps the leading digits, so 123456 gives 12 ("S12") and 56789
            // gives 5, which is padded to "S05".
            int _SN = SN / 10000;

            sSN = "S" + (_SN < 10 ? "0" + _SN.ToString() : _SN.ToString());
            byte nHourTag = Convert.ToByte(DateTime.Now.Hour);
            SQLiteDAL.tBottleTimeUpdate(sSN, nHourTag);//更新每天汇总时间段小时的字段
        }
    }
}
