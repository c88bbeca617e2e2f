/*
 * Keeps one process-wide SignalR hub connection in static members and exposes it through state
 * checks and hub calls. Initialization builds the connection to use WebSockets only, with no
 * negotiation request, automatic reconnect and MessagePack encoding. It forwards "OnSendRecieved"
 * hub messages to a static event and starts connecting without awaiting. The state properties, the
 * wait method and every hub call read the shared field, so initialization must run first or they
 * fail on a null connection. The wait method retries a start when disconnected, then polls the
 * state for a bounded time.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.Connections;
using Solrerex.Common.Log;
using Solrerex.SignalR.Protocol.QA;
using System.Runtime.ExceptionServices;

namespace Solrerex.SignalR.Client.QA
{
    public class SignalRClient
    {
        /// <summary>
        /// Null until initialization runs; each later call replaces it with a newly built
        /// connection.
        /// </summary>
        private static HubConnection? _connection;

        //接收Server端廣播
        public static event Action<OnbroadcastMessageData> OnSendRecieved;

        //初始化連線器
        public static async void IniSignalRClient(string singnalRServerURL)
        {
            _connection = new HubConnectionBuilder()
            .WithUrl(singnalRServerURL, (options) =>
                    {
                        // The SignalR client allows skipping the negotiate request only when the
                        // transport is restricted to WebSockets, as the next line does.
                        options.SkipNegotiation = true;
                        options.Transports = HttpTransportType.WebSockets;
                    })
                .WithAutomaticReconnect()
                .AddMessagePackProtocol()
                .Build();
            // Re-raises each server push through the static event; with no subscribers the
            // null-conditional call drops the message.
            _connection.On<OnbroadcastMessageData>("OnSendRecieved", (data) => OnSendRecieved?.Invoke(data));

            //啟動連線
            _connection.StartAsync();
        }

        /// <summary>
        /// 啟動連線器
        /// </summary>
        public static Task StartAsync()
        {
            // Returns the start task uncompleted, so callers awaiting it see connection failures
            // as exceptions.
            return _connection.StartAsync();
        }

        /// <summary>
        /// 判斷是否尚未連線
        /// </summary>
        public static bool IsDisconnected
        {
            get
            {
                // Connecting and Reconnecting states also make this false.
                return (_connection.State == HubConnectionState.Disconnected);
            }
        }

        /// <summary>
        /// 判斷是是否已經連線
        /// </summary>
        public static bool IsConnected
        {
            get
            {
                // Only the fully Connected state counts; Connecting or Reconnecting return false
                // here.
                return (_connection.State == HubConnectionState.Connected);
            }
        }

        //持續等待SignalRClient連線到Server
        public static async Task WaitSignalRClientConnctioned()
        {
            //如果尚未連線
            if (IsDisconnected)
            {
                //嘗試連線
                try
                {
                    //再次確認如果尚未連線
                    //導入雙重確認，避免連線中卻又啟動新的連線
                    if (IsDisconnected)
                    {
                        //啟動連線
                        await StartAsync();
                    }
                }
                //捕捉
                catch (Exception ex)
                {
                    //寫log
                    CommonLog.WriteAppErrorLog(ex);
                }
            }

            //如果已開始連線SignalRClient
            if (!IsDisconnected)
            {
                //限制連線等待時間的Counter
                int counterLmit = 0;
                //如果還沒完成連線
                while (!IsConnected)
                {
                    //暫停10毫秒
                    System.Threading.Thread.Sleep(10);
                    //Counter值數加一
                    counterLmit++;
                    //如果Counter值已達上限
                    if (counterLmit > 200)
                    {
                        // The loop blocks the thread for at most 201 sleeps of 10 ms, about 2
                        // seconds, then exits quietly, so callers must check IsConnected
                        // themselves.
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 讀取資料
        /// </summary>
        public static Task<ReadDataReponse> ReadData(ReadDataRequest ReadDataRequest1)
        {
            // Hub method names are matched as strings, so each must equal the server's method
            // name.
            return _connection.InvokeAsync<ReadDataReponse>("ReadData", ReadDataRequest1);
        }


        /// <summary>
        /// 寫入資料
        /// </summary>
        public static Task<WriteDataReponse> WriteData(WriteDataRequest WriteDataRequest1)
        {
            return _connection.InvokeAsync<WriteDataReponse>("WriteData", WriteDataRequest1);
        }


        /// <summary>
        /// 取得Session Token
        /// </summary>
        public static Task<string> GetSessionToken(string UTT)
        {
            return _connection.InvokeAsync<string>("GetSessionToken", UTT);
        }

        /// <summary>
        /// 取得SessionToken
        /// </summary>
        public static Task<string> GetSessionToken2(string UTT)
        {
            // Invokes the same "GetSessionToken" hub method with the same argument as
            // GetSessionToken.
            return _connection.InvokeAsync<string>("GetSessionToken", UTT);
        }

        /// <summary>
        /// 發送文字訊息
        /// </summary>
        public static Task<string> Send(string name, string readMsg)
        {
            var message = new SendMessageRequst();
            message.name = name;
            message.message = readMsg;

            // The server receives one request object carrying the sender name and the text.
            return _connection.InvokeAsync<string>("Send", message);
        }
    }
}
