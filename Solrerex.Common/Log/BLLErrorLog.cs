/*
 * Static error log that writes to a TextLog file named "BLLErrorLog.txt". Each write is serialized
 * by a private lock.
 */
using System;

namespace Solrerex.Common.Log {
    public class BLLErrorLog {
        private static object oAppErrorTextLogWriteLock = new object();
        private static TextLog mErrorTextLog;

        /// <summary>
        /// Must be set before either Write, since the TextLog is null until then. Each set replaces
        /// it with a new instance.
        /// </summary>
        public static string TextLogPath {
            set {
                mErrorTextLog = new TextLog(false);
                mErrorTextLog.LogFileName = "BLLErrorLog.txt";
                mErrorTextLog.AppPath = value;
            }
        }

        public static void Write(Exception err) {
            lock (oAppErrorTextLogWriteLock) {
                mErrorTextLog.Write(err);
            }
        }

        public static void Write(string logMessage) {
            lock (oAppErrorTextLogWriteLock) {
                mErrorTextLog.Write(logMessage);
            }
        }

    }
}
