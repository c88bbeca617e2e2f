using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;

namespace Solrerex.AOT.Tests
{
    /// <summary>Starts stubs/shop (the billing stand-in) on the ShopServer address and keeps what it logs.</summary>
    public sealed class ShopStandIn : IDisposable
    {
        /// <summary>
        /// Passed to the shop as its prefix. PutOrders appends its path to it, so the trailing
        /// slash must stay.
        /// </summary>
        public const string Address = "http://127.0.0.1:18088/";
        private readonly Process mProcess;
        private readonly List<string> mLog = new List<string>();

        public ShopStandIn()
        {
            // Takes the newest shop.dll in any build output. First throws if the shop has not been
            // built.
            string shop = Directory.GetFiles(Path.Combine(RepoRoot, "stubs", "shop", "bin"), "shop.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            mProcess = Process.Start(new ProcessStartInfo("dotnet", "\"" + shop + "\" " + Address)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Data is null once the output ends. The handler runs on another thread than FindLog,
            // hence the lock.
            mProcess.OutputDataReceived += (s, e) => { if (e.Data != null) lock (mLog) mLog.Add(e.Data); };
            mProcess.BeginOutputReadLine();
            // The shop prints this line only after listener.Start, so requests made after it are
            // answered.
            if (!WaitForLog(line => line.StartsWith("shop stand-in listening"), 30000))
            {
                throw new InvalidOperationException("the shop stand-in did not start");
            }
        }

        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the output folder. At the root GetDirectoryName gives null, and
                // Path.Combine then throws.
                while (!Directory.Exists(Path.Combine(dir, "stubs", "shop")))
                {
                    // BaseDirectory ends in a separator. Without TrimEnd, GetDirectoryName would
                    // return the same folder.
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return dir;
            }
        }

        public bool WaitForLog(Func<string, bool> match, int timeoutMs)
        {
            return FindLog(match, timeoutMs) != null;
        }

        public string FindLog(Func<string, bool> match, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // do-while runs the check at least once, so a timeout of 0 is a single look.
            do
            {
                lock (mLog)
                {
                    // The newest matching line wins, so a later GetSessonID call replaces an
                    // earlier token.
                    string line = mLog.LastOrDefault(match);
                    if (line != null) return line;
                }
                Thread.Sleep(50);
            } while (DateTime.Now < end);
            return null;
        }

        /// <summary>The token the shop last handed out for this machine number.</summary>
        public string TokenFor(string machineNo)
        {
            // The machine number is escaped as it appears in the logged query.
            string line = FindLog(l => l.StartsWith("GET /wxb2/GetSessonID?wyz=" + Uri.EscapeDataString(machineNo) + " -> 200 "), 10000);
            // The token is the last word of "... -> 200 <token>". The result is null if no line
            // matches within 10 s.
            return line?.Substring(line.LastIndexOf(' ') + 1);
        }

        public void PutOrders(string machineNo, DataTable orders)
        {
            using (var writer = new StringWriter())
            using (var client = new HttpClient())
            {
                orders.WriteXml(writer, XmlWriteMode.WriteSchema);
                var content = new StringContent(writer.ToString(), Encoding.UTF8);
                // Blocks on the POST and throws on any status other than 2xx.
                client.PostAsync(Address + "test/orders?wyz=" + Uri.EscapeDataString(machineNo), content).Result.EnsureSuccessStatusCode();
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the shop has already exited.
            try { mProcess.Kill(); } catch (InvalidOperationException) { }
            mProcess.Dispose();
        }
    }

    /// <summary>
    /// xUnit starts one shop for all classes in the "shop" collection, and runs those classes one
    /// after another.
    /// </summary>
    [CollectionDefinition("shop")]
    public class ShopCollection : ICollectionFixture<ShopStandIn>
    {
    }
}
