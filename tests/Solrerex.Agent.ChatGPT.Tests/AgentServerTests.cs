using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Solrerex.SignalR.Client.QA;
using Solrerex.SignalR.Protocol;
using Solrerex.SignalR.Protocol.QA;
using Xunit;

namespace Solrerex.Agent.ChatGPT.Tests
{
    // Starts the OpenAI stand-in and the agent server (its own Program.Main, port 9474) once, then talks to the hub
    // through the project's SignalR client.
    public class AgentServerFixture
    {
        public const string TokenKey = "test-token";
        public string OpenAIURL;

        public AgentServerFixture()
        {
            // Written before the server starts, so that it reads this key. The requests send the
            // same TokenKey.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.ini"), "[Default]\nServerTokenKey=" + TokenKey + "\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            OpenAIURL = "http://127.0.0.1:" + port + "/v1";
            // Each Main blocks, so each server runs on a background thread that ends with the
            // process.
            new Thread(() => OpenAIStandIn.Program.Main(new[] { "http://127.0.0.1:" + port })) { IsBackground = true }.Start();
            new Thread(() => ChatSample.Program.Main(new string[0])) { IsBackground = true }.Start();
            // Up to 100 tries, 100 ms apart (about 10 s), until both ports accept. After that the
            // fixture goes on either way.
            for (int i = 0; i < 100; i++)
            {
                try { using (var c = new TcpClient("127.0.0.1", 9474)) { } using (var c = new TcpClient("127.0.0.1", port)) { } break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            SignalRData.IniSignalRClient("http://127.0.0.1:9474/chat");
        }
    }

    public class AgentServerTests : IClassFixture<AgentServerFixture>
    {
        private readonly AgentServerFixture mServer;

        public AgentServerTests(AgentServerFixture server) { mServer = server; }

        private ReadDataRequest Request(params string[] data) => new ReadDataRequest
        {
            Data = data, ServerURL = mServer.OpenAIURL, APIKey = "sk-test", ChatGPTModelName = "gpt-test",
            TemplateValue = 0.5m, ServerTokenKey = AgentServerFixture.TokenKey
        };

        [Fact]
        public async Task ReadData_AnswersTheConversationWithModelAndTokenUsage()
        {
            ReadDataReponse rst = await SignalRData.ReadData(Request("You are terse.", "What is two plus two", "four", "and three plus three"));

            Assert.Equal(ReadDataReponse.ECOK, rst.EC);
            Assert.Equal("Reply to \"and three plus three\" after 4 messages (1 from the assistant).", rst.Reponse);
            Assert.Equal("gpt-test", rst.UsedModel);
            Assert.Equal("TotalTokens=26;PromptTokens=13;CompletionTokens=13", rst.TokensUsage);
            // The run log lives at Log/yyyy/MM/yyyyMMdd_RunLog.txt under the base directory.
            string runLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("yyyyMMdd") + "_RunLog.txt");
            Assert.Contains(" What is two plus two", File.ReadAllText(runLog));   // the run log keeps each message's text
        }

        [Fact]
        public async Task ReadData2_AnswersTheConversationGivenAsMessages()
        {
            // Waits for the project client to be connected, so the hub is up before a second
            // connection is opened.
            await SignalRClient.WaitSignalRClientConnctioned();
            // This second connection talks to the hub with MessagePack.
            var connection = new HubConnectionBuilder().WithUrl("http://127.0.0.1:9474/chat").AddMessagePackProtocol().Build();
            await connection.StartAsync();
            ReadDataRequest request = Request();
            request.messages = new List<ChatMessage> {
                new ChatMessage("hello there", ChatMessageRole.User),
                new ChatMessage("hi", ChatMessageRole.Assistant),
                new ChatMessage("how are you", ChatMessageRole.User) };

            ReadDataReponse rst = await connection.InvokeAsync<ReadDataReponse>("ReadData2", request);
            await connection.DisposeAsync();

            Assert.Equal(ReadDataReponse.ECOK, rst.EC);
            Assert.Equal("Reply to \"how are you\" after 3 messages (1 from the assistant).", rst.Reponse);
        }

        [Fact]
        public async Task ReadData_WithAnotherServerTokenKey_IsRefused()
        {
            ReadDataRequest request = Request("", "hello");
            request.ServerTokenKey = "wrong";

            ReadDataReponse rst = await SignalRData.ReadData(request);

            // A wrong ServerTokenKey gives 101 with a refusal message, not an exception.
            Assert.Equal(101, rst.EC);
            Assert.Contains("代理服务器拒绝访问", rst.ErrorMessage);
        }

        [Fact]
        public async Task WriteData_SessionTokens_AndSend_ReachTheHub()
        {
            WriteDataReponse written = await SignalRData.WriteData(new WriteDataRequest { ST = "s", DT = "d", Data = new byte[] { 9 } });
            Assert.Equal(99, written.EC);
            Assert.Equal(new byte[] { 1, 2 }, written.Data);
            Assert.Equal("2025.07.29.01", await SignalRData.GetSessionToken("utt"));
            // Both ways of asking for the session token return the same fixed value from the hub.
            Assert.Equal("2025.07.29.01", await SignalRClient.GetSessionToken2("utt"));

            var received = new TaskCompletionSource<OnbroadcastMessageData>();
            // TrySetResult, so that a second broadcast does not throw.
            Action<OnbroadcastMessageData> handler = d => received.TrySetResult(d);
            SignalRClient.OnSendRecieved += handler;
            Assert.Equal("大家好", await SignalRClient.Send("tom", "大家好"));
            // Limited to 10 s, so a missed broadcast fails instead of hanging.
            OnbroadcastMessageData broadcast = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            SignalRClient.OnSendRecieved -= handler;
            Assert.Equal("tom", broadcast.name);
            Assert.Equal("大家好", System.Text.Encoding.UTF8.GetString(broadcast.data));
        }

        [Fact]
        public async Task FailingRequests_ReturnTheirErrorAndAreLogged_AndTheServerKeepsServing()
        {
            // A request with no messages is answered with 101 and an error text.
            ReadDataReponse empty = await SignalRData.ReadData(Request());
            Assert.Equal(101, empty.EC);
            Assert.StartsWith("来自代理服务器,出错消息：", empty.ErrorMessage);

            ReadDataRequest nowhere = Request("", "hello");
            // Nothing listens on loopback port 1, so the call to the model fails.
            nowhere.ServerURL = "http://127.0.0.1:1/v1";
            ReadDataReponse unreachable = await SignalRData.ReadData(nowhere);
            Assert.NotEqual(ReadDataReponse.ECOK, unreachable.EC);
            Assert.Contains("请求失败", unreachable.ErrorMessage);

            string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"));
            string errorLog = Path.Combine(logFolder, DateTime.Now.ToString("yyyyMMdd") + "_AppError.txt");
            // The day's AppError log is expected to hold the index error from the failing
            // requests.
            Assert.Contains("Index was outside the bounds of the array", File.ReadAllText(errorLog));

            // A normal request afterwards shows the server still answers.
            Assert.Equal(ReadDataReponse.ECOK, (await SignalRData.ReadData(Request("", "still there"))).EC);
        }
    }
}
