/*
 * Provides static helpers for comparing byte arrays element by element, hashing data with SHA-256,
 * SHA-1 or MD5, and copying a DataTable with its rows. Hashes can be taken from raw bytes or from
 * strings encoded as ASCII or UTF-16 (Encoding.Unicode), and some are returned as Base64. The
 * string overloads encode first and then hand off to the byte[] overloads, so each algorithm is
 * invoked in one place. No state is kept between calls, and each hash call creates its own
 * algorithm instance.
 */
using System;
using System.Data;
using System.Security.Cryptography;

namespace Solrerex.EvneVan.Utility
{
    /// <summary>
    /// 实用类
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 判断两数组是否相同。
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        public static bool IsSameBytesArray(byte[] b1, byte[] b2)
        {
            // A null on either side gives false, even when both arrays are null.
            if (b1 == null || b2 == null)
            {
                return false;
            }
            // Unequal lengths return before the loop, so the index can never run past the end of
            // b2.
            if (b1.Length != b2.Length)
            {
                return false;
            }
            for (int i = 0; i < b1.Length; ++i)
            {
                if (b1[i] != b2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static byte[] GetHash_SHA256(byte[] Data)
        {
            return SHA256.Create().ComputeHash(Data);
        }

        public static string GetHashString_SHA256(byte[] Data)
        {
            string hash;
            hash = Convert.ToBase64String(GetHash_SHA256(Data));
            return hash;
        }

        public static byte[] GetHash_SHA1(string ASCIIData)
        {
            // Encoding.ASCII turns every character above 127 into '?', so two different non-ASCII
            // strings can produce the same digest.
            return GetHash_SHA1(System.Text.Encoding.ASCII.GetBytes(ASCIIData));
        }
        public static byte[] GetHash_SHA256_Unicode(string UnicodeData)
        {
            // Encoding.Unicode yields two bytes per character here, so "abc" hashes differently
            // from its ASCII bytes.
            return GetHash_SHA256(System.Text.Encoding.Unicode.GetBytes(UnicodeData));
        }

        public static string GetHash_SHA1_ASCII(string ASCIIData)
        {
            string hash;
            // This is the string GetHash_SHA1 overload with Base64 output; the 20-byte digest
            // becomes 28 characters.
            hash = Convert.ToBase64String(GetHash_SHA1(System.Text.Encoding.ASCII.GetBytes(ASCIIData)));
            return hash;
        }

        public static byte[] GetHash_SHA1(byte[] Data)
        {
            return SHA1.Create().ComputeHash(Data);
        }


        /// <summary>
        /// base 64string
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string GetHash_MD5_Unicode_Base64String(string Data)
        {
            // The 16-byte MD5 digest becomes 24 Base64 characters.
            return Convert.ToBase64String(GetHash_MD5(System.Text.Encoding.Unicode.GetBytes(Data)));
        }

        public static byte[] GetHash_MD5_Unicode(string Data)
        {
            return GetHash_MD5(System.Text.Encoding.Unicode.GetBytes(Data));
        }
        /// <summary>
        /// bytes
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static byte[] GetHash_MD5(byte[] Data)
        {
            return MD5.Create().ComputeHash(Data);
        }
        public static System.Data.DataTable CloneTable(System.Data.DataTable dt0)
        {
            // Clone copies only the schema (columns, types and constraints), so each row is then
            // rebuilt value by value.
            System.Data.DataTable dt2 = dt0.Clone();
            int Col_Count = dt0.Columns.Count;
            foreach (System.Data.DataRow dr0 in dt0.Rows)
            {
                System.Data.DataRow dr2 = dt2.NewRow();
                for (int i = 0; i < Col_Count; ++i)
                {
                    // Values are copied by column position, which relies on Clone keeping the
                    // column order.
                    dr2[i] = dr0[i];
                }
                // Rows added this way are in the Added state, so the source rows' RowState is not
                // carried over.
                dt2.Rows.Add(dr2);
            }
            return dt2;
        }
    }
}
