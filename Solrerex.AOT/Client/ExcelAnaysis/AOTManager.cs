/*
 * Gives the ExcelAnaysis namespace its own AOTManager, so unqualified calls there, as in
 * AOTConsumer, resolve to this class. Every method forwards its arguments unchanged to
 * Client.AOTManager and returns its result, which keeps the shared buffer, lock and freeing rules
 * in one place.
 */
using Solrerex.AOT.Common;

namespace Solrerex.AOT.Client.ExcelAnaysis
{
    internal class AOTManager
    {
        internal static Dictionary<string, GCHandleData>? ProcessData(string methodName, Dictionary<string, GCHandleData>? dicInput)
        {
            // The forwarded call still frees the input handles, so callers here follow the same
            // one-use rule.
            return Client.AOTManager.ProcessData(methodName, dicInput);
        }

        internal static void Free_AOT_DicOutput(Dictionary<string, GCHandleData>? dicOutput)
        {
            Client.AOTManager.Free_AOT_DicOutput(dicOutput);
        }

        internal static bool GetIsChanged(int Width1, int Height1, float zoomFactor, int Width2, int Height2, out int width50, out int height50)
        {
            return Client.AOTManager.GetIsChanged(Width1, Height1, zoomFactor, Width2, Height2, out width50, out height50);
        }

        internal static int GetNewLocation(int thisdiagramControlLeft, int contentLocationX, int gridContentLocationX, int x1, int header_x, float zoomFactor)
        {
            return Client.AOTManager.GetNewLocation(thisdiagramControlLeft, contentLocationX, gridContentLocationX, x1, header_x, zoomFactor);
        }

        internal static void GetNewWidthAndHeigth(int Width1, int Height1, float zoomFactor, out float width50, out float height50)
        {
            Client.AOTManager.GetNewWidthAndHeigth(Width1, Height1, zoomFactor, out width50, out height50);
        }

    }
}
