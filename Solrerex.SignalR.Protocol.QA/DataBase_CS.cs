/*
 * Abstract base that gives derived classes a settable ST string.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public abstract class DataBase_CS
    {
        public string ST { get; set; }  
    }
}
