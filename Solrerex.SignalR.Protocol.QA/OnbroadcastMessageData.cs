/*
 * Named binary payload that pairs a name string with a raw byte array.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class OnbroadcastMessageData
    {
        public string name { get; set; }
        public byte[] data { get; set; }
    }
}
