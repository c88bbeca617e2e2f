/*
 * Draws random values from one shared System.Random, locking on it around each Next call because
 * Random is not thread-safe. Get1To3Rand picks a count of 1, 2 or 3 with about equal odds. The
 * other two methods draw repeatedly until they hit a value absent from the caller's exclusion
 * array, so that array must leave at least one reachable value or the loop never ends.
 */
using System;

namespace Solrerex.EvneVan.Utility
{
    public class MyRandom
    {
        #region 随机英文字母

        /// <summary>
        /// 任意1-3个字符的组合
        /// </summary>
        /// <returns></returns>
        public static int Get1To3Rand()
        {
            int iRandCharCount = 1;
            Random rdPinyin;
            //使用共享的随机数生成器
            rdPinyin = mrdShared;
            int rand;
            lock (mrdShared)
            {
                // Next(1, 300000) returns 1..299999: 1..100000 gives 1, 100001..200000 gives 2,
                // and 200001..299999 gives 3, each close to a third.
                rand = rdPinyin.Next(1, 300000);
            }
            if (rand > 200000)
            {
                iRandCharCount = 3;
            }
            else if (rand > 100000)
            {
                iRandCharCount = 2;
            }
            else
            {
                iRandCharCount = 1;
            }
            return iRandCharCount;
        }

        /// <summary>
        /// 返回随机拼音
        /// </summary>
        /// <param name="aryRandPinyin"></param>
        /// <returns></returns>
        public static string GetRandPinyin(string[] aryRandPinyin)
        {
            string sRandPinyin = "";

            Random rdPinyin = mrdShared;
            int iRandPinyinIndex;
            bool isConflicPinyin;
            int iAryConflicCount = aryRandPinyin.Length;
            string curPiniyn;
            string[] maryAllPinyin = maryAllPinyin1;
            do
            {
                lock (mrdShared)
                {
                    // Integer division maps 0..2199999 to indexes 0..21; for example 1534567 /
                    // 100000 = 15, which picks "Q".
                    iRandPinyinIndex = rdPinyin.Next(0, 2200000) / 100000;
                }

                curPiniyn = maryAllPinyin[iRandPinyinIndex];
                isConflicPinyin = false;
                for (int i = 0; i < iAryConflicCount; ++i)
                {
                    // Plain string equality, so the exclusion check is case-sensitive.
                    if (aryRandPinyin[i] == curPiniyn)
                    {
                        isConflicPinyin = true;
                        break;
                    }
                }
                if (!isConflicPinyin)
                {
                    sRandPinyin = curPiniyn;
                }
            }
            while (isConflicPinyin);

            return sRandPinyin;
        }
        /// <summary>
        /// 返回0到3之间、不在aryRandPinyin中的随机数
        /// </summary>
        /// <param name="aryRandPinyin"></param>
        /// <returns></returns>
        public static int GetRandEnglishLetter2in4(int[] aryRandPinyin)
        {
            int iRandPinyin = -1;

            Random rdPinyin = mrdShared;
            int iCurRandPinyin;
            bool isConflicPinyin;
            int iAryConflicCount = aryRandPinyin.Length;
            do
            {
                lock (mrdShared)
                {
                    // Dividing 0..399999 by 100000 gives 0..3 with equal odds.
                    iCurRandPinyin = rdPinyin.Next(0, 400000) / 100000;
                }

                isConflicPinyin = false;
                for (int i = 0; i < iAryConflicCount; ++i)
                {
                    if (aryRandPinyin[i] == iCurRandPinyin)
                    {
                        isConflicPinyin = true;
                        break;
                    }
                }
                if (!isConflicPinyin)
                {
                    iRandPinyin = iCurRandPinyin;
                }
            }
            while (isConflicPinyin);

            return iRandPinyin;
        }

        private static readonly Random mrdShared = new Random();

        //字母(除i、u、v之外）
        private static string[] maryAllPinyin1 = { "A", "B", "C", "D", "E", "F", "G", "H", "J",  "K", "L", "M", "N", "O", "P",  "Q", "R", "S", "T", "W", "X",   "Y", "Z" };

        #endregion
    }
}
