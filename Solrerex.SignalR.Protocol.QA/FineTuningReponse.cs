/*
 * Carries an EC status and an error message that starts empty rather than null.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class FineTuningReponse
    {
        public const int ECOK = 99999;
        public int EC { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
