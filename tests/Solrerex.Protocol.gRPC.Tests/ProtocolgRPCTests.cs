using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using Solrerex.gRPCClient.OpenIDToken;
using Solrerex.ObjectPool;
using Solrerex.Protocol.gRPC;
using Xunit;

public class ProtocolgRPCTests
{
    /// <summary>
    /// Values are compared by position only. Column names and types are not checked, only counts
    /// and cell values.
    /// </summary>
    static void AssertSameRows(DataTable expected, DataTable actual)
    {
        Assert.Equal(expected.Columns.Count, actual.Columns.Count);
        Assert.Equal(expected.Rows.Count, actual.Rows.Count);
        for (int r = 0; r < expected.Rows.Count; r++)
            for (int c = 0; c < expected.Columns.Count; c++)
                Assert.Equal(expected.Rows[r][c], actual.Rows[r][c]);
    }

    [Fact]
    public void DataTable2XML_RoundTrips_Plain_And_GZip_As_Bytes_And_ByteString()
    {
        DataTable dt = DataTable2XML.DifferentSmallDataTable_ForTest();

        // All four forms must read back to the same rows: plain and GZip, each as a byte array and
        // as a ByteString.
        AssertSameRows(dt, DataTable2XML.GetDataTableFromXML(DataTable2XML.GetXMLFromDataTable(dt)));
        AssertSameRows(dt, DataTable2XML.GetDataTableFromXML(DataTable2XML.GetByteStringFromDataTable(dt)));
        AssertSameRows(dt, DataTable2XML.GetDataTableFromXML_GZip(DataTable2XML.GetXMLFromDataTable_GZip(dt)));
        AssertSameRows(dt, DataTable2XML.GetDataTableFromXML_GZip(DataTable2XML.GetByteStringFromDataTable_GZip(dt)));
    }

    [Fact]
    public void DataTable2XML_BadPayload_GivesNull()
    {
        // Bytes that are not table XML must give null rather than throw.
        Assert.Null(DataTable2XML.GetDataTableFromXML(new byte[] { 1, 2, 3 }));
    }

    [Fact]
    public void ConnectionObjectPool_Create_Get_Return_GetAgain()
    {
        var pool = new ConnectionObjectPool<object>(2);
        object a = new object(), b = new object();
        pool.Create(a);
        pool.Create(b);

        // Objects come out in the order they were created.
        object first = pool.Get(), second = pool.Get();
        Assert.Same(a, first);
        Assert.Same(b, second);

        // A returned object is the next one handed out.
        pool.Return(first);
        Assert.Same(a, pool.Get());
    }

    [Fact]
    public async System.Threading.Tasks.Task QAgRPCClient_ReadWrite_And_WriteData_Carry_DataTable_To_Server_And_Back()
    {
        // Port 0 lets the system pick a free port. The listener is stopped so the server can bind
        // that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var server = Solrerex.Stubs.gRPCServer.Program.Start(port);
        try
        {
            QAgRPCClient.IniQAgRPCClient("127.0.0.1:" + port, 2);
            DataTable dt = DataTable2XML.DifferentSmallDataTable_ForTest();

            ApiData_gRPC reply = QAgRPCClient.ReadWrite(new ApiData_gRPC { Data = DataTable2XML.GetByteStringFromDataTable(dt) });
            DataTable back = DataTable2XML.GetDataTableFromXML(reply.Data);
            AssertSameRows(dt, back);
            // Extended properties must come back through the XML reply as well as the rows. The
            // same holds for the GZip form below.
            Assert.Equal("3", back.ExtendedProperties["RowCount"]);

            reply = QAgRPCClient.WriteData(new ApiData_gRPC { Data = DataTable2XML.GetByteStringFromDataTable_GZip(dt) });
            back = DataTable2XML.GetDataTableFromXML_GZip(reply.Data);
            AssertSameRows(dt, back);
            Assert.Equal("3", back.ExtendedProperties["RowCount"]);
        }
        finally
        {
            // Shutdown runs in finally, so a failed assertion does not leave the server holding
            // the port.
            await server.ShutdownAsync();
        }
    }
}
