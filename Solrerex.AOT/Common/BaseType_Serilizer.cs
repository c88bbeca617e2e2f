using System.Text;

namespace Solrerex.AOT.Common
{
    public class BaseType_Serilizer
    {
        /// <summary>
        /// Decodes mdataLength bytes as UTF-16. A length of zero or less returns an empty string.
        /// </summary>
        public static unsafe string ReadString(GCHandleData GCHandleData1)
        {
            if (GCHandleData1.mdataLength > 0)
            {
                Span<byte> buffer = new((void*)(nint)GCHandleData1.mptr_GCHandle_Addr, GCHandleData1.mdataLength);
                return Encoding.Unicode.GetString(buffer.ToArray());
            }
            return "";
        }

        /// <summary>
        /// Needs at least 4 bytes. With fewer, BitConverter throws.
        /// </summary>
        public static unsafe int ReadInt32(GCHandleData GCHandleData1)
        {
            Span<byte> buffer = new((void*)(nint)GCHandleData1.mptr_GCHandle_Addr, GCHandleData1.mdataLength);
            return BitConverter.ToInt32(buffer.ToArray(), 0);
        }

        /// <summary>
        /// The 8 bytes are DateTime ticks, and the resulting Kind is Unspecified.
        /// </summary>
        public static unsafe DateTime ReadDateTime(GCHandleData GCHandleData1)
        {
            Span<byte> buffer = new((void*)(nint)GCHandleData1.mptr_GCHandle_Addr, GCHandleData1.mdataLength);
            return new DateTime(BitConverter.ToInt64(buffer.ToArray(), 0));
        }

    }
}
