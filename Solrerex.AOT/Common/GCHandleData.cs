using System.Runtime.InteropServices;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Solrerex.AOT.Common
{
    //运行于Rust侧去特性化环境下，原理见mptr_GCHandle属性的注解
    [Serializable]
    [Obfuscation(Feature = "renaming", Exclude = true)]
    public struct GCHandleData
    {/// <summary>
     /// GC非托管句柄指针
     ///  C# -> Rust / C++ AOT
     ///  GCHandle.ToIntPtr(GCHandle)
     /// </summary>
        [JsonPropertyName("a")]
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public long mptr_GCHandle { get; set; }

        /// <summary>
        /// This is the address of the first byte of the pinned array. It is valid only while the
        /// handle in mptr_GCHandle is allocated.
        /// </summary>
        [JsonPropertyName("b")]
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public long mptr_GCHandle_Addr { get; set; }

        ///data长度属性 C#->C++
        [JsonPropertyName("c")]
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public int mdataLength { get; set; }

        /// <summary>
        /// All zero means no data, and ReadDataTable returns null for a zero length.
        /// </summary>
        public GCHandleData()
        {
            mptr_GCHandle = 0;
            mptr_GCHandle_Addr = 0;
            mdataLength = 0;
        }

        public GCHandleData(long ptr_GCHandle, long ptr_GCHandle_Addr, int dataLength)
        {
            mptr_GCHandle = ptr_GCHandle;
            mptr_GCHandle_Addr = ptr_GCHandle_Addr;
            mdataLength = dataLength;
        }

        /// <summary>
        /// gCHandle must be a Pinned handle, or AddrOfPinnedObject throws. mptr_GCHandle can be
        /// turned back into the handle with GCHandle.FromIntPtr.
        /// </summary>
        public static GCHandleData GetGCHandleData(GCHandle gCHandle, int dataLength)
        {
            // 使用GCHandle.ToIntPtr转换为IntPtr类型，用于Rust AOT、C++ AOT，无其它用途
            long intPrt = GCHandle.ToIntPtr(gCHandle).ToInt64();
            //数据的内存地址
            long ptr_GCHandle_Addr = gCHandle.AddrOfPinnedObject().ToInt64();
            return new GCHandleData(intPrt, ptr_GCHandle_Addr, dataLength);
        }

    }
}
