using System;
using System.Data;
using System.IO;
using System.IO.Compression;

namespace Solrerex.EvneVan.Utility
{
    /// <summary>
    /// 压缩类：Brotli压缩；解压时也读GZip/Deflate数据。
    /// </summary>
    public class Zip
    {
        public static byte[] BrotliCompress(byte[] Data)
        {
            return BrotliSharpLib.Brotli.CompressBuffer(Data, 0, Data.Length);
        }

        public static string BrotliCompress_Unicode_Base64(string Data)
        {
            return Convert.ToBase64String(BrotliCompress(System.Text.Encoding.Unicode.GetBytes(Data)));
        }

        public static string BrotliDecompress_Unicode(string Base64Data)
        {
            return System.Text.Encoding.Unicode.GetString(BrotliOrZIPDecompress(Convert.FromBase64String(Base64Data)));
        }

        /// <summary>
        /// GZip数据（1F 8B开头）用GZip解压，否则先用Brotli解压，不成功再用Deflate解压。
        /// </summary>
        public static byte[] BrotliOrZIPDecompress(byte[] Data)
        {
            return BrotliOrZIPDecompress_MemoryStream(Data).ToArray();
        }

        public static MemoryStream BrotliOrZIPDecompress_MemoryStream(byte[] Data)
        {
            // GZip data starts with the magic bytes 1F 8B; a buffer of exactly two bytes is not
            // treated as GZip.
            if (Data.Length > 2 && Data[0] == 0x1F && Data[1] == 0x8B)
            {
                return ZIPDecompress(new GZipStream(new MemoryStream(Data), CompressionMode.Decompress));
            }
            // Brotli has no magic header, so it is simply tried, and any failure falls back to raw
            // Deflate.
            try
            {
                return new MemoryStream(BrotliSharpLib.Brotli.DecompressBuffer(Data, 0, Data.Length));
            }
            catch (Exception)
            {
                return ZIPDecompress(new DeflateStream(new MemoryStream(Data), CompressionMode.Decompress));
            }
        }

        private static MemoryStream ZIPDecompress(Stream ZipStream)
        {
            MemoryStream result = new MemoryStream();
            // Disposing the decompression stream also disposes the MemoryStream it wraps.
            using (ZipStream)
            {
                ZipStream.CopyTo(result);
            }
            // Rewound so callers can read the result from the start.
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// DataTable（含架构）压缩后的base64字符串。
        /// </summary>
        public static string GetDataTableBytes(DataTable dt)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // WriteSchema keeps column types, so ReadDataTableFromBase64 can rebuild the table
                // with the same types.
                dt.WriteXml(ms, XmlWriteMode.WriteSchema);
                return Convert.ToBase64String(BrotliCompress(ms.ToArray()));
            }
        }

        public static DataTable ReadDataTableFromBase64(string Base64Data)
        {
            DataTable dt = new DataTable();
            using (MemoryStream ms = BrotliOrZIPDecompress_MemoryStream(Convert.FromBase64String(Base64Data)))
            {
                // An empty table takes its columns from the inline schema.
                dt.ReadXml(ms);
            }
            return dt;
        }
    }
}
