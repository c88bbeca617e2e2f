/*
 * Declares the native entry points of Solrerex.AOT.Server.dll with DllImport's default
 * marshalling; callers own every pointer passed, including output cells and the shared buffer.
 */
using System.Runtime.InteropServices;

namespace Solrerex.AOT.Client
{
    public partial class DllLibraryImport
    {
        /// <summary>
        /// As AOTManager uses it, the DLL reads length_input bytes from ptr_InputOutput, writes its
        /// output over the same buffer and stores the output length through ptr_OutputLength.
        /// </summary>
        [DllImport("Solrerex.AOT.Server.dll")]
        public static extern void ProcessData(IntPtr ptr_MethodName, IntPtr ptr_InputOutput, int length_input, IntPtr ptr_OutputLength);

        [DllImport("Solrerex.AOT.Server.dll")]
        public static extern void FreeNativeMemory(IntPtr mptr_GCHandle_GCHandleData1);

        [DllImport("Solrerex.AOT.Server.dll")]
        public static extern int GetNewLocation(int thisdiagramControlLeft, int contentLocationX, int gridContentLocationX, int x1, int header_x, float zoomFactor);

        [DllImport("Solrerex.AOT.Server.dll")]
        public static extern void GetNewWidthAndHeigth(int Width1, int Height1, float zoomFactor, IntPtr width50, IntPtr height50);

        [DllImport("Solrerex.AOT.Server.dll")]
        public static extern int GetIsChanged(int Width1, int Height1, float zoomFactor, int Width2, int Height2, IntPtr width50, IntPtr height50);
    }
}
