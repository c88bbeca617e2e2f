/*
 * Bridges managed callers to the native Solrerex.AOT.Server.dll. ProcessData turns a
 * name-to-GCHandleData dictionary into UTF-16 JSON and copies it into one shared unmanaged buffer.
 * The DLL reads its input from that buffer and writes its output back into it, and ProcessData
 * then parses the output into a new dictionary. The buffer, its size and the output-length cell
 * are static and created once, so every use goes through lockObject. Input handles are freed here
 * after each call, while output handles are freed later through the DLL by Free_AOT_DicOutput.
 */
using Solrerex.AOT.Common;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace Solrerex.AOT.Client
{
    internal class AOTManager
    {
        /// <summary>
        /// Starts the shared buffer at 2048 bytes; ProcessData grows it when an input is larger and
        /// never shrinks it. The 4-byte cell receives the output length that the DLL writes.
        /// </summary>
        static unsafe AOTManager()
        {
            lockObject = new object();
            mInputOutputSize = (nuint)(2 * 1024);
            mptr_InputOutput = Marshal.AllocHGlobal((nint)mInputOutputSize);
            mptr_OutputLength = (int*)Marshal.AllocHGlobal(4);
        }
        /// <summary>
        /// ReAllocHGlobal can return a new address, so this is read again under the lock on every
        /// call rather than cached.
        /// </summary>
        static IntPtr mptr_InputOutput;
        static nuint mInputOutputSize;
        /// <summary>
        /// Serializes every use of the shared buffer and length cell, from copying the input to
        /// parsing the output.
        /// </summary>
        static object lockObject;
        static unsafe int* mptr_OutputLength;

        /// <summary>
        /// 메소드명과 입력 사전개체를 직렬화해 서버 DLL에 전달하고, 결과로 받은 사전개체를 읽어 반환한다.
        /// 처리 후 입력 사전개체의 GCHandle은 해제된다.
        /// </summary>
        /// <param name="methodName">호출될 메소드명</param>
        /// <param name="dicInput">호출할 메소드에 입력될 파라메터를 유니코드기준 GCHandle을 부여한 사전개체</param>
        /// <returns>결과 데이터 사전개체</returns>
        internal static unsafe Dictionary<string, GCHandleData>? ProcessData(string methodName, Dictionary<string, GCHandleData>? dicInput)
        {
            // Stays null when the DLL reports no output or when any step throws, so every caller
            // must handle null.
            Dictionary<string, GCHandleData>? result = null;
            IntPtr ptr_Method = Marshal.StringToCoTaskMemAnsi(methodName);
            try
            {
                string jsonInput;
                byte[] bytes;
                int length_Input;
                // A null or empty dictionary sends zero bytes: the DLL gets length 0 and the
                // buffer keeps whatever it held.
                if (dicInput?.Count > 0)
                {
                    jsonInput = JsonSerializer.Serialize(dicInput);
                    bytes = Encoding.Unicode.GetBytes(jsonInput);
                    length_Input = bytes.Length;
                }
                else
                {
                    jsonInput = "";
                    length_Input = 0;
                    bytes = null;
                }
                lock (lockObject)
                {
                    // UTF-16 doubles the byte count, so 1,500 JSON characters become 3,000 bytes;
                    // with the 2048-byte start this reallocates to exactly 3,000 and records that
                    // size, while a 2,000-byte input reuses the buffer.
                    if (length_Input > 0 && (nuint)length_Input > mInputOutputSize)
                    {
                        mptr_InputOutput = Marshal.ReAllocHGlobal(mptr_InputOutput, (nint)length_Input);
                        mInputOutputSize = (nuint)length_Input;
                    }
                    IntPtr ptr_InputOutput = mptr_InputOutput;
                    int* ptr_OutputLength = mptr_OutputLength;
                    if (length_Input > 0)
                    {
                        Marshal.Copy(bytes, 0, ptr_InputOutput, bytes.Length);
                    }
                    DllLibraryImport.ProcessData(ptr_Method, ptr_InputOutput, length_Input, (IntPtr)ptr_OutputLength);
                    // By now the DLL has written its output over the input and stored the output's
                    // byte count here; zero or less means there is no result.
                    int outputLength = *ptr_OutputLength;
                    if (outputLength > 0)
                    {
                        // Parsing happens while the lock is still held, before another call can
                        // overwrite the shared buffer.
                        result = Dictionary_String_GCHandleData_Serializer.ReadDictionary_String_GCHandleData(new GCHandleData(0, (long)ptr_InputOutput, outputLength)); //한번만 직렬화함 주의.
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the method then returns null.
                EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Marshal.FreeCoTaskMem(ptr_Method);
                // Runs even on failure, so the caller's input handles are always released and must
                // not be used after this call.
                FreeDicInput(dicInput);
            }
            return result;
        }

        private static void FreeDicInput(Dictionary<string, GCHandleData>? dicInput)
        {
            if (dicInput != null)
            {
                foreach (var kv in dicInput)
                {
                    FreeNativeMemory((IntPtr)kv.Value.mptr_GCHandle);
                }
            }
        }

        private static void FreeNativeMemory(IntPtr mptr_GCHandle_GCHandleData1)
        {
            GCHandle gCHandle = GCHandle.FromIntPtr(mptr_GCHandle_GCHandleData1);
            // Frees the handle only while it is still allocated and still points at an object.
            if (gCHandle.IsAllocated && gCHandle.Target != null)
            {
                gCHandle.Free();
            }
        }

        /// <summary>
        /// Output handles are released by the DLL rather than through GCHandle, and only after the
        /// caller has read every value it needs.
        /// </summary>
        internal static void Free_AOT_DicOutput(Dictionary<string, GCHandleData>? dicOutput)
        {
            if (dicOutput != null)
            {
                foreach (var kv in dicOutput)
                {
                    DllLibraryImport.FreeNativeMemory((IntPtr)kv.Value.mptr_GCHandle);
                }
            }
        }

        /// <summary>
        /// 현재 Width1 = diagramControl.Width
        /// Height1 = diagramControl.Height;
        /// float zoomFactor = userCanvasControl.ZoomFactor;
        /// Width2 = userCanvasControl.Width;
        /// Height2 = userCanvasControl.Height;
        /// </summary>
        internal static unsafe bool GetIsChanged(int Width1, int Height1, float zoomFactor, int Width2, int Height2, out int width50, out int height50)
        {
            // Returns true when the DLL's result is nonzero; the DLL writes the two sizes into
            // four-byte cells, which are copied out and then freed in finally.
            bool result = false;
            IntPtr ptr_width50 = Marshal.AllocHGlobal(sizeof(int));
            IntPtr ptr_height50 = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                result = DllLibraryImport.GetIsChanged(Width1, Height1, zoomFactor, Width2, Height2, ptr_width50, ptr_height50) != 0;
                width50 = *(int*)(ptr_width50); //바로 캐스팅은 ==> 계산오류 데이터 밀림 발생
                height50 = *(int*)(ptr_height50);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_width50);
                Marshal.FreeHGlobal(ptr_height50);
            }
            return result;
        }

        internal static int GetNewLocation(int thisdiagramControlLeft, int contentLocationX, int gridContentLocationX, int x1, int header_x, float zoomFactor)
        {
            return DllLibraryImport.GetNewLocation(thisdiagramControlLeft, contentLocationX, gridContentLocationX, x1, header_x, zoomFactor);
        }

        /// <summary>
        /// Same pattern as GetIsChanged, but with float cells and no return value.
        /// </summary>
        internal static unsafe void GetNewWidthAndHeigth(int Width1, int Height1, float zoomFactor, out float width50, out float height50)
        {
            IntPtr ptr_width50 = Marshal.AllocHGlobal(sizeof(float));
            IntPtr ptr_height50 = Marshal.AllocHGlobal(sizeof(float));
            try
            {
                DllLibraryImport.GetNewWidthAndHeigth(Width1, Height1, zoomFactor, ptr_width50, ptr_height50);
                width50 = *(float*)ptr_width50;
                height50 = *(float*)ptr_height50;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_width50);
                Marshal.FreeHGlobal(ptr_height50);
            }
        }
    }
}
