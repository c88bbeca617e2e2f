using System.Runtime.InteropServices;

namespace Solrerex.AOT.Client
{
    public partial class DllLibraryImport
    {
        [LibraryImport("Solrerex.AOT.Server.dll", StringMarshalling = StringMarshalling.Utf8)]
        public static partial void ProcessData(IntPtr ptr_MethodName, IntPtr ptr_InputOutput, int length_input, IntPtr ptr_OutputLength);

        [LibraryImport("Solrerex.AOT.Server.dll", StringMarshalling = StringMarshalling.Utf8)]
        public static partial void FreeNativeMemory(IntPtr mptr_GCHandle_GCHandleData1);

        [LibraryImport("Solrerex.AOT.Server.dll", StringMarshalling = StringMarshalling.Utf8)]
        public static partial int GetNewLocation(int thisdiagramControlLeft, int contentLocationX, int gridContentLocationX, int x1, int header_x, float zoomFactor);

        [LibraryImport("Solrerex.AOT.Server.dll", StringMarshalling = StringMarshalling.Utf8)]
        public static partial void GetNewWidthAndHeigth(int Width1, int Height1, float zoomFactor, IntPtr width50, IntPtr height50);

        [LibraryImport("Solrerex.AOT.Server.dll", StringMarshalling = StringMarshalling.Utf8)]
        public static partial int GetIsChanged(int Width1, int Height1, float zoomFactor, int Width2, int Height2, IntPtr width50, IntPtr height50);
    }
}
