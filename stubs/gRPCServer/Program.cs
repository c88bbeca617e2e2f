// Stand-in for the gRPC server that Solrerex.gRPCClient.OpenIDToken.QAgRPCClient talks to, which is not in the repo.
// It serves the service `gRPC` of Solrerex.Protocol.gRPC/gRPC.proto on 127.0.0.1:<port given on the command line>:
// ReadWrite reads the DataTable carried in the request (plain or GZip XML, as DataTable2XML writes it) and returns
// that table, in the same form, with its row count in the table's extended property "RowCount".
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Solrerex.Protocol.gRPC;

namespace Solrerex.Stubs.gRPCServer
{
    public class Service : gRPC.gRPCBase
    {
        public override Task<ApiData_gRPC> ReadWrite(ApiData_gRPC request, ServerCallContext context)
        {
            bool gzip = request.Data.Length > 1 && request.Data[0] == 0x1f && request.Data[1] == 0x8b;
            DataTable dt = gzip ? DataTable2XML.GetDataTableFromXML_GZip(request.Data) : DataTable2XML.GetDataTableFromXML(request.Data);
            if (dt == null || dt.Columns.Count == 0)
                throw new RpcException(new Status(StatusCode.InvalidArgument, "no DataTable in the request"));
            dt.ExtendedProperties["RowCount"] = dt.Rows.Count.ToString();
            var reply = new ApiData_gRPC
            {
                Data = gzip ? DataTable2XML.GetByteStringFromDataTable_GZip(dt) : DataTable2XML.GetByteStringFromDataTable(dt)
            };
            return Task.FromResult(reply);
        }
    }

    public static class Program
    {
        public static Server Start(int port)
        {
            var server = new Server
            {
                Services = { gRPC.BindService(new Service()) },
                Ports = { new ServerPort("127.0.0.1", port, ServerCredentials.Insecure) }
            };
            server.Start();
            return server;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: gRPCServer <port>");
                Environment.ExitCode = 2;
                return;
            }
            Server server = Start(port);
            Console.WriteLine($"gRPC stand-in listening on 127.0.0.1:{port}");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.ShutdownAsync().Wait();
        }
    }
}
