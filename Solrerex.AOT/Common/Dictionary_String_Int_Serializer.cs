using System.Text.Json;
using System.Text.Json.Serialization;

namespace Solrerex.AOT.Common
{
    [JsonSerializable(typeof(Dictionary<string, Int32>))]
    public partial class Dictionary_String_Int_Serializer : System.Text.Json.Serialization.JsonSerializerContext
    {
        private static Dictionary_String_Int_Serializer Default2 { get; } = new Dictionary_String_Int_Serializer();

        /// <summary>
        /// The source-generated context is used as the resolver, so no reflection-based metadata is
        /// needed for Dictionary&lt;string, int&gt;.
        /// </summary>
        private static JsonSerializerOptions GetJsonSerializerOptions()
        {
            JsonSerializerOptions options = new()
            {
                TypeInfoResolver = Dictionary_String_Int_Serializer.Default2
            };
            return options;
        }

        /// <summary>
        /// A JSON literal null gives null, and a value that does not fit in an Int32 throws a
        /// JsonException.
        /// </summary>
        public static Dictionary<string, Int32> GetDictionary(string jsonInput)
        {
            var options = GetJsonSerializerOptions();
            return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, Int32>>(jsonInput, options);
        }

        /// <summary>
        /// 将Dictionary转换为JSON
        /// </summary>
        /// <param name="dictionary"></param>
        public static string GetJSON(Dictionary<string, Int32> dictionary)
        {
            var options = GetJsonSerializerOptions();
            return System.Text.Json.JsonSerializer.Serialize<Dictionary<string, Int32>>(dictionary, options);
        }
    }
}
