/*
 * Turns a DataTable into XML that carries its own inline schema, either raw or gzip-compressed, as
 * byte arrays or protobuf ByteStrings, and turns such bytes back into a DataTable. Every writer
 * sends DataTable.WriteXml with XmlWriteMode.WriteSchema into a MemoryStream, so a reader can
 * rebuild the columns and their types on a new, empty DataTable. Compressed and plain bytes are
 * not interchangeable: gzip output must be read by a _GZip reader. The last two methods build
 * sample tables for round-trip tests.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Solrerex.Protocol.gRPC
{
    public class DataTable2XML
    {
        /// <summary>
        /// dt needs a TableName or WriteXml throws. ToArray copies the whole buffer whatever the
        /// stream position is, so no rewind is needed.
        /// </summary>
        public static byte[] GetXMLFromDataTable(DataTable dt)
        {
            MemoryStream ms = new MemoryStream();
            dt.WriteXml(ms, XmlWriteMode.WriteSchema);
            return ms.ToArray();
        }

        public static MemoryStream GetXMLFromDataTable_MemoryStream(DataTable dt)
        {
            MemoryStream ms = new MemoryStream();
            dt.WriteXml(ms, XmlWriteMode.WriteSchema);
            // Position is left at the end of the XML, so a caller reading this stream must set it
            // to 0 first; ToArray, as used by GetByteStringFromDataTable, needs no rewind.
            return ms;
        }

        public static ByteString GetByteStringFromDataTable(DataTable dt)
        {
            return ByteString.CopyFrom(GetXMLFromDataTable_MemoryStream(dt).ToArray());
        }

        public static byte[] GetXMLFromDataTable_GZip(DataTable dt)
        {
            MemoryStream ms = new MemoryStream();
            dt.WriteXml(ms, XmlWriteMode.WriteSchema);
            return GZipCompress(ms);
        }

        public static ByteString GetByteStringFromDataTable_GZip(DataTable dt)
        {
            ByteString bs = null;
            MemoryStream ms = new MemoryStream();
            dt.WriteXml(ms, XmlWriteMode.WriteSchema);

            MemoryStream mem = new MemoryStream();
            using (GZipStream zip = new GZipStream(mem, CompressionMode.Compress))
            {
                // WriteXml leaves ms at its end, and without this rewind CopyTo would feed nothing
                // to the compressor.
                ms.Position = 0;
                ms.CopyTo(zip);
                zip.Flush();
                // Closing writes the final deflate block and the gzip trailer into mem, so reading
                // mem any earlier would give truncated bytes. ToArray still works after mem is
                // closed along with zip.
                zip.Close();
                bs = ByteString.CopyFrom(mem.ToArray());
            }
            return bs;
        }

        /// <summary>
        /// Returns null instead of throwing for null input, for bytes that are not DataTable XML,
        /// or for any other load failure, so callers must check the result.
        /// </summary>
        public static DataTable GetDataTableFromXML(byte[] data)
        {
            DataTable dt = null;
            try
            {
                MemoryStream ms = new MemoryStream(data);
                dt = new DataTable();
                // Suspends notifications, index upkeep and constraint checks while ReadXml adds
                // rows; EndLoadData turns them back on.
                dt.BeginLoadData();
                ms.Position = 0;
                dt.ReadXml(ms);
                dt.EndLoadData();
            }
            catch (Exception) { dt = null; }
            return dt;
        }

        public static DataTable GetDataTableFromXML(ByteString data)
        {
            // ToByteArray runs before the overload's try block, so a null ByteString throws here
            // instead of returning null.
            return GetDataTableFromXML(data.ToByteArray());
        }

        /// <summary>
        /// Null data gives null. There is no try block, so bad gzip data or bad XML throws, unlike
        /// GetDataTableFromXML.
        /// </summary>
        public static DataTable GetDataTableFromXML_GZip(byte[] data)
        {
            DataTable dt = null;
            if (data != null)
            {
                MemoryStream memCompressed = new MemoryStream(data);
                MemoryStream ms = new MemoryStream();
                using (GZipStream zip = new GZipStream(memCompressed, CompressionMode.Decompress))
                {
                    zip.CopyTo(ms);
                    zip.Flush();
                    zip.Close(); // Bunu iki asama- da ayirinca datanin tamamini okuuyor. Yoksa en sonda eksik yapiyor.
                }
                dt = new DataTable();
                dt.BeginLoadData();
                ms.Position = 0;
                dt.ReadXml(ms);
                dt.EndLoadData();
            }
            return dt;
        }

        public static DataTable GetDataTableFromXML_GZip(ByteString data)
        {
            return GetDataTableFromXML_GZip(data.ToByteArray());
        }

        /// <summary>
        /// The stream is rewound here, so any position the caller left on ms does not matter.
        /// </summary>
        private static byte[] GZipCompress(MemoryStream ms)
        {
            MemoryStream mem = new MemoryStream();
            byte[] result = null;

            using (GZipStream zip = new GZipStream(mem, CompressionMode.Compress))
            {
                ms.Position = 0;
                ms.CopyTo(zip);
                zip.Flush();
                zip.Close();
                result = mem.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Disposing zip also closes memCompressed, while mem stays open for ToArray.
        /// </summary>
        private static byte[] GZipDecompress(byte[] Data)
        {
            MemoryStream memCompressed = new MemoryStream(Data);
            MemoryStream mem = new MemoryStream();
            byte[] result = null;

            using (GZipStream zip = new GZipStream(memCompressed, CompressionMode.Decompress))
            {
                zip.CopyTo(mem);
                zip.Flush();
                zip.Close();
                result = mem.ToArray();
            }
            return result;
        }

        // ************ TEST İÇİN ***************

        public static DataTable DifferentSmallDataTable_ForTest()
        {
            // One row is fully filled, one has a null Int32 cell, and one comes from an all-null
            // object[3], so missing values can be checked in every column.
            DataTable dt = new DataTable("DifferentSmallDataTable");

            dt.Columns.Add("Dog", typeof(Int32));
            dt.Columns.Add("Banana", typeof(String));
            dt.Columns.Add("Cat", typeof(DateTime));

            dt.Rows.Add(42, "Foo", new DateTime(2011, 4, 5, 12, 16, 41, 300));
            dt.Rows.Add(null, "Bar", new DateTime(1920, 4, 3, 12, 48, 31, 210));
            dt.Rows.Add(new object[3]);

            return dt;
        }

        public static DataTable SmallDataTable_ForTest()
        {
            // Adds Guid, byte[], char[], char, float, double and TimeSpan columns, mixing filled
            // cells, null cells, empty arrays and negative numbers.
            DataTable dt = new DataTable("SmallDataTable");

            dt.Columns.Add("Birthday", typeof(DateTime));
            dt.Columns.Add("Age", typeof(Int32));
            dt.Columns.Add("Name", typeof(String));
            dt.Columns.Add("ID", typeof(Guid));
            dt.Columns.Add("LastName", typeof(String));
            dt.Columns.Add("BlobData", typeof(byte[]));
            dt.Columns.Add("ClobData", typeof(char[]));
            dt.Columns.Add("SomeFloat", typeof(float));
            dt.Columns.Add("SomeDouble", typeof(double));
            dt.Columns.Add("SomeChar", typeof(char));
            dt.Columns.Add("SomeTimeSpan", typeof(TimeSpan));


            dt.Rows.Add(new DateTime(2011, 4, 5, 12, 16, 41, 300), 42, "Foo", Guid.Parse("6891816b-a4b9-4749-a9f5-9f6deb377a65"), "sdfsdf", new byte[] { 1, 2, 3, 4 },
                new Char[] { 'a' }, 0.1, 0.2, null, TimeSpan.Zero);
            dt.Rows.Add(new DateTime(1920, 4, 3, 12, 48, 31, 210), null, "Bar", Guid.Parse("28545f31-ca0c-40c1-bae0-9b79ca84091b"), "o2389uf", new byte[] { }, new Char[] { 'a', 'b', 'c' }, 0.3, 0.4, 'c', TimeSpan.Zero);
            // Every cell is null except the char and TimeSpan ones.
            dt.Rows.Add(null, null, null, null, null, null, null, null, null, 'h', TimeSpan.FromMinutes(2));
            dt.Rows.Add(new DateTime(2008, 01, 11, 11, 04, 01, 491), null, "Foo", Guid.Empty, string.Empty, null, new Char[] { }, -0.3, -0.4, 'a', TimeSpan.FromDays(1));

            return dt;
        }
    }
}
