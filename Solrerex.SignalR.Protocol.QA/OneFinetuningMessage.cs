/*
 * Holds one fine-tuning conversation as a chat message list, which starts empty after
 * construction.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Solrerex.SignalR.Protocol.QA
{
    public class OneFinetuningMessage
    {
        /// <summary>
        /// Kept out of JSON, so only messages is serialized.
        /// </summary>
        [JsonIgnore]
        public int StartIndex;
        [JsonIgnore]
        public int EndIndex;

        public List<ChatMessage> messages { get; set; }

        public OneFinetuningMessage()
        {
            messages = new List<ChatMessage>();
        }
    }
}
