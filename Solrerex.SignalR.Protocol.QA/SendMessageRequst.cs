/*
 * Holds a name and a message string, both null until set.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class SendMessageRequst
    {
        public string name { get; set; }
        public string message { get; set; }
    }
}
