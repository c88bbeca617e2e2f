using System.Data;
using System.Runtime.InteropServices;

namespace Solrerex.AOT.Common
{
    internal class AOTDataTable
    {
        internal static byte[] WriteXML(DataTable dt)
        {
            using (MemoryStream dataStream = new MemoryStream())
            {
                // The schema is written with the data so ReadXML can rebuild the column names and
                // types without being given a schema.
                dt.WriteXml(dataStream, XmlWriteMode.WriteSchema, false);
                return dataStream.ToArray();
            }
        }

        internal static DataTable ReadXML(byte[] data)
        {
            DataTable dataTable1 = new DataTable();
            using (MemoryStream dataStream = new MemoryStream(data))
            {
                dataStream.Position = 0;
                dataTable1.ReadXml(dataStream);
                return dataTable1;
            }
        }

        internal static GCHandleData GetGCHandleData_DataTable(DataTable dt)
        {
            byte[] byteArray = WriteXML(dt);
            // The pinned handle keeps the array at a fixed address, so the stored address stays
            // valid as long as the handle is allocated.
            return GCHandleData.GetGCHandleData(
                 GCHandle.Alloc(byteArray, GCHandleType.Pinned), byteArray.Length
            );
        }

        internal static unsafe DataTable ReadDataTable(GCHandleData GCHandleData1)
        {
            // A zero length means nothing was stored, so the result is null rather than an empty
            // table.
            if (GCHandleData1.mdataLength > 0)
            {
                // The bytes are copied out of the pinned memory before parsing, so the table never
                // refers to that memory.
                Span<byte> buffer = new((void*)(nint)GCHandleData1.mptr_GCHandle_Addr, GCHandleData1.mdataLength);
                return AOTDataTable.ReadXML(buffer.ToArray());
            }
            return null;
        }


    }
}
