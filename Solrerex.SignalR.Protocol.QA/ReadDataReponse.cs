/*
 * Reply to a read request, holding the EC status, model name, reply text, token usage and error
 * text. Every string starts empty.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class ReadDataReponse
    {
        public const int ECOK = 99999;
        public int EC { get; set; }
        
        public string UsedModel { get; set; } = "";
        public string Reponse { get; set; } = "";


        public string TokensUsage { get; set; } = "";

        public string TokenLimitPromt { get; set; } = "";
        
        public string ErrorMessage { get; set; } = "";

        
    }
}
