/*
 * Write input made of ST and DT strings, a string-to-string map P and raw bytes. P starts null.
 */
using System.Collections.Generic;

namespace Solrerex.SignalR.Protocol.QA
{
    public class WriteDataRequest
    {
        public string ST { get; set; }

        public string DT { get; set; }

        public Dictionary<string, string> P { get; set; }

        public byte[] Data { get; set; }
    }
}
