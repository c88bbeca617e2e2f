/*
 * Server-to-client alarm record holding text fields. It inherits the integer EC from DataBase_SC.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class AlarmLogItem: DataBase_SC
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public string UpdateTime { get; set; }

        /// <summary>
        /// Getter-only with an initializer, so every instance reports the same V.
        /// </summary>
        public int V { get; } = 20210926;
        public AlarmLogItem()
        {
        }
    }
}
