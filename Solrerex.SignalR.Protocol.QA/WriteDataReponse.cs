/*
 * Write result holding an integer EC status and a returned byte array.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class WriteDataReponse
    {
        public int EC { get; set; }
        public byte[] Data { get; set; }
    }
}
