/*
 * Puts a connection check in front of each hub request. Initialization subscribes the broadcast
 * handler before creating the connection. Each request method first waits for a connection, calls
 * the hub only if it is then connected, and otherwise returns an empty string or null instead of
 * throwing.
 */
using Solrerex.SignalR.Client.QA;
using Solrerex.SignalR.Protocol.QA;
using System;
using System.Threading.Tasks;

namespace Solrerex.SignalR.Client.QA
{
    public class SignalRData
    {
        public static void IniSignalRClient(string singnalRServerURL)
        {
            // Subscribing before connecting ensures early broadcasts reach the handler; each call
            // adds one more subscription, so repeated initialization runs the handler once per
            // call.
            SignalRClient.OnSendRecieved += SignalRClient_OnSendRecieved;
            SignalRClient.IniSignalRClient(singnalRServerURL);
        }

        public static async Task<string> GetSessionToken(string UTT)
        {
            //確認Client已經連線到Server
            await SignalRClient.WaitSignalRClientConnctioned();
            //如果已經連線到Server，再發送要求
            if (SignalRClient.IsConnected)
            {
                return await SignalRClient.GetSessionToken(UTT);
            }
            else
            {
                // Empty string means no connection was reached within the wait.
                return "";
            }
        }

        public static async Task<ReadDataReponse> ReadData(ReadDataRequest ReadDataRequest1)
        {
            ReadDataReponse? ReadDataReponse1 = null;
            //確認Client已經連線到Server
            await SignalRClient.WaitSignalRClientConnctioned();
            //如果已經連線到Server，再發送要求
            if (SignalRClient.IsConnected)
            {
                ReadDataReponse1 = await SignalRClient.ReadData(ReadDataRequest1);
            }
            // Stays null when the connection wasn't established in time.
            return ReadDataReponse1;
        }


        public static async Task<WriteDataReponse> WriteData(WriteDataRequest WriteDataRequest1)
        {
            WriteDataReponse? WriteDataReponse1 = null;
            //確認Client已經連線到Server
            await SignalRClient.WaitSignalRClientConnctioned();
            //如果已經連線到Server，再發送要求
            if (SignalRClient.IsConnected)
            {
                WriteDataReponse1 = await SignalRClient.WriteData(WriteDataRequest1);
            }
            return WriteDataReponse1;
        }

        //接收Server端廣播
        private static void SignalRClient_OnSendRecieved(OnbroadcastMessageData OnbroadcastMessageData1)
        {
            string name = OnbroadcastMessageData1.name;
            // The payload bytes are decoded as UTF-8 text.
            string message = System.Text.Encoding.UTF8.GetString(OnbroadcastMessageData1.data);
        }
    }
}
