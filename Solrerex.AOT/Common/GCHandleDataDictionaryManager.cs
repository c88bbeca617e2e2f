using System.Data;
using System.Runtime.InteropServices;
using System.Text;

namespace Solrerex.AOT.Common
{
    //用于Rust & C++的传值/返回值
    internal class GCHandleDataDictionaryManager
    {
        /// <summary>
        /// 方法参数
        /// </summary>
        private Dictionary<string, GCHandleData> mdicGCHandleData;

        internal GCHandleDataDictionaryManager()
        {
            mdicGCHandleData = new();
        }

        internal void AddDataTable(string parameterName, DataTable dt)
        {
            GCHandleData GCHandleData1 = AOTDataTable.GetGCHandleData_DataTable(dt);
            // A parameterName that is already present makes Add throw ArgumentException.
            mdicGCHandleData.Add(parameterName, GCHandleData1);
        }

        internal void AddDictionary_String_String(string parameterName, Dictionary<string, string> dicSQL)
        {
            string strData = Dictionary_String_String_Serializer.GetJSON(dicSQL);
            AddString(parameterName, strData);
        }

        internal void AddString(string parameterName, string strData)
        {
            // The string is stored as UTF-16 little-endian with no terminator, so the length
            // counts 2 bytes per char. For example, "abc" gives 6.
            byte[] byteArray = Encoding.Unicode.GetBytes(strData);
            int dataLength = byteArray.Length;
            // 使用GCHandle以便以后访问内存
            GCHandle gCHandle = GCHandle.Alloc(byteArray, GCHandleType.Pinned);
            GCHandleData GCHandleData1 = GCHandleData.GetGCHandleData(gCHandle, dataLength);
            mdicGCHandleData.Add(parameterName, GCHandleData1);
        }

        internal void AddInt32(string parameterName, int int32Data)
        {
            // BitConverter uses the machine's byte order, and the length is always 4.
            byte[] byteArray = BitConverter.GetBytes(int32Data);
            int dataLength = byteArray.Length;
            // 使用GCHandle以便以后访问内存
            GCHandle gCHandle = GCHandle.Alloc(byteArray, GCHandleType.Pinned);
            GCHandleData GCHandleData1 = GCHandleData.GetGCHandleData(gCHandle, dataLength);
            mdicGCHandleData.Add(parameterName, GCHandleData1);
        }

        /// <summary>
        /// An empty set gives null instead of an empty dictionary. When it is not empty, the live
        /// dictionary is returned, not a copy.
        /// </summary>
        internal Dictionary<string, GCHandleData> GetmdicGCHandleData()
        {
            if (mdicGCHandleData.Count > 0)
            {
                return mdicGCHandleData;
            }
            return null;
        }

    }
}
