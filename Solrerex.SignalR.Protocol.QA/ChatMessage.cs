/*
 * Pairs a message text with the sender's role. It is declared in the parent namespace, which code
 * in the QA namespace sees without a using.
 */
namespace Solrerex.SignalR.Protocol
{
    public enum ChatMessageRole
    {
        System,
        User,
        Assistant,
        Tool,
        Function,
        Developer,
    }

    public class ChatMessage
    {
        public string Message;
        public ChatMessageRole Role;

        public ChatMessage(string message, ChatMessageRole role)
        {
            Message = message;
            Role = role;
        }
    }


}
