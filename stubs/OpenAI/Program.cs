// Stand-in for the OpenAI service, which can't be had here: a small local server that answers
// POST …/chat/completions in the service's JSON shape. The reply and the token usage are computed from the
// request's messages (the reply restates the last user message and counts the conversation; tokens are words).
// Start: dotnet run --project stubs/OpenAI -- http://127.0.0.1:5080   (then ServerURL = http://127.0.0.1:5080/v1)
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace OpenAIStandIn
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var app = WebApplication.Create();
            app.Urls.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:5080");
            app.MapPost("/{**path}", async (HttpContext context, string path) =>
            {
                if (!path.EndsWith("chat/completions")) { return Results.NotFound(); }
                JsonNode request = await JsonNode.ParseAsync(context.Request.Body);
                return Results.Content(Answer(request).ToJsonString(), "application/json");
            });
            app.Run();
        }

        static int CountTokens(string text) => text.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).Length;

        static string TextOf(JsonNode content) => content is JsonArray parts
            ? string.Join(" ", parts.Select(p => (string)p?["text"] ?? ""))
            : (string)content ?? "";

        public static JsonObject Answer(JsonNode request)
        {
            var messages = request["messages"].AsArray();
            var texts = messages.Select(m => ((string)m["role"], TextOf(m["content"]))).ToList();
            string lastUser = texts.LastOrDefault(t => t.Item1 == "user").Item2 ?? "";
            string reply = $"Reply to \"{lastUser}\" after {texts.Count} messages ({texts.Count(t => t.Item1 == "assistant")} from the assistant).";
            int prompt = texts.Sum(t => CountTokens(t.Item2));
            int completion = CountTokens(reply);
            return new JsonObject
            {
                ["id"] = "chatcmpl-" + Guid.NewGuid().ToString("N"),
                ["object"] = "chat.completion",
                ["created"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                ["model"] = (string)request["model"],
                ["choices"] = new JsonArray(new JsonObject
                {
                    ["index"] = 0,
                    ["message"] = new JsonObject { ["role"] = "assistant", ["content"] = reply },
                    ["finish_reason"] = "stop"
                }),
                ["usage"] = new JsonObject
                {
                    ["prompt_tokens"] = prompt,
                    ["completion_tokens"] = completion,
                    ["total_tokens"] = prompt + completion
                }
            };
        }
    }
}
