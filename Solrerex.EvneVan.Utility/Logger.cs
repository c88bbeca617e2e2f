/*
 * Holds static TextLog file writers, one error log and one run log per application area, and
 * routes writes to the pair selected by the shared mLogType. SetAppPath must run first: it records
 * the area number 0–7 in mLogType and creates that area's logs under the given folder, and area 0
 * also gets the two auto-update logs. WriteAppErrorLog and WriteRunLog read mLogType on every
 * call, so changing it later redirects all later writes. Run-log writes for every area share one
 * lock and swallow their exceptions, while error-log writes are neither locked nor wrapped in try.
 */
using System;
using Solrerex.Common.Log;

namespace Solrerex.EvneVan.Utility
{
    /// <summary>
    /// Logger 日志类
    /// </summary>
    public sealed class Logger
    {
        /// <summary>
        /// LogType picks the area (0 for main, 1–7 for the others), and value is the folder given
        /// to TextLog.AppPath. Calling again with the same LogType does nothing, even with a
        /// different path, because mIsIni stays true. Switching to another type re-runs the switch,
        /// but each log is created only while its field is null, so a log keeps the path of the
        /// call that first created it. Example: SetAppPath(p, 2) then SetAppPath(q, 0) leaves the
        /// PPT logs under p and creates the main logs under q.
        /// </summary>
        public static void SetAppPath(string value, int LogType)
        {
            // A type change clears mIsIni so the new area's logs can be created.
            if (mLogType != LogType) mIsIni = false;
            mLogType = LogType;

            if (!mIsIni)
            {
                mIsIni = true;
                // A LogType outside 0–7 matches no case: nothing is created, yet mLogType keeps
                // that value, so the dispatchers below fall to their default branch and use the
                // main logs.
                switch (LogType)
                {
                    case 0:
                        if (appErrorLog == null)
                        {
                            // No LogFileName is set for the main error log, so it writes to
                            // whatever default file name TextLog uses.
                            appErrorLog = new TextLog(true);
                            appErrorLog.AppPath = value;
                        }
                        if (runLog == null)
                        {
                            runLog = new TextLog(true);
                            runLog.AppPath = value;
                            runLog.LogFileName = "RunLog.txt";
                        }
                        if (autoUpdateDownloadLog == null)
                        {
                            autoUpdateDownloadLog = new TextLog(true);
                            autoUpdateDownloadLog.AppPath = value;
                            autoUpdateDownloadLog.LogFileName = "AutoUpdateDownloadLog.txt";
                        }
                        if (autoUpdateLog == null)
                        {
                            autoUpdateLog = new Solrerex.Common.Log.TextLog(true);
                            autoUpdateLog.AppPath = value;
                            autoUpdateLog.LogFileName = "AutoUpdateLog.txt";
                        }
                        break;
                    case 1:
                        if (appError_TreeExcelLog == null)
                        {
                            appError_TreeExcelLog = new TextLog(true);
                            appError_TreeExcelLog.AppPath = value;
                            appError_TreeExcelLog.LogFileName = "TreeExcelErrorLog.txt";
                        }
                        if (run_TreeExceLog == null)
                        {
                            run_TreeExceLog = new TextLog(true);
                            run_TreeExceLog.AppPath = value;
                            run_TreeExceLog.LogFileName = "TreeExcelRunLog.txt";
                        }
                        break;
                    case 2:
                        if (appError_PPTLog == null)
                        {
                            appError_PPTLog = new TextLog(true);
                            appError_PPTLog.AppPath = value;
                            appError_PPTLog.LogFileName = "PPTErrorLog.txt";
                        }
                        if (run_PPTLog == null)
                        {
                            run_PPTLog = new TextLog(true);
                            run_PPTLog.AppPath = value;
                            run_PPTLog.LogFileName = "PPTRunLog.txt";
                        }
                        break;
                    case 3:
                        if (appError_ExceSheetLog == null)
                        {
                            appError_ExceSheetLog = new TextLog(true);
                            appError_ExceSheetLog.AppPath = value;
                            appError_ExceSheetLog.LogFileName = "ExcelSheetErrorLog.txt";
                        }
                        if (run_ExceSheetLog == null)
                        {
                            run_ExceSheetLog = new TextLog(true);
                            run_ExceSheetLog.AppPath = value;
                            run_ExceSheetLog.LogFileName = "ExcelSheetRunLog.txt";
                        }
                        break;
                    case 4:
                        if (appError_PRULLog == null)
                        {
                            appError_PRULLog = new TextLog(true);
                            appError_PRULLog.AppPath = value;
                            appError_PRULLog.LogFileName = "PURLErrorLog.txt";
                        }
                        if (run_PRULLog == null)
                        {
                            run_PRULLog = new TextLog(true);
                            run_PRULLog.AppPath = value;
                            run_PRULLog.LogFileName = "PURLRunLog.txt";
                        }
                        break;
                    case 5:
                        if (appError_KMapLog == null)
                        {
                            appError_KMapLog = new TextLog(true);
                            appError_KMapLog.AppPath = value;
                            appError_KMapLog.LogFileName = "KMapErrorLog.txt";
                        }
                        if (run_KMapLog == null)
                        {
                            run_KMapLog = new TextLog(true);
                            run_KMapLog.AppPath = value;
                            run_KMapLog.LogFileName = "KMapRunLog.txt";
                        }
                        break;
                    case 6:
                        if (appError_FlowChartLog == null)
                        {
                            appError_FlowChartLog = new TextLog(true);
                            appError_FlowChartLog.AppPath = value;
                            appError_FlowChartLog.LogFileName = "FlowChartErrorLog.txt";
                        }
                        if (run_FlowChartLog == null)
                        {
                            run_FlowChartLog = new TextLog(true);
                            run_FlowChartLog.AppPath = value;
                            run_FlowChartLog.LogFileName = "FlowChartRunLog.txt";
                        }
                        break;
                    case 7:
                        if (appError_ARWordLog == null)
                        {
                            appError_ARWordLog = new TextLog(true);
                            appError_ARWordLog.AppPath = value;
                            appError_ARWordLog.LogFileName = "ARWordErrorLog.txt";
                        }
                        if (run_ARWordLog == null)
                        {
                            run_ARWordLog = new TextLog(true);
                            run_ARWordLog.AppPath = value;
                            run_ARWordLog.LogFileName = "ARWordRunLog.txt";
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Guards SetAppPath against repeat initialisation for the current mLogType; it is reset
        /// when the type changes.
        /// </summary>
        private static bool mIsIni = false;
        /// <summary>
        /// One lock object serialises run-log writes across all areas, so two run logs are never
        /// written at the same moment in this process, even to different files.
        /// </summary>
        private static object lockObject = new object();

        private static TextLog appErrorLog;

        private delegate void WriteLogDelete(string log);
        /// <summary>
        /// Current area number, read by every dispatcher. It is 0 until SetAppPath sets it, so the
        /// unset state routes to the main logs.
        /// </summary>
        private static int mLogType = 0;

        #region 运行日志
        private static TextLog runLog;
        #endregion

        #region 网上下载更新日志
        private static TextLog autoUpdateDownloadLog;
        #endregion

        #region 自动更新日志
        private static TextLog autoUpdateLog;
        #endregion

        #region 树形EXCEL错误日志
        private static TextLog appError_TreeExcelLog;
        #endregion

        #region 树形EXCEL运行日志
        private static TextLog run_TreeExceLog;
        #endregion

        #region PPT错误日志
        private static TextLog appError_PPTLog;
        #endregion

        #region PPT运行日志
        private static TextLog run_PPTLog;
        #endregion
        #region EXCEL Sheet错误日志
        private static TextLog appError_ExceSheetLog;
        #endregion
        #region EXCEL Sheet运行日志
        private static TextLog run_ExceSheetLog;
        #endregion

        #region PURL错误日志
        private static TextLog appError_PRULLog;
        #endregion
        #region PURL运行日志
        private static TextLog run_PRULLog;
        #endregion

        #region K-Map错误日志
        private static TextLog appError_KMapLog;
        #endregion
        #region K-Map运行日志
        private static TextLog run_KMapLog;
        #endregion

        #region FlowChart错误日志
        private static TextLog appError_FlowChartLog;
        #endregion
        #region FlowChart运行日志
        private static TextLog run_FlowChartLog;
        #endregion
        #region AR WORD错误日志
        private static TextLog appError_ARWordLog;
        #endregion
        #region AR WORD运行日志
        private static TextLog run_ARWordLog;
        #endregion

        /// <summary>
        /// Routes by mLogType at call time; any value other than 1–7, including 0, goes to the main
        /// error log.
        /// </summary>
        public static void WriteAppErrorLog(string logMessage)
        {
            switch (mLogType)
            {
                default:
                    WriteAppErrorLog_Main(logMessage);
                    break;
                case 1:
                    WriteAppErrorLog_TreeExcel(logMessage);
                    break;
                case 2:
                    WriteAppErrorLog_PPT(logMessage);
                    break;
                case 3:
                    WriteAppErrorLog_ExcelSheet(logMessage);
                    break;
                case 4:
                    WriteAppErrorLog_PURL(logMessage);
                    break;
                case 5:
                    WriteAppErrorLog_KMap(logMessage);
                    break;
                case 6:
                    WriteAppErrorLog_FlowChart(logMessage);
                    break;
                case 7:
                    WriteAppErrorLog_ARWord(logMessage);
                    break;
            }
        }
        /// <summary>
        /// Exception overload, routed the same way as the string overload.
        /// </summary>
        public static void WriteAppErrorLog(Exception err)
        {
            switch (mLogType)
            {
                default:
                    WriteAppErrorLog_Main(err);
                    break;
                case 1:
                    WriteAppErrorLog_TreeExcel(err);
                    break;
                case 2:
                    WriteAppErrorLog_PPT(err);
                    break;
                case 3:
                    WriteAppErrorLog_ExcelSheet(err);
                    break;
                case 4:
                    WriteAppErrorLog_PURL(err);
                    break;
                case 5:
                    WriteAppErrorLog_KMap(err);
                    break;
                case 6:
                    WriteAppErrorLog_FlowChart(err);
                    break;
                case 7:
                    WriteAppErrorLog_ARWord(err);
                    break;
            }
        }
        /// <summary>
        /// Routes to the current area's run log; values other than 1–7 use the main run log.
        /// </summary>
        public static void WriteRunLog(string logMessage)
        {
            switch (mLogType)
            {
                default:
                    WriteRunLog_Main(logMessage);
                    break;
                case 1:
                    WriteRunLog_TreeExcel(logMessage);
                    break;
                case 2:
                    WriteRunLog_PPT(logMessage);
                    break;
                case 3:
                    WriteRunLog_ExcelSheet(logMessage);
                    break;
                case 4:
                    WriteRunLog_PURL(logMessage);
                    break;
                case 5:
                    WriteRunLog_KMap(logMessage);
                    break;
                case 6:
                    WriteRunLog_FlowChart(logMessage);
                    break;
                case 7:
                    WriteRunLog_ARWord(logMessage);
                    break;
            }
        }

        private static void WriteAppErrorLog_Main(string logMessage)
        {
            // The main writers skip silently when SetAppPath with LogType 0 has not created the
            // log, unlike the area error writers below.
            if (appErrorLog != null)
            {
                appErrorLog.Write(logMessage);
            }
        }
        private static void WriteAppErrorLog_Main(Exception err)
        {
            if (appErrorLog != null)
            {
                appErrorLog.Write(err);
            }
        }
        private static void WriteRunLog_Main(string logMessage)
        {
            if (runLog != null)
            {
                // Write failures are swallowed here so that logging never throws into the caller.
                lock (lockObject)
                {
                    try
                    {
                        runLog.Write(logMessage);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        private static void WriteAppErrorLog_TreeExcel(string logMessage)
        {
            // No null check: this throws NullReferenceException unless SetAppPath was called with
            // LogType 1 earlier. The other area error writers below follow the same rule for their
            // own type.
            appError_TreeExcelLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_TreeExcel(Exception err)
        {
            appError_TreeExcelLog.Write(err);
        }

        private static void WriteRunLog_TreeExcel(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    // The call is inside the try, so a missing TreeExcel run log is ignored rather
                    // than thrown; the same holds for every area run writer.
                    run_TreeExceLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        private static void WriteAppErrorLog_ExcelSheet(string logMessage)
        {
            appError_ExceSheetLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_ExcelSheet(Exception err)
        {
            appError_ExceSheetLog.Write(err);
        }
        private static void WriteRunLog_ExcelSheet(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_ExceSheetLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Unlike the other area writers, the PPT ones are public and can be called directly
        /// whatever mLogType is, but they still need SetAppPath with LogType 2 to have created the
        /// logs.
        /// </summary>
        public static void WriteAppErrorLog_PPT(string logMessage)
        {
            appError_PPTLog.Write(logMessage);
        }
        public static void WriteAppErrorLog_PPT(Exception err)
        {
            appError_PPTLog.Write(err);
        }

        public static void WriteRunLog_PPT(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_PPTLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }

        private static void WriteAppErrorLog_PURL(string logMessage)
        {
            appError_PRULLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_PURL(Exception err)
        {
            appError_PRULLog.Write(err);
        }
        private static void WriteRunLog_PURL(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_PRULLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        private static void WriteAppErrorLog_KMap(string logMessage)
        {
            appError_KMapLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_KMap(Exception err)
        {
            appError_KMapLog.Write(err);
        }
        private static void WriteRunLog_KMap(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_KMapLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        private static void WriteAppErrorLog_FlowChart(string logMessage)
        {
            appError_FlowChartLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_FlowChart(Exception err)
        {
            appError_FlowChartLog.Write(err);
        }
        private static void WriteRunLog_FlowChart(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_FlowChartLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        private static void WriteAppErrorLog_ARWord(string logMessage)
        {
            appError_ARWordLog.Write(logMessage);
        }
        private static void WriteAppErrorLog_ARWord(Exception err)
        {
            appError_ARWordLog.Write(err);
        }
        private static void WriteRunLog_ARWord(string logMessage)
        {
            lock (lockObject)
            {
                try
                {
                    run_ARWordLog.Write(logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Bypasses mLogType and the fields here, delegating to the static UIErrorLog of
        /// Solrerex.Common.Log.
        /// </summary>
        public static void WriteUIErrorLog(Exception err)
        {
            Solrerex.Common.Log.UIErrorLog.Write(err);
        }

        /// <summary>
        /// Needs SetAppPath with LogType 0 first; these two writers have no null check and no lock.
        /// </summary>
        public static void WriteAutoUpdateDownloadLog(string logMessage)
        {
            autoUpdateDownloadLog.Write(logMessage);
        }
        public static void WriteAutoUpdateLog(string logMessage)
        {
            autoUpdateLog.Write(logMessage);
        }
    }
}
