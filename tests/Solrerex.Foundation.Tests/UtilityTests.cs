/*
 * xUnit tests that fix the expected behaviour of Utility, Zip, Logger and TextLog. They check
 * digests against fixed Base64 values and that a cloned DataTable stays separate from its source.
 * They check Brotli round trips and that one decompress call also reads GZip and Deflate data, and
 * that a DataTable survives a trip through Base64. They also check that log files land under the
 * chosen application path. Tests that write files each use a new GUID-named temp directory, so
 * runs don't collide.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using Solrerex.EvneVan.Utility;
using Xunit;

namespace Solrerex.Foundation.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Hashes_AreTheStandardDigests()
        {
            byte[] abc = Encoding.ASCII.GetBytes("abc");
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", Convert.ToBase64String(Utility.GetHash_SHA256(abc)));
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", Convert.ToBase64String(Utility.GetHash_SHA1(abc)));
            // The string overload must give the same digest as the byte overload when the input is
            // plain ASCII.
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", Convert.ToBase64String(Utility.GetHash_SHA1("abc")));
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", Convert.ToBase64String(Utility.GetHash_MD5(abc)));
        }

        [Fact]
        public void CloneTable_CopiesColumnsAndRowsIndependently()
        {
            DataTable dt = new DataTable("T");
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            dt.Rows.Add(1, "a");
            dt.Rows.Add(2, "b");
            DataTable copy = Utility.CloneTable(dt);
            // The source is changed after copying, so the copy still holding "a" shows that its
            // rows are separate.
            dt.Rows[0]["Name"] = "changed";
            Assert.Equal(2, copy.Rows.Count);
            Assert.Equal("a", copy.Rows[0]["Name"]);
            Assert.Equal(2, copy.Rows[1]["ID"]);
        }

        [Fact]
        public void Zip_RoundTripsBrotliAndReadsGZipAndDeflate()
        {
            // Five thousand repeated characters compress well, which is why the Brotli output must
            // come out shorter than the input.
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "tail");
            byte[] brotli = Zip.BrotliCompress(data);
            Assert.True(brotli.Length < data.Length);
            Assert.Equal(data, Zip.BrotliOrZIPDecompress(brotli));
            Assert.Equal(data, Zip.BrotliOrZIPDecompress_MemoryStream(brotli).ToArray());

            // Output from GZipStream and DeflateStream must decode through the same call that
            // reads Brotli.
            Assert.Equal(data, Zip.BrotliOrZIPDecompress(Compress(data, s => new GZipStream(s, CompressionMode.Compress))));
            Assert.Equal(data, Zip.BrotliOrZIPDecompress(Compress(data, s => new DeflateStream(s, CompressionMode.Compress))));

            Assert.Equal("公式 formula", Zip.BrotliDecompress_Unicode(Zip.BrotliCompress_Unicode_Base64("公式 formula")));
        }

        private static byte[] Compress(byte[] data, Func<Stream, Stream> wrap)
        {
            MemoryStream ms = new MemoryStream();
            // Disposing the compressing stream flushes its last block into ms, so ToArray is
            // called only after the using block ends.
            using (Stream z = wrap(ms))
            {
                z.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }

        [Fact]
        public void Zip_DataTableBase64_RoundTrips()
        {
            DataTable dt = new DataTable("decs");
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("Topic", typeof(string));
            dt.Rows.Add(7, "node");
            // The test checks that the table name, a column's data type and a cell value all come
            // back.
            DataTable back = Zip.ReadDataTableFromBase64(Zip.GetDataTableBytes(dt));
            Assert.Equal("decs", back.TableName);
            Assert.Equal(typeof(int), back.Columns["ID"].DataType);
            Assert.Equal("node", back.Rows[0]["Topic"]);
        }

        [Fact]
        public void Logger_WritesUnderTheAppPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), "logger" + Guid.NewGuid().ToString("N"));
            Logger.SetAppPath(dir, 0);
            Logger.WriteRunLog("run line");
            Logger.WriteAppErrorLog(new InvalidOperationException("boom"));
            // The search is recursive because the log files sit in subfolders under Log and are
            // found by their _RunLog.txt and _AppError.txt suffixes.
            string[] files = Directory.GetFiles(Path.Combine(dir, "Log"), "*", SearchOption.AllDirectories);
            Assert.Contains(files, f => f.EndsWith("_RunLog.txt") && File.ReadAllText(f).Contains("run line"));
            Assert.Contains(files, f => f.EndsWith("_AppError.txt") && File.ReadAllText(f).Contains("boom"));
        }

        [Fact]
        public void TextLog_WritesAgainAfterTheDaysFileCouldNotBeOpened()
        {
            string dir = Path.Combine(Path.GetTempPath(), "textlog" + Guid.NewGuid().ToString("N"));
            // This builds the expected Log/yyyy/MM/yyyyMMdd_AppError.txt path, and a directory is
            // created at that path so the first write cannot open the file.
            string file = Path.Combine(dir, "Log", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("yyyyMMdd") + "_AppError.txt");
            Directory.CreateDirectory(file);
            var log = new Solrerex.Common.Log.TextLog(false) { AppPath = dir };
            log.Write("lost");
            // Once the blocking directory is removed, the next write must create the file, which
            // shows that an earlier failed open does not stop later writes.
            Directory.Delete(file);
            log.Write("kept");
            Assert.Contains("kept", File.ReadAllText(file));
        }
    }
}
