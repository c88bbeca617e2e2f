using System;

namespace Solrerex.Common.Log
{
    /// <summary>
    /// SavePath must be set before either Write method is called, because until then both TextLog
    /// fields are null.
    /// </summary>
    public class CommonLog
    {
        private static object oAppErrorTextLogWriteLock = new object();
        private static object oRunTextLogWriteLock = new object();
        private static TextLog mAppErrorTextLog;
        private static TextLog mRunTextLog;

        public static string SavePath
        {
            set
            {
                mAppErrorTextLog = new TextLog(false);
                mAppErrorTextLog.LogFileName = "AppError.txt";
                mAppErrorTextLog.AppPath = value;
                mRunTextLog = new TextLog(false);
                mRunTextLog.LogFileName = "RunLog.txt";
                mRunTextLog.AppPath = value;
            }
        }

        public static void WriteAppErrorLog(Exception err)
        {
            // One lock per file serializes calls into each TextLog without making error and run
            // logging wait on each other.
            lock (oAppErrorTextLogWriteLock)
            {
                mAppErrorTextLog.Write(err);
            }
        }

        public static void WriteRunLog(string logMessage)
        {
            lock (oRunTextLogWriteLock)
            {
                mRunTextLog.Write(logMessage);
            }
        }
    }
}
