// Stand-in for the shop / auth web server that Solrerex.IxlaLor.ActiveCode (frmOnlineBuyScan) calls under wxb2/.
// A plain local billing service that always answers unpaid: GetSessonID hands out a token for the machine number,
// GetOrderNo finds no paid order (empty answer), GetRegisterNo refuses (an error code, no registration number),
// GetOrderList answers the DataTable XML of the orders that a caller itself put in for that machine number
// through POST /test/orders?wyz=<machine number> (body: a DataTable written with its schema), else an empty list.
// Each request is logged on standard output: method, path and query, status and answer.
// Usage: shop [http://127.0.0.1:18088/]   (loopback only)
using System.Collections.Concurrent;
using System.Data;
using System.Net;
using System.Text;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18088/";
var tokens = new ConcurrentDictionary<string, string>();   // token -> machine number
var orders = new ConcurrentDictionary<string, string>();   // machine number -> order list XML

var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("shop stand-in listening on " + prefix);

while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    HttpListenerRequest request = context.Request;
    string path = request.Url!.AbsolutePath.ToLowerInvariant();
    string answer;
    int status = 200;
    switch (path)
    {
        case "/wxb2/getsessonid":
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = request.QueryString["wyz"] ?? "";
            answer = token;
            break;
        case "/wxb2/getorderno":
            answer = "";   // no paid order
            break;
        case "/wxb2/getregisterno":
            answer = "UNPAID";   // no registration number for an unpaid order
            break;
        case "/wxb2/getorderlist":
            string machineNo = tokens.TryGetValue(request.QueryString["token"] ?? "", out var m) ? m : "";
            answer = orders.TryGetValue(machineNo, out var xml) ? xml : EmptyOrderList();
            break;
        case "/test/orders" when request.HttpMethod == "POST":
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                orders[request.QueryString["wyz"] ?? ""] = await reader.ReadToEndAsync();
            }
            answer = "";
            break;
        default:
            status = 404;
            answer = "";
            break;
    }
    Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status + " " + (answer.Length > 64 ? answer.Length + " chars" : answer));
    byte[] body = Encoding.UTF8.GetBytes(answer);
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.ContentLength64 = body.Length;
    await context.Response.OutputStream.WriteAsync(body);
    context.Response.Close();
}

static string EmptyOrderList()
{
    using var table = new DataTable("OrderList");
    using var writer = new StringWriter();
    table.WriteXml(writer, XmlWriteMode.WriteSchema);
    return writer.ToString();
}
