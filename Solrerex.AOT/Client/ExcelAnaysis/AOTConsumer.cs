/*
 * Wraps single native server operations as typed methods. Each one fills a
 * GCHandleDataDictionaryManager with named string or DataTable entries and calls
 * AOTManager.ProcessData with an operation name. It then reads the expected keys from the returned
 * dictionary with the Common readers and passes that dictionary to Free_AOT_DicOutput. When the
 * DLL returns nothing, each method falls back to a default such as an empty string, 0, false or
 * null. Here AOTManager resolves to the ExcelAnaysis wrapper, so every call shares
 * Client.AOTManager's lock and buffer.
 */
using Solrerex.AOT.Common;
using Solrerex.EvneVan.Utility;
using System.Data;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Solrerex.AOT.Client.ExcelAnaysis
{
    internal class AOTConsumer
    {
        /// <summary>
        /// 상품명으로 DLL 모듈 릴리즈 허용 여부 체크
        /// </summary>
        private static bool CheckProduct(string productName)
        {
            // True only when the Result entry reads exactly 1; a null output or any other value
            // gives false.
            bool result = false;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            // ProcessData frees the handles of this input, so each call builds a new manager.
            gCHandleDataDictionaryManager.AddString("ProductName", productName);
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("CheckProduct", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                // A key missing from a non-null output throws KeyNotFoundException from the
                // dictionary indexer, here and in every reader below.
                result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]) == 1;
            }
            // Called even when the output is null, because Free_AOT_DicOutput skips null.
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return result;
        }

        /// <summary>
        /// These geometry calls pass plain values straight through and never touch the shared
        /// buffer.
        /// </summary>
        internal static bool GetIsChanged(int Width1, int Height1, float zoomFactor, int Width2, int Height2, out int width50, out int height50)
        {
            return AOTManager.GetIsChanged(Width1, Height1, zoomFactor, Width2, Height2, out width50, out height50);
        }

        internal static int GetNewLocation(int thisdiagramControlLeft, int contentLocationX, int gridContentLocationX, int x1, int header_x, float zoomFactor)
        {
            return AOTManager.GetNewLocation(thisdiagramControlLeft, contentLocationX, gridContentLocationX, x1, header_x, zoomFactor);
        }

        internal static void GetNewWidthAndHeigth(int Width1, int Height1, float zoomFactor, out float width50, out float height50)
        {
            AOTManager.GetNewWidthAndHeigth(Width1, Height1, zoomFactor, out width50, out height50);
        }

        /// <summary>
        /// 기기번호를 구하기
        /// </summary>
        /// <returns></returns>
        internal static string GetMachineNo()
        {
            // A null input makes ProcessData send zero bytes, so only the operation name reaches
            // the DLL.
            string machineNo = "";
            Dictionary<string, GCHandleData>? dicInput = null;
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetMachineNo", dicInput);
            if (dicOutput != null)
            {
                machineNo = Common.BaseType_Serilizer.ReadString(dicOutput["MachineNo"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return machineNo;
        }

        /// <summary>
        /// 데이터테이블과 테이블명으로 SQL 생성
        /// </summary>
        public static string GetGeneratSQL(DataTable dt, string tableName)
        {
            // Sends the table under DataTable and the name under TableName, and returns an empty
            // string when no output arrives.
            string newSQL = "";
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            gCHandleDataDictionaryManager.AddDataTable("DataTable", dt);
            gCHandleDataDictionaryManager.AddString("TableName", tableName);

            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetGeneratSQL", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                newSQL = Common.BaseType_Serilizer.ReadString(dicOutput["NewSQL"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return newSQL;
        }

        public static (int Result, DateTime AuthorizeDate, int PathCode) GetUpgradeResult(string registerNo)
        {
            // The defaults report failure with Result -1 and PathCode 20000; a null output
            // switches PathCode to 20001, while AuthorizeDate stays the current time.
            DateTime AuthorizeDate = DateTime.Now;
            int Result = -1;
            int PathCode = 20000;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            gCHandleDataDictionaryManager.AddString("RegisterNo", registerNo);
            // The reply is read as AuthorizeDate text plus Result and PathCode as 32-bit integers.
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetUpgradeResult", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                // Convert.ToDateTime throws FormatException on text it cannot parse, and this line
                // is outside ProcessData's catch, so the exception reaches the caller.
                AuthorizeDate = Convert.ToDateTime(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]));
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
                PathCode = Common.BaseType_Serilizer.ReadInt32(dicOutput["PathCode"]);
            }
            else
            {
                PathCode = 20001;
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return (Result, AuthorizeDate, PathCode);
        }

        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus()
        {
            // AuthorizeDate starts at the current time and Result at 0, which is also what a null
            // output leaves.
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                // A failed parse sets AuthorizeDate to DateTime.MinValue, which the expiry check
                // below treats as already past.
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            // Forces Result to 0 once the date has passed: with Result 1 and a date one day ahead
            // it stays 1, and with yesterday's date it becomes 0; after a null output Result is
            // already 0.
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        /// <summary>
        /// Same GetVIPStatus operation, defaults, parsing and expiry check as GetVIPStatus.
        /// </summary>
        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus1()
        {
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        /// <summary>
        /// Same steps as GetVIPStatus.
        /// </summary>
        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus2()
        {
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        /// <summary>
        /// Same steps as GetVIPStatus.
        /// </summary>
        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus3()
        {
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        /// <summary>
        /// Same steps as GetVIPStatus.
        /// </summary>
        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus4()
        {
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        /// <summary>
        /// Same steps as GetVIPStatus.
        /// </summary>
        internal static (int Result, DateTime AuthorizeDate) GetVIPStatus5()
        {
            DateTime AuthorizeDate = DateTime.Now;
            int Result = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetVIPStatus", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                _ = DateTime.TryParse(Common.BaseType_Serilizer.ReadString(dicOutput["AuthorizeDate"]), out AuthorizeDate);
                Result = Common.BaseType_Serilizer.ReadInt32(dicOutput["Result"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            if (DateTime.Now > AuthorizeDate)
            {
                Result = 0;
            }
            return (Result, AuthorizeDate);
        }

        internal static Dictionary<string, string> GetSQL()
        {
            // Returns null when no output arrives; otherwise the SQL entry is read as a
            // string-to-string dictionary.
            Dictionary<string, string>? dicOutputString = null;
            Dictionary<string, GCHandleData>? dicInput = null;
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetSQL", dicInput);
            if (dicOutput != null)
            {
                dicOutputString = Common.Dictionary_String_String_Serializer.ReadDictionary_String_String(dicOutput["SQL"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return dicOutputString;
        }

        internal static void TestServer()
        {
            // Sends no input and reads nothing; the output, if any, is only freed.
            Dictionary<string, GCHandleData>? dicInput = null;
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("TestServer", dicInput);
            AOTManager.Free_AOT_DicOutput(dicOutput);
        }

        internal static DataTable? GetDataTable(string tableName)
        {
            // Null when the DLL returns nothing; otherwise the DataTable entry is rebuilt by
            // AOTDataTable.ReadDataTable.
            DataTable? resultDataTable = null;

            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            gCHandleDataDictionaryManager.AddString("TableName", tableName);

            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetDataTable", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                resultDataTable = Common.AOTDataTable.ReadDataTable(dicOutput["DataTable"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return resultDataTable;
        }

        internal static DataTable? GetDataTable1(string tableName)
        {
            DataTable? resultDataTable = null;
            // Sends the sample table from DifferentSmallDataTable under the DataTable key to the
            // GetDataTable operation.
            DataTable? dataTable = DifferentSmallDataTable();

            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            gCHandleDataDictionaryManager.AddDataTable("DataTable", dataTable);

            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetDataTable", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                resultDataTable = Common.AOTDataTable.ReadDataTable(dicOutput["DataTable"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return resultDataTable;
        }

        internal static DataTable? DifferentSmallDataTable()
        {
            // Sample table with int, string and DateTime columns: one full row, one with no value
            // in the int column, and one whose three values are all null.
            DataTable? dataTable = new DataTable("DifferentSmallDataTable");
            dataTable.Columns.Add("Dog", typeof(int));
            dataTable.Columns.Add("Banana", typeof(string));
            dataTable.Columns.Add("Cat", typeof(DateTime));


            dataTable.Rows.Add(42, "Foo", new DateTime(2011, 04, 05, 12, 16, 41, 300));
            dataTable.Rows.Add(null, "Bar", new DateTime(1920, 04, 03, 12, 48, 31, 210));
            dataTable.Rows.Add(new object[3]);
            return dataTable;
        }

        internal static void ProcessData()
        {
            // Pins a 10-element int array whose fourth element is 2; the length recorded is the
            // element count, 10, and the same GCHandleData is stored under three keys.
            int[] byteArray0_length10 = new int[10];
            byteArray0_length10[3] = 2;
            GCHandle gCHandle_T0 = GCHandle.Alloc(byteArray0_length10, GCHandleType.Pinned);
            GCHandleData gCHandleData_T0 = GCHandleData.GetGCHandleData(gCHandle_T0, byteArray0_length10.Length);
            Dictionary<string, GCHandleData>? dicInput = new Dictionary<string, GCHandleData>() { { "appasdasdfasdfafale", gCHandleData_T0 }, { "banaasdfasdfaasdna", gCHandleData_T0 }, {"asdfaafsafsddfasd",gCHandleData_T0 } };
            // Sends these entries under the GetSQL operation name, then reads each output entry as
            // a string dictionary without keeping the results.
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetSQL", dicInput);
            if (dicOutput != null)
            {
                foreach (KeyValuePair<string, GCHandleData> kv in dicOutput)
                {
                    Common.Dictionary_String_String_Serializer.ReadDictionary_String_String(kv.Value);
                }
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
        }

        /// <summary>
        /// 실행 인자 해석
        /// </summary>
        internal static (string P1, string FileName, int FileType) GetArgs(bool isNull, string argValue)
        {
            // These defaults, empty strings and file type 0, are returned when argValue starts
            // with "--", when CheckProduct fails, or when the DLL returns nothing.
            string p1 = "";
            string fileName = "";
            string fileType = "0";
            int nFileType = 0;
            GetExePath();
            // The DLL sees the argument only when it lacks the leading "--" and CheckProduct
            // succeeds for the given product name.
            if (!argValue.StartsWith("--") && CheckProduct("ixlalor"))
            {
                GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
                // isNull is sent as its bool text, "True" or "False".
                gCHandleDataDictionaryManager.AddString("Type", isNull.ToString());
                gCHandleDataDictionaryManager.AddString("Value", argValue);
                Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetArgs", gCHandleDataDictionaryManager.GetmdicGCHandleData());
                if (dicOutput != null)
                {
                    p1 = Common.BaseType_Serilizer.ReadString(dicOutput["P1"]);
                    fileName = Common.BaseType_Serilizer.ReadString(dicOutput["FileName"]);
                    fileType = Common.BaseType_Serilizer.ReadString(dicOutput["FileType"]);
                }
                AOTManager.Free_AOT_DicOutput(dicOutput);
                // Convert.ToInt32 throws FormatException if the DLL's FileType text is not a whole
                // number; a null output keeps "0", which gives 0.
                nFileType = Convert.ToInt32(fileType);
            }
            return (p1, fileName, nFileType);
        }

        /// <summary>
        /// 외부 경로 획득
        /// </summary>
        /// <returns></returns>
        public static string GetExePath()
        {
            // An empty input dictionary is treated like null by ProcessData and sends zero bytes;
            // an empty string comes back when no output arrives.
            string value = "";
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetExePath", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                value = Common.BaseType_Serilizer.ReadString(dicOutput["Value"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return value;
        }

        internal static string GetString(string oldString, bool a, int b, long c)
        {
            string value = "";
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            // Only oldString is sent, under the Value key, and the result comes back under the
            // same key.
            gCHandleDataDictionaryManager.AddString("Value", oldString);
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetString", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                value = Common.BaseType_Serilizer.ReadString(dicOutput["Value"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return value;
        }

        internal static int GetInt32(string oldString, string parameterName, bool a, int b, long c)
        {
            int value = 0;
            GCHandleDataDictionaryManager gCHandleDataDictionaryManager = new GCHandleDataDictionaryManager();
            gCHandleDataDictionaryManager.AddString("Value", oldString);
            // Sends the text under Value and the parameter name under P, and returns 0 when no
            // output arrives.
            gCHandleDataDictionaryManager.AddString("P", parameterName);
            Dictionary<string, GCHandleData>? dicOutput = AOTManager.ProcessData("GetInt32", gCHandleDataDictionaryManager.GetmdicGCHandleData());
            if (dicOutput != null)
            {
                value = Common.BaseType_Serilizer.ReadInt32(dicOutput["Value"]);
            }
            AOTManager.Free_AOT_DicOutput(dicOutput);
            return value;
        }
    }
}
