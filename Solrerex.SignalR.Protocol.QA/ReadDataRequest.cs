/*
 * Input for a read call, holding sampling values, data strings, chat messages, fine-tuning
 * datasets and server connection strings.
 */
using System.Collections.Generic;

namespace Solrerex.SignalR.Protocol.QA
{
    public class ReadDataRequest
    {
        public decimal TemplateValue { get; set; }
        public decimal Top_pValue { get; set; }

        public string[] Data { get; set; }

        public List<ChatMessage> messages { get; set; }

        public List<OneFinetuningMessage> multiFinetuningDataset { get; set; }

        /// <summary>
        /// The connection strings default to empty, while Data and both lists start null.
        /// </summary>
        public string ServerURL { get; set; } = "";
        public string APIKey { get; set; } = "";
        public string ChatGPTModelName { get; set; } =  "";

        public string ServerTokenKey { get; set; } =  "";


    }
}
