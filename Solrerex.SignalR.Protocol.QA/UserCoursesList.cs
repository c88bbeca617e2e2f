/*
 * Server-to-client byte payload that inherits EC and has the same fixed V as AlarmLogItem.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public class UserCoursesList: DataBase_SC
    {   

        public byte[] data { get; set; }


        public int V { get; } = 20210926;

        public UserCoursesList()
        {
        }
    }
}
