/*
 * Holds an OpenAI chat message list, sends it as one chat completion request and packs the reply
 * or the failure into a ReadDataReponse. Before calling GetAnswer, callers either call IniMessage
 * and then the Append methods, or assign messages directly; appending to a list that was never set
 * throws NullReferenceException. GetAnswer normalises temperature and top_p, picks the endpoint
 * and gives each failure stage its own EC code.
 */
using System;
using System.Collections.Generic;
using System.ClientModel;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using OpenAI;
using OpenAI.Chat;
using OpenAI.Images;
using OpenAI.Files;
using Solrerex.SignalR.Protocol.QA;


namespace Solrerex.MyType.ExcelSheet
{
    class ChatGPTHelper
    {
        /// <summary>
        /// The conversation that GetAnswer sends, in order. It stays null until IniMessage runs or
        /// a caller assigns it.
        /// </summary>
        internal List<OpenAI.Chat.ChatMessage> messages;
        internal string mJSON = "";
        internal void AppendSystemMessage(string Content)
        {
            // An empty system prompt is skipped, so no blank system message is sent.
            if (Content != "")
            {
                SystemChatMessage sm = ChatMessage.CreateSystemMessage(Content);
                messages.Add(sm);
            }
        }
        internal void AppendUserInput(string Content)
        {
            OpenAI.Chat.ChatMessage um = ChatMessage.CreateUserMessage(Content);            
            messages.Add(um);
        }
        internal void AppendAssiant(string Content)
        {
            AssistantChatMessage am = ChatMessage.CreateAssistantMessage(Content);
            messages.Add(am);
        }
        internal void IniMessage()
        {
            messages = new List<OpenAI.Chat.ChatMessage>();
        }

        internal async Task<ReadDataReponse> GetAnswer(string ServerURL, string OpenKey, string chatGPTModelName, decimal templateValue, decimal top_pValue)
        {
            ReadDataReponse rst = new ReadDataReponse();
            try
            {
                OpenAIClient chatGPT = new OpenAIClient(OpenKey);
                float temperature = Convert.ToSingle(templateValue);
                float topP = Convert.ToSingle(top_pValue);
                // Only one sampling setting is ever sent. A temperature of zero or less, with
                // top_p in [0.1, 1], switches to top_p: temperature 0 with top_p 0.5 sends only
                // TopP 0.5. With top_p outside that range, temperature becomes 1. A positive
                // temperature is clamped to [0.1, 1.9], so 0.05 becomes 0.1 and 2.5 becomes 1.9.
                if (temperature <= 0)
                {
                    if (topP >= 0.1 && topP <= 1) { temperature = 0; } else { temperature = 1; }
                }
                else
                {
                    if (temperature < 0.1) { temperature = (float)0.1; }
                    if (temperature >= 2) { temperature = (float)1.9; }
                }
                OpenAIClientOptions config = new OpenAIClientOptions();
                // An empty ServerURL falls back to the public OpenAI endpoint. A null or malformed
                // URL throws and ends as EC 4.
                if (ServerURL != "") { config.Endpoint = new Uri(ServerURL); } else { config.Endpoint = new Uri("https://api.openai.com/v1"); }
                
                ApiKeyCredential apiKey = new ApiKeyCredential(OpenKey);
                var cl = new OpenAI.Chat.ChatClient(chatGPTModelName, apiKey, config);
                var completionOption = new ChatCompletionOptions();
                if (temperature != 0) { completionOption.Temperature = temperature; } else { completionOption.TopP = topP; }
                // The request is cancelled after 20 minutes, and the resulting exception ends as
                // EC 4.
                var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20 * 60)); 
                OpenAI.Chat.ChatCompletion msg = await cl.CompleteChatAsync(this.messages, completionOption, cts.Token);

                try
                {
                    // EC 2 means reading token usage failed, for example when Usage is null.
                    OpenAI.Chat.ChatTokenUsage bean = msg.Usage;
                    rst.TokensUsage = "TotalTokens=" + bean.TotalTokenCount.ToString() + ";PromptTokens=" + bean.InputTokenCount.ToString() + ";CompletionTokens=" + bean.OutputTokenCount.ToString();
                    try
                    {
                        // EC 99999 marks success. A reply with no content parts throws here and
                        // ends as EC 1. Because the logging runs in the same try, a request
                        // message with empty content also gives EC 1, with Reponse and the usage
                        // fields already filled.
                        rst.Reponse = msg.Content[0].Text;
                        rst.UsedModel = msg.Model;
                        rst.TokenLimitPromt = bean.TotalTokenCount.ToString();
                        rst.EC = 99999;
                        foreach (var mg in messages)
                        {
                            Solrerex.Common.Log.CommonLog.WriteRunLog($"{mg.Content[0].Text}");
                        }
                        foreach (var mg in msg.Content)
                        {
                            Solrerex.Common.Log.CommonLog.WriteRunLog($"{mg.Text}");
                        }
                    }
                    catch (Exception X)
                    {
                        string sz = "来自代理服务器向 ChatGPT 请求失败。原因可能是" + X.Message; ;
                        rst.EC = 1;
                        rst.ErrorMessage = sz;
                        Solrerex.Common.Log.CommonLog.WriteAppErrorLog(X);
                    }
                }
                catch (Exception ex)
                {
                    rst.EC = 2;
                    rst.ErrorMessage = "来自代理服务器，出错信息：" + ex.Message;
                    Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ex);
                }

            }
            catch (HttpRequestException ex)
            {
                // Failures raised as HttpRequestException become EC 3, and any other exception
                // becomes EC 4 in the catch below.
                string sz = "来自代理服务器向 ChatGPT 请求失败原因：" + ex.Message;
                rst.EC = 3;
                rst.ErrorMessage = sz;
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(ex);
            }
            catch (Exception X)
            {
                string sz = "来自代理服务器向 ChatGPT 请求失败原因：-" + X.Message; ;
                rst.EC = 4;
                rst.ErrorMessage = sz;
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(X);
            }
            return rst;
        }

    }
}
