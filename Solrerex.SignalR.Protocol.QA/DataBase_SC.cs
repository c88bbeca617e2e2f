/*
 * Abstract base that gives AlarmLogItem and UserCoursesList their shared integer EC.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public abstract class DataBase_SC
    {
        public int EC { get; set; }
    }
}
