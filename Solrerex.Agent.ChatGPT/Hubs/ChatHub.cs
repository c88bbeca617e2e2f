/*
 * SignalR hub that relays chat requests to an OpenAI-compatible chat endpoint and broadcasts text
 * to connected clients. ReadData and ReadData2 check the caller's token against
 * SystemConfig.ServerTokenKey, build an OpenAI message list in a fresh ChatGPTHelper, then block
 * on GetAnswer for up to 600 seconds. ReadData takes a flat string array, and ReadData2 takes
 * role-tagged messages. An exception that escapes this path is logged and returned as EC 101 with
 * its message, not thrown to the caller.
 */
using Microsoft.AspNetCore.SignalR;
using System;
using Solrerex.SignalR.Protocol.QA;
using Solrerex.MyType.ExcelSheet;
using System.Collections.Generic;
using Solrerex.SignalR.Protocol;
using OpenAI.Chat;
using OpenAI.Images;

namespace ChatSample.Hubs
{
    public class ChatHub : Hub
    {
        //外部调用，用于读取 ChatGPT 的会话
        public ReadDataReponse ReadData(ReadDataRequest request)
        {
            ReadDataReponse rst = null;
            try
            {
                // The token check runs before anything is built, so a rejected key throws at once
                // and comes back as EC 101.
                CheckServerTokenKey(request.ServerTokenKey);
                string appKey = request.APIKey;
                string chatTemplateName = request.ChatGPTModelName;
                decimal templateValue = request.TemplateValue;
                decimal top_pValue = request.Top_pValue;
                string[] dt = request.Data;
                ChatGPTHelper o = new ChatGPTHelper();
                o.IniMessage();
                // Data[0] is always treated as the system prompt. An empty string adds nothing,
                // and an empty array throws here and ends as EC 101.
                o.AppendSystemMessage(dt[0]);
                for (int i = 1; i <= dt.Length - 1; i++)
                {
                    // The remaining entries alternate, starting with the user. For Data = [sys,
                    // q1, a1, q2] this adds user q1, assistant a1 and then user q2.
                    if (i % 2 == 1)
                    {
                        o.AppendUserInput(dt[i]);
                    }
                    else { o.AppendAssiant(dt[i]); }
                }
                // WaitAsync throws TimeoutException after 600 seconds, and the catch turns it into
                // EC 101; this happens before GetAnswer's own 20-minute cancellation. GetAnswer
                // catches its own request failures and reports them with other EC values.
                rst = o.GetAnswer(request.ServerURL, appKey, chatTemplateName,templateValue, top_pValue).WaitAsync(TimeSpan.FromSeconds(600)).GetAwaiter().GetResult();
                
            }
            catch (Exception ext)
            {
                if (rst == null) { rst = new ReadDataReponse(); }
                rst.EC = 101;
                rst.ErrorMessage = "来自代理服务器,出错消息：" + ext.Message;
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ext);
            }
            return rst;
        }
        
        private void CheckServerTokenKey(string serverTokenKey)
        {
            // An empty configured key turns the check off. Otherwise the supplied key must match
            // exactly, including case.
            if (SystemConfig.ServerTokenKey != "" && SystemConfig.ServerTokenKey != serverTokenKey)
            {
                throw new Exception("代理服务器拒绝访问，因为提供的“代理服务器的授权码”出错");
            }
        }

        public ReadDataReponse ReadData2(ReadDataRequest request)
        {
            ReadDataReponse rst = null;
            try
            {
                CheckServerTokenKey(request.ServerTokenKey);
                string appKey = request.APIKey;
                string chatTemplateName = request.ChatGPTModelName;
                decimal templateValue = request.TemplateValue;
                decimal top_pValue = request.Top_pValue;

                ChatGPTHelper o = new ChatGPTHelper();

                // Unlike ReadData, this adds no system message and does not call IniMessage; the
                // list built here replaces the helper's messages.
                List<OpenAI.Chat.ChatMessage> messages = new List<OpenAI.Chat.ChatMessage>();
                foreach (Solrerex.SignalR.Protocol.ChatMessage msg in request.messages)
                {
                    // Only the User and Assistant roles are copied, so a message with any other
                    // role is dropped without an error.
                    switch (msg.Role)
                    {
                        case Solrerex.SignalR.Protocol.ChatMessageRole.User:                            
                            OpenAI.Chat.ChatMessage um = OpenAI.Chat.ChatMessage.CreateUserMessage(msg.Message);
                            messages.Add(um);
                            break;
                        case Solrerex.SignalR.Protocol.ChatMessageRole.Assistant:
                            OpenAI.Chat.ChatMessage am = OpenAI.Chat.ChatMessage.CreateAssistantMessage(msg.Message);
                            messages.Add(am);
                            break;
                    }

                }

                o.messages = messages;
                rst = o.GetAnswer(request.ServerURL, appKey, chatTemplateName, templateValue, top_pValue).WaitAsync(TimeSpan.FromSeconds(600)).GetAwaiter().GetResult();

            }
            catch (Exception ext)
            {
                if (rst == null) { rst = new ReadDataReponse(); }
                rst.EC = 101;
                rst.ErrorMessage = "来自代理服务器,出错消息：" + ext.Message;
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ext);
            }
            return rst;
        }

                
        /// <summary>
        /// Ignores the request and always returns EC 99 with a fixed two-byte payload.
        /// </summary>
        public WriteDataReponse WriteData(WriteDataRequest rquest)
        {
            WriteDataReponse rst = new WriteDataReponse();
            rst.EC = 99;
            byte[] bytes = new byte[] { 0x01, 0x02 };
            rst.Data = bytes;
            return rst;
        }

        /// <summary>
        /// Returns a constant string and does not read UTT, so every caller gets the same value.
        /// </summary>
        public string GetSessionToken(string UTT)
        {
            string rst;
            try
            {
                rst="2025.07.29.01";
            }
            catch (Exception ext)
            {
                rst = "";
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ext);
            }
            return rst;
        }

        //广播文字消息给所有客户端
        public string Send(SendMessageRequst request)
        {
            string rst;
            try
            {
                OnbroadcastMessageData data = new OnbroadcastMessageData();
                data.name = request.name;
                data.data = System.Text.Encoding.UTF8.GetBytes(request.message);
                // Sends the name and the UTF-8 bytes of the message to every connected client
                // under the method name OnSendRecieved, and blocks until the send completes.
                Clients.All.SendAsync("OnSendRecieved", data).GetAwaiter().GetResult();
                // The caller gets its own message back on success and an empty string on failure.
                // A null message makes GetBytes throw and ends in that failure path.
                rst = request.message;
            }
            catch (Exception ext)
            {
                rst = "";
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ext);
            }
            return rst;
        }

    }
}
