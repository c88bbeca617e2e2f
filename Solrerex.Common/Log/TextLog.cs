/*
 * Appends timestamped lines to one text file per day under appPath\Log\yyyy\MM. The file is named
 * yyyyMMdd, optionally followed by _processId, then _ and the log file name. Write works out the
 * current name on every call and reopens the writer only when that name changes. It flushes after
 * every line. All exceptions are swallowed, so a failed write loses its message silently.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Solrerex.Common.Log
{
    public class TextLog
    {
        /// <summary>
        /// Static and shared by all instances, this lock only guards directory creation. The
        /// instance writer itself is not locked, so callers such as BLLErrorLog serialize their own
        /// writes.
        /// </summary>
        private static object lockObject = new object();

        private StreamWriter appLogTextFile;
        private string logFileName = "AppError.txt";
        private string lastFileName = "";
        private string appPath;

        /// <summary>
        /// Read once in the constructor and added to the date part of the name, so separate
        /// processes write to separate files.
        /// </summary>
        private string mCurrentProcessID;
        private bool mIsUseProcessID = false;

        public TextLog(bool isUseProcessID)
        {
            mIsUseProcessID = isUseProcessID;
            if (isUseProcessID)
            {
                Process currentProcess = Process.GetCurrentProcess();
                mCurrentProcessID = currentProcess.Id.ToString();
            }

        }

        /// <summary>
        /// Closes a still-open writer when the object is collected and ignores any error.
        /// </summary>
        ~TextLog()
        {
            if (appLogTextFile != null)
            {
                try
                {
                    appLogTextFile.Close();
                }
                catch (Exception ex)
                {
                }
            }
        }

        public string AppPath
        {
            set
            {
                appPath = value;
            }
        }

        public string LogFileName
        {
            set
            {
                logFileName = value;
            }
        }

        public void Write(string logMessage)
        {
            try
            {
                // For example, with process ID 1234 this gives
                // <appPath>\Log\yyyy\MM\yyyyMMdd_1234_AppError.txt.
                string strAppLogFileName = GetAppLogFileName() + "_" + logFileName;
                // A new day changes the name, which closes the old writer and opens a new one.
                if (strAppLogFileName != lastFileName)
                {
                    if (appLogTextFile != null)
                    {
                        appLogTextFile.Close();
                        appLogTextFile = null;
                    }
                    appLogTextFile = File.AppendText(strAppLogFileName);
                    lastFileName = strAppLogFileName;
                }
                // WriteLine adds another newline after the one appended here, so each entry is
                // followed by a blank line.
                string strLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + " " + logMessage + System.Environment.NewLine;
                appLogTextFile.WriteLine(strLog);
                appLogTextFile.Flush();
            }
            catch (Exception ex)
            {
            }

        }

        public void Write(Exception err)
        {
            string logMessage = err.Message + " StackTrace：" + err.StackTrace;
            this.Write(logMessage);
        }

        private string GetAppLogFileName()
        {
            DateTime currentTime = DateTime.Now;
            string theYear = currentTime.ToString("yyyy");
            string theMonth = currentTime.ToString("MM");
            string theDateTime = currentTime.ToString("yyyyMMdd");

            if (mIsUseProcessID)
            {
                theDateTime = theDateTime + "_" + mCurrentProcessID;
            }

            // If AppPath was never set, Path.Combine throws here, and Write catches it and drops
            // the message.
            string strSave = Path.Combine(appPath, "Log", theYear, theMonth);
            string strAppLogFileName = "";
            lock (lockObject)
            {
                try
                {
                    if (!Directory.Exists(strSave))
                    {
                        Directory.CreateDirectory(strSave);
                    }
                    // If directory creation fails, the empty name is returned, and Write then
                    // appends to a file named "_" plus the log file name in the current directory.
                    strAppLogFileName = Path.Combine(strSave, theDateTime);

                }
                catch (Exception ex)
                {
                }
            }

            return strAppLogFileName;
        }

    }
}
