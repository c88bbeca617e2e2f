/*
 * Result codes where NG and OK take 0 and 1 and NoFindDT takes 2. Every later member has an
 * explicit value.
 */
namespace Solrerex.SignalR.Protocol.QA
{
    public enum ErrorCode
    {
        NG,
        OK,

        NoFindDT,
        ErrorWithSignalRServer = 101,
        ErrorWithUsergRPCServer = 105,
        ErrorWithQAgRPCServer = 106,
        PameterMiss_CourseID = 201,
        NoFined_UserIDWithSessionToken = 301,
        NoFined_CoursegRPCServerIP = 302,

    }
}
