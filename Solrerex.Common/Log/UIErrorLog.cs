/*
 * Static UI error log writing exceptions to a TextLog file named "UIErrorLog.txt", with writes
 * serialized by a private lock.
 */
using System;

namespace Solrerex.Common.Log
{
    public class UIErrorLog
    {
        private static object oAppErrorTextLogWriteLock = new object();
        private static TextLog mErrorTextLog;

        /// <summary>
        /// Must be set before Write is called. Each set replaces the TextLog instance.
        /// </summary>
        public static string TextLogPath
        {
            set
            {
                mErrorTextLog = new TextLog(false);
                mErrorTextLog.LogFileName = "UIErrorLog.txt";
                mErrorTextLog.AppPath = value;
            }
        }


        public static void Write(Exception err)
        {
            lock (oAppErrorTextLogWriteLock)
            {
                mErrorTextLog.Write(err);
            }
        }

    }
}
